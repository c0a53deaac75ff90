/*
 * Shows an energy popup whose text refreshes every frame from the shared EnergySystemManager:
 * current over total units, plus a countdown to the next unit. Show sets whether closing the popup
 * loads the "Main Menu" scene. Awake hides the popup until Show is called.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EnergySystemWarningController : MonoBehaviour
{
    public GameObject Root;

    public Text EnergyText;

    public Text TimeText2;

    private bool mainMenuOnClose;

    private EnergySystemManager energySystemManager;

    private void Awake()
    {
        // Cached once here; Update reads it every frame.
        energySystemManager = EnergySystemManager.Instance;
        Hide();
    }

    private void Update()
    {
        int totalUnits = energySystemManager.TotalUnits;
        int currentUnits = energySystemManager.CurrentUnits;
        EnergyText.text = string.Format("Energy {0} / {1}", currentUnits, totalUnits);
        TimeSpan timeUntilFullyCharged = energySystemManager.TimeUntilFullyCharged;
        timeUntilFullyCharged = energySystemManager.TimeUntilNextUnitCharged;
        // Zero or less means no unit is pending. For example, 3725 seconds shows as 01h:02m:05s.
        // TimeSpan.Hours leaves out whole days.
        if (timeUntilFullyCharged.TotalSeconds > 0.0)
        {
            TimeText2.text = string.Format("Next Drumstick in : {0:D2}h:{1:D2}m:{2:D2}s",
                timeUntilFullyCharged.Hours,
                timeUntilFullyCharged.Minutes,
                timeUntilFullyCharged.Seconds);
        }
        else
        {
            TimeText2.text = "--:--";
        }
    }

    public void OnClosePress()
    {
        Hide();
        // The flag comes from the latest Show call.
        if (mainMenuOnClose)
        {
            SceneManager.LoadScene("Main Menu");
        }
    }

    public void Show(bool mainMenuOnClose)
    {
        this.mainMenuOnClose = mainMenuOnClose;
        Root.SetActive(true);
    }

    public void Hide()
    {
        Root.SetActive(false);
    }
}
