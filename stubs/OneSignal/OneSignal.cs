// Stand-in for the OneSignal push SDK for Unity: not its code. Tags are kept in memory and each
// send or delete is printed, as the tag it would send to the push service.
using System.Collections.Generic;
using UnityEngine;

public static class OneSignal
{
    public delegate void TagsReceived(Dictionary<string, object> tags);

    private static readonly Dictionary<string, object> tags = new Dictionary<string, object>();

    /// <summary>Answers with a copy of the tags sent so far.</summary>
    public static void GetTags(TagsReceived callback) { callback?.Invoke(new Dictionary<string, object>(tags)); }

    public static void SendTag(string key, string value)
    {
        tags[key] = value;
        Debug.Log("OneSignal: tag " + key + " = " + value);
    }

    public static void DeleteTag(string key)
    {
        tags.Remove(key);
        Debug.Log("OneSignal: delete tag " + key);
    }
}
