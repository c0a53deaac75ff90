/*
 * Reads controller input for the giant cock and turns attack releases into state changes.
 * UpdateMovement samples both axes and flips the cock toward horizontal movement, zeroing them
 * while inactive; UpdateInput runs the attack logic only while active. Init must supply the state
 * machine before any attack is released.
 */
using UnityEngine;

#pragma warning disable 0649
public class PlayerCockInput
{
    #region Public Data Members
    /// <summary>
    /// Static, so shared by every instance; true between an attack press and its handled release.
    /// </summary>
    public static bool ButtonsArePressed { get; private set; }

    public float xAxis
    {
        get
        {
            return _movementXAxis;
        }
    }

    public float yAxis
    {
        get
        {
            return _movementYAxis;
        }
    }

    /// <summary>
    /// Horizontal wins: x=-0.6 with y=0.9 gives 0.6, and y is used only when x is about zero.
    /// </summary>
    public float AnimationMoveSpeed
    {
        get
        {
            float moveSpeed = 0f;

            if (!Mathf.Approximately(_movementXAxis, 0))
            {
                moveSpeed = Mathf.Abs(_movementXAxis);
            }
            else if (!Mathf.Approximately(_movementYAxis, 0))
            {
                moveSpeed = Mathf.Abs(_movementYAxis);
            }

            return moveSpeed;
        }
    }
    #endregion

    #region Private Data Members
    private const float _chargeAttackStartTime = 0.3f;
    private const float _actionHoldTime = .5f;

    private float _movementXAxis;
    private float _movementYAxis;

    private bool _attackIsDone;
    private GiantCock _player;

	/// <summary>
	/// Plain attacks since the last rage attack; it survives state changes and inactivity.
	/// </summary>
	private uint _comboCounter;
	private uint _comboHits = 2;

    private StateMachine _stateMachine;
    #endregion

    #region Constructors
    public PlayerCockInput(GiantCock playerController)
    {
        _player = playerController;
    }
    #endregion

    #region Public Member Functions
    public void Init(StateMachine stateMachine)
    {
        _stateMachine = stateMachine;
    }

    public void UpdateInput()
    {
		if (!_player.isActive)
        {
            // Clearing the flag means a release after reactivation still counts as an attack.
            _attackIsDone = false;         
            ButtonsArePressed = false;
            return;
        }
        
        Attack();
    }

    public void UpdateMovement()
    {
		if (!_player.isActive)
        {
            _movementXAxis = 0;
            _movementYAxis = 0;
            return;
        }

        _movementXAxis = InputController.GetAxis(ControllerHandler.currentController.Horizontal);
        _movementYAxis = InputController.GetAxis(ControllerHandler.currentController.Vertical);  

        _player.CheckForFlip(_movementXAxis);
    }
    #endregion

    #region Private Member Functions

    private void Attack()
    {
        if (InputController.GetButtonDown(ControllerHandler.currentController.Attack))
        {
            _attackIsDone = false;          
            ButtonsArePressed = true;
        }
        else if (InputController.GetButtonUp(ControllerHandler.currentController.Attack) && !_attackIsDone)
        {
			// Every third release is a rage attack: two plain attacks raise the counter to 2, then
			// the next release enters CockRageAttackState and resets it to 0.
			if (_comboCounter == _comboHits) {
				_stateMachine.ChangeState<CockRageAttackState>();
				_comboCounter = 0;

			} else {
				_stateMachine.ChangeState<CockAttackState>();
				_comboCounter ++;
			}

            // Marks this press handled so a release acts at most once per press.
            _attackIsDone = true;          
            ButtonsArePressed = false;
        }
    }

    private bool IsPlayerMoving()
    {
        if (_movementXAxis > .2f
        || _movementXAxis < -.2f
        || _movementYAxis > .2f
        || _movementYAxis < -.2f)
        {
            return true;
        }

        return false;
    }
    #endregion
}
