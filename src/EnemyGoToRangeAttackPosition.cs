/*
 * Moves a ranged enemy into a firing spot. The spot must be between distanceForAttack and
 * distanceForAttack plus areaOffset from the player, level with them, and inside the camera bounds
 * inset by areaOffset. Each frame the inset borders are rebuilt from the camera follower. The
 * enemy then closes in, backs off toward a border, or adjusts its height, and hands control to
 * ToState once a firing spot is reached. It turns to face the player every frame.
 */
using UnityEngine;
using System;

[System.Serializable]
public class EnemyGoToRangeAttackPosition : State
{
    public float moveSpeed = 6;
    public float distanceForAttack = 12;

    private EnemyBase _enemyBase;
    private Vector3 enemyPosition;
    private Vector3 playerPosition;

    private Vector3 leftCameraBorder;
    private Vector3 rightCameraBorder;
    private Vector3 movePosition;

    private float areaOffset = 3;

    public EnemyGoToRangeAttackPosition()
    {
    }

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        this.Init(fsm);

        _enemyBase = (EnemyBase)enemy;
        ToState = toState;
    }

    public override void DoBefore()
    {
        // Walk plays unless the enemy already sits in the firing band and is level; with the
        // defaults the band is 12 to 15 units.
        if (AIHelper.GetDistance(_enemyBase.transform.position, GameSceneManager.Instance.Player.transform.position) > distanceForAttack + areaOffset ||
            AIHelper.GetDistance(_enemyBase.transform.position, GameSceneManager.Instance.Player.transform.position) < distanceForAttack ||
            !AIHelper.CheckYAxis(_enemyBase.transform.position, GameSceneManager.Instance.Player.transform.position, 2.5f))
        {
            _enemyBase.AnimatorBase.PlayAnimation("Walk");
        }
    }

    public override void UpdateState(float deltaTime)
    {
        enemyPosition = _enemyBase.transform.position;
        playerPosition = GameSceneManager.Instance.Player.transform.position;

        // Inset borders: with camera Min.x 0 and Max.x 40 they sit at x 3 and 37.
        leftCameraBorder = new Vector3(GameSceneManager.Instance.CamFollow.Min.x + areaOffset, enemyPosition.y, enemyPosition.z);
        rightCameraBorder = new Vector3(GameSceneManager.Instance.CamFollow.Max.x - areaOffset, enemyPosition.y, enemyPosition.z);

        float distance = AIHelper.GetDistance(enemyPosition, playerPosition);

        if (enemyPosition.x > leftCameraBorder.x && enemyPosition.x < rightCameraBorder.x)
        {
            if (distance > distanceForAttack + areaOffset)
            {
                AIHelper.MoveTowards(_enemyBase.transform, playerPosition, deltaTime, moveSpeed);
            }
            // shooting area
            else if (distance < distanceForAttack)
            {
                // player to the left
                if (enemyPosition.x < playerPosition.x)
                {
                    // Here the player is to the enemy's right, so the enemy retreats toward the
                    // left border.
                    float dToBorder = AIHelper.GetDistance(enemyPosition, leftCameraBorder);
                    // not close to the border
                    if (dToBorder > areaOffset)
                    {
                        // The two-argument Vector3 sets z to 0. The target is areaOffset inside
                        // the inset border, at the player's height: x 6 in the example.
                        movePosition = new Vector3(leftCameraBorder.x + areaOffset, playerPosition.y);
                        AIHelper.MoveTowards(_enemyBase.transform,movePosition, deltaTime, moveSpeed);
                    }
                    // close to the border
                    else if(AIHelper.CheckYAxis(enemyPosition, playerPosition, 2.5f))
                    {
                        // Backed up against the border, so this is the furthest it can retreat; it
                        // attacks from here once level with the player.
                        ChangeState(ToState);
                    }
                    else // wall on the left
                    {
                        movePosition = new Vector3(leftCameraBorder.x + areaOffset, playerPosition.y);
                        AIHelper.MoveTowards(_enemyBase.transform, movePosition, deltaTime, moveSpeed);
                    }
                }
                else // player to the right
                {
                    // Mirror case: the player is to the left, so the enemy retreats toward the
                    // right border, aiming at x 34 in the example.
                    float dToBorder = AIHelper.GetDistance(enemyPosition, rightCameraBorder);
                    if (dToBorder > areaOffset)
                    {
                        movePosition = new Vector3(rightCameraBorder.x - areaOffset, playerPosition.y);
                        AIHelper.MoveTowards(_enemyBase.transform, movePosition, deltaTime, moveSpeed);
                    }
                    else if (AIHelper.CheckYAxis(enemyPosition, playerPosition, 2.5f))
                    {
                        ChangeState(ToState);
                    }
                    else //wall on the right
                    {
                        movePosition = new Vector3(rightCameraBorder.x - areaOffset, playerPosition.y);
                        AIHelper.MoveTowards(_enemyBase.transform, movePosition, deltaTime, moveSpeed);
                    }
                }
            }
            else if (AIHelper.CheckYAxis(enemyPosition, playerPosition, 2.5f))
            {
                // Inside the 12 to 15 band and level with the player, so the firing spot is
                // reached.
                ChangeState(ToState);
            }
            else // in attack range but not level with the player
            {
                // Keeps its own x and only moves toward the player's height.
                movePosition = new Vector3(_enemyBase.transform.position.x, playerPosition.y);
                AIHelper.MoveTowards(_enemyBase.transform, movePosition, deltaTime, moveSpeed);
            }
            
        }
        else if (enemyPosition.x < leftCameraBorder.x || enemyPosition.x > rightCameraBorder.x)
        {
            // An enemy beyond an inset border walks straight at the player. One exactly on a
            // border matches neither branch and does not move this frame.
            AIHelper.MoveTowards(_enemyBase.transform, playerPosition, deltaTime, moveSpeed);
        }

        _enemyBase.CheckForFlip(playerPosition.x);
    }

    public override void DoAfter()
    {
    }

}
