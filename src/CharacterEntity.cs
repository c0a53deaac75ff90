/*
 * Base for characters that run a state machine and react to global round, pause and resurrection
 * events. Awake grabs the child animator and subscribes to three event types through Eve;
 * OnDestroy unsubscribes them all. Update and FixedUpdate advance the state machine only while the
 * character is active and not paused. Round-state events are dispatched to virtual hooks that
 * subclasses override.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterEntity : Entity, IEnemyState, EventListener
{
    private const float INVENCIBILITY_DELAY = 1f;

    /// <summary>
    /// Set by GameStarted and RessurectPlayer and cleared by GameCompleted and GameLost; while
    /// false the state machine does not tick.
    /// </summary>
    public bool isActive;
    public CharacterID characterID;

    // Fields
    protected StateMachine stateMachine;
    protected AnimatorBase animator;
    protected bool isPaused;
    protected Vector3 direction = Vector3.right;

    // Getters
    public State CurrentState { get { return stateMachine.CurrentState; } }
    public StateMachine StateMachine { get { return stateMachine; } }
    public AnimatorBase AnimatorBase { get { return animator; } }
    public Vector3 Direction { get { return direction; } set { direction = value; } }

    #region IUnityMessages

    protected virtual void Awake()
    {
        this.animator = this.GetComponentInChildren<AnimatorBase>();

        Eve.Listen<E_GameIsPaused>(GameIsPaused, this);
        Eve.Listen<E_RoundState>(Round, this);
        Eve.Listen<E_RessurectPlayer>(PlayerRessurection, this);
    }

    protected virtual void Update()
    {
        if (!isPaused && isActive)
            stateMachine.UpdateStateMachine(Time.deltaTime);
    }

    protected virtual void FixedUpdate()
    {
        if (!isPaused && isActive)
            stateMachine.FixedUpdateStateMachine();
    }

    protected virtual void OnDestroy()
    {
        // Drops the subscriptions registered in Awake so destroyed objects receive no more events.
        Eve.CancelListener(this, "CharacterEntity");
    }

    #endregion

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        // Animation events are forwarded to whichever state is current, so each state handles its
        // own timing.
        this.stateMachine.CurrentState.OnAnimationTrigger(aEvent);
    }

    public virtual void CheckForFlip(float targetXPosition)
    {
        // A target at exactly the same x causes no flip.
        if (targetXPosition > transform.position.x && direction == Vector3.left)
        {
            Flip();
        }
        else if (targetXPosition < transform.position.x && direction == Vector3.right)
        {
            Flip();
        }
    }

    public virtual void Flip()
    {
        if (direction == Vector3.right)
        {
            direction = Vector3.left;
        }
        else
        {
            direction = Vector3.right;
        }

        // Only the animator is mirrored; the transform scale is left untouched.
        animator.Flip();
    }

    #region EventListeners

    protected virtual void IntroStarted()
    {

    }

    protected virtual void GameStarted()
    {
        isActive = true;
        animator.PauseAnimation(false);
    }

    protected virtual void GameEnemiesDied()
    {

    }

    protected virtual void GameCompleted()
    {
        isActive = false;
    }

    protected virtual void GameLost()
    {
        isActive = false;
        animator.PauseAnimation(true);
    }

    protected virtual void GameIsPaused(bool paused, bool playerIsPaused)
    {
        isPaused = paused;
        animator.PauseAnimation(paused);
    }

    protected virtual void RessurectPlayer()
    {
        isActive = true;
        animator.PauseAnimation(false);
        // StartCoroutine runs up to the first yield right away, so isActive drops to false in the
        // same frame it was set true.
        StartCoroutine(this.InvencibilityDelay());
    }

    private IEnumerator InvencibilityDelay()
    {
        isActive = false;
        // Keeps the character inactive for INVENCIBILITY_DELAY seconds (1 s) after resurrection
        // before it ticks again.
        yield return new WaitForSeconds(INVENCIBILITY_DELAY);
        isActive = true;
    }

    #endregion

    #region EventListeners Binders

    private void PlayerRessurection(BaseEvent bEvent)
    {
        this.RessurectPlayer();
    }

    private void GameIsPaused(BaseEvent bEvent)
    {
        E_GameIsPaused eve = (E_GameIsPaused)bEvent;
        GameIsPaused(eve.PauseGame, eve.PausePlayer);
    }

    private void Round(BaseEvent bEvent)
    {
        E_RoundState eve = (E_RoundState)bEvent;

        // States not listed in the switch are ignored.
        switch (eve.State)
        {
            case RoundState.INTRO_STARTED:
                IntroStarted();
                break;
            case RoundState.GAME_STARTED:
                GameStarted();
                break;
            case RoundState.ALL_ENEMIES_DIED:
                GameEnemiesDied();
                break;
            case RoundState.GAME_COMPLETED:
                GameCompleted();
                break;
            case RoundState.GAME_LOST:
                GameLost();
                break;
        }
    }

    #endregion


}
