/*
 * Action on the bookings (resource MedicalAppointment): the search of the group registration
 * screen, as the generic search but with the unit number matched whole, and "0" (no single unit)
 * matching every unit.
 */
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PE.WebAPI
{
    public static partial class Actions
    {
        /// <summary>按条件查预约；PEUnitNumber 须相等，"0" 不限单位</summary>
        public static Result MedicalAppointment_Search(DataStore store, JObject body)
        {
            var where = body["Where"] as JObject ?? new JObject();
            string unit = (string)where["PEUnitNumber"];
            where.Remove("PEUnitNumber");
            var list = store.Search("MedicalAppointment", where, body["From"] as JObject, body["To"] as JObject)
                .Where(a => string.IsNullOrEmpty(unit) || unit == "0" || FieldTextEquals(a["PEUnitNumber"], unit)).ToList();
            return Result.Ok(list, list.Count);
        }
    }
}
