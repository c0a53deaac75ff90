using UnityEngine;

/// <summary>
/// The Dwarf Maker's hit: the enemy shrinks to a dwarf that hits no more, then hands over to its
/// dwarf behaviour. DwarfDeathState gives the size back.
/// </summary>
[System.Serializable]
public class TurnDwarfState : State
{
    public bool hasTurnedDwarf;
    public float dwarfScale = 0.5f;
    public float duration = 0.5f;

    private EnemyBase _enemyBase;
    private float timer;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        _enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore()
    {
        timer = 0f;
        hasTurnedDwarf = true;
        _enemyBase.transform.localScale = Vector3.one * dwarfScale;
        _enemyBase.AnimatorBase.PlayAnimation("Idle");
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        if (timer > duration)
        {
            ChangeState(ToState);
        }
    }
}
