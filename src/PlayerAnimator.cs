/*
 * Player wrapper over AnimatorBase that maps gameplay calls onto Animator parameters and state
 * names. Public constants name triggers and states other code passes in; private ones name
 * parameters and combo states used here. WeaponAttack routes by weapon type: fist, short, medium
 * and long weapons either jump straight into a named combo state on certain counter values or fall
 * back to the generic Attack trigger, while throwables fire the throw trigger. It also drives a
 * separate press-B prompt animator, hiding it whenever a dodge trigger is set.
 */
using UnityEngine;

public class PlayerAnimator : AnimatorBase
{
	#region Public Data Members

	public const string Stun = "Stunned";
    public const string Dodge = "Dodge";
	public const string Death = "Dead";
	public const string Charging = "Charging";
	public const string Charge = "Charge";
	public const string Throw = "ThrowWeapon";
	public const string Hyper = "GetHyper";
	public const string Knockback = "Knockback";
	public const string Getup = "Getup";
    public const string Rainbow = "Rainbow";
    public const string Slam = "Slam";
    public const string Bubble = "Bubble";
    public const string ReverseThrow = "ThrowReverseWeapon";
    public const string Fall = "Fall";
    public const string JetFister = "JetFister";
	public const string SummonCock = "SummonCock";
	public const string ReturnCock = "ReturnCock";
	public const string CancelAction = "Cancel";
	public const string DodgeAttack = "DodgeAttack";
	public const string LeaveDodge = "LeaveDodge";
	public const string SonicScrewer = "Sonic Screwer";
	public const string Move = "Move";
	public const string Idle = "Idle";
	public const string defaultAnimation = "Fists Motion";

	#endregion

	#region Private Data Members
	private const string _pressBAnim = "Play";
	private const string _moveAnimator = "MoveSpeed";
	private const string _weaponType = "WeaponType";
	private const string _attackNumber = "AttackNumber";
	private const string _attack = "Attack";
	private const string _revert = "Revert";
	private const string _beastMode = "Beast";
	private const string _damage = "Damage";
	private const string _damageNumber = "Damage Animation";

    private const string combo1 = "Combo 1";
    private const string combo2 = "Combo 2";
    private const string combo3 = "Combo 3";
    private const string combo4 = "Combo 4";
    private const string combo5 = "Combo 5";
    private const string combo6 = "Combo 6";

    private const string Scombo1 = "SCombo 1";
    private const string Scombo2 = "SCombo 2";

    private const string Mcombo1 = "MCombo 1";
    private const string Mcombo2 = "MCombo 2";

    private const string Lcombo1 = "LCombo 1";
    private const string Lcombo2 = "LCombo 2";

    public Animator pressBAnimator;

	private Player player;
	#endregion

	#region Public Member Functions
	void Start()
	{
		// player stays null if entity is not a Player, and UpdateMovement and PressB(true)
		// dereference it.
		player = entity as Player;
	}

	public override void SetTrigger(string trigger)
	{
        if (trigger == Dodge)
        {
            // A dodge hides the press-B prompt before the trigger is forwarded.
            PressB(false);
        }

        base.SetTrigger(trigger);
	}

	public void UpdateMovement(float moveSpeed)
	{
		animator.SetFloat(_moveAnimator, player.Input.AnimationMoveSpeed);
	}

    public void WeaponAttack(WeaponType weaponType, int attackCounter)
    {
        switch (weaponType)
        {
            case WeaponType.FIST:
                HandsCombo(attackCounter);
                break;
            case WeaponType.SHORT:
                ShortWeaponCombo(attackCounter);
                break;
            case WeaponType.MEDIUM:
                MediumWeaponCombo(attackCounter);
                break;
            case WeaponType.LONG:
                LongWeaponCombo(attackCounter);
                break;
			// Throwables set the ThrowWeapon trigger without resetting Attack; any weapon type not
			// listed changes no animation.
			case WeaponType.THROWABLE:
				animator.SetTrigger(Throw);
				break;
        }
    }

	/// <summary>
	/// Always uses the fist combo mapping, whatever weapon is equipped.
	/// </summary>
	public void Attack(int attackCounter)
	{
		HandsCombo(attackCounter);
	}

	public void SetWeaponType(WeaponType weaponType)
	{
		// Stores the enum's integer value, so reordering WeaponType changes what the Animator
		// receives.
		animator.SetInteger(_weaponType, (int)weaponType);
	}

	public void BeastMode(OBROTRAState state)
	{
		if (state == OBROTRAState.BEAST) {
			animator.SetTrigger(_beastMode);
		}else if (state == OBROTRAState.ENABLE_OBROTRA) {
			// Reverting plays the Revert state directly; any other OBROTRA state does nothing
			// here.
			animator.Play(_revert);
		}
	}

	public void PressB(bool state)
	{
		if (state) {
            // Copies the player's horizontal scale so the prompt mirrors with him; hiding leaves
            // the scale as it was.
            pressBAnimator.transform.localScale = new Vector3(player.transform.localScale.x, 1f, 1f);
		}
		pressBAnimator.SetBool(_pressBAnim, state);
	}

	public void Damage()
	{
		// The integer Random.Range excludes its maximum, so the damage variant is 0 or 1.
		animator.SetInteger (_damageNumber, Random.Range (0, 2));
		animator.SetTrigger(_damage);
	}

    #endregion

    #region Weapon Type Helper Functions

    /// <summary>
    /// Must do animations for each weapon type and attack number
    /// </summary>
    /// <param name="attackCounter">Attack counter.</param>
    void ShortWeaponCombo(int attackCounter)
    {
        // Clears any pending Attack trigger so a leftover one cannot fire after this call's Play.
        animator.ResetTrigger(_attack);

        // Counters 1 and 2 jump into SCombo 1 and SCombo 2; any other value, including 0, sets the
        // Attack trigger.
        if (attackCounter == 1)
        {
            animator.Play(Scombo1);
        }
        else if (attackCounter == 2)
        {
            animator.Play(Scombo2);
        }
        else
        {
            animator.SetTrigger(_attack);
        }
    }

    void MediumWeaponCombo(int attackCounter)
    {
        animator.ResetTrigger(_attack);

        // Same mapping as the short weapon, onto the MCombo states.
        if (attackCounter == 1)
        {
            animator.Play(Mcombo1);
        }
        else if (attackCounter == 2)
        {
            animator.Play(Mcombo2);
        }
        else
        {
            animator.SetTrigger(_attack);
        }
    }

    void LongWeaponCombo(int attackCounter)
    {
        animator.ResetTrigger(_attack);

        // Same mapping again, onto the LCombo states.
        if (attackCounter == 1)
        {
            animator.Play(Lcombo1);
        }
        else if (attackCounter == 2)
        {
            animator.Play(Lcombo2);
        }
        else
        {
            animator.SetTrigger(_attack);
        }
    }

    void HandsCombo(int attackCounter)
    {
        animator.ResetTrigger(_attack);

        // if is counter 2
        if (attackCounter == 2)
        {
            animator.Play(combo1);
        }
        else if (attackCounter == 5)
        {
            animator.Play(combo2);
        }
        else if (attackCounter == 8)
        {
            animator.Play(combo3);
        }
        else if (attackCounter == 11)
        {
            animator.Play(combo4);
        }
        else if (attackCounter == 14)
        {
            animator.Play(combo5);
        }
        else if (attackCounter == 17)
        {
            animator.Play(combo6);
        }
        else
        {
            animator.SetTrigger(_attack);
        }
    }
    #endregion
}
