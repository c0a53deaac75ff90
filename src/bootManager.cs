/*
 * Runs the boot sequence once per launch and signals when it has finished. Awake starts the
 * platform and game-data subsystems and counts one step. The configuration result, store prices
 * and ads init each count another step through InitializedData, and reaching total raises
 * completion after a short delay. Start checks connectivity. With internet, it starts the store
 * and geolocation requests; without it, it raises the offline event, and if the check timed out it
 * starts those requests first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NormenoFacebook;
using LorbeNia;
using Facebook.Unity;

/// <summary>
/// BootManager, part of the booting sequence of the game. 
/// It also communicates with our internet sources to load things such as geolocation.
/// </summary>
public class BootManager : MonoSingleton<BootManager>
{
    int counter;
    /// <summary>
    /// Four sources call InitializedData (Awake, configuration, store prices and ads init), so the
    /// third call to arrive, whichever it is, triggers completion.
    /// </summary>
    int total = 3;

    /// <summary>
    /// Static, so Awake's initialization runs only for the first instance in the process.
    /// </summary>
    private static bool isAwaken = false;

    #region EVENT_DELEGATES
    public delegate void DataInitializedDelegate(int initializationCounter, int total);
    public static event DataInitializedDelegate Event_Initialized_Data;

    public delegate void LocalDataLoadedDelegate();
    public static event LocalDataLoadedDelegate Event_Initialization_Completed;
    public static event LocalDataLoadedDelegate Event_Initialization_Completed_Without_Internet;
    #endregion

    protected void Awake()
    {
        if (!isAwaken)
        {
            FacebookManager.Event_InitSuccessful += InitSuccessfull;
            AppsFlyerLayer.Init();
            FacebookManager.Init();
            PushHandler.Init(false);
            GameDataLoader.LoadDatabase();
            EnergySystemManager.Init();
			PlatformsSystem.Init();
			PlatformsSystem.Login (AdCategories.IS.TITLE_SCREEN);
            WeaponPointsSystem.Init();
            InitializedData();
            isAwaken = true;
        }
    }

    // Use this for initialization
    void Start()
    {
        ConfigurationLoader.LoadDatabase();
        InternetCheck.CheckForInternet("bootManager : start",
            WithInternet, NoInternet);
    }

    void OnEnable()
    {
        ConfigurationLoader.Event_Configuration_Updated += ConfigurationLoader_Event_Configuration_Updated;
        // Failure goes to the same handler, so ads setup and the step count happen whether or not
        // configuration loads.
        ConfigurationLoader.Event_Configuration_Failed += ConfigurationLoader_Event_Configuration_Updated;
        InAppOBROTRAManager.Event_Prices_Recieved += InAppOBROTRAManager_Event_Prices_Recieved;
        AdsConfig.OnInitComplete+=AdsConfig_OnInitComplete;
        GeoLocation.Event_Data_Recieved += GeoLocation_Event_Data_Recieved;
    }

    void OnDisable()
    {
        // The configuration handlers are not removed here because that handler removes itself
        // after its first call.
        FacebookManager.Event_InitSuccessful -= InitSuccessfull;
        InAppOBROTRAManager.Event_Prices_Recieved -= InAppOBROTRAManager_Event_Prices_Recieved;
        AdsConfig.OnInitComplete-=AdsConfig_OnInitComplete;
        GeoLocation.Event_Data_Recieved -= GeoLocation_Event_Data_Recieved;
    }

    void NoInternet()
    {
        if (InternetCheck.Instance.hasTimedOut)
        {
            //Makes sure we are not calling the initializations twice
            Event_Initialization_Completed = null;
            // The online requests still start on timeout, but completion subscribers were cleared
            // above and the offline event is raised below.
            WithInternet();
        }

        if (Event_Initialization_Completed_Without_Internet != null)
            Event_Initialization_Completed_Without_Internet();
    }

    void WithInternet()
    {
        InAppOBROTRAManager.Init();
        GeoLocation.Instance.RequestGeolocationData();
    }

    void InitializedData()
    {
        // counter advances only inside this call, so with no subscriber on Event_Initialized_Data
        // it never reaches total and completion never fires.
        if (Event_Initialized_Data != null)
            Event_Initialized_Data(++counter, total);

        // The test is equality, so completion is scheduled once; a fourth call pushes counter to 4
        // and is ignored.
        if (counter == total)
        {
            StartCoroutine(DelayWhenInitializationIsCompleted());
        }
    }

    void InAppOBROTRAManager_Event_Prices_Recieved()
    {
        InitializedData();
    }
        void AdsConfig_OnInitComplete()
        {
            InitializedData();
        }
        void GeoLocation_Event_Data_Recieved (GeoLocationData data)
    {
        ParseMonetizationAnalytics.Instance.SubmitInitialData();
    }

    void ConfigurationLoader_Event_Configuration_Updated()
    {
        ADManager.init(false, true, false, false, true, true);
        AdsConfig.Init();

        InitializedData();

        //Remove suscription to both callbacks, we prefer making boot sequences in serial
        ConfigurationLoader.Event_Configuration_Updated -= ConfigurationLoader_Event_Configuration_Updated;
        ConfigurationLoader.Event_Configuration_Failed -= ConfigurationLoader_Event_Configuration_Updated;
    }

    void InitSuccessfull()
    {
        FB.ActivateApp();
        // Unsubscribing after the first success means the app is activated only once.
        FacebookManager.Event_InitSuccessful -= InitSuccessfull;
    }


    IEnumerator DelayWhenInitializationIsCompleted()
    {
        yield return new WaitForSeconds(0.1f);
        if (Event_Initialization_Completed != null)
            Event_Initialization_Completed();
    }
}
