using UnityEngine;

/// <summary>
/// The beast tree's canvas: shows the card of the beast whose info is open, and announces a beast
/// when its node unlocks.
/// </summary>
public class WeaponPointCanvasController : MonoBehaviour
{
    public GameObject card;
    public GameObject unlockedBanner;

    public void ShowInfo(WeaponPointNode node)
    {
        card.SetActive(true);
    }

    public void OnHideCard()
    {
        card.SetActive(false);
    }

    public void NodeUnlocked(WeaponPointNode node)
    {
        unlockedBanner.SetActive(true);
    }
}
