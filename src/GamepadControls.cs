/// <summary>
/// Gamepad scheme using the Pad-suffixed input names. It qualifies only during GAME_STARTED,
/// outside the "Main Menu" scene, with no pop-up open, and when its given condition passes.
/// Selecting it sets ControllerHandler.gamepadEnabled and raises CONTROLS_OFF; unselecting it
/// clears the flag and raises CONTROLS_ON.
/// </summary>
public class GamepadControls: ControlBase
{
    public GamepadControls(isController condition)
    {
        _attackKey = "AttackPad";
        _actionKey = "ActionPad";
        _swapKey = "SwapPad";
        _horrizontal = "HPad";
        _vertical = "VPad";
		_unleash = "UnleashPad";

        basicCondition = condition;
    }

    public override bool Conditions()
    {
        if (GameSceneManager.GameState != RoundState.GAME_STARTED || LoadingManager.ActiveScene == "Main Menu" || PopUpManager.isPopUpOn)
            return false;

        return base.Conditions();
    }

    public override void OnSelected()
    {
        ControllerHandler.gamepadEnabled = true;
        Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_OFF));
    }

    public override void OnUnselected()
    {
        ControllerHandler.gamepadEnabled = false;
        Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_ON));
    }
}
