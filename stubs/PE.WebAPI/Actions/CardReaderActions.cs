/*
 * Stand-in for the identity card reader: the CardReader records are the cards put on the
 * readers (InstrumentCode), the last one on a reader is the one read.
 */
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PE.WebAPI
{
    public static partial class Actions
    {
        /// <summary>读某读卡器（InstrumentCode）上的卡</summary>
        public static Result CardReader_Read(DataStore store, JObject body)
        {
            var card = store.All("CardReader").LastOrDefault(c => string.IsNullOrEmpty((string)body["InstrumentCode"]) || FieldTextEquals(c["InstrumentCode"], body["InstrumentCode"]));
            return card == null ? Result.Fail("读卡器上没有卡") : Result.Ok(card, 1);
        }
    }
}
