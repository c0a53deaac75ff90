using System;
using System.Collections.Generic;
using System.Reflection;
using LorbeNia;
using UnityEngine;

/// <summary>
/// Web-hook to load configuration from server
/// </summary>
public class ConfigurationLoader
{
    #region PROPERTIES

    /// <summary>
    /// Raised after server values are applied, before they are saved.
    /// </summary>
    public static event ConfigurationDelegate Event_Configuration_Updated;
    /// <summary>
    /// Raised only when the internet check fails, never on a server error.
    /// </summary>
    public static event ConfigurationDelegate Event_Configuration_Failed;
    public delegate void ConfigurationDelegate();

    /// <summary>
    /// Gets the game configuration.
    /// </summary>
    public static GameConfiguration Configuration
    {
        // Always returns an instance: the saved copy, or defaults when none is saved.
        get
        {
            ValidateDatabase();
            return _gameConfiguration;
        }
    }

    /// <summary>
    /// This dictionary seems to repeat most properties of GameConfiguration.
    /// </summary>
    public static Dictionary<string, object> ConfigurationDictionary
    {
        // Filled once from field values at load time; server updates change the fields only, not
        // these entries.
        get
        {
            ValidateDatabase();
            return _configurationDictionary;
        }
    }

    private static GameConfiguration _gameConfiguration;
    private static readonly Dictionary<string, object> _configurationDictionary = new Dictionary<string, object>();
    private static bool _isDatabaseLoaded = false;
    #endregion

    #region HELPER_METHODS

    /// <summary>
    /// Loads the database.
    /// </summary>
    public static void LoadDatabase()
    {
        // The local load runs first, so Configuration holds cached or default values while the
        // online request is pending.
        if (_isDatabaseLoaded == false)
        {
            ValidateDatabase();

            LoadDataLocally();

            InternetCheck.CheckForInternet("ConfigurationLoader : Load DB", LoadDataOnline, NoInternet);

            // Set even when the online request fails, so there is no automatic retry.
            _isDatabaseLoaded = true;
        }
    }

    /// <summary>
    /// No internet,
    /// </summary>
    private static void NoInternet()
    {
        if (Event_Configuration_Failed != null)
        {
            Event_Configuration_Failed();
        }
    }

    private static void SaveConfiguration()
    {
        MobileSaveLoadManager.SaveData("data4", _gameConfiguration);
    }

    /// <summary>
    /// Loads the data online.
    /// </summary>
    private static void LoadDataOnline()
    {
        // Handlers are added after UpdateConfig is called, so a synchronous reply would be missed.
        var update = ParseConfiguration.Instance;
        update.UpdateConfig();
        ParseConfiguration.Event_ConfigurationImageDataRecieved += UpdateConfigurationImageData;
        ParseConfiguration.Event_ConfigurationRecieved += UpdateConfigurationData;
    }

    /// <summary>
    /// Loads the data locally.
    /// </summary>
    private static void LoadDataLocally()
    {
        CreateDictionaryByReflection();
        var configData = MobileSaveLoadManager.LoadData<GameConfiguration>("data4") as GameConfiguration;

        //If no local data, then save new up version of said data.
        if (configData == null)
        {
            MobileSaveLoadManager.SaveData("data4", _gameConfiguration);
        }
    }

    private static void CreateDictionaryByReflection()
    {
        // Dictionary.Add throws on a repeated key, so this must run at most once; LoadDatabase's
        // flag ensures that.
        var reflectionInfos = _gameConfiguration.GetType().GetFields();
        foreach (var value in reflectionInfos)
        {
            var key = value.Name;
            var chosenValue = value.GetValue(_gameConfiguration);
            _configurationDictionary.Add(key, chosenValue);
        }
    }

    /// <summary>
    /// Updates the configuration data by reflection.
    /// </summary>
    /// <param name="keys">Keys.</param>
    /// <param name="values">Values.</param>
    private static void UpdateConfigurationData(List<string> keys, List<object> values)
    {
        ValidateDatabase();
        //Reflect the keys with the appropriate fields of the game configuration to get update data types.
        var reflectionInfo = _gameConfiguration.GetType().GetFields();

        for (var i = 0; i < values.Count; i++)
        {
            foreach (var info in reflectionInfo)
            {
                // Keys and values are matched by index, and keys with no matching field are
                // ignored.
                if (info.Name == keys[i])//Find corresponding field.
                {
                    // A null value keeps the current or default value.
                    if (values[i] != null)
                    {
                        // The server returns whole numbers as Int64 and others as Double; each is
                        // converted to its field's type, since SetValue rejects any other.
                        var converted = Convert.ChangeType(values[i], info.FieldType);
                        info.SetValue(_gameConfiguration, converted);
                    }
                    break;
                }
            }
        }

        // One-shot handler: later ParseConfiguration updates are ignored until LoadDatabase runs
        // again, and that needs a reset flag.
        ParseConfiguration.Event_ConfigurationRecieved -= UpdateConfigurationData;

        if (Event_Configuration_Updated != null)
        {
            Event_Configuration_Updated();
        }

        SaveConfiguration();
    }

    private static void UpdateConfigurationImageData(Dictionary<string, byte[]> images)
    {
        ValidateDatabase();
        var reflectionInfo = _gameConfiguration.GetType().GetFields();

        foreach (var image in images)
        {
            foreach (var info in reflectionInfo)
            {
                // Image keys must match a byte[] field name exactly; there is no break, but field
                // names are unique.
                if (info.Name == image.Key)
                {
                    info.SetValue(_gameConfiguration, image.Value);
                }
            }
        }

        // The image event is separate from the value event, so the file may be saved twice, once
        // by each.
        ParseConfiguration.Event_ConfigurationImageDataRecieved -= UpdateConfigurationImageData;
        SaveConfiguration();
    }

    /// <summary>
    /// Validates the database.
    /// </summary>
    private static void ValidateDatabase()
    {
        // A local read happens only on first access; null then falls back to defaults.
        if (_gameConfiguration == null)
        {
            //Load from local file directly
            _gameConfiguration = MobileSaveLoadManager.LoadData<GameConfiguration>("data4") as GameConfiguration;
        }

        // If not there, create a new one
        if (_gameConfiguration == null)
        {
            _gameConfiguration = new GameConfiguration();
        }
    }
    #endregion
}
