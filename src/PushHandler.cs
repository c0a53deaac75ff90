using UnityEngine;

/// <summary>
/// The game's start-up of push notifications, called by the boot: it reads back the tags sent on
/// earlier runs.
/// </summary>
public static class PushHandler
{
    public static void Init(bool debug)
    {
        Debug.Log("PushHandler : Init (debug " + debug + ")");
        OneSignalHandler.GetTagsInfo();
    }
}
