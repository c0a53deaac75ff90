// Stand-ins for the game's native device plugins (AdvertismentIDWrapper, FeedbackDeviceInfo): not
// their code. They answer plain local values.
using UnityEngine;

public static class AdvertismentIDWrapper
{
    /// <summary>The advertising id of a device that limits ad tracking: all zeros.</summary>
    public static string AdvertismentID() { return "00000000-0000-0000-0000-000000000000"; }
}

public static class FeedbackDeviceInfo
{
    /// <summary>The device lines a support mail carries.</summary>
    public static string GetInfo()
    {
        return "Device: " + SystemInfo.deviceModel + "; OS: " + SystemInfo.operatingSystem + "; Version: " + Application.version;
    }
}
