/// <summary>
/// this event is used to notify about weapon equip or selection
/// </summary>
public class E_ActiveWeapon : BaseEvent
{
    public bool Equip;
    public E_ActiveWeapon(string weapon, bool equip)
    {
        ActiveWeapon = weapon;
        Equip = equip;
    }

    public string ActiveWeapon { get; private set; }
}
