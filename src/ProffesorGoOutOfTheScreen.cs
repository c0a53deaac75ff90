/*
 * Drives a probe across the screen along its Direction, and when it passes a camera edge by offset
 * it calls CheckForFlip with the player's x, drops a barrel and moves to the player's height. The
 * cattle guard collider is on only while this state is active.
 */
using UnityEngine;

[System.Serializable]
public class ProffesorGoOutOfTheScreen : State
{
    public float speed;
    public ProbeDropBarrels barrelLauncher;
    private ProffesorProbe probe;
    private ProbeCattleGuard cattleGuard;

    /// <summary>
    /// World units the probe must travel past the camera edge; with CameraBounds.min.x at -8 it
    /// turns only below -18.
    /// </summary>
    private float offset = 10.0f;
    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        // A non-ProffesorProbe enemy leaves probe null here.
        probe = enemy as ProffesorProbe;

        this.ToState = toState;
        barrelLauncher.Init(probe);

        cattleGuard = probe.GetComponentInChildren<ProbeCattleGuard>();
    }

    public override void DoBefore()
    {
        cattleGuard.ToggleColliderOn(true);
        probe.ProbeAnimator.Walk(true);
    }

    public override void UpdateState(float deltaTime)
    {
        AIHelper.MoveTowards(probe.transform, probe.transform.position + probe.Direction, deltaTime, speed);
        
        // Only an exact Vector3.left uses the left edge; any other Direction is checked against
        // the right edge.
        if (probe.Direction == Vector3.left)
        {
            if (probe.transform.position.x < MonoSingleton<GameSceneManager>.Instance.ActiveArea.CameraBounds.min.x - offset)
            {
                ChangeDirection();
            }
        }
        else
        {
            if (probe.transform.position.x > MonoSingleton<GameSceneManager>.Instance.ActiveArea.CameraBounds.max.x + offset)
            {
                ChangeDirection();
            }
        }
    }

    public override void DoAfter()
    {
        cattleGuard.ToggleColliderOn(false);
    }

    private void ChangeDirection() 
    {
        probe.CheckForFlip(MonoSingleton<GameSceneManager>.Instance.Player.transform.position.x);
        barrelLauncher.DropBarrel();

        Vector3 pos = probe.transform.position;
        // Only y is copied; x stays outside the screen where the turn happened.
        pos.y = MonoSingleton<GameSceneManager>.Instance.Player.transform.position.y;
        probe.transform.position = pos;
    }
}
