/*
 * Schedules local notifications when the app goes to the background and cancels them when it
 * returns. After the first frame ends, every notification id is cancelled and hasStarted is set.
 * On pause or quit, an energy-full reminder and up to three configured custom messages are sent
 * and remembered in notificationsSet; on resume only those remembered ones are cancelled.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class EnergySystemLocalNotifcations : MonoBehaviour
{
    private EnergySystemManager energySystemManager;
    private List<NotificationData> notificationsSet;
    private bool hasStarted;

    /// <summary>
    /// A single shared instance whose delay is overwritten each time the app goes to the
    /// background.
    /// </summary>
    private NotificationData energyNotification = new NotificationData(NotificationsID.ENERGY, "OBROTRA Unleashed", "Your fried chicken bucket is full! Tap to play.", 0);

	// Use this for initialization
	void Awake()
    {
        this.energySystemManager = EnergySystemManager.Instance;
	}

    void Start()
    {
        // Wait for the end of the frame so the plugins are ready
        StartCoroutine(CallPostStart());
    }

    private IEnumerator CallPostStart()
    {
        yield return new WaitForEndOfFrame();
        // Clears notifications left over from earlier sessions now that the app is running.
        this.KillAllNotifications();
        hasStarted = true;
    }

    void OnApplicationQuit()
    {
        // Quitting is handled exactly like going to the background, so reminders are scheduled on
        // exit too.
        this.OnApplicationPause(true);
    }

    void OnApplicationPause(bool pauseState)
    {
        // Skips scheduling when the post-start coroutine has not yet run and the tutorial flag is
        // false.
        if (!hasStarted && !GameDataLoader.GameData.showTutorial)
        { // game was suspended before it was even initialized
            return;
        }
        // true == out, false = in
        else if (pauseState)
        {
            OnApplicationFocusOut();
        }
        else
        {
            OnApplicationFocusIn();
        }
    }

    void OnApplicationFocusOut()
    {
        // A fresh list each time, so a later resume only cancels the notifications from the most
        // recent background switch.
        notificationsSet = new List<NotificationData>();
        SetEnergyNotification();
        SetCustomNotification1();
        SetCustomNotification2();
        SetCustomNotification3();
    }

    void OnApplicationFocusIn()
    {
        this.ClearSetNoitifications();
    }


    void KillAllNotifications()
    {
        foreach (NotificationsID id in Enum.GetValues(typeof(NotificationsID)))
        {
            LocalNotification.CancelNotification(id);
        }
    }

    void ClearSetNoitifications()
    {
        // Null before the app has first gone to the background, so resuming early has nothing to
        // cancel.
        if (notificationsSet == null)
            return;

        foreach (NotificationData set in notificationsSet)
        {
            LocalNotification.CancelNotification(set.id);
        }
    }

    void SetAndSend(NotificationData data)
    {
        // Recording before sending lets ClearSetNoitifications cancel the notification on resume.
        notificationsSet.Add(data);
        LocalNotification.SendNotification(data);
    }

    void SetCustomNotification1()
    {
        // Not enabled or not set
        if (!ConfigurationLoader.Configuration.notification1_enabled)
            return;

        // Get the days and convert it to seconds
        long delay = GetSecondsInDays(ConfigurationLoader.Configuration.notification1_trigger_days);
        NotificationData data = new NotificationData(NotificationsID.CUSTOM1, "OBROTRA Unleashed", ConfigurationLoader.Configuration.notification1_message, delay);

        this.SetAndSend(data);
    }

    void SetCustomNotification2()
    {
        // Not enabled or not set
        if (!ConfigurationLoader.Configuration.notification2_enabled)
            return;

        // Get the days and convert it to seconds
        long delay = GetSecondsInDays(ConfigurationLoader.Configuration.notification2_trigger_days);
        NotificationData data = new NotificationData(NotificationsID.CUSTOM2, "OBROTRA Unleashed", ConfigurationLoader.Configuration.notification2_message, delay);

        this.SetAndSend(data);
    }

    void SetCustomNotification3()
    {
        // Not enabled or not set
        if (!ConfigurationLoader.Configuration.notification3_enabled)
            return;

        // Get the days and convert it to seconds
        long delay = GetSecondsInDays(ConfigurationLoader.Configuration.notification3_trigger_days);
        NotificationData data = new NotificationData(NotificationsID.CUSTOM3, "OBROTRA Unleashed", ConfigurationLoader.Configuration.notification3_message, delay);

        this.SetAndSend(data);
    }

    long GetSecondsInDays(int days)
    {
        // The long literals keep the multiplication in 64-bit; for example, 2 days gives 172800
        // seconds.
        return (days * 24L * 60L * 60L);
    }

    void SetEnergyNotification()
    {
        // No reminder is needed when energy is already full.
        if (this.energySystemManager.IsFull())
            return;

        // The fractional part of the remaining time is dropped by the cast to long.
        long totalRecharge = (long)this.energySystemManager.TimeUntilFullyCharged.TotalSeconds;

        this.energyNotification.delay = totalRecharge;

        this.SetAndSend(this.energyNotification);
    }
}
