/*
 * Player state that plays the Bubble animation and drifts the player around the spot where the
 * state began. It picks a random point within offset (1 unit) of that spot on x and y, moves
 * toward it at moveSpeed, and picks a new point once within 0.001 units.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerBubbleState : State {

    Player _player;

    Vector3 _targetPosition;
    Vector3 _cachedPosition;

    float moveSpeed = 1f;
    float offset = 1f;

    public void Init(StateMachine fsm, Entity entity)
    {
        base.Init(fsm);

        _player = entity as Player;
    }

    public override void DoBefore()
    {
		_player.PlayerAnimator.PlayAnimation("Bubble");
		_cachedPosition = _player.transform.position;
        _targetPosition = GenerateNewMovingPoint(_cachedPosition, offset);
    }

    public override void UpdateState(float deltaTime)
    {
        float distance;

        distance = AIHelper.GetDistance(_player.transform.position, _targetPosition);
        if (distance > 0.001f)
        {
            AIHelper.MoveTowards(_player.transform, _targetPosition, Time.deltaTime, moveSpeed);
        }
        else
        {
            _targetPosition = GenerateNewMovingPoint(_cachedPosition, offset);
        }
    }

    public override void DoAfter()
    {

    }

    Vector2 GenerateNewMovingPoint(Vector3 cachedPosition, float offset)
    {
        float x = UnityEngine.Random.Range(cachedPosition.x - offset, cachedPosition.x + offset);
        float y = UnityEngine.Random.Range(cachedPosition.y - offset, cachedPosition.y + offset);

        // The Vector2 widens to a Vector3 with z = 0 when stored, so the target's z is always 0.
        return new Vector2(x, y);
    }
}
