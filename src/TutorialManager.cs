/*
 * Runs the first tutorial scene. Completed dialogs and closed info popups reveal the joystick,
 * gameplay panel, health display and buttons step by step. The first enemy death spawns a wave of
 * enemiesPerWave random enemies. After that, each death raises a shared counter, and each removal
 * from the swarm manager checks it. At the wave size, it spawns the next wave or, after the third,
 * opens the shop and queues dialogue 4. Player death loads a scene again, and Start resets the
 * static flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : GameSceneManager
{
    public TutorialThugBrain greenThug;
    public List<EnemyBase> enemies;
    public InteractableArea shopArea;
    public Animator shopEntranceAnimation;
    /// <summary>
    /// These fields are static, so they keep their values across scene loads; Start resets all
    /// three on each load.
    /// </summary>
    public static bool PlayerCantMove;
    public static bool PlayerCanAttack = true;

    public static bool showedHealthMessage;

    public static TutorialManager Instance { get { return _instance; } }
    public int enemiesPerWave = 4;
    private EnemyWaves wave;
    /// <summary>
    /// Counts deaths in the current wave. It is compared with enemiesPerWave on each swarm removal
    /// and reset to 0 whenever a wave starts.
    /// </summary>
    private int enemiesDiedCounter;
    private static TutorialManager _instance;
    /// <summary>
    /// Stays true until the first enemy death, which starts wave one instead of counting toward a
    /// wave.
    /// </summary>
    private bool firstEnemy = true;

    protected override void Awake()
    {
        base.Awake();
        PrefabMonoSingleton<UIDialogs>.Instance.Init();
        _instance = this;
    }

    void Start()
    {
        MonoSingleton<UIControlsManager>.Instance.ActivateJoystick(false);
        PlayerCanAttack = true;
        PlayerCantMove = false;
        showedHealthMessage = false;
    }

    void OnEnable()
    {
        // The events are static, so OnDisable removes the handlers to keep a disabled or destroyed
        // manager from still receiving them.
        UIDialogs.Event_DialogWithIdCompleted += UIDialogs_Event_DialogWithIdCompleted;
        InfoPopup.Event_InfoPopupClosed += InfoPopup_Event_InfoPopupClosed;
        EnemyBase.Event_Enemy_Died_By_Damage_Type += EnemyBase_Event_Enemy_Died_By_Damage_Type;
        SwarmManager.Event_EnemyRemovedFromSwarmManager += SwarmManager_Event_EnemyRemovedFromSwarmManager;
    }

    void OnDisable()
    {
        UIDialogs.Event_DialogWithIdCompleted -= UIDialogs_Event_DialogWithIdCompleted;
        InfoPopup.Event_InfoPopupClosed -= InfoPopup_Event_InfoPopupClosed;
        EnemyBase.Event_Enemy_Died_By_Damage_Type -= EnemyBase_Event_Enemy_Died_By_Damage_Type;
        SwarmManager.Event_EnemyRemovedFromSwarmManager -= SwarmManager_Event_EnemyRemovedFromSwarmManager;
    }

    public void ActivatGreenSoloThug()
    {
        greenThug.isActive = true;
    }

    void ActivateEnemyWave(int numberOfEnemies)
    {
        List<EnemyBase> enemyObjects = new List<EnemyBase>();

        // Picks with replacement, so a wave can hold the same entry more than once. Integer
        // Random.Range excludes the top, giving indices 0 to Count - 1, and an empty list makes
        // the lookup throw.
        for (int j = 0; j < numberOfEnemies; j++)
        {
            EnemyBase newEnemy = enemies[UnityEngine.Random.Range(0, enemies.Count)];
            enemyObjects.Add(newEnemy);
        }

        List<EnemyBase> thugs = MonoSingleton<GameSceneManager>.Instance.SpawnEnemies(enemyObjects);
        foreach (EnemyBase th in thugs)
        {
            th.isActive = true;
        }
    }

    protected override void PlayerDied()
    {
        // Replaces the base death handling with a load of the scene named here.
        LoadingManager.LoadScene("Tutorial Part 1");
    }

    private void UIDialogs_Event_DialogWithIdCompleted(string dialogId)
    {
        switch (dialogId)
        {
            case "TUTORIAL_DIALOGUE_2":
                // Dialogue 2 brings the player on screen and gives control, then shows how to use
                // the joystick.
                Player.PlaceOnscreen();
                MonoSingleton<UIControlsManager>.Instance.ActivateJoystick(true);
                MonoSingleton<UIController>.Instance.GameplayPanel.gameObject.SetActive(true);
                PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Tutorial Joystick use Popup", string.Empty, string.Empty, null, null);
                break;
            case "TUTORIAL_DIALOGUE_3":
                greenThug.SetAttackState();
                MonoSingleton<UIController>.Instance.GameplayPanel.healthAndBeast.gameObject.SetActive(true);
                break;
        }
    }

    private void InfoPopup_Event_InfoPopupClosed(string id)
    {
        switch (id)
        {
            case "Tutorial Health info Popup":
                MonoSingleton<UIController>.Instance.GameplayPanel.healthAndBeast.gameObject.SetActive(true);
                MonoSingleton<UIControlsManager>.Instance.ActivateAttackButton(true);
                MonoSingleton<UIControlsManager>.Instance.ActivateActionButton(true);
                MonoSingleton<UIControlsManager>.Instance.ActivateJoystick(true);
                break;
        }
    }

    private void SwarmManager_Event_EnemyRemovedFromSwarmManager(EnemyBase enemy)
    {
        // The check uses ==, so only a removal seen while the counter equals the wave size
        // advances the wave. With enemiesPerWave 4, removals after 1 to 3 counted deaths do
        // nothing here.
        if (enemiesDiedCounter == enemiesPerWave)
        {
            switch (wave)
            {
                // wave starts at WAVE1, the enum default 0, so the wave begun by the first death
                // is WAVE1. Three waves run before the shop opens.
                case EnemyWaves.WAVE1:
                    wave = EnemyWaves.WAVE2;
                    enemiesDiedCounter = 0;
                    ActivateEnemyWave(enemiesPerWave);
                    break;
                case EnemyWaves.WAVE2:
                    wave = EnemyWaves.WAVE3;
                    enemiesDiedCounter = 0;
                    ActivateEnemyWave(enemiesPerWave);
                    break;
                // The counter is reset here so a further removal does not start the shop
                // coroutine again.
                case EnemyWaves.WAVE3:
                    enemiesDiedCounter = 0;
                    shopArea.gameObject.SetActive(true);
                    shopEntranceAnimation.enabled = true;
                    StartCoroutine(ShowChatWithDelay());
                    break;
            }
        }
    }

    private void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
        enemiesDiedCounter += 1;
        // The very first death of any enemy starts wave one and re-enables the joystick. The
        // counter is zeroed so that death does not count toward the wave.
        if (firstEnemy)
        {
            ActivateEnemyWave(enemiesPerWave);
            MonoSingleton<UIControlsManager>.Instance.ActivateJoystick(true);
            firstEnemy = false;
            enemiesDiedCounter = 0;
        }
    }

    IEnumerator ShowChatWithDelay()
    {
        yield return new WaitForSeconds(2f);
        PrefabMonoSingleton<UIDialogs>.Instance.StartDialog("TUTORIAL_DIALOGUE_4");
    }

    private enum EnemyWaves
    {
        WAVE1 = 0,
        WAVE2 = 1,
        WAVE3 = 2
    }

}
