/*
 * Resolves the player's attacks against the swarm's active entities and reports the results to the
 * combo, the weapon system, the UI and the mission counters. MeleeAttack hits each entity on the
 * side the player faces that passes AIHelper.CheckYAxis with 2.5 and lies within
 * player.AttackDistance. ChargeAttack hits each entity within chargeDistance in any direction.
 * Each landed melee hit runs HitLanded, which wears the equipped weapon and fills the beast bar.
 * The Combo instance is shared: attack states read its counts, OnEnable and OnDisable pair its
 * event handlers, and Update checks for an expired combo while the game is unpaused.
 */
using UnityEngine;

public class PlayerCombat : MonoBehaviour, ICanDamage {

	/// <summary>
	/// Trigger name set on the hit-impact animators in ShowHitSpark.
	/// </summary>
	const string play = "Play";
	
	public Player player;
    public CanDamageID.ID _ownerId;
	public DamageType _damageType;
	public float damage = 10;
	public float chargeDamage = 30;
	public float beastBarIncreaseWeapon = 10f;
	public float beastBarIncreaseFists = 7f;
	public float chargeDistance = 10f;
	public Animator slashHitImpact;
	public Animator mediumHitImpact;
	public Animator longHitIMpact;
	public Animator punchHitIMpact;

    /// <summary>
    /// Set through SetDamageIncrease; applied only to the life-steal amount in MeleeAttack.
    /// </summary>
    private float damageIncrease;
    /// <summary>
    /// A percentage: 25 heals a quarter of the boosted damage, so a boosted value of 20 heals 5.
    /// </summary>
    private float lifeSteal;
    
    SnapEntity snap = new SnapEntity();
    Combo combo = new Combo();

    public Combo Combo
    {
        get { return combo; }
    }

    public CanDamageID.ID ownerId
    {
        get { return _ownerId; }        
    }

    public DamageType DamageType
    {
        get { return _damageType; }
        set { _damageType = value; }
    }

    /// <summary>
    /// With no weapon equipped this falls back to the damage field.
    /// </summary>
    public float DamageValue
    {
        get {

            if (player.weaponManager.CurrentWeapon == null)
                return damage;

            return player.weaponManager.CurrentWeapon.damage; }
    }

    /// <summary>
    /// With no weapon this is 0 and ModifierTargets is an empty array rather than null. Both go to
    /// OnHit alongside DamageValue.
    /// </summary>
    public float DamageModifier
    {
        get { 
            if(player.weaponManager.CurrentWeapon == null)
                 return 0;
            return player.weaponManager.CurrentWeapon.damageModifier; }
    }

    public CharacterID[] ModifierTargets
    {
        get { 

            if (player.weaponManager.CurrentWeapon == null)
                return new CharacterID[0];

            return player.weaponManager.CurrentWeapon.characterIDS.ToArray(); }
    }

    /// <summary>
    /// Handlers are added here and removed in OnDisable, so a disabled component gets no combo
    /// callbacks and re-enabling does not subscribe them twice.
    /// </summary>
    void OnEnable()
    {
        combo.ComboSuccess += ComboWasSuccessFull;
        combo.ComboFailed += ComboHasFailed;
    }

	/// <summary>
	/// The check is skipped while paused, so the pause itself cannot end a combo through it.
	/// </summary>
	void Update ()
	{
		if(!GameSceneManager.GameIsPaused)
			Combo.ComboFailCheck();
	}

    void OnDisable()
    { 
        combo.ComboSuccess -= ComboWasSuccessFull;
        combo.ComboFailed -= ComboHasFailed;
    }

    /// <summary>
    /// Zeroes two mission counters before hitting, then runs SameTimeKilledEnemiesCheck only if
    /// killedEnemyCounter is nonzero afterwards. A swing where no entity with IDamageable was in
    /// reach reports a combo failure to the UI.
    /// </summary>
    public void MeleeAttack(DamageType damageType, bool decreaseDurability = true)
    {
        bool hit = false;
        MissionManager.killedEnemyCounter = 0;
        MissionManager.killEnemiesWithWeapon = 0;

        if (MonoSingleton<GameSceneManager>.Instance.SwarmManager != null)
        {
            // A copy: an enemy killed by this hit leaves ActiveEntities at once.
            Entity[] entities = MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.ToArray();
            for (int i = 0; i < entities.Length; i++)
            {
                Entity entity = entities[i];

                if (entity != null)
                {
                    // && binds tighter than ||, so this reads (facing right and entity to the
                    // right) or (facing left and entity to the left). An entity at exactly the
                    // player's x is never hit, and none is hit if Direction is neither right nor
                    // left.
                    if (player.Direction == Vector3.right &&
                        entity.transform.position.x > player.transform.position.x ||
                        player.Direction == Vector3.left &&
                        entity.transform.position.x < player.transform.position.x)
                    {
                        if (AIHelper.CheckYAxis(player.transform.position, entity.transform.position, 2.5f))
                        {
                            float distance = AIHelper.GetDistance(player.transform.position, entity.transform.position);
                            if (distance <= player.AttackDistance)
                            {
                                IDamageable component = entity.GetComponent(typeof(IDamageable)) as IDamageable;
                                // Snapping comes before the IDamageable check, so an in-range
                                // entity without IDamageable still pulls the player on Y, and on X
                                // if it is tagged Enemy or Boss.
                                SnapPlayerOnYAxisTowards(entity);
                                if (entity.tag == "Enemy" || entity.tag == "Boss")
                                {
                                    snap.Snap(player.transform, player.Direction, SnapEntity.SnapAxis.X);
                                    
                                }

                                if (component != null)
                                {
                                    // The combo grows for an entity whose current state is not
                                    // EnemyBlockState, or for a Boss without IEnemyState that
                                    // reports CanBeDamaged. Any other entity still takes the hit
                                    // but adds nothing to the combo.
                                    IEnemyState enemyBlock = entity.GetComponent(typeof(IEnemyState)) as IEnemyState;
                                    if (enemyBlock != null)
                                    {
                                        if (!(enemyBlock.CurrentState as EnemyBlockState != null))
                                        {
                                            combo.ComboIncrease();
                                        }
                                        
                                    }
                                    else if (entity.tag == "Boss")
                                    {
                                        IBossDamageable enemy = entity.GetComponent(typeof(IBossDamageable)) as IBossDamageable;
                                        if (enemy != null && enemy.CanBeDamaged)
                                        {
                                            combo.ComboIncrease();
                                        }
                                    }

                                    // boosted starts from the base damage field, not DamageValue,
                                    // and feeds only the life-steal heal. OnHit below receives
                                    // DamageValue unboosted.
                                    float boosted = combo.ApplyDamageMultiplier(damage);
                                    boosted = AIHelper.IncreaseDamage(boosted, damageIncrease);

                                    float lifeStealValue = boosted * (lifeSteal / 100);

                                    player.HealthPickedUP(lifeStealValue);

                                    // Runs once per entity hit, so a swing reaching three enemies
                                    // fills the beast bar three times and, when decreaseDurability
                                    // is true, lowers an equipped weapon's durability by three.
                                    HitLanded(decreaseDurability);

                                    component.OnHit(_ownerId, DamageValue, damageType, DamageModifier, ModifierTargets);
                                    hit = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        if (MissionManager.killedEnemyCounter != 0)
        {
            MissionManager.SameTimeKilledEnemiesCheck();
        }
        
        if (!hit)
        {
            ComboHasFailed();
        }
    }

    /// <summary>
    /// Hits every non-null active entity within chargeDistance with chargeDamage, modifier 0 and
    /// null targets. It does not touch the combo, durability or the beast bar. The same-time kill
    /// check runs if either zeroed counter is nonzero afterwards.
    /// </summary>
    public void ChargeAttack()
	{
		MissionManager.chargeAttackKilledEnemyCounter = 0;
		MissionManager.killedChickenCounter = 0;
		if(MonoSingleton<GameSceneManager>.Instance.SwarmManager != null &&
            MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities != null && 
            MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.Count > 0)
		{
			Entity[] entities = MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.ToArray();
			for (int i = 0; i < entities.Length; i++)
			{
				Entity entity = entities[i];
				if(entity != null)
				{
                    float distance = AIHelper.GetDistance(player.transform.position, entity.transform.position);
					if(distance <= chargeDistance)
					{
						IDamageable component = (entity.GetComponent(typeof(IDamageable)) as IDamageable);
						if (component != null)
						{
                            component.OnHit(_ownerId, chargeDamage, DamageType.CHARGE_ATTACK, 0f, null);
						}
					}
				}
			}
		}

		if(MissionManager.killedChickenCounter != 0 || MissionManager.chargeAttackKilledEnemyCounter != 0)
		{
			MissionManager.SameTimeKilledEnemiesCheck();
		}
	}

	/// <summary>
	/// With a weapon and decreaseDurability, the pre-decrement lowers the stored durability and
	/// sends the new value. For example, durability 1 sends 0, which checks mission A15 and
	/// unequips the weapon. Otherwise, whether unarmed or not wearing the weapon, it shows the
	/// punch spark and adds the fists amount.
	/// </summary>
	public void HitLanded(bool decreaseDurability)
	{
		if(player.weaponManager.CurrentWeapon != null && decreaseDurability)
		{
			AnalyticsHelper.LogWeaponHit(player.weaponManager.CurrentWeapon.weaponName);
			ShowHitSpark(player.weaponManager.CurrentWeapon.weaponType);

			string weaponName = player.weaponManager.CurrentWeapon.weaponName;
            E_WeaponDurabilityChanged wChanged = new E_WeaponDurabilityChanged(weaponName, --player.weaponManager.CurrentWeapon.CurrentWeaponDurability, false);
            Eve.TriggerEvent(wChanged); 

			// Decided by the worn durability sent above, as the wheel may have unequipped the
			// weapon already.
			if(wChanged.Durability <= 0)
			{
				MissionDataLoader.CheckIfMissionIsCompleted("A15");
				player.weaponManager.UnuseWeapon();
			}

			MonoSingleton<UIGamePlay>.Instance.healthAndBeast.UpdateBeastBar(beastBarIncreaseWeapon);
		}
		else
		{
			ShowHitSpark(WeaponType.NONE);
			MonoSingleton<UIGamePlay>.Instance.healthAndBeast.UpdateBeastBar(beastBarIncreaseFists);
		}
	}

    public void SetDamageIncrease(float DamageIncrease)
    {
        damageIncrease = DamageIncrease;
    }

    public void SetLifestealPercentage(float LifeSteal)
    {
        lifeSteal = LifeSteal;
    }

	/// <summary>
	/// FIST and MEDIUM share the medium impact and NONE uses the punch impact. Any other type, such
	/// as THROWABLE, plays no spark.
	/// </summary>
	void ShowHitSpark(WeaponType weaponType)
	{
		switch(weaponType)
		{
		case WeaponType.FIST:
			mediumHitImpact.SetTrigger(play);
			break;
		case WeaponType.SHORT:
			slashHitImpact.SetTrigger(play);
			break;
		case WeaponType.MEDIUM:
			mediumHitImpact.SetTrigger(play);
			break;
		case WeaponType.LONG:
			longHitIMpact.SetTrigger(play);
			break;
		case WeaponType.NONE:
			punchHitIMpact.SetTrigger(play);
			break;
		}
	}

	/// <summary>
	/// Nudges the player 0.6 toward the target on Y when the vertical gap is at least 0.1. A gap of
	/// 0.05 gives no snap, and an entity 1 unit above snaps the player up.
	/// </summary>
	void SnapPlayerOnYAxisTowards(Entity entity)
	{
		if(Mathf.Abs((entity.transform.position - player.transform.position).y) >= 0.1f)
		{
			if(entity.transform.position.y > player.transform.position.y)
			{
				snap.Snap(player.transform, Vector3.up, 0.6f, SnapEntity.SnapAxis.Y);
			}
			else
			{
				snap.Snap(player.transform, Vector3.down, 0.6f, SnapEntity.SnapAxis.Y);
			}
		}
	}

    /// <summary>
    /// Picks the phase from the count after each success: 1 gives START, multiples of 3 (3, 6, 9)
    /// give CRITICAL, and others (2, 4, 5) give COMBO. The UI receives the base damage field, not
    /// DamageValue.
    /// </summary>
    void ComboWasSuccessFull()
    {
		if(combo.ComboCount == 1)
			MonoSingleton<UIGamePlay>.Instance.ComboHit(Combo.ComboPhase.START, combo.ComboCount, damage);
		else if(combo.ComboCount % 3 == 0)
			MonoSingleton<UIGamePlay>.Instance.ComboHit(Combo.ComboPhase.CRITICAL, combo.ComboCount, damage);
		else
        	MonoSingleton<UIGamePlay>.Instance.ComboHit(Combo.ComboPhase.COMBO, combo.ComboCount, damage);
    }

    void ComboHasFailed()
    {
        MonoSingleton<UIGamePlay>.Instance.ComboHit(Combo.ComboPhase.FAIL, combo.ComboCount, damage);
    }

	/// <summary>
	/// Editor gizmo that draws a yellow line from the player to each non-null active entity.
	/// </summary>
	void OnDrawGizmos()
	{
		if(MonoSingleton<GameSceneManager>.Instance != null &&
		   MonoSingleton<GameSceneManager>.Instance.SwarmManager != null &&
            MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities != null)
		{
			for (int i = 0; i < MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.Count; i++)
			{
				if(MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities[i] != null)
				{
					Gizmos.color = Color.yellow;
					Gizmos.DrawLine(transform.position, MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities[i].transform.position);
				}
			}
		}
	}
}
