using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The challenge's countdown, made by the challenge scene when the challenge has a timer. The
/// challenge sets its seconds; they run down while the round is on and the game is not paused, and
/// Event_TimeFinished tells, once, that they are out. The round's end stops it.
/// </summary>
public class ChallengeTimer : MonoBehaviour, EventListener
{
    #region Events

    public delegate void ChallengeTimerDelegate();
    public static event ChallengeTimerDelegate Event_TimeFinished;

    #endregion

    #region Fields

    /// <summary>
    /// Shows the whole seconds left, e.g. 9.2 left shows "10".
    /// </summary>
    public Text timerText;

    private float timeLeft;
    private bool roundIsOn;

    #endregion

    #region Properties

    /// <summary>
    /// True from the first SetTimer on, also once the time is out.
    /// </summary>
    public bool TimerHasStarted { get; private set; }

    #endregion

    #region Unity Life Cycle

    void Awake()
    {
        Eve.Listen<E_RoundState>(Round, this);
    }

    void Update()
    {
        if (!roundIsOn || GameSceneManager.GameIsPaused || timeLeft <= 0f)
        {
            return;
        }

        timeLeft -= Time.deltaTime;
        timerText.text = Mathf.CeilToInt(Mathf.Max(timeLeft, 0f)).ToString();

        if (timeLeft <= 0f && Event_TimeFinished != null)
        {
            Event_TimeFinished();
        }
    }

    void OnDestroy()
    {
        Eve.CancelListener(this, "ChallengeTimer");
    }

    #endregion

    #region Methods

    public void SetTimer(float seconds)
    {
        timeLeft = seconds;
        TimerHasStarted = true;
        timerText.text = Mathf.CeilToInt(seconds).ToString();
    }

    #endregion

    #region Utility

    private void Round(BaseEvent bEvent)
    {
        E_RoundState roundEvent = bEvent as E_RoundState;

        roundIsOn = roundEvent.State == RoundState.GAME_STARTED;
    }

    #endregion
}
