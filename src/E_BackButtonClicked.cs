/// <summary>
/// this event is triggered when back button is clicked
/// </summary>
public class E_BackButtonClicked : BaseEvent
{

}
