/*
 * Closes the InfoPopup above this object once the player performs the input chosen in
 * ObserveWhichEvent. OnEnable subscribes to one static event on PlayerInput or PlayerBeastInput
 * according to that choice, and OnDisable removes the same subscription. When the event fires, the
 * handler unsubscribes itself and closes the popup, so each enable reacts at most once. The
 * joystick-and-action choice also clears TutorialManager.PlayerCantMove.
 */
using UnityEngine;

public class TutorialHolePlayerInputObserver : MonoBehaviour
{
    #region - ENUMS
    public enum ObserveEvent
    {
        Event_AttackButtonPressed,
        Event_ActionButtonPressed,
        Event_WeaponSwapButtonPressed,
        Event_JoystickDragged,
        Event_StoreWeaponTypePressed,
        Event_AttackButtonHoldedDown,
        Event_ActionButtonHoldedDown,
        Event_BeastButtonPressed,
        Event_BeastButtonHoldedDown,
        Event_JoystickAndActionButtonsPressed
    }
    #endregion
    /// <summary>
    /// Set in the inspector and read only in OnEnable and OnDisable, so changing it while enabled
    /// makes OnDisable remove a different handler than the one that was added.
    /// </summary>
    public ObserveEvent ObserveWhichEvent;

    #region - Unity
    void OnEnable()
    {
        // The method-group conversion picks whichever OnEventObserved overload matches each
        // event's delegate type. A value with no case here, like the default, subscribes to
        // nothing.
        switch (ObserveWhichEvent)
        {
            case ObserveEvent.Event_AttackButtonPressed:
                PlayerInput.Event_AttackButtonPressed += OnEventObserved;
                break;
            case ObserveEvent.Event_ActionButtonPressed:
                PlayerInput.Event_ActionButtonPressed += OnEventObserved;
                break;
            case ObserveEvent.Event_WeaponSwapButtonPressed:
                PlayerInput.Event_WeaponSwapButtonPressed += OnEventObserved;
                break;
            case ObserveEvent.Event_JoystickDragged:
                PlayerInput.Event_JoystickDragged += OnEventObserved;
                break;
            case ObserveEvent.Event_AttackButtonHoldedDown:
                PlayerInput.Event_AttackButtonHoldedDown += OnEventObserved;
                break;
            case ObserveEvent.Event_ActionButtonHoldedDown:
                PlayerInput.Event_ActionButtonHoldedDown += OnEventObserved;
                break;
            case ObserveEvent.Event_BeastButtonPressed:
                PlayerBeastInput.Event_BeastButtonPressed += OnEventObserved;
                break;
            case ObserveEvent.Event_BeastButtonHoldedDown:
                PlayerBeastInput.Event_BeastButtonHoldedDown += OnEventObserved;
                break;
            case ObserveEvent.Event_JoystickAndActionButtonsPressed:
                PlayerInput.Event_JoystickAndActionButtonsPressed += OnEventObservedDodgeAction;
                break;

            default:
                break;
        }
    }
    void OnDisable()
    {
        // Mirrors OnEnable. Removing a handler the event no longer holds, as after OnEventObserved
        // has already unsubscribed, does nothing.
        switch (ObserveWhichEvent)
        {
            case ObserveEvent.Event_AttackButtonPressed:
                PlayerInput.Event_AttackButtonPressed -= OnEventObserved;
                break;
            case ObserveEvent.Event_ActionButtonPressed:
                PlayerInput.Event_ActionButtonPressed -= OnEventObserved;
                break;
            case ObserveEvent.Event_WeaponSwapButtonPressed:
                PlayerInput.Event_WeaponSwapButtonPressed -= OnEventObserved;
                break;
            case ObserveEvent.Event_JoystickDragged:
                PlayerInput.Event_JoystickDragged -= OnEventObserved;
                break;
            case ObserveEvent.Event_AttackButtonHoldedDown:
                PlayerInput.Event_AttackButtonHoldedDown -= OnEventObserved;
                break;
            case ObserveEvent.Event_ActionButtonHoldedDown:
                PlayerInput.Event_ActionButtonHoldedDown -= OnEventObserved;
                break;
            case ObserveEvent.Event_BeastButtonPressed:
                PlayerBeastInput.Event_BeastButtonPressed -= OnEventObserved;
                break;
            case ObserveEvent.Event_BeastButtonHoldedDown:
                PlayerBeastInput.Event_BeastButtonHoldedDown -= OnEventObserved;
                break;
            case ObserveEvent.Event_JoystickAndActionButtonsPressed:
                PlayerInput.Event_JoystickAndActionButtonsPressed -= OnEventObservedDodgeAction;
                break;
            default:
                break;
        }
    }
    #endregion
    #region - Private Functions

    // for weaponswapping,charge attack and store to unlock
    private void OnEventObserved()
    {
        // Unsubscribes from all eight events rather than only the observed one, so the same
        // handler works for any ObserveWhichEvent choice. Removals from events it never joined
        // have no effect.
        PlayerInput.Event_AttackButtonPressed -= OnEventObserved;
        PlayerInput.Event_ActionButtonPressed -= OnEventObserved;
        PlayerInput.Event_WeaponSwapButtonPressed -= OnEventObserved;
        PlayerInput.Event_JoystickDragged -= OnEventObserved;
        PlayerInput.Event_AttackButtonHoldedDown -= OnEventObserved;
        PlayerInput.Event_ActionButtonHoldedDown -= OnEventObserved;
        PlayerBeastInput.Event_BeastButtonPressed -= OnEventObserved;
        PlayerBeastInput.Event_BeastButtonHoldedDown -= OnEventObserved;

        // GetComponentInParent checks this object first, then its ancestors. Without an InfoPopup
        // nothing is closed, but the subscription is still gone.
        InfoPopup popup = GetComponentInParent<InfoPopup>();
        if (popup != null)
        {
            popup.Close();
        }
    }

    private void OnEventObservedDodgeAction()
    {
        // Only this handler touches the static flag; the other choices leave it as it is.
        if (TutorialManager.PlayerCantMove)
        {
            TutorialManager.PlayerCantMove = false;
        }
        // Only its own event is removed here, since it is the only one this handler can be
        // subscribed to.
        PlayerInput.Event_JoystickAndActionButtonsPressed -= OnEventObservedDodgeAction;

        InfoPopup popup = GetComponentInParent<InfoPopup>();
        if (popup != null)
        {
            popup.Close();
        }
    }

    // For equip weapons

    private void OnEventObserved(WeaponType weaponType)
    {
        // Takes a WeaponType but does not use it. Whatever the weapon, the enclosing popup is
        // closed and no subscription is removed.
        InfoPopup popup = GetComponentInParent<InfoPopup>();
        if (popup != null)
        {
            popup.Close();
        }
    }
    #endregion
}
