// Stand-in for the Parse SDK for Unity (namespace Parse): ParseObject and ParseRelation, as the
// game's LorbeNia wrappers call them. Not Parse's code. The server is a small store on this machine:
// each saved object is a JSON file <persistentDataPath>/parse/<ClassName>/<objectId>.json, and
// queries are answered from those files. A class that the store has none of starts with the rows
// shipped in Parse/<ClassName>.json beside the program (Levels.json: the game's board rows). Tasks are real tasks that end in the engine loop's next
// frame (the game polls them from coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using StandIns;
using UnityEngine;

namespace Parse
{
    public class ParseObject
    {
        private readonly Dictionary<string, object> data = new Dictionary<string, object>();

        public ParseObject(string className) { ClassName = className; }

        public string ClassName { get; private set; }

        /// <summary>The id the store gave the object when it was first saved; null before.</summary>
        public string ObjectId { get; internal set; }

        public object this[string key]
        {
            get { return data[key]; }
            set { data[key] = value; }
        }

        /// <summary>The value under key as T; throws KeyNotFoundException when there is none.</summary>
        public T Get<T>(string key) { return ParseStore.ConvertTo<T>(data[key]); }

        public ParseRelation<T> GetRelation<T>(string key) where T : ParseObject
        {
            if (data.TryGetValue(key, out object value) && value is ParseRelation<T> relation) return relation;
            relation = new ParseRelation<T>(null, new List<string>());
            data[key] = relation;
            return relation;
        }

        /// <summary>Writes the object to the store (giving it an ObjectId the first time).</summary>
        public Task SaveAsync() { return ParseStore.Later(() => ParseStore.Save(this)); }

        public static ParseQuery<ParseObject> GetQuery(string className) { return new ParseQuery<ParseObject>(className, null); }

        internal bool TryGetValue(string key, out object value) { return data.TryGetValue(key, out value); }

        internal IDictionary<string, object> Data { get { return data; } }
    }

    public class ParseRelation<T> where T : ParseObject
    {
        internal string TargetClass;
        internal readonly List<string> Ids;

        internal ParseRelation(string targetClass, List<string> ids)
        {
            TargetClass = targetClass;
            Ids = ids;
        }

        /// <summary>The objects added to the relation (kept in the store when the owner is saved).</summary>
        public ParseQuery<T> Query { get { return new ParseQuery<T>(TargetClass, o => Ids.Contains(o.ObjectId)); } }

        /// <summary>Adds a saved object; the owner's next save keeps it.</summary>
        public void Add(T obj)
        {
            TargetClass = obj.ClassName;
            if (!Ids.Contains(obj.ObjectId)) Ids.Add(obj.ObjectId);
        }
    }

    /// <summary>Not Parse's: the files of the local store and the conversions of stored values.</summary>
    internal static class ParseStore
    {
        internal static string Root { get { return Path.Combine(Application.persistentDataPath, "parse"); } }

        internal static Task<T> Later<T>(Func<T> work)
        {
            var done = new TaskCompletionSource<T>();
            NextFrame.Run(() =>
            {
                try
                {
                    done.SetResult(work());
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task;
        }

        internal static bool Save(ParseObject obj)
        {
            if (obj.ObjectId == null) obj.ObjectId = Guid.NewGuid().ToString("N").Substring(0, 10);
            string folder = Path.Combine(Root, obj.ClassName);
            Directory.CreateDirectory(folder);
            var fields = new Dictionary<string, object> { { "objectId", obj.ObjectId } };
            foreach (var pair in obj.Data) fields[pair.Key] = Encode(pair.Value);
            File.WriteAllText(Path.Combine(folder, obj.ObjectId + ".json"), JsonSerializer.Serialize(fields));
            return true;
        }

        internal static IEnumerable<ParseObject> Load(string className)
        {
            string folder = className == null ? null : Path.Combine(Root, className);
            if (folder != null && !Directory.Exists(folder)) Seed(className);
            if (folder == null || !Directory.Exists(folder)) yield break;
            foreach (string file in Directory.GetFiles(folder, "*.json").OrderBy(f => f, StringComparer.Ordinal))
            {
                if (!(JsonValues.Parse(File.ReadAllText(file)) is Dictionary<string, object> fields)) continue;
                var obj = new ParseObject(className) { ObjectId = fields.TryGetValue("objectId", out object id) ? id as string : Path.GetFileNameWithoutExtension(file) };
                foreach (var pair in fields) if (pair.Key != "objectId") obj[pair.Key] = Decode(pair.Value);
                yield return obj;
            }
        }

        /// <summary>Saves the rows the server starts with, from the shipped file of the class (when there is one).</summary>
        private static void Seed(string className)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Parse", className + ".json");
            if (!File.Exists(file)) return;
            foreach (object row in (IList)JsonValues.Parse(File.ReadAllText(file)))
            {
                var obj = new ParseObject(className);
                foreach (var pair in (Dictionary<string, object>)row) obj[pair.Key] = pair.Value;
                Save(obj);
            }
        }

        /// <summary>Dates, relations and files as the JSON objects Parse writes for them ({"__type": ...}).</summary>
        private static object Encode(object value)
        {
            if (value is DateTime date) return new Dictionary<string, object> { { "__type", "Date" }, { "iso", date.ToUniversalTime().ToString("o", CultureInfo.InvariantCulture) } };
            if (value is ParseRelation<ParseObject> relation) return new Dictionary<string, object> { { "__type", "Relation" }, { "className", relation.TargetClass }, { "objects", relation.Ids } };
            if (value is ParseFile file) return new Dictionary<string, object> { { "__type", "File" }, { "url", file.Url.AbsoluteUri } };
            return value;
        }

        internal static object Decode(object value)
        {
            if (!(value is Dictionary<string, object> d) || !d.TryGetValue("__type", out object type)) return value;
            switch (type as string)
            {
                case "Date": return DateTime.Parse((string)d["iso"], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                case "Relation": return new ParseRelation<ParseObject>(d["className"] as string, ((IList)d["objects"]).Cast<string>().ToList());
                case "File": return new ParseFile(new Uri((string)d["url"]));
                default: return value;
            }
        }

        internal static T ConvertTo<T>(object value)
        {
            if (value is T t) return t;
            if (value == null) return default(T);
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
