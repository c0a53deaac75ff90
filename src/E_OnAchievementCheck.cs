using UnityEngine;

public class E_OnAchievementCheck : BaseEvent
{
    public AchiementsObserver.OBROTRAAchievements id;
    public int stepsCount;

    /// <summary>
    /// The step count defaults to 1.
    /// </summary>
    public E_OnAchievementCheck(AchiementsObserver.OBROTRAAchievements _id, int _steps = 1)
    {
        stepsCount = _steps;
        id = _id;
    }
}
