/// <summary>
/// Reads the beast form's own button: a press, and each frame it is held. A plain class, so it
/// reads only when the beast calls UpdateInput.
/// </summary>
public class PlayerBeastInput
{
    public delegate void ButtonDelegates();

    public static event ButtonDelegates Event_BeastButtonPressed;
    public static event ButtonDelegates Event_BeastButtonHoldedDown;

    public void UpdateInput()
    {
        if (InputController.GetButtonDown(ControllerHandler.currentController.Unleash))
        {
            if (Event_BeastButtonPressed != null)
            {
                Event_BeastButtonPressed();
            }
        }
        else if (InputController.GetButton(ControllerHandler.currentController.Unleash))
        {
            if (Event_BeastButtonHoldedDown != null)
            {
                Event_BeastButtonHoldedDown();
            }
        }
    }
}
