/*
 * Runs the third tutorial part as a chain of Eve events, popups and dialogs. Start equips the
 * guitar and fires a turn-weapon event, whose first arrival starts a timed thug spawner in Update.
 * Durability changes bring a warning popup, and at zero the broken popup, whose closing clears the
 * thugs and walks the player to the dwarf maker. Later popups swap in a special weapon and send
 * rapture victims to their points. When the special ability finishes, the thugs die and the camera
 * turns to the cart; after dialogue 7, player death loads part 4.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#region Tutorial Part 3

public class TutorialManagerPart3 : GameSceneManager, EventListener
{
    /// <summary>
    /// The most thugs from this spawner alive at once; removals from the swarm manager free slots.
    /// </summary>
    public int enemyLimit = 5;
    public TutorialAnimPart2 cartAnim;
    public TutorialDwarfMaker dwarfMaker;
    public List<TutorialThugBrain> enemyList = new List<TutorialThugBrain>();
    /// <summary>
    /// Holds thugs this spawner created that are still in the swarm manager. They are killed
    /// together when the weapon breaks or the special ability ends.
    /// </summary>
    public List<TutorialThugBrain> spawnedEnemies = new List<TutorialThugBrain>();
    public List<TutorialThugBrain> raptureVictims;
    /// <summary>
    /// Matched to raptureVictims by index, so it needs at least as many entries.
    /// </summary>
    public Transform[] pointsForRapture;

    /// <summary>
    /// Set by the first turn-weapon event, so later ones do not restart the spawner.
    /// </summary>
    private bool oneTimeActivateSpawnerAtTurn;
    /// <summary>
    /// Set when dialogue 7 completes, and decides whether player death loads part 4 or reloads part
    /// 3.
    /// </summary>
    private bool finalDeath;
    /// <summary>
    /// Starting at 1.5 with spawnRate 3, the first thug appears just over 1.5 s after the spawner
    /// starts. After that, one appears every 3 s while the count is under enemyLimit.
    /// </summary>
    private float timer = 1.5f;
    private float spawnRate = 3;
    /// <summary>
    /// How far left of the dwarf maker, on x, the player is walked to.
    /// </summary>
    private float weaponOffset = 2;
    /// <summary>
    /// Switches the spawner on and off. The first turn-weapon event sets it, and the broken weapon,
    /// its popup and the end of the special ability clear it.
    /// </summary>
    private bool isActive = false;
    private bool movePlayer = false;

	protected override void Awake () 
	{
        base.Awake();
        // These Eve listeners are registered with this as owner and released in OnDestroy.
        Eve.Listen<E_TurnWeapon>(TurnWeapon, this);
        Eve.Listen<E_WeaponDurabilityChanged>(DurabilityChanged,this);
	}

    void OnEnable()
    {
        UIDialogs.Event_DialogWithIdCompleted += UIDialogs_Event_DialogWithIdCompleted;
        InfoPopup.Event_InfoPopupClosed += InfoPopup_Event_InfoPopupClosed;
        SwarmManager.Event_EnemyRemovedFromSwarmManager += SwarmManager_Event_EnemyRemovedFromSwarmManager;
        SpecialWeapons.Event_SpecialABilityFinished += UIWheelSlot_Event_EnergyDepleted;
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1f);
        Eve.TriggerEvent(new E_InitWeapons(new List<string>() { "GUITAR" }));
        Eve.TriggerEvent(new E_TurnWeapon());
        CameraFollow.cameraFollowsThePlayer = false;
    }

    void Update()
    {
        // Spawn thugs one by one while the spawner is active
        if (!GameIsPaused && isActive)
        {
            // The timer advances only while below the limit. At the limit it holds its value, and
            // the next thug comes once a slot frees and the timer passes spawnRate.
            if (spawnedEnemies.Count < enemyLimit)
            {
                timer += Time.deltaTime;
                if (timer > spawnRate)
                {
                    SpawnThug();
                    timer = 0;
                }
            }
        }

        if (movePlayer)
        {
            // move Player next to dwarf maker
            Vector3 weaponPosition = new Vector3(dwarfMaker.transform.position.x - weaponOffset, dwarfMaker.transform.position.y, dwarfMaker.transform.position.z);
            if (weaponPosition.x > Player.transform.position.x && Player.Direction == Vector3.left)
            {
                Player.Flip();
            }
            else if (weaponPosition.x < Player.transform.position.x && Player.Direction == Vector3.right)
            {
                Player.Flip();
            }

            float _lastDistance = AIHelper.GetDistance(Player.transform.position, weaponPosition);
            // Within 0.1 of the point the walk stops and the fists animation plays; MoveTowards
            // still runs once more on that frame.
            if (_lastDistance < 0.1f)
            {
                movePlayer = false;
                Player.AnimatorBase.PlayAnimation(new string[] { "Fists Motion" });
            }

            AIHelper.MoveTowards(Player.transform, weaponPosition, Time.deltaTime, 6);
        }
        
    }

    void OnDisable()
    {
        UIDialogs.Event_DialogWithIdCompleted -= UIDialogs_Event_DialogWithIdCompleted;
        InfoPopup.Event_InfoPopupClosed -= InfoPopup_Event_InfoPopupClosed;
        SwarmManager.Event_EnemyRemovedFromSwarmManager -= SwarmManager_Event_EnemyRemovedFromSwarmManager;
        SpecialWeapons.Event_SpecialABilityFinished -= UIWheelSlot_Event_EnergyDepleted;
    }

    void OnDestroy()
    {
        Eve.CancelListener(this, "TutorialManagerPart2");
    }

    // Enemy Spawner

    private void SpawnThug()
    {
        // Integer Random.Range excludes the top, so only enemyList entries 0, 1 and 2 are ever
        // drawn.
        List<EnemyBase> enemyObjects = new List<EnemyBase>();
        enemyObjects.Add(enemyList[Random.Range(0, 3)]);  //random enemy
        List<EnemyBase> thugs = MonoSingleton<GameSceneManager>.Instance.SpawnEnemies(enemyObjects);
        foreach (EnemyBase th in thugs)
        {
            // Only spawned objects that are TutorialThugBrain get activated and counted toward
            // enemyLimit.
            var thug = th as TutorialThugBrain;
            if (thug != null)
            {
                thug.isActive = true;
                spawnedEnemies.Add(thug);
            }
        }      
    }

    private void UIWheelSlot_Event_EnergyDepleted()
    {
        isActive = false;
        StartCoroutine(WaitBeforeCardAnimation());
        // Unsubscribes itself so the card sequence starts only once; the later removal in
        // OnDisable then changes nothing.
        SpecialWeapons.Event_SpecialABilityFinished -= UIWheelSlot_Event_EnergyDepleted;
    }

    private void UIDialogs_Event_DialogWithIdCompleted(string dialogId)
    {
        if (dialogId == "TUTORIAL_DIALOGUE_7")
        {
            cartAnim.ActivateAssasins(true);
            finalDeath = true;
            Eve.TriggerEvent(new E_AutopickUp());
        }
    }

    private void InfoPopup_Event_InfoPopupClosed(string id)
    {
        switch (id)
        {
            case "Tutorial Special weapon Popup":
                // Replaces the guitar on the wheel with the special weapon and hides the dwarf
                // maker.
                Eve.TriggerEvent(new E_ClearWeaponWheel());
                Eve.TriggerEvent(new E_InitWeapons(new List<string>() { "HESUS TOAST" }));
                Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_ON));
                MonoSingleton<UIControlsManager>.Instance.ActivateWeaponSwapButton(true);
                PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Tutorial Weapon swap Popup", string.Empty, string.Empty, null, null);
                dwarfMaker.gameObject.SetActive(false);
                break;
            case "Tutorial Weapon swap Popup":
                PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Tutorial Special weapon info Popup", string.Empty, string.Empty, null, null);
                StartCoroutine(ActivateRaptureVictims());
                break;
            case "Tutorial Special weapon info Popup":
                PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Tutorial Special weapon explanation Popup", string.Empty, string.Empty, null, null);
                break;
            case "Tutorial Special weapon explanation Popup":
                Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_ON));
                PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Tutorial Special weapon use Popup", string.Empty, string.Empty, null, null);
                break;
            case "Tutorial Special weapon use Popup":
                // Closing the last popup in the special weapon chain sets every rapture victim
                // attacking.
                for (int i = 0; i < raptureVictims.Count; i++)
                {
                    raptureVictims[i].SetAttackState();
                }                
                break;
            case "Tutorial Weapon broken Popup":
                Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_OFF));
                dwarfMaker.gameObject.SetActive(true);
                // Thugs are killed and the spawner stopped before the player walks to the dwarf
                // maker three seconds later.
                for (int i = 0; i < spawnedEnemies.Count; i++)
                {
                    spawnedEnemies[i].KillTutorialThug();
                }
                isActive = false;
                StartCoroutine(MovePlayer());
                break;
        }
    }

    private void SwarmManager_Event_EnemyRemovedFromSwarmManager(EnemyBase enemy)
    {
        var thug = enemy as TutorialThugBrain;
        if (spawnedEnemies.Contains(thug))
        {
            spawnedEnemies.Remove(thug);
        }
    }

    private void TurnWeapon(BaseEvent bEvent)
    {
        MonoSingleton<UIControlsManager>.Instance.ActivateWeaponSwapButton(false);
        MonoSingleton<UIControlsManager>.Instance.ActivateAttackButton(true);
        MonoSingleton<UIControlsManager>.Instance.ActivateJoystick(true);
        MonoSingleton<UIControlsManager>.Instance.ActivateActionButton(true);
        if (!oneTimeActivateSpawnerAtTurn)
        {
            isActive = true;
            oneTimeActivateSpawnerAtTurn = true;
        }        
    }

    private void DurabilityChanged (BaseEvent bEvent)
    {
        E_WeaponDurabilityChanged e = bEvent as E_WeaponDurabilityChanged;

        // Only the exact values 0 and 3 show popups; other durability changes are ignored.
        if (e.Durability == 0 )
        {
            PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Tutorial Weapon broken Popup", string.Empty, string.Empty, null, null);
            isActive = false;
        }
        else if (e.Durability == 3)
        {
            PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Tutorial Weapon durability Popup", string.Empty, string.Empty, null, null);
        }
    }

    protected override void PlayerDied()
    {
        if (finalDeath)
        {
            cartAnim.ActivateAssasins(false);
            MonoSingleton<GameSceneManager>.Instance.Player.gameObject.SetActive(false);
            FadeToBlack_AnimationCompletedEvent();
        }
        else
        {
            LoadingManager.LoadScene("Tutorial Part 3");
        }        
    }

    private void FadeToBlack_AnimationCompletedEvent()
    {
        LoadingManager.LoadScene("Tutorial Part 4");
    }

    IEnumerator WaitBeforeCardAnimation()
    {
        yield return new WaitForSeconds(2);
        for (int i = 0; i < spawnedEnemies.Count; i++)
        {
            spawnedEnemies[i].KillTutorialThug();
        }
        Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_OFF));
        yield return new WaitForSeconds(1);
        CameraFollow.cameraFollowsThePlayer = true;
        CamFollow.Target = cartAnim.cameraPoint.transform;
        // startAnimation before the player moves
        cartAnim.StartAnimation();
        MonoSingleton<GameSceneManager>.Instance.Player.transform.position = new Vector3(-13.6f, -2.4f, 0);
    }

    IEnumerator ActivateRaptureVictims()
    {
        for (int i = 0; i < raptureVictims.Count; i++)
        {
            raptureVictims[i].gameObject.SetActive(true);
            // Victims appear one per frame, each sent toward its matching point after that frame
            // ends.
            yield return new WaitForEndOfFrame();
            raptureVictims[i].GoToRandomPoint(pointsForRapture[i].position);
        }
    }

    IEnumerator MovePlayer()
    {
        yield return new WaitForSeconds(3f);
        // After a 3 s pause, starts the walk animation and hands movement to Update.
        Player.AnimatorBase.PlayAnimation(new string[] { "Move" });
        movePlayer = true;
    }
}

#endregion
