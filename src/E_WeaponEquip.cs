/// <summary>
/// Event naming a weapon, a slot index and whether it is being equipped.
/// </summary>
public class E_WeaponEquip : BaseEvent
{
    public string Weapon;
    public bool Equip;
    public int Slot;

    public E_WeaponEquip(string weapon, int slot, bool equip)
    {
        Weapon = weapon;
        Equip = equip;
        Slot = slot;
    }
}
