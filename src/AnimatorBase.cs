using UnityEngine;

/// <summary>
/// Drives the entity's Animator by state, trigger and bool names, faces it left or right, and
/// hands the clips' animation events to the entity.
/// </summary>
public class AnimatorBase : MonoBehaviour
{
    protected Animator animator;
    protected Entity entity;

    protected virtual void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        entity = GetComponentInParent<Entity>();
    }

    /// <summary>
    /// Plays one of the given states, picked at random.
    /// </summary>
    public void PlayAnimation(params string[] animations)
    {
        animator.Play(animations[Random.Range(0, animations.Length)]);
    }

    public virtual void SetTrigger(string trigger)
    {
        animator.SetTrigger(trigger);
    }

    public void ResetTrigger(string trigger)
    {
        animator.ResetTrigger(trigger);
    }

    public void SetBool(string name, bool value)
    {
        animator.SetBool(name, value);
    }

    public void PauseAnimation(bool pause)
    {
        animator.speed = pause ? 0f : 1f;
    }

    /// <summary>
    /// Mirrors the object on x.
    /// </summary>
    public void Flip()
    {
        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;
    }

    /// <summary>
    /// Called by the clips' animation events.
    /// </summary>
    public void OnAnimationEvent(AnimationEvents aEvent)
    {
        entity.OnAnimationTrigger(aEvent);
    }
}
