/*
 * Walks the boss to a fixed targetPosition and switches to ToState once it is within 0.1 units;
 * CanBeDamaged is left untouched.
 */
using UnityEngine;

[System.Serializable]
public class CaptainGoToPoint : State
{
	public float moveSpeed;
	public Vector3 targetPosition;

	private CaptainSailorMoon boss;

	public void Init(StateMachine fsm, Entity enemy, string toState)
	{
		base.Init(fsm, toState);
		boss = enemy as CaptainSailorMoon;
	}

	public override void DoBefore()
	{
		boss.AnimatorBase.PlayAnimation("Walk");
	}

	public override void UpdateState(float deltaTime)
	{
		var distance = AIHelper.GetDistance(boss.transform.position, targetPosition);

		// The 0.1 tolerance stops the boss without needing an exact landing on the point.
		if (distance > 0.1f)
		{
			AIHelper.MoveTowards(boss.transform, targetPosition, deltaTime, moveSpeed);
		}
		else
		{
			ChangeState(ToState);
		}
	}

	public override void DoAfter() {}

	public override void OnAnimationTrigger(AnimationEvents aEvent) {}
}
