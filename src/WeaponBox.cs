using UnityEngine;

/// <summary>
/// The weapon box panel: tells whoever follows the box (the menu tutorial) when it opens (true)
/// and when it closes (false).
/// </summary>
public class WeaponBox : MonoBehaviour
{
    public delegate void WeaponBoxDelegate(bool opened);

    public static event WeaponBoxDelegate Event_WeaponBoxPanelOpened;

    void OnEnable()
    {
        if (Event_WeaponBoxPanelOpened != null)
        {
            Event_WeaponBoxPanelOpened(true);
        }
    }

    void OnDisable()
    {
        if (Event_WeaponBoxPanelOpened != null)
        {
            Event_WeaponBoxPanelOpened(false);
        }
    }
}
