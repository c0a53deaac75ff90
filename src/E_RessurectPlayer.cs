/// <summary>
/// event that resets the Health of the Player .
/// </summary>
public class E_RessurectPlayer : BaseEvent
{
}
