using System;
using UnityEngine;

/// <summary>
/// The evil doctor vanishes and reappears at a random point in the screen, then hands over to its
/// next state. Every teleport is announced, so the Docs Away challenge can time the kill.
/// </summary>
[Serializable]
public class EvilDoctorTeleport : State
{
    public delegate void DoctorTeleportedDelegate(EnemyBase enemy);
    public static event DoctorTeleportedDelegate Event_DoctorTeleported;

    public float teleportTime = 0.5f;

    private EnemyBase _enemyBase;
    private float _timer;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        this.Init(fsm);

        _enemyBase = (EnemyBase)enemy;
        ToState = toState;
    }

    public override void DoBefore()
    {
        _enemyBase.AnimatorBase.PlayAnimation("Teleport");
        _timer = 0;
    }

    public override void UpdateState(float deltaTime)
    {
        _timer += deltaTime;

        if (_timer > teleportTime)
        {
            Vector2 point = AIHelper.GenerateNewPointInScreen(_enemyBase.transform);
            _enemyBase.transform.position = new Vector3(point.x, point.y, _enemyBase.transform.position.z);

            if (Event_DoctorTeleported != null)
            {
                Event_DoctorTeleported(_enemyBase);
            }

            ChangeState(ToState);
        }
    }
}
