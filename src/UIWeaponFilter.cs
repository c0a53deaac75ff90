using UnityEngine;

/// <summary>
/// The bar of weapon filter buttons, shown while a weapon list that it filters is open.
/// </summary>
public class UIWeaponFilter : MonoSingleton<UIWeaponFilter>
{
    public enum Filters
    {
        COMMON,
        RARE,
        LEGENDARY,
        FISTS,
        SHORT,
        MEDIUM,
        LONG,
        THROW,
        FAVOURITE
    }

    public GameObject filterBar;

    public void ActivateFilterBar(bool activate)
    {
        filterBar.SetActive(activate);
    }
}
