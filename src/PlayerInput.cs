/*
 * Turns one player's controller buttons and axes into state-machine changes and static events,
 * once per frame. UpdateMovement samples the two movement axes. UpdateInput's Attack and Action
 * steps then check those values through IsPlayerMoving, so they see whatever the last
 * UpdateMovement call stored. Attack and Action each tell a press, a hold and a release apart with
 * a timer built from Time.deltaTime, plus a done flag that ignores the rest of a press once it has
 * been resolved. Init must supply the state machine before any input leads to a state change.
 */
using System;
using UnityEngine;

public class PlayerInput {

    /// <summary>
    /// Seconds the attack button must stay down before a hold counts as a charge. It is also added
    /// to maxChargeTime to get the moment a charge completes.
    /// </summary>
    private const float _chargeAttackStartTime = 0.3f;
    /// <summary>
    /// Seconds of hold before the action button counts as held. IsPlayerMoving reuses this value as
    /// the axis dead zone, so changing it changes both.
    /// </summary>
    private const float _actionHoldTime = 0.1f;

    /// <summary>
    /// True only while a hold with no weapon has entered the charging state and has not yet been
    /// released or completed.
    /// </summary>
    private bool _isCharge = false;
    /// <summary>
    /// Set once the current attack press is resolved, so its later held and release frames are
    /// ignored until the next press-down.
    /// </summary>
    private bool _attackIsDone = false;
    private bool _actionIsDone = false;
    /// <summary>
    /// Set by a press made while standing still, and cleared by a long hold or by the release.
    /// </summary>
    private bool canInteract = false;

    public bool CanInteract {
        get {
            return canInteract;
        }

        set {
            canInteract = value;
        }
    }

    public bool AttackButtonPressed { get; private set; }

    private float _movementXAxis = 0;
    private float _movementYAxis = 0;
    private float _chargeCounter = 0;
    private float _actionCounter = 0;
    
    public delegate void ButtonDelegates();

    public static event ButtonDelegates Event_AttackButtonPressed;
    public static event ButtonDelegates Event_ActionButtonPressed;
    public static event ButtonDelegates Event_AttackButtonHoldedDown;
    public static event ButtonDelegates Event_ActionButtonHoldedDown;
    public static event ButtonDelegates Event_WeaponSwapButtonPressed;
    public static event ButtonDelegates Event_JoystickDragged;
    public static event ButtonDelegates Event_JoystickAndActionButtonsPressed;
    
    public float xAxis {
        get {
            return _movementXAxis;
        }
    }

    public float yAxis {
        get {
            return _movementYAxis;
        }
    }

    /// <summary>
    /// Returns the larger absolute axis value, so x = -0.4 and y = 0.7 gives 0.7.
    /// </summary>
    public float AnimationMoveSpeed {
        get {
            if (Math.Abs(_movementXAxis) >= Math.Abs(_movementYAxis)) {
                return Math.Abs(_movementXAxis);
            }else if (Math.Abs(_movementXAxis) < Math.Abs(_movementYAxis)) {
                return Math.Abs(_movementYAxis);
            }
            return 0;
        }
    }

    

    private Player _player;
    private StateMachine _stateMachine;

    public PlayerInput(Player playerController)
    {
        _player = playerController;
    }

    public void Init(StateMachine stateMachine) {
        _stateMachine = stateMachine;
    }
    
    public void UpdateInput() {
        // An inactive player loses any attack press in progress, so it cannot resume on
        // reactivation. Action tracking is left as it was.
        if (!_player.isActive) {
            _attackIsDone = false;
            _isCharge = false;
            _chargeCounter = 0;
            AttackButtonPressed = false;
            return;
        }

        Attack();
        Action();
        SwapWeapon();
    }

    public void UpdateMovement()
    {
		if (!_player.isActive)
		{
			_movementXAxis = 0;
			_movementYAxis = 0;
			return;
		}

        // Uses GetButton, so the event is triggered on every frame the button is held, not only on
        // the press.
        if (InputController.GetButton(ControllerHandler.currentController.Unleash)){
            Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.ENABLE_BEAST));
		}

        _movementXAxis = InputController.GetAxis(ControllerHandler.currentController.Horizontal);
        _movementYAxis = InputController.GetAxis(ControllerHandler.currentController.Vertical);

        // Fires on every frame the stick is outside the dead zone.
        if (Event_JoystickDragged != null && IsPlayerMoving()) {
            Event_JoystickDragged.Invoke();
        } 
    }

    /// <summary>
    /// This method is used when we want to stop the characterController from moving without messing up with
    /// other method that handles player movement.
    /// </summary>
    public void StopMoving() {
        // The next UpdateMovement overwrites these values, so the stop only lasts until movement
        // is sampled again.
        _movementXAxis = 0f;
        _movementYAxis = 0f;
    }

    private void SwapWeapon() {
        if (InputController.GetButtonDown(ControllerHandler.currentController.Swap)) {

            Eve.TriggerEvent(new E_TurnWeapon());
            // The mission check runs only when a weapon is current after the turn event has been
            // triggered.
            if (_player.weaponManager.CurrentWeapon != null) {
                MissionDataLoader.CheckIfMissionIsCompleted("A2");
            }
            if (Event_WeaponSwapButtonPressed != null) {
                Event_WeaponSwapButtonPressed.Invoke();
            }

            MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.SwitchWeapon, false);
        }
    }

    private void Action() {

        // A new press restarts the hold timer and re-arms the release handling.
        if (InputController.GetButtonDown(ControllerHandler.currentController.Action)) {
            _actionIsDone = false;
            if (!IsPlayerMoving()) {
                canInteract = true;
            }
            if (Event_ActionButtonPressed != null) {
                Event_ActionButtonPressed.Invoke();
            }
            _actionCounter = 0f;

        } else if (InputController.GetButton(ControllerHandler.currentController.Action) && !_actionIsDone) {

            // _actionIsDone is not set here, so once 0.1 s has passed the held event fires on
            // every following frame until release.
            _actionCounter += Time.deltaTime;
            if (_actionCounter > _actionHoldTime) {
                canInteract = false;
                if (Event_ActionButtonHoldedDown != null) {
                    Event_ActionButtonHoldedDown.Invoke();
                }
            }

        } else if (InputController.GetButtonUp(ControllerHandler.currentController.Action) && !_actionIsDone) {
            // Releasing while the stick is outside the dead zone starts a dodge, unless the player
            // is already dodging.
            if (IsPlayerMoving() && !(_player.CurrentState is PlayerDodgeState)) {
                _stateMachine.ChangeState<PlayerDodgeState>();
                if (Event_JoystickAndActionButtonsPressed != null) {
                    Event_JoystickAndActionButtonsPressed.Invoke();
                }
            }
            canInteract = false;
            _actionIsDone = true;
        }

    }

    private void Attack() {

        // A new press clears all charge tracking from the previous press.
        if (InputController.GetButtonDown(ControllerHandler.currentController.Attack)) {
            _attackIsDone = false;
            _isCharge = false;
            _chargeCounter = 0;
            AttackButtonPressed = true;
            if (Event_AttackButtonPressed != null) {
                Event_AttackButtonPressed.Invoke();
            }

        }

        else if (InputController.GetButton(ControllerHandler.currentController.Attack) && !_attackIsDone) {

            _chargeCounter += Time.deltaTime;

            // The hold window runs from 0.3 s to maxChargeTime. With maxChargeTime at 1.0, a hold
            // between 0.3 and 1.0 s qualifies. Only the unarmed branch sets _isCharge, so in other
            // cases the held event repeats every frame inside the window.
            if (_chargeCounter > _chargeAttackStartTime && _chargeCounter < _player.chargingState.maxChargeTime && !_isCharge) {

                if (_player.weaponManager.CurrentWeapon == null) {
                    _isCharge = true;
                    _stateMachine.ChangeState<PlayerChargingState>();
                }
                else if (_player.weaponManager.CurrentWeapon.weaponRarety == Rarety.LEGENDARY && !_player.weaponManager.SpecialWeaponBehaviour.IsUsed && !_player.weaponManager.SpecialWeaponBehaviour.isActive){
                    if (GameSceneManager.LevelInfo != null && !GameSceneManager.LevelInfo.isBossRound) {
                        _stateMachine.ChangeState<PlayerSpecialWeaponAttackState>();
                    }else if (GameSceneManager.LevelInfo == null) {
                        _stateMachine.ChangeState<PlayerSpecialWeaponAttackState>();
                    }
                    _attackIsDone = true;
                }

                if (Event_AttackButtonHoldedDown != null) {
                    Event_AttackButtonHoldedDown.Invoke();
                }

            }
            // A charge completes after maxChargeTime plus 0.3 s. For example, with a maxChargeTime
            // of 1.0 it completes after 1.3 s of holding.
            if (_chargeCounter > _player.chargingState.maxChargeTime + _chargeAttackStartTime && _isCharge) {
                _stateMachine.ChangeState<PlayerChargeState>();
                _isCharge = false;
            }


        } else if (InputController.GetButtonUp(ControllerHandler.currentController.Attack) && !_attackIsDone) {

            // Releasing during a charge cancels the animation and returns to moving.
            if (_isCharge) {
                _player.PlayerAnimator.SetTrigger("Cancel");
                _stateMachine.ChangeState<PlayerMoveState>();
            }
            else if (_player.CurrentState is PlayerDodgeState) {
                _stateMachine.ChangeState<PlayerDodgeAttackState>();
            }
            else if (_player.weaponManager.CurrentWeapon != null) {

                // Non-legendary weapons always continue here. Legendary ones continue only when a
                // special behaviour exists.
                if ((_player.weaponManager.CurrentWeapon.weaponRarety != Rarety.LEGENDARY || _player.weaponManager.CurrentWeapon.weaponRarety == Rarety.LEGENDARY && _player.weaponManager.SpecialWeaponBehaviour != null)) {

                    if (_player.weaponManager.CurrentWeapon.weaponRarety == Rarety.LEGENDARY && _player.weaponManager.SpecialWeaponBehaviour.isActive && !_player.weaponManager.SpecialWeaponBehaviour.IsUsed) {
                        if (GameSceneManager.LevelInfo != null && !GameSceneManager.LevelInfo.isBossRound) {
                            _stateMachine.ChangeState<PlayerSpecialWeaponAttackState>();
                        }else if (GameSceneManager.LevelInfo == null) {
                            _stateMachine.ChangeState<PlayerSpecialWeaponAttackState>();
                        }
                    }
                    else if (_player.weaponManager.CurrentWeapon.weaponType != WeaponType.THROWABLE) {
                        _stateMachine.ChangeState<PlayerWeaponAttackState>();
                    }
                    else {
                        _stateMachine.ChangeState<PlayerThrowState>();
                    }
                }
            }
            else {
                // The unarmed attack is allowed only when the tutorial permits it.
                if (TutorialManager.PlayerCanAttack) {
                    _stateMachine.ChangeState<PlayerAttackState>();
                }
            }
            // Resets the press so the next press-down starts clean.
            _attackIsDone = true;
            _isCharge = false;
            _chargeCounter = 0;
            AttackButtonPressed = false;
        } else if (InputController.GetButtonUp(ControllerHandler.currentController.Attack)) {
            AttackButtonPressed = false;
        }

    }

    private bool IsPlayerMoving() {
        // Counts as moving only when either axis is strictly beyond ±0.1, so x = 0.1 exactly reads
        // as standing still.
        if (_movementXAxis > _actionHoldTime || _movementXAxis < -1f * _actionHoldTime || _movementYAxis > _actionHoldTime || _movementYAxis < -1f * _actionHoldTime) {
            return true;
        }
        return false;
    }
}
