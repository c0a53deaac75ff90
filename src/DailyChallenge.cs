/*
 * Base for the challenges: it listens for E_RoundState events, routes each state to a virtual
 * hook, and gives subclasses ChallengeCompleted and ChallengeFailed. The challenge ID comes from
 * ChallengeCard's static selection at Start. isFailed and isCompleted guard each other: once
 * failed, completion is ignored, and once completed, a failure is still recorded but no failure
 * popup appears. Of the hooks, only GameCompleted and GameLost have a body here, marking
 * completion and failing respectively.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class DailyChallenge : MonoBehaviour, EventListener
{
    #region Fields

    private string ID = string.Empty;
    private bool isCompleted;
    private bool isFailed;

    #endregion

    #region Unity LifeCycle

    protected virtual void Awake()
    {
        Eve.Listen<E_RoundState>(Round, this);
    }

    protected virtual void Start()
    {
        // Read in Start, so a subclass that overrides Start has to call base.Start to get the ID.
        ID = ChallengeCard.SelectedChalengeID;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Records the completion under the selected ID, shows the popup, then sets isCompleted through
    /// GameCompleted; a failed challenge stays failed.
    /// </summary>
    protected void ChallengeCompleted()
    {
        if (isFailed)
        {
            return;
        }
        ChallengeDataLoader.ChallengeCompleted(ID);

        PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Challenge Completed Popup", "Challenge Complete", "congratz!", null, delegate
        {
            EventBuilder.Build(AdCategories.IS.DAILY_COMPLETE_GP, AdActions.IS.HOME, new Dictionary<string, object>()
            {
                { "filter-name", ID }
            });
        });
        // GameCompleted is virtual; an override that skips base leaves isCompleted false, and a
        // later failure would then still show its popup.
        GameCompleted();
    }

    protected void ChallengeFailed()
    {
        // Set even after completion, so any later ChallengeCompleted call returns early.
        isFailed = true;
        if (!isCompleted)
        {
            PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Challenge Failed Popup", "Challenge failed", "sucka!", null, delegate
            {
                EventBuilder.Build(AdCategories.IS.DAILY_FAILED_GP, AdActions.IS.HOME, new Dictionary<string, object>()
                {
                    { "filter-name", ID }
                });
            });
        }
    }

    #endregion

    #region Virtuals

    protected virtual void GameStarted()
    {
    }

    protected virtual void AllEnemiesDied()
    {
    }

    protected virtual void GameCompleted()
    {
        isCompleted = true;
    }

    protected virtual void GameLost()
    {
        ChallengeFailed();
    }

    #endregion

    #region Utility

    private void Round(BaseEvent bEvent)
    {
        E_RoundState roundEvent = bEvent as E_RoundState;

        switch (roundEvent.State)
        {

            case RoundState.GAME_STARTED:
                {
                    GameStarted();
                    break;
                }
            case RoundState.ALL_ENEMIES_DIED:
                {
                    AllEnemiesDied();
                    break;
                }
            case RoundState.GAME_LOST:
                {
                    GameLost();
                    break;
                }
            case RoundState.GAME_COMPLETED:
                {
                    GameCompleted();
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    #endregion
}
