using UnityEngine;

/// <summary>
/// The beast the player turns into while the beast bar runs: walks by the stick and strikes on
/// the attack button until the player comes back.
/// </summary>
public class Beast : PlayerBase
{
    public BeastCombat combat;
    public float moveSpeed = 10f;

    private PlayerBeastInput beastInput = new PlayerBeastInput();

    /// <summary>
    /// Each transformation brings the beast back ready to fight.
    /// </summary>
    void OnEnable()
    {
        isActive = true;
    }

    /// <summary>
    /// The beast runs without a state machine: its input drives it directly.
    /// </summary>
    protected override void Update()
    {
        if (!isActive || isPaused || GameSceneManager.GameIsPaused)
        {
            return;
        }

        float x = InputController.GetAxis(ControllerHandler.currentController.Horizontal);
        float y = InputController.GetAxis(ControllerHandler.currentController.Vertical);

        CheckForFlip(x);
        AIHelper.PlayerMove(transform, x, y, Time.deltaTime, moveSpeed);

        if (InputController.GetButtonDown(ControllerHandler.currentController.Attack))
        {
            animator.SetTrigger("Attack");
            combat.MeleeAttack();
        }

        beastInput.UpdateInput();
    }

    protected override void FixedUpdate()
    {
    }

    public void DisableBeast()
    {
        isActive = false;
        gameObject.SetActive(false);
    }
}
