/*
 * Action on the departments of the units (resource UnitDeptCode): one unit's departments in tree
 * order, each parent (ParentCode) followed by its children.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PE.WebAPI
{
    public static partial class Actions
    {
        /// <summary>某单位（UnitNumber）的科室，按树的先序排列</summary>
        public static Result UnitDeptCode_Tree(DataStore store, JObject body)
        {
            var depts = store.All("UnitDeptCode").Where(d => FieldTextEquals(d["UnitNumber"], body["UnitNumber"])).ToList();
            var codes = depts.Select(d => (string)d["DeptCode"]).ToHashSet();
            var ordered = new List<JObject>();
            void Add(JObject dept)
            {
                ordered.Add(dept);
                foreach (var child in depts.Where(d => (string)d["ParentCode"] == (string)dept["DeptCode"] && !ordered.Contains(d))) Add(child);
            }
            foreach (var root in depts.Where(d => !codes.Contains((string)d["ParentCode"] ?? string.Empty))) Add(root);
            return Result.Ok(ordered, ordered.Count);
        }
    }
}
