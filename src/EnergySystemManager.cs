/*
 * Keeps a persistent energy counter that refills one unit every rechargeSeconds up to TotalUnits,
 * with the count and last-use timestamp stored in GameDataLoader.GameData. Instance finds or
 * creates the single manager and survives scene loads. Update calls Tick while not full, which
 * credits whole units earned since the last use and refreshes the remaining-time spans. Spend and
 * Credit change the stored count, save it and raise static events.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EnergySystemManager : MonoBehaviour
{
	public delegate void UnitIncreasedDelegate(int units);
	public static event UnitIncreasedDelegate Event_UnitIncreased;
	public delegate void UnitSpendDelegate();
	public static event UnitSpendDelegate Event_UnitSpend;

	private int totalUnits;
	private float rechargeSeconds;
	private TimeSpan lastRemainingTimeSpan;
	private TimeSpan lastRemainingUnitTimeSpan;
    /// <summary>
    /// Only scenes named here cost energy when loaded.
    /// </summary>
    private List<string> CheckEnergySceneList = new List<string>() { "SlaughterHouse" };

    public int TotalUnits { get { return totalUnits; } }
	public int CurrentUnits { get { return GameDataLoader.GameData.energy_system_units; } }
	public TimeSpan TimeUntilFullyCharged { get { return lastRemainingTimeSpan; } }
	public TimeSpan TimeUntilNextUnitCharged {get { return lastRemainingUnitTimeSpan; } }

    /// <summary>
    /// Set by Awake; the Instance getter calls Init first when it is still null.
    /// </summary>
    private static EnergySystemManager instance = null;
    public static EnergySystemManager Instance
    {
        get
        {
            if (instance == null)
            {
                Init();
            }
            return instance;
        }
    }


    public void Awake()
    {
        // A later manager's Awake overwrites the static instance, so the last one to wake becomes
        // the singleton.
        instance = this;
        DontDestroyOnLoad(gameObject);
		// Capacity and recharge time come from configuration, so ConfigurationLoader must be ready
		// before this runs.
		this.totalUnits = ConfigurationLoader.Configuration.energy_system_default_units;
		this.rechargeSeconds = ConfigurationLoader.Configuration.energy_system_recharge_seconds;
    }

    void Update()
    {
        if (IsFull())
            return;

        this.Tick();
    }

    public static void Init()
    {
        if (instance != null)
        {
            return;
        }

        // An existing manager in the scene is preferred, and Awake is called here so its fields
        // are loaded before Instance returns.
        instance = FindObjectOfType<EnergySystemManager>();

        if (instance != null)
        {
            instance.Awake();
            return;
        }

        // When none exists, the EnergySystem prefab under Resources is instantiated and must carry
        // this component.
        GameObject prefab = Resources.Load<GameObject>("Prefabs/EnergySystem");
        GameObject newObject = (GameObject)Instantiate(prefab);

        EnergySystemManager manager = newObject.GetComponent<EnergySystemManager>();
        manager.Awake();
    }

	public void Tick()
	{
		// Holds the time elapsed since the last use at this point; it is turned into
		// time-until-full at the end.
		this.lastRemainingTimeSpan = (DateTime.UtcNow - GameDataLoader.GameData.energy_system_LastUse);
		// Time left for the next unit; with rechargeSeconds 300 and 120 s elapsed this is 180 s.
		this.lastRemainingUnitTimeSpan = TimeSpan.FromSeconds(this.rechargeSeconds) - this.lastRemainingTimeSpan;

		// How many units filled
		float totalChargedSeconds = (float)this.lastRemainingTimeSpan.TotalSeconds;
		float unitsCharged = totalChargedSeconds / this.rechargeSeconds;

		int floorUnits = Mathf.FloorToInt(unitsCharged);

		if (floorUnits > 0)
		{
			// Clamps the credit so capacity is not exceeded: with 4 of 5 units and 3 earned, only
			// 1 is credited.
			floorUnits = (GameDataLoader.GameData.energy_system_units + floorUnits) > this.TotalUnits ?
				(TotalUnits - GameDataLoader.GameData.energy_system_units) : floorUnits;

			// LastUse moves on by the credited units' time, so the progress toward the next unit
			// is kept.
			GameDataLoader.GameData.energy_system_LastUse = GameDataLoader.GameData.energy_system_LastUse.AddSeconds(floorUnits * this.rechargeSeconds);
			this.Credit(floorUnits);
		}

		int remainingUnitsToFull = this.TotalUnits - GameDataLoader.GameData.energy_system_units;

		TimeSpan timeUntilFull = TimeSpan.FromSeconds(remainingUnitsToFull * this.rechargeSeconds);

		// With 3 of 5 units, recharge 300 and 120 s elapsed nothing is credited, and the result is
		// 600 s minus 120 s, giving 480 s.
		this.lastRemainingTimeSpan = timeUntilFull - this.lastRemainingTimeSpan;
	}

    public static bool SpendOrWarnBeforeLoadLevel(string levelName)
    {
        // Scenes outside the list load without checking or spending energy.
        if (!Instance.CheckEnergySceneList.Contains(levelName))
            return true;

        return EnergySystemManager.SpendOrWarn(false);
    }

    public static bool SpendOrWarn(bool allowSpend = false)
    {
        // If we have energy points, spend and return
        if (EnergySystemManager.Instance.HasEnergy())
        {
            EnergySystemManager.Instance.Spend();
            return true;
        }

        // Else, warn the player
		PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Out Of Energy Popup", String.Empty, String.Empty, null, null);
		return false;
    }

    public void Spend()
    {
        if (this.IsFull())
        {
            // While full, Update skips Tick, so the recharge clock starts from the moment the
            // first unit is spent.
            GameDataLoader.GameData.energy_system_LastUse = DateTime.UtcNow;
        }

        GameDataLoader.GameData.energy_system_units--;
        // Saved right away so the spent unit is kept if the app closes.
        GameDataLoader.GameDataSave();

        // Last unit spent, track it
        if (GameDataLoader.GameData.energy_system_units == 0) {
            EventBuilder.Build(AnalyticsHelper.ScreenCategory(), AdActions.IS.ENERGY_RUN_OUT, AdLabels.IS.ROUND, AdValues.IS.DEFAULT, null);
        }

		if (Event_UnitSpend != null) {
			Event_UnitSpend();
		}
    }

    public void Credit(int units)
    {
        GameDataLoader.GameData.energy_system_units = GameDataLoader.GameData.energy_system_units + units;
        // Credit does not clamp; Tick limits the amount before calling it.
        GameDataLoader.GameDataSave();

		if (Event_UnitIncreased != null)
		{
			Event_UnitIncreased(units);
		}
    }

    public bool HasEnergy()
    {
        return GameDataLoader.GameData.energy_system_units > 0;
    }

    public bool IsFull()
    {
        return GameDataLoader.GameData.energy_system_units >= this.TotalUnits;
    }
}
