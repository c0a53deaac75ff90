/*
 * Runs a one-shot special weapon that pauses the game, detaches itself, then rises and grows on
 * screen. It then unpauses and hits every active enemy with rapture damage before it returns to
 * its parent. The attack unparents it and sets isActive, which lets Update animate the rise. When
 * the rise ends, DoRapture orders the hit, the unequip event, OnDurationEnd and the re-parenting.
 * A static flag shared by all instances marks any later copy as used until one is destroyed.
 */
using System.Collections;
using UnityEngine;

public class HesusToast : SpecialWeapons
{
    private float _y;
    private float _increment;
    private Vector3 throwDirection;
    private const string playAnim = "Play";

    public AudioClip hesus;
    public Transform _parent;
    private ThrowingWeapon throwingWeapon;

    private static bool oneTimeCompleted = false;

    protected override void Awake()
    {
        throwingWeapon = GetComponent<ThrowingWeapon>();
        base.Awake();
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

    void Start()
    {
        attackDuration = 1.4f;
        weaponDuration = 1.0f;
        skipAttackAnimation = true;
    }

    void OnDestroy()
    {
        if (oneTimeCompleted)
        {
            oneTimeCompleted = false;
        }
    }

    /// <summary>
    /// Each frame the step grows by 0.1, the height by the step, and the scale by a tenth of the
    /// step. Frame one lifts 0.1 and scales by 1.01; frame two lifts 0.2 and scales by 1.02. Once
    /// the step reaches 1, the rise ends and DoRapture starts. Dodge pausing freezes it.
    /// </summary>
    protected override void Update()
    {
        if (!oneTimeCompleted && !isDodgePaused && isActive)
        {
            if (_increment < 1f)
            {
                _increment += 0.1f;
                _y += _increment;
                transform.localScale *= 1f + (_increment / 10);
                transform.position = new Vector3(transform.position.x, _y);
            }
            else
            {
                isActive = false;
                oneTimeCompleted = true;
                StartCoroutine(DoRapture());
            }
        }
    }

    public override void OnSpecialWeaponStateStart()
    {
        Eve.TriggerEvent(new E_GameIsPaused(true, true));
        DecreaseCharges(true);
        currentPlayer.PlayerAnimator.SetTrigger("ThrowReverseWeapon");
        throwingWeapon.enabled = false;
        ChargesCheck();
    }

    public override void OnSpecialWeaponAttack()
    {
        _parent = transform.parent;
        transform.SetParent(null);
        _y = transform.position.y;
        transform.rotation = Quaternion.identity;
        animator.SetBool(playAnim, true);
        isActive = true;
    }

    void UnleashRapture()
    {
        for (int i = 0; i < MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.Count; i++)
        {
            EnemyBase e = MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities[i] as EnemyBase;
            if (e != null)
            {
                IDamageable d = e.GetComponent(typeof(IDamageable)) as IDamageable;
                if (d != null)
                {
                    d.OnHit(_ownerId, 0f, DamageType.RAPTURE, 0f, null);
                }
            }
        }
    }

    void Reset()
    {
        transform.SetParent(_parent);
        animator.SetBool(playAnim, false);
        throwingWeapon.enabled = true;
    }

    IEnumerator DoRapture()
    {
        yield return new WaitForSeconds(1);
        Eve.TriggerEvent(new E_GameIsPaused(false, true));
        UnleashRapture();
        yield return new WaitForSeconds(1);
        isActive = false;
        Eve.TriggerEvent(new E_UnEquipWeapons());
        OnDurationEnd();
        yield return new WaitForEndOfFrame();
        Reset();
        ChargesCheck();
    }
}
