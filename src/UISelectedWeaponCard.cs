/*
 * Holds the UI references for the selected weapon card and has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISelectedWeaponCard : MonoBehaviour
{
    public Text weaponNameComponent;
    public Image background;
    public Image weapon;
    public Text weaponDescription;
}
