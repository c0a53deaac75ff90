/// <summary>
/// Called every time a weapon reduces its durability
/// </summary>
public class E_WeaponDurabilityChanged : BaseEvent
{
    public E_WeaponDurabilityChanged(string weaponName, int durability, bool restoreDurability = false)
    {
        Durability = durability;
        WeaponName = weaponName;
        RestoreDurability = restoreDurability;
    }

    public int Durability { get; private set; }
    public string WeaponName { get; private set; }
    public bool RestoreDurability { get; private set; }
}
