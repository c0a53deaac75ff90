/*
 * Walks the boss, unhittable, to targetPosition and picks the next state by phase on arrival:
 * ToState for phases 1 and 3, secondState for any other. It faces the target the whole way and
 * becomes hittable again when the state ends.
 */
using UnityEngine;

[System.Serializable]
public class CaptainGoToPointState : State
{
	public float moveSpeed;
	public Vector3 targetPosition;

	private CaptainSailorMoon boss;
	private string secondState;

	public void Init(StateMachine fsm, Entity entity, string toState, string secondState)
	{
		base.Init(fsm, toState);

		boss = entity as CaptainSailorMoon;
		this.secondState = secondState;
	}

	public override void DoBefore()
	{
		// The walk animation is skipped when no AnimatorBase is set.
		if (boss.AnimatorBase != null)
		{
			boss.AnimatorBase.PlayAnimation("Walk");
		}
		boss.CanBeDamaged = false;
	}

	public override void UpdateState (float deltaTime)
	{
		var distance = AIHelper.GetDistance(boss.transform.position, targetPosition);

		if (distance > 0.1f)
		{
			AIHelper.MoveTowards(boss.transform, targetPosition, deltaTime, moveSpeed);
		}
		else
		{
			if (boss.CurrentPhase == BossBase.BossPhases.PHASE_1 || boss.CurrentPhase == BossBase.BossPhases.PHASE_3)
			{
				ChangeState(ToState);
			}
			else
			{
				ChangeState(secondState);
			}
		}

		boss.CheckForFlip(targetPosition.x);
	}

	public override void DoAfter()
	{
		boss.CanBeDamaged = true;
	}
}
