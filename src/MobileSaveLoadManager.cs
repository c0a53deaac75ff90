/// <summary>
/// Class for saving persistant data on device
/// </summary>
/// 

using UnityEngine;
using System.IO;

/// <summary>
/// Stores files as "&lt;persistentDataPath&gt;/Data/&lt;name&gt;.obrotra" through the encrypted XML
/// serializer.
/// </summary>
public class MobileSaveLoadManager {

    private const string folder = "/Data/";
    private const string deviceFileType = ".obrotra";
    private const string xmlFileType = ".xml";

    static string path = null;

  

    //use this delegate to call a method after a file has been added or loaded
    public delegate void FileLoaded(object fileRetrieved); //declares delegates type. all methods using this delegate must have same format. one parameter, and void return type.

    public static bool debugging = false;


    /// <summary>
    /// Our main save and load manager.
    /// </summary>
    public MobileSaveLoadManager() { }

    /// <summary>
    /// Save a serializable object to device.
    /// Parameters: 
    /// filename (string, filename you want saved file to have. This can be retrieved later using the same filename.
    /// 
    /// object value - The serializable object. Could be an object such as a message or high score list
    /// = (must have "[serializable]" before class declaration)
    /// 
    /// </summary>

    public static void SaveData<T>(string filename, T value) where T : class
    {
        ValidateMobileSaveLoadManager();

        EncryptedXmlSerializer.EncryptedSave<T>(Path.Combine(path, filename + deviceFileType), value);


        if (debugging)
            Debug.Log(filename + " Successfully saved");
    }

    /// <summary>
    /// Loads serializable object from device
    /// Parameters: 
    /// filename (string, filename you want loaded). This is just the filename without the extension, the path is taken from the persistent data folder
    /// </summary>

    public static object LoadData<T>(string filename) where T : class
    {
        ValidateMobileSaveLoadManager();

        Debug.Log(Path.Combine(path, filename + deviceFileType));
        object retrievedValue = null;

        retrievedValue = EncryptedXmlSerializer.EncryptedLoad<T>(Path.Combine(path, filename + deviceFileType));
        

        if (debugging)
        {
            if (retrievedValue == null)
                Debug.LogWarning(filename + " couldnt be loaded");
            else
                Debug.Log(filename + " successfully loaded");
        }

        return retrievedValue;
    }

    /// <summary>
    /// The path is rebuilt on every call, and the Data folder is created when it does not exist.
    /// </summary>
    static void ValidateMobileSaveLoadManager()
    {
        path = Application.persistentDataPath + folder;

        if(Directory.Exists(path) == false)
        {
            Directory.CreateDirectory(path);
        }
    }


}
