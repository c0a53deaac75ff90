/*
 * Base class for special weapons that holds the charge, duration and damage settings. It gives
 * subclasses hooks for state start, attack, state end and duration end. Update adds to
 * weaponDurationTimer while isActive and neither the game nor a dodge pause is on, and calls
 * OnDurationEnd each time the timer passes weaponDuration. DecreaseCharges spends a charge and
 * broadcasts the new count. ChargesCheck refills the charges and sets isUsed once they reach zero.
 * Round-state and dodge-pause events arrive through Eve listeners registered in Awake, and the end
 * of a round restores charges.
 */
using UnityEngine;

public class SpecialWeapons : MonoBehaviour, ICanDamage, EventListener
{

    public CanDamageID.ID _ownerId;
    public DamageType _damageType;

    protected const string Attack = "Attacking";

    public GameObject weaponFX;
    public Sprite rightHand;
    public Sprite leftHand;

    /// <summary>
    /// Controls the duration timer in Update. Subclasses set and clear it.
    /// </summary>
    public bool isActive;
    /// <summary>
    /// Set by ChargesCheck when charges run out. Nothing in this class clears it.
    /// </summary>
    public bool isUsed;
    public bool skipAttackAnimation;
    public bool buttonDepedant;

    public float timer;
    protected bool isDodgePaused;

    /// <summary>
    /// This weapon's own count, set by its first InitWeapon.
    /// </summary>
    protected int weaponCharges = 1;
    /// <summary>
    /// Stays null until InitWeapon runs, which uses it to detect the first equip.
    /// </summary>
    protected Player currentPlayer;
    protected Animator animator;

    protected float weaponDuration;
    /// <summary>
    /// Reset only when it passes weaponDuration. If isActive is cleared earlier, the leftover time
    /// carries into the next activation.
    /// </summary>
    private float weaponDurationTimer;
    public float weaponDamage = 10;
    /// <summary>
    /// Charge count from the most recent WeaponItem. ChargesCheck and OnRoundReset refill to this
    /// value.
    /// </summary>
    private int initialCharges = 1;

    public delegate void SpecialWeaponAbilityFinishedDelegate(); 
    /// <summary>
    /// Static, so one subscriber list serves every weapon. It is raised only from the base
    /// OnDurationEnd.
    /// </summary>
    public static event SpecialWeaponAbilityFinishedDelegate Event_SpecialABilityFinished;


    protected float attackDuration = 0.5f;

    public bool IsUsed
    {
        get { return isUsed; }
    }
    public float DamageValue
    {
        get { return weaponDamage; }
    }
    public int WeaponCharges
    {
        get { return weaponCharges; }
    }
    public float WeaponDuration
    {
        get { return weaponDuration; }
    }
    public float AttackDuration
    {
        get { return attackDuration; }
    }
    public CanDamageID.ID ownerId
    {
        get { return _ownerId; }
    }
    public DamageType DamageType
    {
        get { return _damageType; }
    }

    protected virtual void Awake()
    {
        // First Animator found on this object or its children.
        animator = GetComponentInChildren<Animator>();
        Eve.Listen<E_RoundState>(Round, this);
        Eve.Listen<E_SpecialWeaponDodgePause>(PauseSpecialWeaponUI, this);
    }
    // Update is called once per frame
    protected virtual void Update()
    {
        if (!GameSceneManager.GameIsPaused && !isDodgePaused && isActive)
        {
            // Example: with weaponDuration 10, OnDurationEnd runs on the first frame the total
            // passes 10 s. The timer then restarts at 0 even if isActive stays true.
            weaponDurationTimer += Time.deltaTime;

            if (weaponDurationTimer > weaponDuration)
            {
                weaponDurationTimer = 0;
                OnDurationEnd();
            }
        }
    }

    void OnDestroy()
    {
        Eve.CancelListener(this, "SpecialWeapons");
    }

    /// <summary>
    /// The first equip sets the charges; a later one keeps what is left of them for the round.
    /// </summary>
    public virtual void InitWeapon(Player player,WeaponItem weapon)
    {
        if (currentPlayer == null)
        {
            weaponCharges = weapon.charges;
        }
        // Updated on every equip, so a later item with a different count changes the refill value
        // without touching the current charges.
        initialCharges = weapon.charges;
        currentPlayer = player;
        transform.localRotation = Quaternion.identity;
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);
    }

    public virtual void Deactivate()
    {
        transform.localRotation = Quaternion.identity;
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(false);
    }

    public virtual void OnSpecialWeaponStateStart()
    {
        
    }

    public virtual void OnSpecialWeaponAttack()
    {
        
    }

    public virtual void OnSpecialWeaponStateEnd()
    {
       
    }

    public virtual void OnStateEnd()
    {

    }

    public virtual void RangedWeaponCollision(EnemyBase enemyTransform, IDamageable enemyDamageable)
    {

    }

    public virtual void MeleeAttack(DamageType dmgType)
    {
        // A copy: an enemy killed by this hit leaves ActiveEntities at once.
        Entity[] entities = GameSceneManager.Instance.SwarmManager.ActiveEntities.ToArray();
        for (int i = 0; i < entities.Length; i++)
        {
            Entity enemy = entities[i];
            if (enemy != null)
            {
                if (enemy.tag == "Enemy")
                {
                    if ((currentPlayer.Direction == Vector3.right && enemy.transform.position.x > currentPlayer.transform.position.x)
                        || (currentPlayer.Direction == Vector3.left && enemy.transform.position.x < currentPlayer.transform.position.x))
                    {
                        // Besides being on the facing side, an enemy must pass AIHelper.CheckYAxis
                        // with 2.5 and lie within currentPlayer.AttackDistance.
                        if (AIHelper.CheckYAxis(currentPlayer.transform.position, enemy.transform.position, 2.5f))
                        {
                            float distance = AIHelper.GetDistance(currentPlayer.transform.position, enemy.transform.position);

                            if (distance <= currentPlayer.AttackDistance)
                            {
                                IDamageable enemyDamageable = enemy.GetComponent(typeof(IDamageable)) as IDamageable;
                                if (enemyDamageable != null)
                                {
                                    enemyDamageable.OnHit(_ownerId, weaponDamage, dmgType);
                                }
                            }

                        }
                    }
                }
            }
        }
    }


    protected void DecreaseCharges(bool hasCharges = true)
    {
        // The decrement happens before the event is built, so it carries the count after spending:
        // 3 charges broadcast 2. hasCharges is only passed along, and nothing here stops the count
        // going below 0.
        Eve.TriggerEvent(new E_StartSpecialWeaponCharge(hasCharges, weaponDuration, --weaponCharges, initialCharges));
    }

    protected void ChargesCheck()
    {
        // Example: once weaponCharges reaches 0 with initialCharges 3, it is set back to 3 and
        // isUsed becomes true.
        if (weaponCharges <= 0)
        {
            weaponCharges = initialCharges;
            isUsed = true;
        }
    }

    protected virtual void OnDurationEnd()
    {
        if (Event_SpecialABilityFinished != null)
            Event_SpecialABilityFinished();
    }

    protected virtual void OnRoundReset()
    {
        weaponCharges = initialCharges;
    }

    void PauseSpecialWeaponUI(BaseEvent bEvent)
    {
        E_SpecialWeaponDodgePause evt = bEvent as E_SpecialWeaponDodgePause;

        isDodgePaused = evt.Pause;
    }

    void Round(BaseEvent bEvent)
    {
        E_RoundState evt = bEvent as E_RoundState;

        // GAME_STARTED and any other state leave the charges unchanged.
        switch (evt.State)
        {
            case RoundState.GAME_STARTED:
                break;
            case RoundState.GAME_COMPLETED:
            case RoundState.GAME_LOST:

                OnRoundReset();
                break;


        }
    }
}
