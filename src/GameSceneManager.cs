/*
 * Per-scene game controller, reached as a singleton. In Awake it subscribes to the pause,
 * round-state and player-death events, loads the level data for the active scene, and fills in any
 * unset scene references. It then prepares the pickup pools and the spawn points. Spawning methods
 * clone enemies at random spawn points and items inside the Area's player bounds. Round-state
 * events update the static GameState. When all enemies die, active illumi pickups are returned to
 * their pool and credited, and a player death raises GAME_LOST after the level's delay. Subclasses
 * supply mode behaviour through FeedEnemySelection and SetMode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameSceneManager : MonoSingleton<GameSceneManager>, EventListener
{
    /// <summary>
    /// This is static, so it is shared with every subclass and instance. It is reassigned in each
    /// Awake, and it stays null if no level matches the active scene.
    /// </summary>
    protected static LevelData level = null;
    public PickableItemsManager pickUpItems = new PickableItemsManager();

    /// <summary>
    /// Reset to false in every Awake, so a new scene never starts paused from a previous one.
    /// </summary>
    private static bool gameIsPaused;
    public PlayerBase Player { get; set; }
    public Area ActiveArea { get; private set; }

    public CameraFollow CamFollow { get; protected set; }
    public CameraOverlayEffects Overlays { get; protected set; }
    public SwarmManager SwarmManager { get; protected set; }
    public SpawnPointsManager SpawnPointsManager { get; protected set; }    

    public static bool GameIsPaused { get { return gameIsPaused; } }
    public static LevelData LevelInfo { get { return level; } }
    public static RoundState GameState { get; set; }


    protected virtual void Awake()
    {
        Resources.UnloadUnusedAssets();
        Eve.Listen<E_GameIsPaused>(Pause, this);
        Eve.Listen<E_RoundState>(Round, this);
        Eve.Listen<E_PlayerDied>(PlayerDied, this);
        level = LevelDataLoader.GetLevelDetailsbySceneName(LoadingManager.ActiveScene);
        
        // Each lookup runs only while its reference is still unset, so values assigned earlier are
        // kept.
        if (Player == null)
            Player = FindObjectOfType<Player>();
        if (CamFollow == null)
            CamFollow = FindObjectOfType<CameraFollow>();
        if (Overlays == null)
            Overlays = FindObjectOfType<CameraOverlayEffects>();
        if (SpawnPointsManager == null)
            SpawnPointsManager = FindObjectOfType<SpawnPointsManager>();
        if (ActiveArea == null)
            ActiveArea = GameObject.FindGameObjectWithTag("Area").GetComponent<Area>();

        // The swarm manager is taken from this same GameObject, not searched for in the scene.
        SwarmManager = GetComponent<SwarmManager>();
        pickUpItems.InstatiatePools(transform);

        // SpawnEnemies draws points from this manager, so Init has to run before any spawning.
        SpawnPointsManager.Init();
        gameIsPaused = false;
    }

    void OnApplicationFocus(bool isResumed)
    {
        // This is logged on every focus change, whether focus is gained or lost.
        AnalyticsHelper.LogIllumiesCollected(AdCategories.IS.APP_CLOSE_GP);

        if (isResumed)
        {
            // Focus coming back during a running round opens the pause panel. In any other state
            // nothing happens.
            switch (GameState)
            {
                case RoundState.GAME_STARTED:                    
                    PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Pause Panel");
                    break;
            }
        }            
    }

    /// <summary>
    /// Clones each prefab at a random spawn point under a new "Enemies" holder, attaches its UI,
    /// and hands the full list to the swarm manager. Null entries are kept in place, so the result
    /// matches the input index for index. For example, [A, null, B] becomes [cloneA, null, cloneB].
    /// </summary>
    public List<EnemyBase> SpawnEnemies(List<EnemyBase> levelEnemies)
    {
        GameObject enemiesHolder = new GameObject("Enemies");
        enemiesHolder.transform.SetParent(transform);

        Vector3 lastPos = Vector3.zero;
        List<EnemyBase> validEnemies = new List<EnemyBase>();

        foreach (EnemyBase enemy in levelEnemies)
        {
            if (enemy == null)
            {
                validEnemies.Add(enemy);
                continue;
            }

            SpawnPoint currentSpawnPoint = SpawnPointsManager.GetRandomPointBasedOnLevelSetup();
            // A point is redrawn only while it equals the previous enemy's position. Enemies that
            // are not next to each other in the list can still share a point.
            while (currentSpawnPoint.Position == lastPos)
            {
                currentSpawnPoint = SpawnPointsManager.GetRandomPointBasedOnLevelSetup();
            }
            lastPos = currentSpawnPoint.Position;

            EnemyBase spawnedEnemy = Instantiate(enemy, lastPos, Quaternion.identity) as EnemyBase;
            spawnedEnemy.spawnPoint = currentSpawnPoint;
            spawnedEnemy.transform.SetParent(enemiesHolder.transform);
            AddEnemyUI(spawnedEnemy);
            validEnemies.Add(spawnedEnemy);
        }

        SwarmManager.InitializeEnemy(validEnemies);

        return validEnemies;
    }

    /// <summary>
    /// Places two or three random item prefabs, repeats allowed, at random spots within the player
    /// bounds under a new "Items" holder. Each new item is pushed at least 5 units away from each
    /// earlier item, checked one item at a time. The clones are not returned.
    /// </summary>
    public void SpawnItems(List<Entity> items)
    {
        GameObject itemsHolder = new GameObject("Items");
        itemsHolder.transform.SetParent(transform);

        List<Entity> spawnedItems = new List<Entity>();

        // The integer Random.Range excludes its upper bound, so this gives 2 or 3.
        int itemsCount = Random.Range(2, 4);

        for (int i = 0; i < itemsCount; i++)
        {
            int index = Random.Range(0, items.Count);
            Entity item = Instantiate(items[index]);
            item.transform.SetParent(itemsHolder.transform);

            float x = Random.Range(ActiveArea.PlayerBounds.min.x, ActiveArea.PlayerBounds.max.x);
            float y = Random.Range(ActiveArea.PlayerBounds.min.y, ActiveArea.PlayerBounds.max.y);
            item.transform.position = new Vector2(x, y);

            int j = 0;
            while (j < spawnedItems.Count)
            {
                // Rerolls only while the item is within 5 units of item j, and then moves on to
                // the next j.
                while (AIHelper.GetDistance(item.transform.position, spawnedItems[j].transform.position) < 5f)
                {
                    x = Random.Range(ActiveArea.PlayerBounds.min.x, ActiveArea.PlayerBounds.max.x);
                    y = Random.Range(ActiveArea.PlayerBounds.min.y, ActiveArea.PlayerBounds.max.y);
                    item.transform.position = new Vector2(x, y);
                }

                j++;
            }

            spawnedItems.Add(item);
        }
    }

    public void SetCamera(CameraFollow cam)
    {
        // Keeps an existing camera. Only the first camera supplied fills an empty slot.
        if (CamFollow == null)
            CamFollow = cam;
    }

    public void AddEnemyUI(EnemyBase spawnedEnemy)
    {
        // These two enemy names get no health or status decoration at all.
        if (spawnedEnemy.Name == "Chicken Gold" || spawnedEnemy.Name == "Chicken Normal")
            return;

        GameObject[] content = { Resources.Load<GameObject>("Prefabs/Game/EnemyDecorations") };        
        GameObject ui = Instantiate(content[0]);
        spawnedEnemy.enemyUI = ui.GetComponentInChildren<EnemyUI>();
        ui.transform.SetParent(spawnedEnemy.transform);

        // With a "UI Point" child, the decoration sits at that child's world position. Without
        // one, it sits 1.5 units above the enemy's pivot.
        Transform UIPosition = spawnedEnemy.transform.FindChild("UI Point");
        if (UIPosition != null)
        {
            ui.transform.localPosition = Vector3.zero;
            ui.transform.position = UIPosition.position;
        }
        else
        {            
            ui.transform.localPosition = new Vector3(0, 1.5f, 0);
        }

        // Runs only after enemyUI has been assigned above.
        spawnedEnemy.InitHealth();
        // The decoration prefab must contain a child named "Person Zapped".
        spawnedEnemy.specialBehavior.ElectrifiedState.electrified = ui.transform.FindChild("Person Zapped").gameObject;
    }

    public void SetCameraToFollow(PlayerBase player)
    {
        Player = player;
        CamFollow.Target = player.transform;
    }
    
    /// <summary>
    /// Returns a uniform random point inside the player bounds, with z fixed at 0.
    /// </summary>
    public Vector3 GetRandomWalkableAreaPoint()
    {
        Vector3 min = ActiveArea.PlayerBounds.min;
        Vector3 max = ActiveArea.PlayerBounds.max;
        float randomX = Random.Range(min.x, max.x);
        float randomY = Random.Range(min.y, max.y);
        return new Vector3(randomX, randomY, 0);
    }
    
    /// <summary>
    /// Both hooks do nothing here. BattleLabManager overrides them to build and spawn its enemy
    /// list.
    /// </summary>
    public virtual void FeedEnemySelection(List<EnemyEntry> enemies) { }

    public virtual void SetMode() { }

    /// <summary>
    /// Takes an illumi from the pool and places it 3 units from the enemy on the side opposite its
    /// facing: +3 x when facing left, -3 x otherwise. It then pulls x back 1 unit inside the player
    /// bounds if needed. For example, with min.x -10 and a right-facing enemy at -12, x becomes -15
    /// and is clamped to -9. y is not clamped.
    /// </summary>
    public void SpawnIllumi(EnemyBase enemy)
    {
        if (pickUpItems.IllumiPool != null)
        {
            IllumiPickUp illuInstance = MonoSingleton<GameSceneManager>.Instance.pickUpItems.IllumiPool.Dequee;
            if (illuInstance != null)
            {
                illuInstance.gameObject.SetActive(true);
                Vector3 spawningIlluPosition;
                if (enemy.Direction == Vector3.left)
                    spawningIlluPosition = new Vector3(enemy.transform.position.x + 3.0f, enemy.transform.position.y, enemy.transform.position.z);
                else
                    spawningIlluPosition = new Vector3(enemy.transform.position.x + -3.0f, enemy.transform.position.y, enemy.transform.position.z);

                if (spawningIlluPosition.x < MonoSingleton<GameSceneManager>.Instance.ActiveArea.PlayerBounds.min.x)
                    spawningIlluPosition.x = MonoSingleton<GameSceneManager>.Instance.ActiveArea.PlayerBounds.min.x + 1.0f;

                if (spawningIlluPosition.x > MonoSingleton<GameSceneManager>.Instance.ActiveArea.PlayerBounds.max.x)
                    spawningIlluPosition.x = MonoSingleton<GameSceneManager>.Instance.ActiveArea.PlayerBounds.max.x - 1.0f;

                illuInstance.Init(spawningIlluPosition);
            }
        }
    }

    protected virtual void PlayerDied()
    {
        if (level != null)
            StartCoroutine(RoundEnded(level.roundEndDelay));
        else
            StartCoroutine(RoundEnded(0f));
    }

    /// <summary>
    /// Scans the direct children of the dropables holder. Each active illumi is deactivated,
    /// returned to the pool and counted. The count is credited and announced even when it is zero.
    /// </summary>
    private void ConsumeIllumiesSpawned()
    {
        Debug.Log("GameSceneManager : ConsumeSpawnedIllumies");
        if (pickUpItems.dropablesPrefab != null)
        {
            int illumiesCount = 0;

            foreach (Transform pickedUpItem in pickUpItems.dropablesPrefab.transform)
            {
                IllumiPickUp illumi = pickedUpItem.GetComponent<IllumiPickUp>();
                if (illumi != null)
                    if (illumi.gameObject.activeSelf)
                    {
                        illumiesCount++;
                        illumi.gameObject.SetActive(false);
                        pickUpItems.IllumiPool.Enqueue(illumi);
                    }
            }
            Debug.Log("GameSceneManager : ConsumeSpawnedIllumies = " + illumiesCount);
            
            GameDataLoader.IllumiTopUp(illumiesCount);
            Eve.TriggerEvent(new E_PlayerCollectedIllumi(illumiesCount));
        }
    }

    private void Pause(BaseEvent bEvent)
    {
        E_GameIsPaused GameIsPausedEvent = bEvent as E_GameIsPaused;
        gameIsPaused = GameIsPausedEvent.PauseGame;
    }

    private void Round(BaseEvent bEvent)
    {
        E_RoundState roundStateEvent = bEvent as E_RoundState;

        // Every round-state event overwrites the static GameState, which OnApplicationFocus reads.
        GameState = roundStateEvent.State;

        if (GameState == RoundState.ALL_ENEMIES_DIED)
        {
            ConsumeIllumiesSpawned();
        }
    }

    /// <summary>
    /// This is the event-listener overload. It forwards to the parameterless version, so a subclass
    /// can override either one.
    /// </summary>
    protected virtual void PlayerDied(BaseEvent bEvent)
    {
        PlayerDied();
    }

    private IEnumerator RoundEnded(float time)
    {
        // WaitForSeconds uses scaled time, so the delay stretches while the time scale is slowed.
        yield return new WaitForSeconds(time);
        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_LOST));
    }
}
