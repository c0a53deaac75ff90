/// <summary>
/// Lists control commands: beast or cock form on, other forms off, controls off or on.
/// </summary>
public enum Controls
{
    BEAST_ON,
    COCK_ON,
    OTHER_FORMS_OFF,
    CONTROLS_OFF,
    CONTROLS_ON
}
