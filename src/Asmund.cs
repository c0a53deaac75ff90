using UnityEngine;

/// <summary>
/// The player's ghost, summoned by Asmund's axe while the body lies in a fake death: it fights for
/// SpecialWeaponsStats.ASMUND_DURATION seconds, then leaves and the player is back.
/// </summary>
public class Asmund : PlayerBase
{
    public AsmundCombat combat;
    public SpriteRenderer ghostSprite;

    public AsmundMoveState moveState;
    public AsmundAttackState attackState;
    public AsmundEndingState endingState;
    public AsmundSummonState summonState;

    private float timer;

    public AsmundAnimator AsmundAnimator
    {
        get { return animator as AsmundAnimator; }
    }

    protected override void Awake()
    {
        base.Awake();

        stateMachine = new StateMachine();
        moveState.Init(stateMachine, this);
        attackState.Init(stateMachine, this);
        endingState.Init(stateMachine, this);
        summonState.Init(stateMachine, this);

        stateMachine.AddState<AsmundMoveState>(moveState);
        stateMachine.AddState<AsmundAttackState>(attackState);
        stateMachine.AddState<AsmundEndingState>(endingState);
        stateMachine.AddState<AsmundSummonState>(summonState);
    }

    /// <summary>
    /// Each summon fights for its full time, fully seen, from the move state.
    /// </summary>
    void OnEnable()
    {
        stateMachine.SetState<AsmundMoveState>();
        timer = 0f;
        ghostSprite.enabled = true;
        FadeGhost(1f);
    }

    protected override void Update()
    {
        base.Update();

        if (isActive && !isPaused && !(CurrentState is AsmundEndingState))
        {
            timer += Time.deltaTime;
            if (timer > SpecialWeaponsStats.ASMUND_DURATION)
            {
                stateMachine.ChangeState<AsmundEndingState>();
            }
        }
    }

    /// <summary>
    /// 1 shows the ghost fully, 0 not at all.
    /// </summary>
    public void FadeGhost(float alpha)
    {
        Color color = ghostSprite.color;
        color.a = alpha;
        ghostSprite.color = color;
    }
}
