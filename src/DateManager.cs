/*
 * Static UTC date helpers. They count whole calendar days between dates, measure the time left
 * until a date or until the end of the current day, and test whether a given number of hours has
 * passed since a timestamp.
 */
using UnityEngine;
using System;

public class DateManager {

	public static int DaysSince(DateTime date)
    {
        // Only calendar dates are compared, so 23:59 yesterday and 00:00 yesterday both give 1.
        return (DateTime.UtcNow.Date - date.Date).Days;
    }

    public static TimeSpan RemainingTime(DateTime finalDate)
    {
        return finalDate - DateTime.UtcNow;
    }

    public static TimeSpan RemainingTimeInTheDay()
    {

        DateTime nowDate = DateTime.UtcNow;
        // This is the last tick of today, so at exactly midnight the result is one tick under 24
        // hours.
        DateTime tomorrowDate = DateTime.UtcNow.Date.AddDays(1).AddTicks(-1);
        return tomorrowDate - nowDate;
    }

    public static int DayOfYear()
    {
        DateTime nowDate = DateTime.UtcNow;        
        return nowDate.Date.DayOfYear;
    }

    public static bool IsNextDay(DateTime date)
    {
        DateTime nowDate = DateTime.UtcNow;
        // The result is true only for a difference of exactly one calendar day. The same day or
        // two days later both return false.
        if ((nowDate.Date - date.Date).Days == 1)
        {
            return true;
        }

        return false;
    }

    public static bool CheckIfTimePassed(DateTime? lastUpdatedTime, int hoursInterval, Action timePassedAction = null)
    {
        TimeSpan _timeSpan = TimeSpan.FromHours(hoursInterval);
        // A null lastUpdatedTime makes the difference null, so the method returns false and the
        // action is not invoked.
        TimeSpan? _timeDifference = (DateTime.UtcNow - lastUpdatedTime);

        // The comparison is strictly greater than. With hoursInterval 6, a gap of exactly 6:00:00
        // still returns false.
        if (_timeDifference.HasValue && _timeDifference.Value > _timeSpan)
        {
            if (timePassedAction != null)
            {
                timePassedAction();
            }
            return true;
        }
        else
        {
            return false;
        }
    }
}
