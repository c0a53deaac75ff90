/*
 * Shows the current and maximum energy as "current/total" each frame, plus a countdown to the next
 * unit. Start and Show make sure the EnergySystemManager exists before it is read. While
 * subscribed to the unit-increase event, the countdown text is cleared when a credit reaches the
 * total.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergySystemRenderer : MonoBehaviour
{
    public Text EnergyText;
    public Text TimeText;
    
    /// <summary>
    /// Hide stops the per-frame refresh but leaves the last drawn text on screen.
    /// </summary>
    private bool Visible;
    private EnergySystemManager energySystemManager;

    void OnEnable()
    {
		EnergySystemManager.Event_UnitIncreased += EnergySystemManager_Event_UnitIncreased;
    }

    // Use this for initialization
    void Start()
    {
        EnergySystemManager.Init();
        // The manager created by Init is looked up here rather than through Instance.
        energySystemManager = FindObjectOfType<EnergySystemManager>();
        Show();
    }

    // Update is called once per frame
    void Update()
    {
        if (Visible)
            this.RenderEnergy();
    }

    void OnDisable()
    {
		EnergySystemManager.Event_UnitIncreased -= EnergySystemManager_Event_UnitIncreased;
    }

    public void Hide()
    {
        Visible = false;
    }

    public void Show()
    {
        EnergySystemManager.Init();
        Visible = true;
    }

    void RenderEnergy()
    {
		if (energySystemManager == null) {
			return;
		}

        int totalUnits = this.energySystemManager.TotalUnits;
        int currentUnits = this.energySystemManager.CurrentUnits;

        EnergyText.text = string.Format("{0}/{1}", currentUnits, totalUnits);

        // Time until the next unit is recharged
        var timeToRecharge = this.energySystemManager.TimeUntilNextUnitCharged;

        // Zero or negative time leaves the countdown blank.
        if (timeToRecharge.TotalSeconds > 0)
        {
            if (timeToRecharge.Hours > 0)
            {
                // Formats such as "1h:05m:09s" are used when at least one hour remains, and "4:07"
                // otherwise.
                TimeText.text = string.Format("{0:D1}h:{1:D2}m:{2:D2}s", timeToRecharge.Hours, timeToRecharge.Minutes, timeToRecharge.Seconds);
            }
            else
            {
                TimeText.text = string.Format("{0:D1}:{1:D2}", timeToRecharge.Minutes, timeToRecharge.Seconds);
            }
        }
        else
        {
            TimeText.text = string.Empty;
        }
    }

	void EnergySystemManager_Event_UnitIncreased(int units)
	{
        var totalUnits = EnergySystemManager.Instance.TotalUnits;
        // With TotalUnits 5, a credit of 5 units gives 0, so the countdown is cleared.
        var recoveredUnits = totalUnits - units;

        if (recoveredUnits <= 0)
        {
            TimeText.text = string.Empty;
        }
    }
}
