// Stand-in for DevExtreme.AspNet.Data (not served by any registry here): loads a list the way the
// DevExtreme client store asks for it (filter, sort, skip/take, group, total count).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DevExtreme.AspNet.Data.ResponseModel;

namespace DevExtreme.AspNet.Data.ResponseModel
{
    public class LoadResult
    {
        [JsonProperty("data")] public IEnumerable data { get; set; }
        [JsonProperty("totalCount", NullValueHandling = NullValueHandling.Ignore)] public int? totalCount { get; set; }
        [JsonProperty("groupCount", NullValueHandling = NullValueHandling.Ignore)] public int? groupCount { get; set; }
    }

    public class Group
    {
        [JsonProperty("key")] public object key { get; set; }
        [JsonProperty("items")] public IList items { get; set; }
        [JsonProperty("count")] public int count { get; set; }
    }
}

namespace DevExtreme.AspNet.Data
{
    public class SortingInfo
    {
        public string Selector { get; set; }
        public bool Desc { get; set; }
    }

    public class DataSourceLoadOptionsBase
    {
        public bool RequireTotalCount { get; set; }
        public bool RequireGroupCount { get; set; }
        public int Skip { get; set; }
        public int Take { get; set; }
        public SortingInfo[] Sort { get; set; }
        public SortingInfo[] Group { get; set; }
        public IList Filter { get; set; }
        public string[] SearchExpr { get; set; }
        public string SearchOperation { get; set; }
        public object SearchValue { get; set; }
    }

    public static class DataSourceLoader
    {
        public static LoadResult Load<T>(IEnumerable<T> source, DataSourceLoadOptionsBase options)
        {
            options = options ?? new DataSourceLoadOptionsBase();
            IEnumerable<object> items = (source ?? Enumerable.Empty<T>()).Cast<object>();

            if (options.Filter != null && options.Filter.Count > 0)
                items = items.Where(i => Matches(i, options.Filter));
            if (options.SearchValue != null && options.SearchExpr != null && options.SearchExpr.Length > 0)
            {
                var search = new List<object>();
                foreach (var field in options.SearchExpr)
                {
                    if (search.Count > 0) search.Add("or");
                    search.Add(new List<object> { field, options.SearchOperation ?? "contains", options.SearchValue });
                }
                items = items.Where(i => Matches(i, search));
            }

            var list = items.ToList();
            var result = new LoadResult();
            if (options.Group != null && options.Group.Length > 0)
            {
                var groups = GroupBy(Sorted(list, options.Sort), options.Group, 0);
                if (options.RequireGroupCount) result.groupCount = groups.Count;
                if (options.RequireTotalCount) result.totalCount = list.Count;
                result.data = Page(groups.Cast<object>(), options).ToList();
                return result;
            }

            if (options.RequireTotalCount) result.totalCount = list.Count;
            result.data = Page(Sorted(list, options.Sort), options).ToList();
            return result;
        }

        static IEnumerable<object> Page(IEnumerable<object> items, DataSourceLoadOptionsBase options)
        {
            if (options.Skip > 0) items = items.Skip(options.Skip);
            if (options.Take > 0) items = items.Take(options.Take);
            return items;
        }

        static IEnumerable<object> Sorted(IEnumerable<object> items, SortingInfo[] sort)
        {
            if (sort == null || sort.Length == 0) return items;
            IOrderedEnumerable<object> ordered = null;
            foreach (var s in sort)
            {
                Func<object, object> key = i => GetMember(i, s.Selector);
                if (ordered == null)
                    ordered = s.Desc ? items.OrderByDescending(key, ValueComparer.Instance) : items.OrderBy(key, ValueComparer.Instance);
                else
                    ordered = s.Desc ? ordered.ThenByDescending(key, ValueComparer.Instance) : ordered.ThenBy(key, ValueComparer.Instance);
            }
            return ordered;
        }

        static List<Group> GroupBy(IEnumerable<object> items, SortingInfo[] group, int level)
        {
            var info = group[level];
            var keys = items.GroupBy(i => Convert.ToString(GetMember(i, info.Selector), CultureInfo.InvariantCulture));
            var ordered = info.Desc ? keys.OrderByDescending(g => g.Key) : keys.OrderBy(g => g.Key);
            return ordered.Select(g => new Group
            {
                key = GetMember(g.First(), info.Selector),
                count = g.Count(),
                items = level + 1 < group.Length ? (IList)GroupBy(g, group, level + 1) : g.ToList()
            }).ToList();
        }

        /// <summary>Reads a field of a model object, a dictionary (ExpandoObject) or a JSON object.</summary>
        static object GetMember(object item, string name)
        {
            if (item == null || string.IsNullOrEmpty(name)) return item;
            switch (item)
            {
                case JObject jo:
                    var token = jo.GetValue(name, StringComparison.OrdinalIgnoreCase);
                    return token is JValue jv ? jv.Value : token;
                case IDictionary<string, object> dict:
                    var k = dict.Keys.FirstOrDefault(x => string.Equals(x, name, StringComparison.OrdinalIgnoreCase));
                    return k == null ? null : dict[k];
            }
            var prop = item.GetType().GetProperty(name) ??
                       item.GetType().GetProperties().FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
            return prop?.GetValue(item);
        }

        /// <summary>Evaluates a DevExtreme filter expression: [field, op, value], [expr, "and"|"or", expr, ...] or ["!", expr].</summary>
        static bool Matches(object item, IList filter)
        {
            if (filter.Count == 0) return true;
            var first = Unwrap(filter[0]);
            if (first is string s && s == "!" && filter.Count == 2)
                return !Matches(item, AsList(filter[1]));
            if (first is string field && !(filter.Count > 1 && IsOperator(Unwrap(filter[1]), "and", "or")))
            {
                string op = filter.Count == 2 ? "=" : Convert.ToString(Unwrap(filter[1]));
                object value = Unwrap(filter[filter.Count == 2 ? 1 : 2]);
                return Compare(GetMember(item, field), op.ToLowerInvariant(), value);
            }
            bool result = Matches(item, AsList(filter[0]));
            string conj = "and";
            for (int i = 1; i < filter.Count; i++)
            {
                var part = Unwrap(filter[i]);
                if (IsOperator(part, "and", "or")) { conj = ((string)part).ToLowerInvariant(); continue; }
                bool next = Matches(item, AsList(filter[i]));
                result = conj == "or" ? result || next : result && next;
            }
            return result;
        }

        static bool IsOperator(object o, params string[] ops) => o is string s && ops.Contains(s.ToLowerInvariant());

        static IList AsList(object o) => o is JArray ja ? ja.Cast<object>().ToList() : o as IList ?? new List<object>();

        static object Unwrap(object o) => o is JValue jv ? jv.Value : o;

        static bool Compare(object actual, string op, object expected)
        {
            switch (op)
            {
                case "contains":
                case "notcontains":
                case "startswith":
                case "endswith":
                    string a = Convert.ToString(actual, CultureInfo.InvariantCulture) ?? "";
                    string e = Convert.ToString(expected, CultureInfo.InvariantCulture) ?? "";
                    bool hit = op == "startswith" ? a.StartsWith(e, StringComparison.OrdinalIgnoreCase)
                             : op == "endswith" ? a.EndsWith(e, StringComparison.OrdinalIgnoreCase)
                             : a.IndexOf(e, StringComparison.OrdinalIgnoreCase) >= 0;
                    return op == "notcontains" ? !hit : hit;
            }
            int c = ValueComparer.Instance.Compare(actual, expected);
            switch (op)
            {
                case "=": return c == 0;
                case "<>": return c != 0;
                case ">": return c > 0;
                case ">=": return c >= 0;
                case "<": return c < 0;
                case "<=": return c <= 0;
            }
            throw new NotSupportedException("Filter operation " + op);
        }

        /// <summary>Orders numbers as numbers and anything else as case-insensitive text; null comes first.</summary>
        class ValueComparer : IComparer<object>
        {
            public static readonly ValueComparer Instance = new ValueComparer();
            public int Compare(object x, object y)
            {
                x = Unwrap(x); y = Unwrap(y);
                if (x == null || y == null) return x == null ? (y == null ? 0 : -1) : 1;
                if (IsNumber(x) && IsNumber(y) || IsNumber(x) && y is string || x is string && IsNumber(y))
                {
                    if (double.TryParse(Convert.ToString(x, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out var dx) &&
                        double.TryParse(Convert.ToString(y, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out var dy))
                        return dx.CompareTo(dy);
                }
                if (x is bool bx) return bx.CompareTo(Convert.ToBoolean(y, CultureInfo.InvariantCulture));
                return string.Compare(Convert.ToString(x, CultureInfo.InvariantCulture), Convert.ToString(y, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
            }
            static bool IsNumber(object o) => o is sbyte || o is byte || o is short || o is ushort || o is int || o is uint || o is long || o is ulong || o is float || o is double || o is decimal;
        }
    }
}
