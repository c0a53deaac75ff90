// Stand-in for the Parse SDK for Unity (namespace Parse): ParseConfig, ParseFile, ParseCloud,
// ParseException, ParseInitializeBehaviour and the ParseClient host that the game's
// ParseInitializer sets by reflection. Not Parse's code. The config values come from the
// stand-ins' settings (StandIns.ServiceSettings.Config); a value {"__type": "File", "url": ...}
// is a ParseFile. There is no cloud code: every cloud function fails.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using StandIns;
using UnityEngine;

namespace Parse
{
    public class ParseException : Exception
    {
        /// <summary>Parse's error code ("script failed" is 141).</summary>
        public int Code { get; private set; }

        public ParseException(int code, string message) : base(message) { Code = code; }
    }

    public class ParseFile
    {
        internal ParseFile(Uri url) { Url = url; }

        public Uri Url { get; private set; }
    }

    public class ParseConfig
    {
        private readonly Dictionary<string, object> values;

        private ParseConfig(Dictionary<string, object> values) { this.values = values; }

        /// <summary>The remote config: the settings' "config" values.</summary>
        public static Task<ParseConfig> GetAsync()
        {
            return ParseStore.Later(() => new ParseConfig(ServiceSettings.Config.ToDictionary(p => p.Key, p => ParseStore.Decode(JsonValues.ToObject(p.Value)))));
        }

        /// <summary>The value under key as T; false when there is none or it is not a T.</summary>
        public bool TryGetValue<T>(string key, out T result)
        {
            result = default(T);
            if (!values.TryGetValue(key, out object value)) return false;
            try
            {
                result = ParseStore.ConvertTo<T>(value);
                return true;
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
            {
                return false;
            }
        }
    }

    public static class ParseCloud
    {
        public static Task<T> CallFunctionAsync<T>(string name, IDictionary<string, object> parameters)
        {
            return ParseStore.Later<T>(() => throw new ParseException(141, "No cloud function " + name + " on the local store"));
        }
    }

    /// <summary>The host the SDK would talk to; the local store does not use it.</summary>
    internal static class ParseClient
    {
        internal static Uri HostName { get; set; }
    }

    public class ParseInitializeBehaviour : MonoBehaviour
    {
        public string applicationID;
        public string dotnetKey;

        public virtual void Awake() { Debug.Log("Parse: local store in " + ParseStore.Root + (ParseClient.HostName != null ? " (host " + ParseClient.HostName + " not asked)" : "")); }
    }
}
