using BlackfireStudio;
using UnityEngine;

public class CameraFreeze : MonoBehaviour
{
    /// <summary>
    /// OFF stops the coverage from changing, though the last value stays on screen.
    /// </summary>
    private enum FrostState
    {
        OFF,
        FROST,
        DEFROST
    }

    private float timer;
    private float totalTime;
    private CaptainWizard wizard;

    private Frost frostScript;
    private FrostState frostState;

    public bool IsFreezing
    {
        get
        {
            return this.frostState == FrostState.FROST ? true : false;
        }
    }

    void Awake()
    {
        frostScript = GetComponent<Frost>();
    }

    void Start()
    {
        timer = 0.0f;
    }

	/// <summary>
	/// Coverage moves only while the wizard is in WizardFrost and the game is not paused.
	/// </summary>
	void Update()
	{
        if (!GameSceneManager.GameIsPaused)
        {
            if (wizard != null && wizard.CurrentState is WizardFrost)
            {
                if (frostState == FrostState.FROST)
                {
                    timer += Time.deltaTime;
                    // Coverage is timer / totalTime, so with total 4 it reaches 1 after 4 seconds.
                    // The player dies on the frame after coverage reaches 1.0.
                    if (frostScript.coverage < 1.0f)
                    {
                        frostScript.coverage = timer / totalTime;
                    }
                    else
                    {
                        Gameover();
                    }
                }
                else if (frostState == FrostState.DEFROST)
                {
                    timer = Mathf.Max(0.0f, timer - Time.deltaTime);
                    // Defrost winds the same timer down, so coverage falls back at the same rate.
                    frostScript.coverage = timer / totalTime;
                }
            }
        }
	}

    /// <summary>
    /// total is the time in seconds for the screen to freeze completely. It should not be zero,
    /// since the coverage divides by it.
    /// </summary>
    public void Init(CaptainWizard Wizard, float total)
    {
        wizard = Wizard;
        totalTime = total;
    }

    public void DisableFrost()
    {
        frostState = FrostState.OFF;
    }

    public void Frost()
    {
        frostState = FrostState.FROST;
    }

    public void Defrost()
    {
        frostState = FrostState.DEFROST;
    }

    /// <summary>
    /// A full frost kills a live player in his own shape once, by his own death path, while the
    /// round is in play (a form, or a dead player whose health the lost round has restored, it
    /// spares): it stops and clears, so after a continue it creeps again only from the next frost.
    /// </summary>
    private void Gameover()
    {
        frostState = FrostState.OFF;
        timer = 0.0f;
        frostScript.coverage = 0.0f;
        var player = GameSceneManager.Instance.Player as Player;
        if (GameSceneManager.GameState == RoundState.GAME_STARTED && player != null && player.LifeValue > 0)
            player.DrainHealth(0f);
    }
}
