/*
 * Plays a melee attack chosen by weapon type and combo count, and deals the hit on the ATTACK
 * animation event. It returns to PlayerMoveState on ATTACK_END or after exitTime (0.45 s),
 * whichever comes first. Input is still read so the player can turn mid-swing.
 */
using UnityEngine;

[System.Serializable]
public class PlayerWeaponAttackState : State
{
	Player _player;						// reference to entity, which is used in this state.
	
	float timer;
	float exitTime = 0.45f;
	
	#region IState implementation
	
	public void Init(StateMachine fsm, Entity entity)
	{
		base.Init(fsm);

		_player = entity as Player;
	}
	
	public override void DoBefore()
	{
		timer = 0;
		
		// CurrentWeapon must be set before entering, since its weaponType is read here.
		_player.PlayerAnimator.WeaponAttack(_player.weaponManager.CurrentWeapon.weaponType, _player.combat.Combo.ComboCountForAnimation);
	}
	
	public override void UpdateState(float deltaTime)
	{
		_player.Input.UpdateInput();
		
		timer += deltaTime;
		
		if(timer > exitTime)
		{
			stateMachine.ChangeState<PlayerMoveState>();
		}
		
		_player.CheckForFlip(_player.Input.xAxis);
	}
	
	public override void DoAfter()
	{

	}
	
	public override void OnAnimationTrigger(AnimationEvents aEvent)
	{
		base.OnAnimationTrigger(aEvent);
		
		if(aEvent == AnimationEvents.ATTACK)
		{
			_player.combat.MeleeAttack(DamageType.NORMAL, true);
		}
		else if(aEvent == AnimationEvents.ATTACK_END)
		{
			stateMachine.ChangeState<PlayerMoveState>();
		}
	}
	#endregion
}
