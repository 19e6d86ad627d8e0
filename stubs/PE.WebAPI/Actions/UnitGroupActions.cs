/*
 * Action on the groups of the units: the projects of one group, from the group's details
 * (UnitGroupDetails.ProjectCodeList, comma separated) and the project catalogue (ProjectCode).
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PE.WebAPI
{
    public static partial class Actions
    {
        /// <summary>分组（UnitGroupNumber）的项目</summary>
        public static Result UnitGroup_Projects(DataStore store, JObject body)
        {
            var numbers = store.All("UnitGroupDetails").Where(d => FieldTextEquals(d["UnitGroupNumber"], body["UnitGroupNumber"]))
                .SelectMany(d => ((string)d["ProjectCodeList"] ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                .Distinct().ToList();
            var projects = numbers.Select(n => store.All("ProjectCode").FirstOrDefault(p => (string)p["ProjectNumber"] == n)).Where(p => p != null).ToList();
            return Result.Ok(projects, projects.Count);
        }
    }
}
