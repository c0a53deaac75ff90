/*
 * Death state shared by both bosses. It moves the boss away from the player's side at speed every
 * update and never calls a transition, so the state never ends.
 */
using System;
using UnityEngine;

[Serializable]
public class CaptainCosplayDead : State
{
    public float offset = 7;

    public float speed;
    
    private Transform boss;

    private Vector3 dir;
    
    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        // Only the state machine is passed on, so the toState argument has no effect.
        base.Init(fsm);

        boss = enemy.transform;
        
        // The direction is fixed here, when the boss builds its state machine, so it reflects
        // where the player stood then, not at the moment of death.
        SetDirection();
    }

    public override void DoBefore()
    {
    }

    public override void UpdateState(float deltaTime)
    {
        AIHelper.MoveTowards(boss.transform,  boss.position + dir, deltaTime, speed);
    }

    public override void DoAfter()
    {
    }

    private void SetDirection()
    {
        Transform player = MonoSingleton<GameSceneManager>.Instance.Player.transform;

        // If both x positions are equal, dir stays zero and the boss does not move.
        if (boss.transform.position.x < player.position.x)
        {
            dir = Vector3.left;
        }
        else if (boss.transform.position.x > player.position.x)
        {
            dir = Vector3.right;
        }
    }
}
