/*
 * Holds the boss unhittable while its tentacle animation plays, turning it to face the player; the
 * clip's START event spawns tentacles and its STOP event moves to ToState.
 */
using UnityEngine;

[System.Serializable]
public class CaptainAnimeSummonTentacle : State
{
	public TentacleManager tentacleManager;

	private CaptainSailorMoon boss;

	public void Init(StateMachine fsm, Entity enemy, string toState)
	{
		base.Init(fsm, toState);
		boss = enemy as CaptainSailorMoon;
		// Unparenting keeps the tentacles from moving with the boss.
		tentacleManager.transform.SetParent(null);
	}

	public override void DoBefore()
	{
		boss.CanBeDamaged = false;
		boss.AnimatorBase.PlayAnimation("Tentacle");
	}

	public override void UpdateState(float deltaTime)
	{
		boss.CheckForFlip(GameSceneManager.Instance.Player.transform.position.x);
	}

	public override void DoAfter()
	{
		boss.CanBeDamaged = true;
	}

	public override void OnAnimationTrigger(AnimationEvents aEvent)
	{
		switch (aEvent)
		{
			case AnimationEvents.START:
				tentacleManager.SpawnTentacle();
				break;
			case AnimationEvents.STOP:
				ChangeState(ToState);
				break;
		}
	}
}
