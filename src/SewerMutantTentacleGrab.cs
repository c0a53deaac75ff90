/*
 * Has a sewer mutant approach the player and pull them in with a tentacle slam. If the player is
 * within TentacleDistance and no transformation is active, entry knocks them down with Slam and
 * starts the slam animation. Otherwise the mutant walks, first matching the player's height and
 * then closing distance, and starts the slam itself once in range. After the slam has run
 * animationFinished seconds it moves to ToState. Exit puts the player TentacleDistance ahead of
 * the mutant on its facing side, brings them on screen, plays their getup and bumps the static
 * ChargeAttacks.
 */
using System;
using UnityEngine;

[Serializable]
public class SewerMutantTentacleGrab : State
{
	public static int ChargeAttacks = 0;

	public float TentacleDistance = 9f;

	public float speed;

	private SewerMutantBrain sewerMutantBase;

	private float timer;

	private float animationFinished = 1.45f;

	private bool animationStarted;

	public void Init(StateMachine fsm, Entity enemy, string toState)
	{
		base.Init(fsm);
		sewerMutantBase = enemy as SewerMutantBrain;
		ToState = toState;
	}

	public override void DoBefore()
	{
		timer = 0f;
		float distance = AIHelper.GetDistance(sewerMutantBase.transform.position, MonoSingleton<GameSceneManager>.Instance.Player.transform.position);
		if (distance > TentacleDistance)
		{
			animationStarted = false;
			sewerMutantBase.AnimatorBase.PlayAnimation("Walk");
		}
		else
		{
			animationStarted = false;
			if (TransformationController.IsTransformationOn)
			{
				return;
			}
			Player player = MonoSingleton<GameSceneManager>.Instance.Player as Player;
			if (player != null)
			{
				player.Slam();
				sewerMutantBase.AnimatorBase.PlayAnimation("Tentacle Slam");
				animationStarted = true;
			}
		}
	}

	public override void UpdateState(float deltaTime)
	{
		if (!animationStarted)
		{
			float distance = AIHelper.GetDistance(sewerMutantBase.transform.position, MonoSingleton<GameSceneManager>.Instance.Player.transform.position);
			// Height is matched before distance, so the mutant moves purely vertically until
			// within 2.5 units on Y.
			if (!AIHelper.CheckYAxis(sewerMutantBase.transform.position, MonoSingleton<GameSceneManager>.Instance.Player.transform.position, 2.5f))
			{
				Vector2 end = new Vector2(sewerMutantBase.transform.position.x, MonoSingleton<GameSceneManager>.Instance.Player.transform.position.y);
				AIHelper.MoveTowards(sewerMutantBase.transform, end, deltaTime, speed);
				return;
			}
			if (distance > TentacleDistance)
			{
				AIHelper.MoveTowards(sewerMutantBase.transform, MonoSingleton<GameSceneManager>.Instance.Player.transform.position, deltaTime, speed);
				sewerMutantBase.CheckForFlip(MonoSingleton<GameSceneManager>.Instance.Player.transform.position.x);
				return;
			}
			// While a transformation is on and the player is in range, the mutant stands still
			// each frame until it ends.
			if (!TransformationController.IsTransformationOn)
			{
				Player player = MonoSingleton<GameSceneManager>.Instance.Player as Player;
				player.Slam();
				sewerMutantBase.AnimatorBase.PlayAnimation("Tentacle Slam");
				animationStarted = true;
				return;
			}
		}
		else
		{
			timer += deltaTime;
			if (timer > animationFinished)
			{
				ChangeState(ToState);
			}
		}
	}

	public override void DoAfter()
	{
		Player player = MonoSingleton<GameSceneManager>.Instance.Player as Player;
		if (player != null)
		{
			if (sewerMutantBase.Direction == Vector3.right)
			{
				// Example: a mutant facing right at x 2 with the default 9 places the player at x
				// 11 at the mutant's height.
				player.transform.position = new Vector2(sewerMutantBase.transform.position.x + TentacleDistance, sewerMutantBase.transform.position.y);
			}
			else
			{
				player.transform.position = new Vector2(sewerMutantBase.transform.position.x - TentacleDistance, sewerMutantBase.transform.position.y);
			}
			player.PlaceOnscreen();
			player.PlayerAnimator.SetTrigger("Getup");
		}
		// Static, so it counts exits across every mutant, and it rises even when no slam happened.
		ChargeAttacks++;
	}

	public override void OnAnimationTrigger(AnimationEvents aEvent)
	{
		base.OnAnimationTrigger(aEvent);
	}
}
