using UnityEngine;

/// <summary>
/// One tab of the main menu, shown while it is the open tab.
/// </summary>
public class Tab : MonoBehaviour
{
    public MainMenuTabNavigation.TabID ID;
    public ScreenNames.IS screen;

    /// <summary>
    /// Shows the tab and logs its screen.
    /// </summary>
    public void Open()
    {
        gameObject.SetActive(true);
        EventBuilder.Build(screen);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
