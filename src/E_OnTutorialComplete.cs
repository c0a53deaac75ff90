/// <summary>
/// Carries no data; raising the event is itself the signal.
/// </summary>
public class E_OnTutorialComplete : BaseEvent
{
}
