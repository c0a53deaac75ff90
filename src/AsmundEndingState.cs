/*
 * Ending state for Asmund's ghost. It fixes a target point on entry, then each frame turns and
 * moves toward it, fading the ghost as it closes in. Once near, it fires the beast-mode transform
 * event. Leaving the state shuts the ghost down and returns the machine to AsmundMoveState.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AsmundEndingState : State
{
    public GameObject[] ghostFXs;
    public float ghostSpeed = 7;
    
    private Asmund _player;
    private Vector2 _targetPosition;

    public AsmundEndingState()
    {

    }

    public void Init(StateMachine fsm, Entity entity)
    {
        this.Init(fsm);

        _player = (Asmund)entity;
    }

    public override void DoBefore()
    {
        _player.AsmundAnimator.UpdateAnimator(1);
        _targetPosition = new Vector2(_player.transform.position.x, _player.transform.position.y);

    }

    public override void UpdateState(float deltaTime)
    {
        // The z is copied from the current position, so only the x and y distance counts; it is
        // measured before this frame's move.
        float distance = Vector3.Distance(_player.transform.position,
                                          new Vector3(_targetPosition.x, _targetPosition.y, _player.transform.position.z));

        int dir = (_targetPosition.x < _player.transform.position.x) ? -1 : 1;
        _player.CheckForFlip(dir);

        AIHelper.MoveTowards(_player.transform, _targetPosition, deltaTime, ghostSpeed);

        // This event fires again on every frame that stays under 0.5, until the state is left.
        if(distance < 0.5f)
        {
            Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.DISABLE_ASMUND));
        }
        else if (distance <= 10)
        {
            // Fade scales with distance inside 10 units; for example, 5 units away gives 0.5.
            _player.FadeGhost(distance / 10);
        }
    }

    public override void DoAfter()
    {
        DisableGhost();
    }

    public void DisableGhost()
    {
        foreach (GameObject fx in ghostFXs)
        {
            fx.SetActive(false);
        }
        _player.isActive = false;

        _player.transform.position = Vector3.zero;
        _player.ghostSprite.enabled = false;
        _player.combat.BackToNormal();
        stateMachine.SetState<AsmundMoveState>();
        _player.combat.BackToNormal();
    }

}
