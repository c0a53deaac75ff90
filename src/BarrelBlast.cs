/*
 * Runs a barrel challenge: barrels are spawned at random points on Awake, a ChallengeTimer is set
 * to timeLimit on Start, and an ALL_ENEMIES_DIED round event completes it. It fails if the timer
 * finishes or if any enemy dies from damage other than EXPLOSION. A broken barrel is dropped from
 * the tracking list, and one new barrel is spawned whenever fewer than minimumNumberOfBarrels
 * remain.
 */
using System.Collections.Generic;
using UnityEngine;

public class BarrelBlast : DailyChallenge
{
    #region Fields

    public int numberOfBarrels;
    public LevelItem barrelPrefab;
    public float timeLimit = 10f;
    private ChallengeTimer timer;
    /// <summary>
    /// With 3, breaking a barrel when 3 are tracked leaves 2, and the handler spawns one to bring
    /// the count back to 3.
    /// </summary>
    public int minimumNumberOfBarrels = 3; // Force Minimum Barrels

    // Keep track of barrels
    private List<LevelItem> spawnedBarrels = new List<LevelItem>();

    #endregion

    #region Unity Life Cycle

    protected override void Awake()
    {
        base.Awake();

        SpawnBarrels(numberOfBarrels);
    }

    void OnEnable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type += EnemyBase_Event_Enemy_Died_By_Damage_Type;
        ChallengeTimer.Event_TimeFinished += ChallengeTimer_Event_TimeFinished;

        LevelItem.Event_Item_Broke += LevelItem_Event_Item_Broke;
    }

    protected override void Start()
    {
        base.Start();
        if (timer == null)
        {
            timer = FindObjectOfType<ChallengeTimer>();
        }
        timer.SetTimer(timeLimit);
    }

    void OnDisable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type -= EnemyBase_Event_Enemy_Died_By_Damage_Type;
        ChallengeTimer.Event_TimeFinished -= ChallengeTimer_Event_TimeFinished;

        LevelItem.Event_Item_Broke -= LevelItem_Event_Item_Broke;
    }

    #endregion

    #region Virtuals Overrides

    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
    }

    #endregion

    #region Utility

    private void SpawnBarrels(int count)
    {
        for (int i = 0; i < count; i++)
        {
            LevelItem barrel = Instantiate(barrelPrefab);
            barrel.transform.SetParent(transform);
            // The barrel is parented first and then given a world position from AIHelper, so it
            // sits at that point whatever the parent's transform.
            Vector2 point = AIHelper.GenerateNewPointInArea();
            barrel.transform.position = point;

            spawnedBarrels.Add(barrel);
        }
    }

    #endregion

    #region Event Handlers

    private void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
        // Every kill is judged, so a single kill by any other damage type ends the run.
        if (damageType != DamageType.EXPLOSION)
        {
            ChallengeFailed();
        }
    }

    void ChallengeTimer_Event_TimeFinished()
    {
        ChallengeFailed();
    }

    void LevelItem_Event_Item_Broke(LevelItem item)
    {
        // Remove from spawned list
        if (spawnedBarrels.Contains(item))
        {
            spawnedBarrels.Remove(item);
        }

        // Always force minimum items to spawn
        if (spawnedBarrels.Count < minimumNumberOfBarrels)
        {
            // Only one barrel is added per break, so the count is held where it is rather than
            // raised to the minimum: with 1 barrel and a minimum of 3, a break removes one and
            // adds one, leaving 1.
            SpawnBarrels(1);
        }
    }

    #endregion
}
