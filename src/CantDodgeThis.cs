/*
 * Hides the action button when enabled, so the round has to be cleared without it; an
 * ALL_ENEMIES_DIED round event completes the challenge.
 */
using UnityEngine;

public class CantDodgeThis : DailyChallenge
{
    #region Unity Life Cycle

    void OnEnable()
    {
        MonoSingleton<UIControlsManager>.Instance.ActivateActionButton(false);
    }

    void OnDisable()
    {

    }

    #endregion

    #region Virtuals

    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
    }

    #endregion
}
