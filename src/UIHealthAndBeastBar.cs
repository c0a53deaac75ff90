/*
 * Drives the player's health bar, damage head sprite and beast bar from game events and the
 * pressure-touch gesture. Health events map health onto a fill range. Beast points build up until
 * the bar is full, which shows the beast button and swaps in the beast head. After
 * TransformToBeastMode fires ENABLE_BEAST, a later BEAST state event starts the drain. Update then
 * empties the bar over beastModeDuration seconds and fires ENABLE_OBROTRA. currentBeastValue,
 * currentHealth, decreaseBar and timer are shared between the event handlers and Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHealthAndBeastBar : MonoBehaviour, EventListener
{
    public Image hitPoints;
    public Image head;

    public Image beastBar;
    public Image beastHead;

    public Sprite normal;
    public Sprite damageOne;
    public Sprite damageTwo;
    public Sprite damageThree;
    public Sprite damageFour;

    bool decreaseBar = false;
    bool canBeastBarIncreased = true;


    public float beastModeDuration = 8;

    float currentBeastValue = 0;
    float currentHealth = 0;
    /// <summary>
    /// Fill used when the health bar is reset to full; also the starting value of currentHealth.
    /// </summary>
    float startPoint = 0.96f;

    float timer;


    void Awake()
    {
        Eve.Listen<E_TransformToBeastMode>(StartDecreasingBar, this);
        Eve.Listen<E_ResetHealthBar>(ResetHealth, this);
        Eve.Listen<E_ResetBeastBar>(ResetBeastBar, this);
        Eve.Listen<E_PlayerHealth>(HealthHaveChanged, this);
        Eve.Listen<E_RoundState>(RoundCompleted, this);
        currentHealth = startPoint;
    }

    void OnEnable()
    {
        // Pressure touch triggers TransformToBeastMode only while this object is enabled.
        PressureTouch.Event_PressureTouch += TransformToBeastMode;
    }

    void OnDisable()
    {
        PressureTouch.Event_PressureTouch -= TransformToBeastMode;
    }

    void Start()
    {
        if (LoadingManager.ActiveScene == "Tutorial Part 1" 
            || LoadingManager.ActiveScene == "Tutorial Part 3")
        {
            // In tutorial parts 1 and 3, the beast bar never fills.
            canBeastBarIncreased = false;
        }
    }

    void Update()
    {
        // The drain pauses with the game because the timer only advances here.
        if (!GameSceneManager.GameIsPaused)
        {
            if (decreaseBar)
            {
                timer -= Time.deltaTime;

                if (timer > 0)
                {
                    // For example, with the default 8 s, after 2 s the timer is 6 and the fill is
                    // 0.75.
                    beastBar.fillAmount = timer / beastModeDuration;
                }
                else
                {
                    decreaseBar = false;
                    currentBeastValue = 0;
                    timer = beastModeDuration;
                    // Redraws the health bar from currentHealth, replacing the full display shown
                    // while transformed.
                    ResetHealth(false);
                    Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.ENABLE_OBROTRA));
                }
            }
        }
    }

    void OnDestroy()
    {
        Eve.CancelListener(this, "UIHealthAndBeastBar");
    }
    #region Health Bar

    public void UpdateHealth(float health)
    {
        // Maps 0..100 health onto fill 0.21..0.91: 100 gives 0.91, 50 gives 0.56 (damageThree
        // head), and 0 gives 0.21.
        float pct = health / 100 * 100;
        currentHealth = pct / 100 * 0.7f + 0.21f;
        hitPoints.fillAmount = currentHealth;
        UpdateHeadState(currentHealth);
    }
    #endregion


    #region Beast Bar

    public void UpdateBeastBar(float beastValue)
    {
        if (canBeastBarIncreased)
        {
            currentBeastValue += beastValue;
            // Points use a 0..100 scale, so 25 then 75 fills the bar; currentBeastValue can keep
            // growing past 100.
            beastBar.fillAmount = currentBeastValue / 100;

            if (beastBar.fillAmount >= 1)
            {
                MonoSingleton<UIControlsManager>.Instance.CurrentControls.BeastButton.Show();

                // Counts readiness once per fill, because beastHead stays enabled until beast mode
                // starts or the game ends.
                if (!beastHead.enabled)
                {
                    AnalyticsHelper.CountBeastReady();
                }
				
                beastHead.enabled = true;
                head.enabled = false;

				// Shows the explanation popup only while the tutorial flag is unset and outside
				// tutorial parts 1 and 3, then records that it was shown.
				if(!TutorialDataLoader.TutorialData.hasShowUnleashedBarInfo
				   && LoadingManager.ActiveScene != "Tutorial Part 1"
                   && LoadingManager.ActiveScene != "Tutorial Part 3")
                {
					PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Tutorial Beast Unleashed button Popup", string.Empty, string.Empty, null, null);
					TutorialDataLoader.BeastUnleashedInfoShowed();
                }
            }
        }
    }

    #endregion

    void ResetHealth(bool state)
    {
        if (state)
        {
            hitPoints.fillAmount = startPoint;
            UpdateHeadState(startPoint);
        }
        else
        {
            hitPoints.fillAmount = currentHealth;
            UpdateHeadState(currentHealth);
        }
    }

    void UpdateHeadState(float health)
    {
        // The thresholds step the sprite down from normal; a value of 0.35 or less leaves the
        // current sprite in place.
        if (health >= 0.9f)
            head.sprite = normal;
        else if (health > 0.77f)
            head.sprite = damageOne;
        else if (health > 0.63f)
            head.sprite = damageTwo;
        else if (health > 0.49f)
            head.sprite = damageThree;
        else if (health > 0.35f)
            head.sprite = damageFour;
    }

    public void TransformToBeastMode()
    {
		// Requires health above zero, since UpdateHealth gives 0.21 for 0 health.
		if (currentHealth > 0.21f) {
			head.enabled = true;
            MonoSingleton<UIControlsManager>.Instance.CurrentControls.BeastButton.Hide();
            // Shows full health while transformed; currentHealth is kept for the redraw when the
            // drain ends.
            ResetHealth(true);
            beastHead.enabled = false;
            MissionDataLoader.CheckIfMissionIsCompleted ("A9");
            Eve.TriggerEvent (new E_TransformToBeastMode (OBROTRAState.ENABLE_BEAST));
            AnalyticsHelper.CountBeastActive ();
        }
    }

    void StartDecreasingBar(BaseEvent bEvent)
    {
        E_TransformToBeastMode eEvent = (E_TransformToBeastMode)bEvent;

        switch (eEvent.State)
        {
            // Starts the drain in Update from the full beastModeDuration.
            case OBROTRAState.BEAST:
                decreaseBar = true;
                timer = beastModeDuration;
                break;
            case OBROTRAState.ENABLE_COCK:
            case OBROTRAState.ENABLE_ASMUND:
                MonoSingleton<UIControlsManager>.Instance.CurrentControls.BeastButton.Hide();
                break;
            case OBROTRAState.DISABLE_COCK:
            case OBROTRAState.DISABLE_ASMUND:
                // Back only on a full bar, as the bar's filling shows it.
                if (currentBeastValue >= 100)
                {
                    MonoSingleton<UIControlsManager>.Instance.CurrentControls.BeastButton.Show();
                }
                break;
        }
    }

    void ResetHealth(BaseEvent bEvent)
    {
        E_ResetHealthBar eEvent = (E_ResetHealthBar)bEvent;

        ResetHealth(eEvent.ResetHealth);
    }

    void ResetBeastBar(BaseEvent bEvent)
    {
        E_ResetBeastBar eEvent = (E_ResetBeastBar)bEvent;

        if (eEvent.ResetBeastBar)
        {
            currentBeastValue = 0;
            beastBar.fillAmount = 0;
        }
    }

    void HealthHaveChanged(BaseEvent bEvent)
    {
        E_PlayerHealth eEvent = (E_PlayerHealth)bEvent;

        UpdateHealth(eEvent.Health);
    }

    void RoundCompleted(BaseEvent bEvent)
    {
        E_RoundState eEvent = bEvent as E_RoundState;

        switch(eEvent.State)
        {
            case RoundState.ALL_ENEMIES_DIED:
                MonoSingleton<UIControlsManager>.Instance.CurrentControls.BeastButton.Hide();
                break;
            case RoundState.GAME_COMPLETED:
            case RoundState.GAME_LOST:
                // Stops any drain, clears beast points and restores the normal head; the bar's
                // fill amount is left as it was.
                decreaseBar = false;
                beastHead.enabled = false;
                head.enabled = true;
                MonoSingleton<UIControlsManager>.Instance.CurrentControls.BeastButton.Hide();

                currentBeastValue = 0;
                timer = beastModeDuration;
                break;
        }
    }
}
