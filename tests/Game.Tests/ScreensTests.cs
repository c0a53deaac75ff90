using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Issue 8: the popups and panels that the code loads by name, the views and controls that the
/// screens place and bind, and where Settings and Support close to.
/// </summary>
public class ScreensTests : RoundTest
{
    private static bool Shown<T>() where T : Component
    {
        T found = Object.FindObjectOfType<T>();
        return found != null && found.gameObject.activeInHierarchy;
    }

    [Fact]
    public void SettingsAndSupportCloseToTheMainMenu()
    {
        Tap("Settings");
        Tap("Close");
        Assert.False(Shown<Settings>());
        Assert.False(Shown<UIPausePanel>());

        Tap("Settings");
        Tap("Support Button");
        Tap("Close");
        Assert.False(Shown<UISupportpanel>());
        Assert.False(Shown<UIPausePanel>());
    }
}
