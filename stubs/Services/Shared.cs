// Helpers of the stand-ins for outside services: not any vendor's code. JSON values as the plain
// objects the services' callers expect, and work the stand-ins answer a frame later, as a service
// answers after the call returns.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace StandIns
{
    internal static class JsonValues
    {
        /// <summary>A JSON value as Dictionary&lt;string, object&gt;, List&lt;object&gt;, long, double, string, bool or null.</summary>
        internal static object ToObject(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => ToObject(p.Value));
                case JsonValueKind.Array: return e.EnumerateArray().Select(ToObject).ToList();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        /// <summary>Parses JSON text; null when it is not JSON.</summary>
        internal static object Parse(string json)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                {
                    return ToObject(doc.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }

    internal static class NextFrame
    {
        private static readonly List<Action> pending = new List<Action>();

        static NextFrame()
        {
            EngineLoop.FrameUpdate += dt =>
            {
                Action[] due = pending.ToArray();
                pending.Clear();
                foreach (Action a in due)
                {
                    try
                    {
                        a();
                    }
                    catch (Exception ex)
                    {
                        Debug.LogException(ex);
                    }
                }
            };
        }

        /// <summary>Runs the action in the engine loop's next frame.</summary>
        internal static void Run(Action action) { pending.Add(action); }
    }
}
