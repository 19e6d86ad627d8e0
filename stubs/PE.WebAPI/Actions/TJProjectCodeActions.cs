/*
 * Actions on the projects of each examined person (resource TJProjectCode): adding a project
 * (refused when the person already has it), removing one, and the pricing of the projects of a
 * record card, by its PE code and project number (Audits confirms them, Reverses withdraws them:
 * DelFlag "1").
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PE.WebAPI
{
    public static partial class Actions
    {
        private static bool FieldTextEquals(JToken a, JToken b) => (a?.ToString() ?? string.Empty) == (b?.ToString() ?? string.Empty);

        /// <summary>加项：body 为项目（PEID、ProjectNumber…），存时带项目编码与此人登记的体检编码；此人已有（未撤销的）同一项目时失败</summary>
        public static Result TJProjectCode_Add(DataStore store, JObject body)
        {
            var existing = store.All("TJProjectCode").FirstOrDefault(p => FieldTextEquals(p["PEID"], body["PEID"])
                && FieldTextEquals(p["ProjectNumber"], body["ProjectNumber"]) && (string)p["DelFlag"] != "1");
            if (existing != null) return Result.Fail($"{body["ProjectName"]}项目已经存在");
            body["DelFlag"] = "0";
            body["CreatedOn"] = DateTime.Now;
            // 项目记录带其项目编码，并属于此人（PEID）那次登记的体检编码
            if (string.IsNullOrEmpty((string)body["ProjectCode"])) body["ProjectCode"] = body["ProjectNumber"];
            if (string.IsNullOrEmpty((string)body["PECode"])) body["PECode"] = store.All("RegisterInfo").FirstOrDefault(r => FieldTextEquals(r["PEID"], body["PEID"]))?["PECode"];
            return Result.Ok(store.Save("TJProjectCode", body), 1, "加项成功");
        }

        /// <summary>减项：删去此人（PEID）的这一项目（ProjectNumber）</summary>
        public static Result TJProjectCode_Remove(DataStore store, JObject body)
        {
            int removed = store.All("TJProjectCode").RemoveAll(p => FieldTextEquals(p["PEID"], body["PEID"]) && FieldTextEquals(p["ProjectNumber"], body["ProjectNumber"]));
            return removed == 0 ? Result.Fail("此人没有该项目") : Result.Ok(removed, removed, "减项成功");
        }

        /// <summary>项目计价：此人（PECode）记录卡上的项目（ProjectNumber）记为有效，批次为 Pici</summary>
        public static Result TJProjectCode_Audits(DataStore store, JObject body) => MarkRecordCard(store, body, "0", "计价成功");

        /// <summary>撤销项目计价：记录卡的项目记为撤销</summary>
        public static Result TJProjectCode_Reverses(DataStore store, JObject body) => MarkRecordCard(store, body, "1", "撤销成功");

        private static Result MarkRecordCard(DataStore store, JObject body, string delFlag, string message)
        {
            var projects = store.All("TJProjectCode").Where(p => !string.IsNullOrEmpty((string)body["ProjectNumber"]) && FieldTextEquals(p["ProjectNumber"], body["ProjectNumber"])
                && FieldTextEquals(p["PECode"], body["PECode"])).ToList();
            if (projects.Count == 0) return Result.Fail("记录卡没有对应的项目");
            foreach (var project in projects)
            {
                project["DelFlag"] = delFlag;
                project["Pici"] = body["Pici"];
            }
            return Result.Ok(projects, projects.Count, message);
        }
    }
}
