using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds the fight's entities and runs the enemies in waves: a wave comes in when the one before
/// it is down, a few of its enemies attack while the rest swarm around the player, and a swarming
/// enemy that is hit (or charges) joins the attack. In a story round the enemies come from the
/// round's entry in the level resources (a separator parting the waves); when all are down
/// the round is won roundEndDelay seconds later, and an arena fight (Battle Lab, SlaughterHouse)
/// at once. A challenge's own rules end it.
/// </summary>
public class SwarmManager : MonoBehaviour, EventListener
{
    #region Events

    public delegate void SwarmManagerDelegate(EnemyBase enemy);

    public static event SwarmManagerDelegate Event_EnemyRemovedFromSwarmManager;

    #endregion

    #region Fields

    public int maxAttackingEnemies = 2;

    private readonly List<List<EnemyBase>> waves = new List<List<EnemyBase>>();
    private readonly List<EnemyBase> waveEnemies = new List<EnemyBase>();
    private List<string> weapons;
    private int currentWave;
    private int totalWaves;

    #endregion

    #region Properties

    public List<Entity> ActiveEntities { get; private set; } = new List<Entity>();
    public List<EnemyBase> SwarmingEnemies { get; private set; } = new List<EnemyBase>();
    public List<EnemyBase> ChargingEnemies { get; private set; } = new List<EnemyBase>();

    #endregion

    #region Unity LifeCycle

    void Awake()
    {
        Eve.Listen<E_EnemyDied>(EnemyDied, this);
        Eve.Listen<E_EnemyRequestsAgro>(AgroRequested, this);
    }

    /// <summary>
    /// A story round's enemies are in place, inactive, before the round starts, and its items when
    /// the level has them.
    /// </summary>
    void Start()
    {
        if (GameSceneManager.LevelInfo == null)
        {
            return;
        }

        LevelDataResources round = LevelDataLoader.GetLevelResources(GameSceneManager.LevelInfo.sceneName);
        if (round != null)
        {
            List<EnemyBase> enemies = new List<EnemyBase>();
            foreach (EntityLevelData entry in round.enemyPrefabs)
            {
                if (entry.isSeparator)
                {
                    enemies.Add(null);
                    continue;
                }

                for (int i = 0; i < entry.count; i++)
                {
                    enemies.Add(entry.Entity);
                }
            }

            MonoSingleton<GameSceneManager>.Instance.SpawnEnemies(enemies);
            if (GameSceneManager.LevelInfo.hasItems)
            {
                MonoSingleton<GameSceneManager>.Instance.SpawnItems(round.items);
            }
        }
    }

    void OnDestroy()
    {
        Eve.CancelListener(this, "SwarmManager");
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Queues the spawned enemies as waves (a null parts them) and brings in the first when no wave
    /// is on, or at once beside the wave that is on when none waits (the tutorial's spawns).
    /// </summary>
    public void InitializeEnemy(List<EnemyBase> enemies)
    {
        bool join = waveEnemies.Count > 0 && waves.Count == 0;
        List<EnemyBase> wave = new List<EnemyBase>();
        foreach (EnemyBase enemy in enemies)
        {
            if (enemy == null)
            {
                AddWave(wave);
                wave = new List<EnemyBase>();
                continue;
            }

            if (weapons != null)
            {
                enemy.InitWeapons(weapons);
            }

            enemy.gameObject.SetActive(false);
            wave.Add(enemy);
        }

        AddWave(wave);

        if (waveEnemies.Count == 0 || join)
        {
            NextWave();
        }
    }

    public void FromSwarmingToAgro(EnemyBase enemy)
    {
        SwarmingEnemies.Remove(enemy);
        enemy.SwarmStatus = SwarmStatus.ATTACKING;
    }

    /// <summary>
    /// The weapons the player took into the fight, for the enemies' hit effects.
    /// </summary>
    public void EquipWeapons(List<string> weapons)
    {
        this.weapons = weapons;

        foreach (EnemyBase enemy in waveEnemies)
        {
            enemy.InitWeapons(weapons);
        }

        foreach (List<EnemyBase> wave in waves)
        {
            foreach (EnemyBase enemy in wave)
            {
                enemy.InitWeapons(weapons);
            }
        }
    }

    /// <summary>
    /// Removes every enemy, on and queued, from the scene.
    /// </summary>
    public void ClearScene()
    {
        foreach (Entity entity in ActiveEntities)
        {
            if (entity is EnemyBase)
            {
                Destroy(entity.gameObject);
            }
        }

        foreach (List<EnemyBase> wave in waves)
        {
            waveEnemies.AddRange(wave);
        }

        foreach (EnemyBase enemy in waveEnemies)
        {
            Destroy(enemy.gameObject);
        }

        ActiveEntities.RemoveAll(entity => entity is EnemyBase);
        SwarmingEnemies.Clear();
        ChargingEnemies.Clear();
        waveEnemies.Clear();
        waves.Clear();
        currentWave = totalWaves = 0;
    }

    #endregion

    #region Private Methods

    private void AddWave(List<EnemyBase> wave)
    {
        if (wave.Count > 0)
        {
            waves.Add(wave);
            totalWaves++;
        }
    }

    /// <summary>
    /// The first maxAttackingEnemies of the wave attack, the others swarm.
    /// </summary>
    private void NextWave()
    {
        if (waves.Count == 0)
        {
            return;
        }

        List<EnemyBase> wave = waves[0];
        waves.RemoveAt(0);
        currentWave++;

        foreach (EnemyBase enemy in wave)
        {
            enemy.SwarmStatus = waveEnemies.Count < maxAttackingEnemies ? SwarmStatus.ATTACKING : SwarmStatus.SWARMING;
            if (enemy.SwarmStatus == SwarmStatus.SWARMING)
            {
                SwarmingEnemies.Add(enemy);
            }

            waveEnemies.Add(enemy);
            enemy.gameObject.SetActive(true);
        }

        Eve.TriggerEvent(new E_WaveUIUpdate(currentWave, totalWaves));
    }

    private void AgroRequested(BaseEvent bEvent)
    {
        E_EnemyRequestsAgro request = bEvent as E_EnemyRequestsAgro;

        if (request.Aggro == Aggro.GET)
        {
            FromSwarmingToAgro(request.Enemy);
        }
        else if (!SwarmingEnemies.Contains(request.Enemy))
        {
            request.Enemy.SwarmStatus = SwarmStatus.SWARMING;
            SwarmingEnemies.Add(request.Enemy);
        }
    }

    /// <summary>
    /// A beaten enemy leaves the fight for good; a swarming one takes its place in the attack, and
    /// the next wave comes when this one is down.
    /// </summary>
    private void EnemyDied(BaseEvent bEvent)
    {
        EnemyBase enemy = (bEvent as E_EnemyDied).enemy;

        if (!waveEnemies.Remove(enemy))
        {
            return;
        }

        ActiveEntities.Remove(enemy);
        SwarmingEnemies.Remove(enemy);
        ChargingEnemies.Remove(enemy);
        enemy.gameObject.SetActive(false);

        if (Event_EnemyRemovedFromSwarmManager != null)
        {
            Event_EnemyRemovedFromSwarmManager(enemy);
        }

        int attacking = waveEnemies.FindAll(e => e.SwarmStatus != SwarmStatus.SWARMING).Count;
        while (attacking < maxAttackingEnemies && SwarmingEnemies.Count > 0)
        {
            FromSwarmingToAgro(SwarmingEnemies[0]);
            attacking++;
        }

        if (waveEnemies.Count == 0)
        {
            if (waves.Count > 0)
            {
                NextWave();
            }
            else
            {
                Eve.TriggerEvent(new E_RoundState(RoundState.ALL_ENEMIES_DIED));

                if (GameSceneManager.LevelInfo != null)
                {
                    StartCoroutine(RoundWon(GameSceneManager.LevelInfo.roundEndDelay));
                }
                else if (LoadingManager.ActiveScene == "Battlelab" || LoadingManager.ActiveScene == "SlaughterHouse")
                {
                    StartCoroutine(RoundWon(0f));
                }
            }
        }
    }

    private IEnumerator RoundWon(float delay)
    {
        yield return new WaitForSeconds(delay);

        if (GameSceneManager.GameState == RoundState.ALL_ENEMIES_DIED)
        {
            Eve.TriggerEvent(new E_RoundState(RoundState.GAME_COMPLETED));
        }
    }

    #endregion
}
