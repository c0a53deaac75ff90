using UnityEngine;

/// <summary>
/// Triggers a check for a force update - also a clause in the configuration file is checked
/// </summary>
public class ForceUpdate : MonoSingleton<ForceUpdate>
{
    #region METHODS

    /// <summary>
    /// Sign up on load that can be triggered at any point if the force update occurrs
    /// </summary>
    private void OnEnable()
    {
        // Subscribed for as long as this object is enabled; the handler also unsubscribes itself
        // after the first update, so the check runs at most once per enable.
        ConfigurationLoader.Event_Configuration_Updated += ConfigurationLoader_Event_Configuration_Updated;
    }

    private void OnDisable()
    {
        ConfigurationLoader.Event_Configuration_Updated -= ConfigurationLoader_Event_Configuration_Updated;
    }

    private void ConfigurationLoader_Event_Configuration_Updated()
    {
        // version_code defaults to -1, so a configuration that never received a server value never
        // triggers the popup.
        if(ConfigurationLoader.Configuration.version_code > 0)// Default Bundle version always above 0
        {
            // Any remote version_code above the bundled bundleVersionCode (21) means the installed
            // build is older than required.
            if (ConfigurationLoader.Configuration.version_code > GameDataLoader.GameData.bundleVersionCode)
            {
                PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Force Update Popup", string.Empty, string.Empty, null, null);
            }
        }

        // Removing the handler here limits the prompt to the first configuration update.
        ConfigurationLoader.Event_Configuration_Updated -= ConfigurationLoader_Event_Configuration_Updated;
    }

    #endregion
}
