/*
 * Keeps notification badges in step with game state. Indicators are gathered from the scene on
 * Awake and can be added or removed later, and each one lists the notification kinds it counts. A
 * full refresh first resets every live indicator. Each kind then reads its own source (currency,
 * missions, points, challenges or a saved time) and sends a count to the indicators tagged with
 * that kind. Callers run the refresh through UpdateNotifications after they change the matching
 * state.
 */
using System.Collections.Generic;
using System.Linq;

public class NotificationManager : MonoSingleton<NotificationManager>
{
    /// <summary>
    /// These are the tags an indicator can carry in its ids list, and each per-kind update method
    /// below reads exactly one of them.
    /// </summary>
    public enum NotificationsID
    {
        CHALLENGE,
        FREE_ILLUMI,
        WATCH_VIDEO,
        MISSIONS,
        WEAPON_BOX,
        BEASTS_POINTS
    }

    public List<UINotificationIndicator> notificationIndicators = new List<UINotificationIndicator>();

    void Awake()
    {
        // Replaces whatever the list held with the indicators Unity finds in the loaded scene at
        // this moment; indicators created later join through RegisterIndicator.
        notificationIndicators = FindObjectsOfType<UINotificationIndicator>().ToList();
    }

    #region PUBLIC API

    void Start()
    {
        UpdateIndicators();
    }

    /// <summary>
    /// A duplicate registration is ignored; a new one recomputes all badges.
    /// </summary>
    public void RegisterIndicator(UINotificationIndicator indicator)
    {
        if (!notificationIndicators.Contains(indicator))
        {
            notificationIndicators.Add(indicator);

            UpdateIndicators();
           
        }
    }

    /// <summary>
    /// Removes the indicator without a refresh, so its badge keeps whatever it last showed.
    /// </summary>
    public void UnRegisterIndicator(UINotificationIndicator indicator)
    {
        if (notificationIndicators.Contains(indicator))
        {
            notificationIndicators.Remove(indicator);
        }
    }

    /// <summary>
    /// Call it after the state of that ID changes: every badge is recomputed, since one indicator
    /// may count several IDs.
    /// </summary>
    public void UpdateNotifications(NotificationsID ID)
    {
        UpdateIndicators();
    }

    #endregion

    #region PRIVATE 

    /// <summary>
    /// Full refresh of every badge kind, used on Start and after each new registration: every
    /// indicator is reset and then counts what is waiting now.
    /// </summary>
    void UpdateIndicators()
    {
        // Resetting first means every kind below starts from a cleared badge; null entries are
        // skipped because a destroyed indicator can still be listed.
        foreach (UINotificationIndicator ind in notificationIndicators)
        {
            if (ind != null)
                ind.Reset();
        }

        UpdateChallengeNotifications();
        UpdateWatchVideoNotifications();
        UpdateFreeIllumiNotification();
        UpdateWeaponsBoxNotifications();
        UpdateWeaponsBeastPointsNotifications(); 
        UpdateWeaponsMissionsNotifications(); 

    }

    /// <summary>
    /// The badge shows when current currency covers the box cost, e.g. 120 against a cost of 100
    /// shows 1; otherwise it is sent 0.
    /// </summary>
    void UpdateWeaponsBoxNotifications()
    {
        int count = GameDataLoader.GameData.currentIllumi;
        int cost = ConfigurationLoader.Configuration.weapon_pack_currency_purchase_cost;
        var nots = GetNotificationsWithID(NotificationsID.WEAPON_BOX);

        //Enable if can buy weapon box
        if (count >= cost)
        {
            UpdateNotifications(nots, 1);
            return;
        }

        //Disable
        UpdateNotifications(nots, 0);
    }

    void UpdateWeaponsMissionsNotifications()
    {
        int count = MissionDataLoader.GetUnclaimedMissionsCount();
        var nots = GetNotificationsWithID(NotificationsID.MISSIONS);

        // With no unclaimed missions the matching badges are reset again and then sent 0; a count
        // of 3 is sent as 3.
        if (count == 0)
        {
            foreach (UINotificationIndicator notification in nots)
            {
                notification.Reset();
            }
        }

        UpdateNotifications(nots, count);
    }

    void UpdateWeaponsBeastPointsNotifications()
    {
        // Sends 1 when the points system reports points and 0 otherwise, so this badge never shows
        // an amount.
        bool count = WeaponPointsSystem.HasPoints;
        var nots = GetNotificationsWithID(NotificationsID.BEASTS_POINTS);

        if (count)
            UpdateNotifications(nots, 1);
        else
            UpdateNotifications(nots, 0);

        
    }

    void UpdateChallengeNotifications()
    {
        // The number of uncompleted challenges is passed through unchanged, e.g. 2 open challenges
        // send 2.
        int count = ChallengeDataLoader.UncompletedChallenges();
        var nots = GetNotificationsWithID(NotificationsID.CHALLENGE);
        UpdateNotifications(nots, count);
    }

    void UpdateWatchVideoNotifications()
    {
        System.DateTime aTime = GameDataLoader.GameData.watch_video_wait_time;
        var nots = GetNotificationsWithID(NotificationsID.WATCH_VIDEO);

        // Sends 1 once the current UTC time reaches or passes the saved wait time, and 0 before
        // that.
        if (System.DateTime.UtcNow >= aTime)
        {
            UpdateNotifications(nots, 1);
            return;
        }

        UpdateNotifications(nots, 0);
    }

    void UpdateFreeIllumiNotification()
    {
        // Uses the same rule as the video badge, checked against the saved freeIllumiDateTime.
        System.DateTime aTime = GameDataLoader.GameData.freeIllumiDateTime;
        var nots = GetNotificationsWithID(NotificationsID.FREE_ILLUMI);

        if (System.DateTime.UtcNow >= aTime)
        {
            UpdateNotifications(nots, 1);
            return;
        }

        UpdateNotifications(nots, 0);
    }

    void UpdateNotifications(List<UINotificationIndicator> nots, int count)
    {
        // Null entries are skipped so an indicator destroyed while still listed doesn't stop the
        // loop.
        foreach (UINotificationIndicator not in nots)
        {
            if (not != null)
            {
                not.UpdateNotificationCounter(count);
            }
        }
    }

    /// <summary>
    /// Builds a new list on each call with every registered indicator whose ids contain the given
    /// tag, so an indicator with several tags appears in several of these lists.
    /// </summary>
    List<UINotificationIndicator> GetNotificationsWithID(NotificationsID ID)
    {
        List<UINotificationIndicator> list = new List<UINotificationIndicator>();

        foreach (UINotificationIndicator indicator in notificationIndicators)
        {
            if (indicator.ids.Contains(ID))
            {
                list.Add(indicator);
            }
        }
        return list;
    }
    #endregion
}
