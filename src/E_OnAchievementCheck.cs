/*
 * Event naming an achievement and a step count, which is 1 when the caller omits it.
 */
using UnityEngine;

public class E_OnAchievementCheck : BaseEvent
{
    public PlatformAchievementId id;
    public int stepsCount;

    public E_OnAchievementCheck(PlatformAchievementId _id, int _steps = 1)
    {
        stepsCount = _steps;
        id = _id;
    }
}
