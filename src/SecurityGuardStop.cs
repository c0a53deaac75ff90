/*
 * Holds a security guard in its Stop animation for stopTime seconds, turning it to face the player
 * each frame, then moves to ToState; the timer restarts on every entry.
 */
using System;

[Serializable]
public class SecurityGuardStop : State
{
	public float stopTime = 3f;

	private SecurityGuardBrain guard;

	private float _timer;

	public void Init(StateMachine fsm, Entity enemy, string toState)
	{
		base.Init(fsm);
		guard = enemy as SecurityGuardBrain;
		ToState = toState;
	}

	public override void DoBefore()
	{
		guard.AnimatorBase.PlayAnimation("Stop");
		_timer = 0f;
	}

	public override void UpdateState(float deltaTime)
	{
		_timer += deltaTime;
		guard.CheckForFlip(MonoSingleton<GameSceneManager>.Instance.Player.transform.position.x);
		if (_timer > stopTime)
		{
			ChangeState(ToState);
		}
	}

	public override void DoAfter()
	{
	}
}
