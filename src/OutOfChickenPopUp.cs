/*
 * Energy refill popup: it snapshots current and total energy units on Awake, counts up as
 * Event_UnitIncreased arrives and closes itself once the count reaches the total. Each frame it
 * shows the time until the next unit, and Purchase spends gems to credit a default number of
 * units.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class OutOfChickenPopUp : PopUp
{
    public TextMeshProUGUI timerTextComponent;
    public Text chickenCounter;
    public PopUpAnimation popUpAnimation;

    private int currentEnergyUnitys;
    private int totalEnergyUnits;

    void Awake()
    {
        currentEnergyUnitys = EnergySystemManager.Instance.CurrentUnits;
        totalEnergyUnits = EnergySystemManager.Instance.TotalUnits;
    }


    void OnEnable()
    {
        EnergySystemManager.Event_UnitIncreased += EnergySystemManager_Event_UnitIncreased;
    }

    void OnDisable()
    {
        EnergySystemManager.Event_UnitIncreased -= EnergySystemManager_Event_UnitIncreased;
    }
    private void EnergyPurchased()
    {
        EnergySystemManager.Instance.Credit(ConfigurationLoader.Configuration.energy_system_default_units);
    }

    void Start()
    {
        popUpAnimation.AnimationIn();
        UpdateChickens();
    }

    void Update()
    {
        var time = EnergySystemManager.Instance.TimeUntilNextUnitCharged;
        // The parts are not zero-padded, so 1 hour 5 minutes 7 seconds shows as 1:5:7.
        timerTextComponent.text = string.Format("{0}:{1}:{2}", time.Hours, time.Minutes, time.Seconds);
    }

    public void Purchase()
    {
        int hcAmount = ConfigurationLoader.Configuration.buy_energy_gems_cost;
        // The gem cost comes from configuration, and EnergyPurchased is handed to TrySpendHC as
        // the action to run.
        HCSystem.TrySpendHC(hcAmount, "Energy", new Action(EnergyPurchased));
    }

    public void Close()
    {
        popUpAnimation.AnimationOut(new Action(ClosePopUp));
    }

    private void ClosePopUp()
    {
        PopUpManager.Instance.ClosePopUp();
    }
    private void UpdateChickens()
    {
        chickenCounter.text = currentEnergyUnitys + "/" + totalEnergyUnits;
    }

    private void EnergySystemManager_Event_UnitIncreased(int units)
    {
        currentEnergyUnitys += units;
        UpdateChickens();
        // Example: at 3/5, an increase of 2 shows 5/5 and closes the popup directly, without the
        // out animation.
        if (currentEnergyUnitys >= totalEnergyUnits)
        {
            PopUpManager.Instance.ClosePopUp();
        }
    }
}
