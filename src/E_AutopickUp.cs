/// <summary>
/// Carries no data; raising the event is the whole signal.
/// </summary>
public class E_AutopickUp : BaseEvent
{

}
