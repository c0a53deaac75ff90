/// <summary>
/// Event carrying a weapon name and an equip flag; the constructor takes the flag first.
/// </summary>
public class E_WeaponSelected : BaseEvent
{
    public string Weapon;
    public bool Equip;

    public E_WeaponSelected(bool equip, string weapon)
    {
        Equip = equip;
        Weapon = weapon;
    }
}
