/// <summary>
/// represents the event when we select a weapon in the GUI
/// </summary>
public class E_UIWeaponSelected : BaseEvent
{
    public E_UIWeaponSelected(string weaponID)
    {
        WeaponID = weaponID;
    }

    public string WeaponID { get; private set; }
}
