/*
 * Action on the occupational-disease conclusions (resource BadrsnsResult): the conclusions sent
 * replace those stored before for the same examination numbers.
 */
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PE.WebAPI
{
    public static partial class Actions
    {
        /// <summary>保存结论：body.Items 为结论列表，同体检编号（PECode）原有的结论先删去</summary>
        public static Result BadrsnsResult_SaveAll(DataStore store, JObject body)
        {
            var results = body["Items"] as JArray;
            if (results == null || results.Count == 0) return Result.Fail("没有要保存的结论");
            var peCodes = results.Select(r => (string)r["PECode"]).ToHashSet();
            store.All("BadrsnsResult").RemoveAll(r => peCodes.Contains((string)r["PECode"]));
            foreach (JObject result in results) result.Remove("Id");
            return Result.Ok(store.Save("BadrsnsResult", results), results.Count, "保存成功");
        }
    }
}
