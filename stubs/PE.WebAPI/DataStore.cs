/*
 * The stand-in's store: named lists of JSON records, each keyed by its "Id". Search keeps the
 * records whose properties match the criteria: text contains the criterion (case aside), a list
 * criterion holds the value, anything else is equal; null or empty criteria and criteria that the
 * record does not carry are skipped. From/To bound a property's value (dates, numbers or text).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PE.WebAPI
{
    public class DataStore
    {
        private readonly Dictionary<string, List<JObject>> lists = new Dictionary<string, List<JObject>>(StringComparer.OrdinalIgnoreCase);

        public DataStore(string seedJson)
        {
            foreach (var property in JObject.Parse(seedJson).Properties())
            {
                lists[property.Name] = property.Value.Children<JObject>().ToList();
            }
        }

        public List<JObject> All(string resource)
        {
            if (!lists.TryGetValue(resource, out var list)) lists[resource] = list = new List<JObject>();
            return list;
        }

        public static JToken IdOf(JObject record) => record.GetValue("Id", StringComparison.OrdinalIgnoreCase);

        private static bool IsEmpty(JToken token) =>
            token == null || token.Type == JTokenType.Null || token.Type == JTokenType.Undefined
            || token.Type == JTokenType.String && (string)token == string.Empty
            || token.Type == JTokenType.Date && (DateTime)token == DateTime.MinValue;

        private static bool SameId(JToken a, JToken b) => !IsEmpty(a) && !IsEmpty(b) && a.ToString() == b.ToString();

        /// <summary>Adds or replaces one record or a list; a record with no Id gets the next one.</summary>
        public JToken Save(string resource, JToken records)
        {
            if (records is JArray array) return new JArray(array.Children<JObject>().Select(r => Save(resource, r)));
            var record = (JObject)records;
            var list = All(resource);
            var id = IdOf(record);
            if (IsEmpty(id) || id.Type == JTokenType.Integer && (long)id == 0)
            {
                bool numeric = id?.Type == JTokenType.Integer || list.Any() && list.All(r => IdOf(r)?.Type == JTokenType.Integer);
                JToken next = numeric ? new JValue(list.Select(r => (long?)IdOf(r) ?? 0).DefaultIfEmpty(0).Max() + 1) : new JValue(Guid.NewGuid().ToString("N"));
                if (id != null) ((JProperty)id.Parent).Value = next; else record["Id"] = next;
            }
            list.RemoveAll(r => SameId(IdOf(r), IdOf(record)));
            list.Add(record);
            return record;
        }

        public JObject Get(string resource, JToken id) => All(resource).FirstOrDefault(r => SameId(IdOf(r), id));

        public int Delete(string resource, JToken id)
        {
            var ids = id is JArray array ? array.ToList() : new List<JToken> { id };
            return All(resource).RemoveAll(r => ids.Any(i => SameId(IdOf(r), i)));
        }

        public List<JObject> Search(string resource, JObject where, JObject from = null, JObject to = null) =>
            All(resource).Where(r => Matches(r, where) && InRange(r, from, 1) && InRange(r, to, -1)).ToList();

        public static bool Matches(JObject record, JObject where)
        {
            if (where == null) return true;
            foreach (var criterion in where.Properties())
            {
                var value = record.GetValue(criterion.Name, StringComparison.OrdinalIgnoreCase);
                if (IsEmpty(criterion.Value) || value == null) continue;
                if (criterion.Value is JArray options)
                {
                    if (!options.Any(o => o.ToString() == value.ToString())) return false;
                }
                else if (criterion.Value.Type == JTokenType.String)
                {
                    if (value.ToString().IndexOf((string)criterion.Value, StringComparison.OrdinalIgnoreCase) < 0) return false;
                }
                else if (value.ToString() != criterion.Value.ToString())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>sign 1: value ≥ bound (From); sign -1: value ≤ bound (To).</summary>
        private static bool InRange(JObject record, JObject bounds, int sign)
        {
            if (bounds == null) return true;
            foreach (var bound in bounds.Properties())
            {
                var value = record.GetValue(bound.Name, StringComparison.OrdinalIgnoreCase);
                if (IsEmpty(bound.Value)) continue;
                if (IsEmpty(value) || Compare(value, bound.Value) * sign < 0) return false;
            }
            return true;
        }

        private static int Compare(JToken a, JToken b)
        {
            if (DateTime.TryParse(a.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out var da) && DateTime.TryParse(b.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out var db)) return da.CompareTo(db);
            if (decimal.TryParse(a.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out var na) && decimal.TryParse(b.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out var nb)) return na.CompareTo(nb);
            return string.CompareOrdinal(a.ToString(), b.ToString());
        }
    }
}
