/// <summary>
/// Event carrying the weapon name string passed to its constructor.
/// </summary>
public class E_WeaponPurchased : BaseEvent
{
    public string Weapon;

    public E_WeaponPurchased(string weapon)
    {
        Weapon = weapon;
    }
}
