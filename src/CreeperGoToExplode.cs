using System;
using UnityEngine;

/// <summary>
/// The creeper walks straight at the player and lights its fuse once within explodeDistance. While
/// the player is out of play it waits instead (ToState).
/// </summary>
[Serializable]
public class CreeperGoToExplode : State
{
    public float moveSpeed = 5f;
    public float explodeDistance = 2f;

    private CreeperBrain creeper;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        creeper = enemy as CreeperBrain;
        ToState = toState;
    }

    public override void DoBefore()
    {
        creeper.AnimatorBase.PlayAnimation("Walk");
    }

    public override void UpdateState(float deltaTime)
    {
        PlayerBase player = MonoSingleton<GameSceneManager>.Instance.Player;
        if (!player.isActive)
        {
            ChangeState(ToState);
            return;
        }

        if (AIHelper.GetDistance(creeper.transform.position, player.transform.position) <= explodeDistance)
        {
            creeper.Explode();
            return;
        }

        AIHelper.MoveTowards(creeper.transform, player.transform.position, deltaTime, moveSpeed);
        creeper.CheckForFlip(player.transform.position.x);
    }
}
