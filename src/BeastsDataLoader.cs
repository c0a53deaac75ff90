/*
 * Keeps the player's beast progress, a BeastsProgress object read from and written to the save
 * slot "data8", next to the BeastsList asset of beast definitions. Most public methods call
 * ValidateDatabase first, which creates the progress object and UserData list when null and then
 * loads the save once, guarded by isDatabaseLoaded. The save methods add each node's UserData
 * record to the progress list when it isn't there yet and write the whole object back, while
 * UnloadDatabase and OverwriteBeastsFile clear the loaded flag so the next call reads the save
 * again.
 */
using System.Collections.Generic;
using UnityEngine;

public class BeastsDataLoader
{
    #region Constants
    private const string beastsDataPath = "Beasts/BeastsList";
    #endregion

    #region properties
    private static BeastsProgress _beastsProgress;
    private static bool isDatabaseLoaded;

    private static List<WeaponPointUserData> UserData = null;
    #endregion

    #region Public Methods

    /// <summary>
    /// Returns a copy of the first entry whose beastName matches exactly, or null when none does;
    /// the list asset is unloaded once the search ends.
    /// </summary>
    public static BeastsData LoadBeast(string beastName)
    {
        ValidateDatabase();
        var beastsList = Resources.Load<BeastsList>(beastsDataPath);
        BeastsData data = null;
        foreach (var beastData in beastsList.list)
        {
            if (beastData.beastName == beastName)
            {
                data = Object.Instantiate(beastData);
                break;
            }
        }
        Resources.UnloadAsset(beastsList);
        return data;//Using instantiate because we don't want to change behaviour data.
    }

    /// <summary>
    /// First collects the IDs of non-null, unlocked progress records, then keeps each BeastsList
    /// asset whose beastType is among them, in the asset list's order, each at most once and as the
    /// shared asset rather than a copy; e.g. unlocked IDs [A] with list [B, A] give [A].
    /// </summary>
    public static List<BeastsData> LoadUnlockedBeasts()
    {
        ValidateDatabase();
        var unlockedBeasts = new List<BeastType>();
        foreach (var beastType in _beastsProgress.beasts)
        {
            if (beastType != null && beastType.Unlocked)
            {
                unlockedBeasts.Add(beastType.ID);
            }
        }

        var originalBeasts = Resources.Load<BeastsList>(beastsDataPath);
        var list = new List<BeastsData>();
        foreach (var beastData in originalBeasts.list)
        {
            foreach (var unlockedBeastType in unlockedBeasts)
            {
                if (beastData.beastType == unlockedBeastType)
                {
                    list.Add(beastData);
                    break;
                }
            }
        }

        return list;
    }

    /// <summary>
    /// The records kept and saved, so a visit's nodes hold the same records the save adds them to.
    /// </summary>
    public static List<WeaponPointUserData> GetBeastsProgress()
    {
        ValidateDatabase();
        return _beastsProgress.beasts;
    }

    public static void LoadDatabase()
    {
        if (isDatabaseLoaded == false)
        {
            LoadDataBaseForce();
            isDatabaseLoaded = true;
        }
    }

    /// <summary>
    /// Re-reads "data8" before serializing, so the bytes reflect the saved file when one exists;
    /// otherwise the in-memory progress is serialized.
    /// </summary>
    public static byte[] GetBeastsFileAsByteArray()
    {
        ValidateDatabase();
        var progress = MobileSaveLoadManager.LoadData<BeastsProgress>("data8") as BeastsProgress;
        if (progress != null)
        {
            _beastsProgress = progress;
        }
        return EncryptedXmlSerializer.ObjectToByteArray(_beastsProgress);
    }

    /// <summary>
    /// Unloading first clears the loaded flag, so after these bytes are written to "data8" the next
    /// ValidateDatabase reloads progress from that save.
    /// </summary>
    public static void OverwriteBeastsFile(byte[] beastsFileByteArray)
    {
        UnloadDatabase();
        _beastsProgress = EncryptedXmlSerializer.ByteArrayToObject(beastsFileByteArray) as BeastsProgress;
        BeastsDataSave();
    }

    /// <summary>
    /// Save beast unlock status
    /// </summary>
    public static void SaveUnlockBeast(WeaponPointNode node)
    {
        ValidateDatabase();
        var data = node.UserData;
        // Contains keeps one entry per record, so saving the same node twice adds nothing but
        // still writes the save.
        if (!_beastsProgress.beasts.Contains(data))
        {
            _beastsProgress.beasts.Add(data);
        }
        Debug.Log("Beast Saved");
        BeastsDataSave();
    }

    public static void Save(WeaponPointNode[] Nodes)
    {
        ValidateDatabase();
        var datas = new WeaponPointUserData[Nodes.Length];
        for (int i = 0; i < Nodes.Length; i++)
        {
            datas[i] = Nodes[i].UserData;
            if (!_beastsProgress.beasts.Contains(datas[i]))
            {
                _beastsProgress.beasts.Add((datas[i]));
            }
        }
        BeastsDataSave();
    }

    public static void UnloadDatabase()
    {
        if (_beastsProgress != null)
        {
            // Clears the list in place, so a list returned earlier by GetBeastsProgress is emptied
            // too.
            _beastsProgress.beasts.Clear();
        }
        _beastsProgress = null;
        isDatabaseLoaded = false;
    }

    private static void BeastsDataSave()
    {
        MobileSaveLoadManager.SaveData("data8", _beastsProgress);
    }

    /// <summary>
    /// Reached through ValidateDatabase, UserData and a progress object already exist here; a save
    /// that is found replaces the progress, and with none the current progress is written so
    /// "data8" exists afterwards.
    /// </summary>
    private static void LoadDataBaseForce()
    {
        var loadedObject = MobileSaveLoadManager.LoadData<BeastsProgress>("data8");
        var overallBeastProgress = loadedObject as BeastsProgress;

        if (overallBeastProgress != null)
        {
            foreach (var oBp in overallBeastProgress.beasts)
            {
                UserData.Add(oBp);
            }
            _beastsProgress = overallBeastProgress;
        }
        else
        {
            BeastsDataSave();
        }
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Will revalidate database if lists are null
    /// </summary>
    private static void ValidateDatabase()
    {
        if (_beastsProgress == null)
        {
            _beastsProgress = new BeastsProgress();
        }

        if (UserData == null)
        {
            UserData = new List<WeaponPointUserData>();
        }

        if (isDatabaseLoaded == false)
        {
            LoadDatabase();
        }
    }
    #endregion
}
