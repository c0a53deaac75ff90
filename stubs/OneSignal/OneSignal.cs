// Stand-in for the OneSignal push SDK for Unity: not its code. The tags sent are kept in
// onesignal-tags.json beside the saves, as the push service keeps them for the device, and each
// send or delete is printed. Init keeps the handler of an opened notification.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public static class OneSignal
{
    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);
    public delegate void TagsReceived(Dictionary<string, object> tags);

    private static NotificationReceived notificationDelegate;

    private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "onesignal-tags.json"); } }

    private static Dictionary<string, string> Tags
    {
        get { return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>(); }
        set { File.WriteAllText(FilePath, JsonSerializer.Serialize(value)); }
    }

    /// <summary>Starts the push service; a notification the user opens goes to the handler.</summary>
    public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate)
    {
        notificationDelegate = inNotificationDelegate;
        Debug.Log("OneSignal: Init");
    }

    /// <summary>Not OneSignal's, for the host: the user opens a notification carrying this data.</summary>
    public static void OpenNotification(Dictionary<string, object> additionalData)
    {
        Debug.Log("OneSignal: notification opened");
        notificationDelegate?.Invoke(string.Empty, additionalData, false);
    }

    /// <summary>Answers with the tags sent so far.</summary>
    public static void GetTags(TagsReceived callback) { callback?.Invoke(Tags.ToDictionary(t => t.Key, t => (object)t.Value)); }

    public static void SendTag(string key, string value)
    {
        Dictionary<string, string> tags = Tags;
        tags[key] = value;
        Tags = tags;
        Debug.Log("OneSignal: tag " + key + " = " + value);
    }

    public static void DeleteTag(string key)
    {
        Dictionary<string, string> tags = Tags;
        tags.Remove(key);
        Tags = tags;
        Debug.Log("OneSignal: delete tag " + key);
    }
}
