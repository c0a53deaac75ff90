/*
 * Persistent singleton that reacts to ParseUserSaves events by loading the Overwrite Data PopUp,
 * and on a retrieved save hands the UserSave to GameDataLoader before loading that popup again.
 * Each handler unsubscribes itself after its first call, so it reacts once until the component is
 * enabled again.
 */
using LorbeNia;
using UnityEngine;

public class OverWriteHandler : MonoSingleton<OverWriteHandler>
{
    public void Init()
    {
        // Init has to be called for the handler to survive scene loads.
        DontDestroyOnLoad(this);
    }

    void OnEnable()
    {
        ParseUserSaves.Event_UserDataFound += DataFound;
        ParseUserSaves.Event_IsDifferentDevice += DataFoundOnSameDevice;
        ParseUserSaves.Event_UserDataRetrieved += DataRecieved;
    }

    void OnDisable()
    {
        ParseUserSaves.Event_UserDataFound -= DataFound;
        ParseUserSaves.Event_IsDifferentDevice -= DataFoundOnSameDevice;
        ParseUserSaves.Event_UserDataRetrieved -= DataRecieved;
    }

    public void DownloadData(string id)
    {
        ParseUserSaves.Instance.DownloadUserSaveData(id);
    }

    void DataFound(bool found)
    {
        PopUpManager.Instance.LoadPopUp("Overwrite Data PopUp");
        ParseUserSaves.Event_UserDataFound -= DataFound;
    }

    void DataFoundOnSameDevice(bool isDifferent)
    {
        if (isDifferent)
        {
            PopUpManager.Instance.LoadPopUp("Overwrite Data PopUp");
        }
        else
        {
            PopUpManager.Instance.LoadPopUp("Overwrite Data PopUp");
        }
        ParseUserSaves.Event_IsDifferentDevice -= DataFoundOnSameDevice;
    }

    void DataRecieved(UserSave file)
    {
        // The data is applied before the popup loads, so the popup appears over the downloaded
        // state.
        GameDataLoader.DownloadedUserData(file);
        ParseUserSaves.Event_UserDataRetrieved -= DataRecieved;
        Debug.Log("Data Ovewriten");
        PopUpManager.Instance.LoadPopUp("Overwrite Data PopUp");
    }
}
