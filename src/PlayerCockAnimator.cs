/*
 * Animator wrapper for the giant cock: UpdateAnimator feeds MoveSpeed from the cock's input, and
 * FinalShout, which CockEndingState calls on entry, fires the Shout trigger and sets the Ending
 * bool.
 */
using UnityEngine;

#pragma warning disable 0649
public class PlayerCockAnimator : AnimatorBase
{
	#region Public Data Members
	public const string Birth = "Birth";
	public const string _moveAnimator = "MoveSpeed";
	public const string Attack = "Attack";
	public const string RageAttack = "Attack2";
	public const string Shout = "Shout";
	public const string Ending = "Ending";

	public GiantCock _playerController;
	#endregion

	#region Private Data Members

	#endregion

	#region Public Member Functions

	public void UpdateAnimator()
	{		
		animator.SetFloat(_moveAnimator, _playerController.Input.AnimationMoveSpeed);
	}

	public void FinalShout()
	{
		SetTrigger (Shout);

		animator.SetBool (Ending, true);
	}

	#endregion
}
