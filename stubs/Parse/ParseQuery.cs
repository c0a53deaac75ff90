// Stand-in for the Parse SDK for Unity (namespace Parse): ParseQuery, as the game's LorbeNia
// wrappers call it. Not Parse's code. A query reads the objects saved in the local store (see
// ParseObject.cs) and really filters, orders and limits them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseQuery<T> where T : ParseObject
    {
        private readonly string className;
        private readonly List<Func<ParseObject, bool>> filters = new List<Func<ParseObject, bool>>();
        private string orderKey;
        private int limit = 100;

        internal ParseQuery(string className, Func<ParseObject, bool> filter)
        {
            this.className = className;
            if (filter != null) filters.Add(filter);
        }

        private ParseQuery<T> With(Func<ParseObject, bool> filter, string order, int count)
        {
            var q = new ParseQuery<T>(className, null) { orderKey = order, limit = count };
            q.filters.AddRange(filters);
            if (filter != null) q.filters.Add(filter);
            return q;
        }

        /// <summary>Objects whose value under key is value, or (for a list) holds value.</summary>
        public ParseQuery<T> WhereEqualTo(string key, object value) { return With(o => Matches(o, key, value), orderKey, limit); }

        public ParseQuery<T> WhereNotEqualTo(string key, object value) { return With(o => !Matches(o, key, value), orderKey, limit); }

        public ParseQuery<T> OrderByDescending(string key) { return With(null, key, limit); }

        /// <summary>At most count objects (100 when not set).</summary>
        public ParseQuery<T> Limit(int count) { return With(null, orderKey, count); }

        public Task<IEnumerable<T>> FindAsync()
        {
            return ParseStore.Later(() =>
            {
                IEnumerable<ParseObject> found = ParseStore.Load(className).Where(o => filters.All(f => f(o))).ToList();
                if (orderKey != null) found = found.OrderByDescending(o => o.TryGetValue(orderKey, out object v) ? v : null, Comparer<object>.Create(Compare));
                return found.Take(limit).Cast<T>().ToList().AsEnumerable();
            });
        }

        private static bool Matches(ParseObject o, string key, object value)
        {
            if (!o.TryGetValue(key, out object stored)) return value == null;
            if (stored is IList list) return list.Cast<object>().Any(e => Same(e, value));
            return Same(stored, value);
        }

        private static bool IsNumber(object v) { return v is long || v is int || v is double || v is float || v is short || v is decimal; }

        private static bool Same(object a, object b)
        {
            if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a) == Convert.ToDouble(b);
            return Equals(a, b);
        }

        private static int Compare(object a, object b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
            if (a is DateTime da && b is DateTime db) return da.CompareTo(db);
            return string.CompareOrdinal(a.ToString(), b.ToString());
        }
    }
}
