using UnityEngine;

/// <summary>
/// The device's local notifications, by the game's ids: one sent under an id replaces the one
/// pending under it, and cancelling drops it. Here each one is printed as the device would be told.
/// </summary>
public static class LocalNotification
{
    public static void SendNotification(NotificationData data)
    {
        Debug.Log("[LocalNotification] schedule " + data.id + " in " + data.delay + " s: " + data.title + " / " + data.text);
    }

    public static void CancelNotification(NotificationsID id)
    {
        Debug.Log("[LocalNotification] cancel " + id);
    }
}
