using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's start-up of push notifications, called by the boot: it starts the push service with
/// the handler of an opened notification, which opens the view the notification names, and reads
/// back the tags sent on earlier runs.
/// </summary>
public static class PushHandler
{
    public static void Init(bool debug)
    {
        Debug.Log("PushHandler : Init (debug " + debug + ")");
        // The app's ids at the push service are not in the code.
        OneSignal.Init(string.Empty, string.Empty, NotificationOpened);
        OneSignalHandler.GetTagsInfo();
    }

    private static void NotificationOpened(string message, Dictionary<string, object> additionalData, bool isActive)
    {
        OneSignalHandler.OpenViewFromNotification(additionalData);
    }
}
