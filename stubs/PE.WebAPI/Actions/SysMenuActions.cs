/*
 * Action of the menus (resource SysMenu): the top menus as a tree built from the flat menu
 * records by ParentId, each level ordered by Sort, leaving out deleted and disabled menus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PE.WebAPI
{
    public static partial class Actions
    {
        /// <summary>顶部菜单：根菜单（ParentId 为空、"0" 或不指向任何菜单）及其 SubItems</summary>
        public static Result SysMenu_TopMenus(DataStore store, JObject body)
        {
            var menus = store.All("SysMenu").Where(m => (int?)m["IsDel"] != 1 && (int?)m["IsEnable"] != 0).ToList();
            var ids = new HashSet<string>(menus.Select(m => FieldText(m, "Id")));
            var roots = menus.Where(m => string.IsNullOrEmpty(FieldText(m, "ParentId")) || FieldText(m, "ParentId") == "0" || !ids.Contains(FieldText(m, "ParentId"))).ToList();
            var tree = new JArray(Ordered(roots).Select(m => MenuNode(m, menus, new HashSet<string>())));
            return Result.Ok(tree, tree.Count);
        }

        private static IEnumerable<JObject> Ordered(IEnumerable<JObject> menus) => menus.OrderBy(m => (int?)m["Sort"] ?? 0);

        /// <summary>A copy of the menu with its children in SubItems (a cycle ends the descent).</summary>
        private static JObject MenuNode(JObject menu, List<JObject> menus, HashSet<string> path)
        {
            var node = (JObject)menu.DeepClone();
            string id = FieldText(menu, "Id");
            var children = path.Add(id) ? Ordered(menus.Where(m => FieldText(m, "ParentId") == id && FieldText(m, "Id") != id)).ToList() : new List<JObject>();
            node["SubItems"] = new JArray(children.Select(c => MenuNode(c, menus, new HashSet<string>(path))));
            node["haveChild"] = children.Count > 0;
            return node;
        }
    }
}
