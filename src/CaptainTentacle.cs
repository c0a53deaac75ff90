/*
 * Tentacle hazard. While active and not grabbing, it checks each frame whether the player is
 * within attackDistance, and if so plays Grab. It also counts time toward duration, after which it
 * plays the disappear animation and deactivates its object 1.4 s later. Damage applies one hit to
 * the player. OnEnable re-arms the tentacle when the pool reactivates it.
 */
using System.Collections;
using UnityEngine;

public class CaptainTentacle : MonoBehaviour, ICanDamage
{
    private const string Appear = "Appear";
    private const string Disapear = "Disapear";
    private const string Move = "Move";
    private const string Grab = "Grab";

    public CanDamageID.ID _ownerId;
    public DamageType _damageType;
    public float moveSpeed = 3f;
    public float attackDistance = 3f;
    public float duration;
    public float _damageValue = 5;

    private TentacleAnimator animator;

    private float timer;

    private bool grabbed;
    private bool isActive = true;

    public DamageType DamageType { get { return _damageType; } }
    public CanDamageID.ID ownerId { get { return _ownerId; } }
    public float DamageValue { get { return _damageValue; } }

    private void Awake()
    {
        animator = GetComponentInChildren<TentacleAnimator>(true);
    }

    private void OnEnable()
    {
        isActive = true;
    }

    private void Update()
    {
        if (isActive)
        {
            // While grabbed is true, neither the distance check nor the timer runs.
            if (!grabbed)
            {
                float distance = AIHelper.GetDistance(transform.position, MonoSingleton<GameSceneManager>.Instance.Player.transform.position);
                               

                if (distance < attackDistance)
                {
                    animator.PlayAnimation(Grab);
                    grabbed = true;
                }

                // The timer keeps running on the frame a grab starts, then stops while grabbed is
                // true.
                timer += Time.deltaTime;

                if (timer > duration)
                {
                    animator.PlayAnimation(Disapear);
                    StartCoroutine(DisableGameObject());
                    // Clearing isActive stops Update during the 1.4 s wait, and resetting timer
                    // gives the next activation a full duration.
                    isActive = false;
                    timer = 0;
                }
            }
        }
    }

    public void Damage()
    {
        PlayerBase player = MonoSingleton<GameSceneManager>.Instance.Player;
        if (player != null)
        {
            IDamageable target = player.GetComponent(typeof(IDamageable)) as IDamageable;
            if (target != null)
            {
                target.OnHit(_ownerId, _damageValue, _damageType);
            }
        }
    }

    private IEnumerator DisableGameObject()
    {
        yield return new WaitForSeconds(1.4f);
        gameObject.SetActive(false);
    }
}
