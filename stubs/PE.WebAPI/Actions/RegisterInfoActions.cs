/*
 * Action on the registrations (resource RegisterInfo): a query by a SQL-like condition text, as
 * the client's occupational-disease screens write it. The comparisons joined by AND are read
 * (field >= 'x', field <= 'x', field = 'x', field LIKE 'x%'); CONVERT(…, field, 23) compares the
 * date alone. A field that a record does not carry does not restrict it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace PE.WebAPI
{
    public static partial class Actions
    {
        private static readonly Regex ConditionPart = new Regex(
            @"(?<convert>CONVERT\s*\(\s*\w+(\s*\(\s*\d+\s*\))?\s*,\s*)?\[?(?<field>\w+)\]?(\s*,\s*\d+\s*\))?\s*(?<op>>\s*=|<\s*=|=|>|<|LIKE)\s*'(?<value>[^']*)'",
            RegexOptions.IgnoreCase);

        /// <summary>按条件文本（body.Condition）查登记</summary>
        public static Result RegisterInfo_Query(DataStore store, JObject body)
        {
            JObject from = new JObject(), to = new JObject();
            var patterns = new List<(string Field, Regex Pattern)>();
            foreach (Match part in ConditionPart.Matches((string)body["Condition"] ?? string.Empty))
            {
                string field = part.Groups["field"].Value, value = part.Groups["value"].Value;
                string op = Regex.Replace(part.Groups["op"].Value, @"\s", string.Empty).ToUpperInvariant();
                if (op.StartsWith(">")) from[field] = value;
                else if (op.StartsWith("<")) to[field] = part.Groups["convert"].Success && DateTime.TryParse(value, out var day) ? day.Date.AddDays(1).AddTicks(-1) : value;
                else patterns.Add((field, new Regex("^" + Regex.Escape(value).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase)));
            }
            var rows = store.Search("RegisterInfo", null, from, to)
                .Where(r => patterns.All(p => r[p.Field] == null || p.Pattern.IsMatch(r[p.Field].ToString()))).ToList();
            return Result.Ok(rows, rows.Count);
        }
    }
}
