/// <summary>
/// Carries no data; its arrival is the entire message.
/// </summary>
public class E_UnEquipWeapons : BaseEvent
{
}
