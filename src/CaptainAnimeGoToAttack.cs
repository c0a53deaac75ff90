/*
 * Walks the boss toward the player inside the camera's x range, inset by offSet on each side.
 * Farther than attackDistance it closes in, and nearer than minimumDistance it backs off. In
 * between it climbs to the player's y, handing control to ToState once level within 2.5 units, or
 * sooner when crowded against a band edge. The boss can be hit only while this state runs.
 */
using UnityEngine;

[System.Serializable]
public class CaptainAnimeGoToAttack : State
{
	public float speed;
	public float attackDistance;
	public float minimumDistance;

	private CaptainSailorMoon boss;
	private Vector3 myPosition;
	private Vector3 playerPosition;
	private Vector3 leftCameraBorder;
	private Vector3 rightCameraBorder;

	public float offSet = 3f;

	public void Init(StateMachine fsm, Entity enemy, string toState)
	{

		base.Init(fsm, toState);
		boss = enemy as CaptainSailorMoon;
	}

	public override void DoBefore()
	{
		boss.CanBeDamaged = true;
		boss.AnimatorBase.PlayAnimation("Walk");
	}

	public override void UpdateState (float deltaTime)
	{
		myPosition = boss.transform.position;
		playerPosition = GameSceneManager.Instance.Player.transform.position;

		// With CamFollow.Min.x at -10 and offSet 3, the left edge of the band is -7.
		leftCameraBorder = new Vector3 (GameSceneManager.Instance.CamFollow.Min.x + offSet, myPosition.y, myPosition.z);
		rightCameraBorder = new Vector3 (GameSceneManager.Instance.CamFollow.Max.x - offSet, myPosition.y, myPosition.z);

		if (myPosition.x > leftCameraBorder.x && myPosition.x < rightCameraBorder.x)
		{
			var myDistance = AIHelper.GetDistance (myPosition, playerPosition);
			if (myDistance > attackDistance)
			{
				AIHelper.MoveTowards (boss.transform, playerPosition, deltaTime, speed);
			}
			else if (myDistance < minimumDistance)
			{
				var distanceToLeft = AIHelper.GetDistance (myPosition, leftCameraBorder);
				var distanceToRight = AIHelper.GetDistance (myPosition, rightCameraBorder);
				// When the boss is too close and has no room to back away, it leaves the state
				// instead of retreating.
				if (distanceToLeft < minimumDistance || distanceToRight < minimumDistance)
				{
					ChangeState (ToState);
				} else
				{
					Vector2 targetPosition = playerPosition;
					if (playerPosition.x < myPosition.x)
					{
						// The retreat point is attackDistance past the player on the boss's side:
						// player at x 2, boss at 3 and attackDistance 4 give x 6.
						targetPosition.x = playerPosition.x + attackDistance;
					}
					else
					{
						targetPosition.x = playerPosition.x - attackDistance;
					}

					AIHelper.MoveTowards (boss.transform, targetPosition, deltaTime, speed);
				}
			} else if (AIHelper.CheckYAxis (myPosition, playerPosition, 2.5f))
			{
				ChangeState (ToState);
			}
			else
			{
				var targetYPosition = new Vector3 (myPosition.x, playerPosition.y);
				AIHelper.MoveTowards (boss.transform, targetYPosition, deltaTime, speed);
			}
		}
		else if (myPosition.x < leftCameraBorder.x || myPosition.x > rightCameraBorder.x)
		{
			AIHelper.MoveTowards (boss.transform, playerPosition, deltaTime, speed);
		}

		boss.CheckForFlip (playerPosition.x);
	}

	public override void DoAfter()
	{
		boss.CanBeDamaged = false;
	}
}
