/*
 * A player state that, while active, counts elapsed time and feeds a charge indicator. On entry it
 * triggers the Charging animation, shows the indicator and makes the player invisible. On exit it
 * counts a fart attack in analytics and undoes both. UpdateState never changes state, so the state
 * must be ended from outside.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerChargingState : State
{
	public UIChargeIndicator chargeIndicator;

	Player _player;						// reference to entity, which is used in this state.
	
	public float maxChargeTime = 3.0f;
	private float timer;
	private bool playSoundFx;
	#region IState implementation
	
	public void Init(StateMachine fsm, Entity entity)
	{
		base.Init(fsm);
		
		_player = entity as Player;
	}
	
	public override void DoBefore()
	{
		playSoundFx = false;
		
		_player.PlayerAnimator.SetTrigger("Charging");
		
		timer = 0f;
		
		chargeIndicator.gameObject.SetActive(true);
		
		_player.PlayerIsInvisible(true);
	}
	
	public override void UpdateState(float deltaTime)
	{
		_player.Input.UpdateInput();
		
		timer += deltaTime;
		
		if(timer > maxChargeTime && !playSoundFx)
		{
			playSoundFx = true;
		}
		
		ChargeIndicator(timer);
	}

	public override void DoAfter()
	{
		AnalyticsHelper.CountFartAttack();
		
		_player.PlayerIsInvisible(false);
		
		chargeIndicator.gameObject.SetActive(false);
	}

	void ChargeIndicator(float chargeAmount)
	{
		// The ratio is not clamped: 4.5 s into a 3 s charge it passes 1.5 to the indicator.
		float temp = (chargeAmount/maxChargeTime);
		chargeIndicator.UpdateChargeIndicator(temp);
	}
	#endregion
}
