/*
 * Action of the occupational-disease visits: revoking a work or past history record (the
 * record stays, marked revoked with the time).
 */
using System;
using Newtonsoft.Json.Linq;

namespace PE.WebAPI
{
    public static partial class Actions
    {
        /// <summary>撤销：body 为 Resource（WorkHistoryRecord / PastHistoryRecord）与记录 Id</summary>
        public static Result OccupationalDiseases_Revoke(DataStore store, JObject body)
        {
            var record = store.Get((string)body["Resource"] ?? string.Empty, body["Id"]);
            if (record == null) return Result.Fail("记录不存在");
            if ((bool?)record["IsRevoked"] == true) return Result.Fail("该记录已撤销");
            record["IsRevoked"] = true;
            record["RevokeDate"] = DateTime.Now;
            return Result.Ok(record, 1, "撤销成功");
        }
    }
}
