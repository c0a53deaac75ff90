/*
 * Runs a one-shot special weapon. Starting its state plays the throw animation, disables the
 * ThrowingWeapon and spends a charge, and its attack fakes the player's death and raises a
 * beast-mode transform event. OnDurationEnd puts the transform back, re-enables throwing and sets
 * a flag that all instances share.
 */
using UnityEngine;

public class AsmundAxe : SpecialWeapons
{
    private ThrowingWeapon throwingWeapon;

    /// <summary>
    /// Static, so once it is set, any instance enabled afterwards marks itself used; destroying an
    /// instance clears it again.
    /// </summary>
    private static bool oneTimeCompleted = false;

    protected override void Awake()
    {
        base.Awake();
        throwingWeapon = this.GetComponent<ThrowingWeapon>();
    }

    void Start()
    {
        weaponDuration = 7.0f;
        skipAttackAnimation = true;
    }

    void OnEnable()
    {
        if (oneTimeCompleted)
        {
            isUsed = true;
        }
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
    }

    void OnDestroy()
    {
        if (oneTimeCompleted)
        {
            oneTimeCompleted = false;
        }
    }

    public override void OnSpecialWeaponStateStart()
    {
        isActive = true;
        currentPlayer.PlayerAnimator.SetTrigger("ThrowReverseWeapon");
        throwingWeapon.enabled = false;
        DecreaseCharges(true);
    }

    public override void OnSpecialWeaponAttack()
    {
        currentPlayer.ActivateFakeDeath(true);
        Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.ENABLE_ASMUND));
    }

    protected override void OnDurationEnd()
    {
        isActive = false;
        oneTimeCompleted = true;
        ChargesCheck();
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        if (throwingWeapon != null)
        {
            throwingWeapon.enabled = true;
        }

    }
}
