using UnityEngine;

/// <summary>
/// One tab of the main menu, shown while it is the open tab.
/// </summary>
public class Tab : MonoBehaviour
{
    public MainMenuTabNavigation.TabID ID;

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
