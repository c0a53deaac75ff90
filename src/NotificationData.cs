/// <summary>
/// A device notification the game schedules: its id, the title and text shown, and its delay in
/// seconds from when it is sent.
/// </summary>
public class NotificationData
{
    public NotificationsID id;
    public string title;
    public string text;
    public long delay;

    public NotificationData(NotificationsID id, string title, string text, long delay)
    {
        this.id = id;
        this.title = title;
        this.text = text;
        this.delay = delay;
    }
}
