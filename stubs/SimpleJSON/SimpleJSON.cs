// Stand-in for the SimpleJSON parser (namespace SimpleJSON): not its code. JSON.Parse hands the
// text on to System.Text.Json; a node gives its members by key and its text as Value.
using System.Collections.Generic;
using System.Globalization;

namespace SimpleJSON
{
    public class JSONNode
    {
        private readonly object value;

        internal JSONNode(object value) { this.value = value; }

        /// <summary>The member under key; a missing member is a node whose Value is "".</summary>
        public JSONNode this[string key]
        {
            get { return new JSONNode(value is Dictionary<string, object> d && d.TryGetValue(key, out object v) ? v : null); }
        }

        /// <summary>The text of a string, number or bool; "" for anything else.</summary>
        public string Value
        {
            get
            {
                if (value is bool b) return b ? "true" : "false";
                if (value is double d) return d.ToString("R", CultureInfo.InvariantCulture);
                return value is string || value is long ? System.Convert.ToString(value, CultureInfo.InvariantCulture) : "";
            }
        }
    }

    public static class JSON
    {
        /// <summary>The parsed text; null when it is not JSON.</summary>
        public static JSONNode Parse(string json)
        {
            object parsed = json == null ? null : StandIns.JsonValues.Parse(json);
            return parsed == null ? null : new JSONNode(parsed);
        }
    }
}
