/*
 * Holds the life, spawn and death handling shared by every enemy brain. Awake caches colliders and
 * picks initialPosition. Start asks the subclass to build its state machine, lets specialBehavior
 * add its states, records starting life and parent, joins the swarm manager and applies the spawn
 * side. Hits pass through OnHit, which filters the source and scales damage; TakeDamage then
 * lowers life and either picks a reaction state by damage type or, on death, updates mission
 * counters and moves to EnemyDeadState. Kill ends an enemy without damage, and Resurrect restores
 * life, position and the idle state so the enemy can be reused.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class EnemyBase : CharacterEntity, IDamageable
{

    public delegate void EnemyBaseDelegate(EnemyBase enemy, DamageType damageType);
    /// <summary>
    /// Static, so one subscription hears the deaths of all enemies. It is raised only from
    /// TakeDamage's death path, with the killing damage type, and never from Kill.
    /// </summary>
    public static event EnemyBaseDelegate Event_Enemy_Died_By_Damage_Type;

    public string Name;
    /// <summary>
    /// Current life. The inspector value becomes initialLife in InitHealth, and Resurrect restores
    /// it.
    /// </summary>
    public float life;
    public SwarmStatus SwarmStatus;

    [HideInInspector]
    public EnemyUI enemyUI;

    [HideInInspector]
    public SpecialWeaponsFeedback specialFX;
    public SpecialBehaviorStates specialBehavior;

    public SpawnPoint spawnPoint;
    /// <summary>
    /// Starts true; Kill sets it false and the base Resurrect sets it back to true.
    /// </summary>
    bool isResurected = true;

    /// <summary>
    /// Set when TakeDamage kills while the player holds a current weapon; this class never clears
    /// it.
    /// </summary>
    bool isKilledByWeapon;

    protected float initialLife;
    protected Vector3 initialPosition;
    /// <summary>
    /// Parent transform captured in Start; Resurrect reparents to it before restoring
    /// localPosition.
    /// </summary>
    protected Transform parentPoint;

    protected Player player;

    Collider2D[] colliders;

    public Collider2D[] Colliders { get { return colliders; } }
    public float LifeValue { get { return life; } }

    public bool IsInvulnerable { get; set; }

    public Vector3 InitialPosition { get { return initialPosition; } }

    public bool IsResurected
    {
        get
        {
            return isResurected;
        }
    }

    public bool IsKilledByWeapon { get { return isKilledByWeapon; } }

    protected abstract void CreateStateMachine();

    protected override void Awake()
    {
        base.Awake();
        // Cached once for ToggleColliders and the Colliders property.
        colliders = GetComponents<Collider2D>();

        if(MonoSingleton<GameSceneManager>.Instance != null && MonoSingleton<GameSceneManager>.Instance.CamFollow != null)
        {
            // An enemy placed outside the player's x bounds keeps its own world position, while
            // one inside gets a random spawn point from the level setup. Without a scene manager
            // or camera follow, neither branch runs and initialPosition keeps its default.
            if (transform.position.x < MonoSingleton<GameSceneManager>.Instance.ActiveArea.PlayerBounds.min.x || transform.position.x > MonoSingleton<GameSceneManager>.Instance.ActiveArea.PlayerBounds.max.x)
        {
            initialPosition = transform.position;
        }
        else
        {
            spawnPoint = MonoSingleton<GameSceneManager>.Instance.SpawnPointsManager.GetRandomPointBasedOnLevelSetup();

            initialPosition = spawnPoint.Position;
        }
        }

 

    }

    protected virtual void Start()
    {
        // Order matters here. The machine must exist before specialBehavior adds its states, and
        // SpawnSide at the end needs it to look for FallState.
        CreateStateMachine();

        specialBehavior.AddStatesToStateMachine(stateMachine, this);

        // Runs before any damage, so initialLife captures the configured value.
        InitHealth();
        
        parentPoint = this.transform.parent;

        // The Contains check keeps the enemy from being listed twice.
        if (MonoSingleton<GameSceneManager>.Instance.SwarmManager != null && !MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.Contains(this))
        {
            MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.Add(this);
        }

        player = MonoSingleton<GameSceneManager>.Instance.Player as Player;

        SpawnSide(spawnPoint);      
    }

    public void InitWeapons(List<string> weapons)
    {
        // Each call adds a new SpecialWeaponsFeedback component.
        specialFX = gameObject.AddComponent<SpecialWeaponsFeedback>();

        if (specialFX != null)
        {
            specialFX.Init(weapons);
        }
    }
    public void InitHealth()
    {
        initialLife = life;

        // AddEnemyUI is asked to supply the UI when it or its bar is missing. The bar is
        // initialized only if one exists after that call.
        if (enemyUI == null || enemyUI.healthBar == null)
        {
            MonoSingleton<GameSceneManager>.Instance.AddEnemyUI(this);
        }

        if (enemyUI != null && enemyUI.healthBar != null)
        {
            enemyUI.healthBar.InitHealth(life);
        }   
    }
    public virtual void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier, CharacterID[] ModifierTarget)
    {
        // Hits are ignored while the enemy is inactive, invulnerable or turned dwarf, and only
        // weapon, trap and enemy sources deal damage.
        if (isActive && !IsInvulnerable && !specialBehavior.TurnDwarfState.hasTurnedDwarf)
        {
            if (ID == CanDamageID.ID.Weapon || ID == CanDamageID.ID.Trap || ID == CanDamageID.ID.Enemy)
            {
                // A hit during a charge marks the charge as interrupted before the damage is
                // applied.
                if (stateMachine.CurrentState is EnemyChargingState)
                {
                    EnemyChargingState state = stateMachine.CurrentState as EnemyChargingState;

                    state.Interupted = true;
                }

                // The modifier applies when ModifierTarget holds this enemy's characterID or
                // ALL_ENEMIES; AIHelper.IncreaseDamage computes the raised value.
                if (ModifierTarget != null && (ModifierTarget.Contains(characterID) || ModifierTarget.Contains(CharacterID.ALL_ENEMIES)))
                {
                    float finalDamageValue = AIHelper.IncreaseDamage(DamageValue, DamageModifier);
                    TakeDamage(finalDamageValue, DamageType);
                }
                else
                {
                    TakeDamage(DamageValue, DamageType);
                }

                // A swarming enemy that is hit raises E_EnemyRequestsAgro with Aggro.GET.
                if (SwarmStatus == SwarmStatus.SWARMING)
                    Eve.TriggerEvent(new E_EnemyRequestsAgro(this, Aggro.GET));
            }
        }
    }

    public virtual void Kill()
    {
        // Made inactive and invulnerable first, so OnHit ignores any further hits.
        isActive = false;
        IsInvulnerable = true;

        // The kill missions count here only for a death that TakeDamage has not counted (life
        // left above zero). Read before E_EnemyDied, whose round end turns the beast back.
        if (TransformationController.IsTransformationOn && life > 0)
        {
            MissionManager.KillEnemiesInBeastMode();
        }

        Eve.TriggerEvent(new E_EnemyDied(this));

        if (player != null)
        {
            // Refetched from the scene manager, but only when a player reference is already held.
            player = MonoSingleton<GameSceneManager>.Instance.Player as Player;
        }

        // life > 0 means TakeDamage has not already counted this death, so the weapon and
        // low-health counts happen once.
        if (player != null && player.weaponManager.CurrentWeapon != null && life > 0)
        {
            MissionManager.KillEnemies(player.weaponManager.CurrentWeapon.weaponType);
        }

        // Compares against the Name that the subclass Awake assigned.
        if (CameraOverlayEffects.CatIsOnCamera && Name == "Crazy Cat Lady") {

            MissionDataLoader.CheckIfMissionIsCompleted("B35");

        }

        if(player != null && life > 0)
        {
            MissionManager.KillEnemiesInLowHealth(player.LifeValue, player.initialHealth);
        }
        

        if (enemyUI != null)
        {
            enemyUI.ActivateUI(false);

            if (enemyUI.chargeWarning != null)
            {
                enemyUI.chargeWarning.ActivateChargingAnimation(UIEnemyCharge.ChargeStates.BREAK);
            }
        }

        // Cleared last; the base Resurrect sets it again.
        isResurected = false;
    }

    public void BackToDecide()
    {
        // Uses SetState to send the enemy back into the SwarmDecision state its brain registered.
        stateMachine.SetState<SwarmDecision>();
    }
    public void ToggleColliders(bool state)
    {
        foreach (var collider in colliders)
        {
            collider.enabled = state;
        }
    }

    /// <summary>
    /// Default resurect
    /// </summary>
    public virtual void Resurrect()
    {
        // No machine exists before Start, so an earlier call does nothing.
        if (stateMachine != null)
        {
            life = initialLife;

            if (enemyUI != null)
            {
                enemyUI.ActivateUI(true);
                enemyUI.healthBar.UpdateHealth(life);
            }

            IsInvulnerable = false;
            transform.SetParent(parentPoint);
            // Reparenting comes first so initialPosition is applied relative to the parent
            // captured in Start.
            transform.localPosition = initialPosition;
            // Left inactive, so OnHit ignores hits until isActive is set again.
            isActive = false;
            isResurected = true;

            stateMachine.ChangeState<EnemyIdleState>();
        }
    }
    /// <summary>
    /// Base TakeDamage, if we're using a specialty state machine, we need to OVERRIDE TakeDamage method.
    /// It took the decisions for us.
    /// </summary>
    public virtual void TakeDamage(float value, DamageType damageType)
    {
        // Life is lowered before the branch, so a hit that leaves exactly 0 takes the death path.
        life -= value;

        if (life > 0)
        {
            switch (damageType)
            {
                case DamageType.NORMAL:
                    stateMachine.ChangeState<EnemyDamageState>();

                    break;
                case DamageType.DOUBLE_DAMAGE:
                case DamageType.FLIP_KICK:
                    // Takes the same value a second time, as NORMAL while it leaves life; a kill
                    // by the second take keeps this damage type and counts as a NORMAL kill.
                    if (life <= value)
                    {
                        // Example: with life 50 and value 30, life becomes 20, which is not above
                        // 30, so the kill is counted now. The second take, still DOUBLE_DAMAGE,
                        // ends at -10 on the death path, whose switch counts nothing for that
                        // type. With life 100, life becomes 70, so a NORMAL take follows and
                        // leaves 40.
                        MissionManager.killedEnemyCounter += 1;
                    }
                    // The original type is passed on only when the second take drops life to 0 or
                    // below, so the recursion never goes deeper than one level.
                    TakeDamage(value, life > value ? DamageType.NORMAL : damageType);
                    break;
                case DamageType.CHARGE_ATTACK:
                    stateMachine.ChangeState<EnemyKnockBack>();
                    break;
                case DamageType.DROWN:
                    // Drowning goes through Kill while life is still above 0, so Kill's own life >
                    // 0 counts apply.
                    Kill();
                    break;
                default:
                    // Any other damage type is handed to specialBehavior to choose the state.
                    specialBehavior.ChangeState(stateMachine, damageType, this);

                    break;
                
            }
        }
        else
        {
            switch (damageType)
            {
                case DamageType.NORMAL:
                    MissionManager.killedEnemyCounter += 1;
                    break;
                case DamageType.CHARGE_ATTACK:
                    MissionManager.chargeAttackKilledEnemyCounter += 1;
                    break;
                default:
                    break;
            }

            // Outside a transformation, any kill while the player holds a current weapon raises
            // killEnemiesWithWeapon.
            if(!TransformationController.IsTransformationOn && player != null && player.weaponManager.CurrentWeapon != null)
            {
                MissionManager.killEnemiesWithWeapon += 1;
            }
            if (TransformationController.IsTransformationOn)
            {
                MissionManager.KillEnemiesInBeastMode();
            }

            if(player != null && player.weaponManager.CurrentWeapon != null)
            {
                isKilledByWeapon = true;
                MissionManager.KillEnemies(player.weaponManager.CurrentWeapon.weaponType);
            }
            if(player != null)
            {
                MissionManager.KillEnemiesInLowHealth(player.LifeValue, player.initialHealth);
            }
            // The null check skips raising the event when there are no subscribers.
            if(Event_Enemy_Died_By_Damage_Type != null)
            {
                Event_Enemy_Died_By_Damage_Type(this, damageType);
            }
            stateMachine.ChangeState<EnemyDeadState>();
            // Clamped after the state change, so the bar and Kill's life > 0 checks see 0 instead
            // of a negative value.
            life = 0;
        }

        if (enemyUI != null)
            enemyUI.healthBar.UpdateHealth(life);
    }

    public virtual void SpawnSide(SpawnPoint spawnPoint)
    {
        // Only TOP spawn points drop in, and only for brains that registered FallState. The inner
        // check avoids restarting a fall that is already under way.
        if (spawnPoint.SpawnSide == SpawnSides.TOP)
        {
            if(stateMachine.HasBehaviour<FallState>())
            {
                if(!(stateMachine.CurrentState is FallState))
                {
                    stateMachine.SetState<FallState>();
                }
            }
        }

    }

}
