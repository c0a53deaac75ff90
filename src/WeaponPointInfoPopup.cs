using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the name and the points of a beast node while its info is open.
/// </summary>
public class WeaponPointInfoPopup : MonoBehaviour
{
    public GameObject panel;
    public Text beastName;
    public Text points;

    public void ShowInfo(WeaponPointNode node)
    {
        beastName.text = node.ConfigData.Name;
        points.text = node.UserData.Points + "/" + node.GetTotalPoints();
        panel.SetActive(true);
    }

    public void Hide()
    {
        panel.SetActive(false);
    }
}
