/*
 * Action of the physical-examination inquiry: the registrations of a period with the progress of
 * each (its unit's name from UnitCode), computed from its projects (TJProjectCode, withdrawn ones aside) and the result rows
 * (MedicalRecordDetail) that exist for them.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PE.WebAPI
{
    public static partial class Actions
    {
        /// <summary>登记日期在 [Start, End) 的体检及其进度</summary>
        public static Result PhysicalExaminationInquiry_Query(DataStore store, JObject body)
        {
            var registrations = store.Search("RegisterInfo", null, new JObject { ["RegsiterDate"] = body["Start"] }, null)
                .Where(r => body["End"] == null || body["End"].Type == JTokenType.Null || (DateTime?)r["RegsiterDate"] < (DateTime)body["End"]);
            var rows = registrations.Select(r =>
            {
                string peCode = (string)r["PECode"];
                var projects = store.All("TJProjectCode").Where(p => (string)p["PECode"] == peCode && (string)p["DelFlag"] != "1").ToList();
                var done = store.All("MedicalRecordDetail").Where(d => (string)d["PECode"] == peCode).Select(d => (string)d["ProjectNumber"]).ToHashSet();
                int finished = projects.Count(p => done.Contains((string)p["ProjectNumber"]));
                return new JObject
                {
                    ["PECode"] = peCode,
                    ["Name"] = r["Name"],
                    ["Sex"] = r["Sex"],
                    ["Age"] = r["Age"],
                    ["UnitName"] = store.All("UnitCode").FirstOrDefault(u => (string)u["UnitNumber"] == (string)r["UnitNumber"])?["UnitName"],
                    ["RegsiterDate"] = r["RegsiterDate"],
                    ["ProjectCount"] = projects.Count,
                    ["FinishedCount"] = finished,
                    ["Status"] = finished == 0 ? "未检" : finished < projects.Count ? "在检" : "已完成",
                };
            }).ToList();
            return Result.Ok(rows, rows.Count);
        }
    }
}
