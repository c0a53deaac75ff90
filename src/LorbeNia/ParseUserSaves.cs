/*
 * Keeps the player's save in a Parse class with one row per Facebook ID. After a Facebook login,
 * CheckForUserSave looks up that row. With no row it uploads the local save. With a row from
 * another device it raises Event_IsDifferentDevice, and with a row from this device it raises
 * Event_UserDataFound. GameDataLoader's online-save event reaches UploadUserSaveData, and
 * DownloadUserSaveData passes a stored save to its listeners. All three paths look up the row
 * through FindSave. Saves are stored as EncryptedXmlSerializer bytes in Base64 text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Parse;
using UnityEngine;

namespace LorbeNia
{
    /// <summary>
    /// Keeps the player's save online in the UserSaves class, one row per social login ID: uploads
    /// it when the game asks, tells on login whether the account already has one, and downloads
    /// it.
    /// </summary>
    public class ParseUserSaves : ParseBase
    {
        public delegate void UserDataFoundDelegate(bool found);
        public static event UserDataFoundDelegate Event_UserDataFound;
        public static event UserDataFoundDelegate Event_IsDifferentDevice;
        public delegate void UserDataRetrievedDelegate(UserSave save);
        public static event UserDataRetrievedDelegate Event_UserDataRetrieved;

        public static ParseUserSaves Instance;

        const string _savesClass = "UserSaves";
        const string _FbID = "FacebookID";
        const string _deviceId = "DeviceID";
        const string _data = "Data";

        /// <summary>
        /// The first component to wake becomes Instance. A later one removes only itself as a
        /// component, not its GameObject.
        /// </summary>
        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            if (Instance != this)
            {
                Destroy(this);
            }
        }

        /// <summary>
        /// The static events hold these handlers only while the component is enabled, and OnDisable
        /// removes the same pair.
        /// </summary>
        void OnEnable()
        {
            NormenoFacebook.FacebookManager.Event_UserRetrievedSuccessful += CheckForUserSave;
            GameDataLoader.Event_SaveUserDataOnline += UploadUserSaveData;
        }

        void OnDisable()
        {
            NormenoFacebook.FacebookManager.Event_UserRetrievedSuccessful -= CheckForUserSave;
            GameDataLoader.Event_SaveUserDataOnline -= UploadUserSaveData;
        }

        public void DownloadUserSaveData(string facebookID)
        {
            FindSave(facebookID, save =>
            {
                if (save != null && Event_UserDataRetrieved != null)
                {
                    // ByteArrayToObject gives null for bytes it can't read back, so listeners can
                    // receive a null save.
                    Event_UserDataRetrieved((UserSave)EncryptedXmlSerializer.ByteArrayToObject(Convert.FromBase64String(save.Get<string>(_data))));
                }
            });
        }

        /// <summary>
        /// An account with a save asks whether to take it; one without gets the local save.
        /// </summary>
        void CheckForUserSave(NormenoFacebook.FacebookUser user)
        {
            FindSave(user.Id, save =>
            {
                // SaveUserDataOnline saves locally and raises the event that UploadUserSaveData
                // handles, so the account gets its first row.
                if (save == null)
                {
                    GameDataLoader.SaveUserDataOnline();
                }
                else if (save.Get<string>(_deviceId) != SystemInfo.deviceUniqueIdentifier)
                {
                    if (Event_IsDifferentDevice != null)
                        Event_IsDifferentDevice(true);
                }
                else if (Event_UserDataFound != null)
                {
                    Event_UserDataFound(true);
                }
            });
        }

        /// <summary>
        /// Only a logged-in player's save goes online; it replaces the account's row.
        /// </summary>
        void UploadUserSaveData(UserSave userSave)
        {
            if (!NormenoFacebook.FacebookManager.IsLoggedIn)
            {
                return;
            }

            string facebookID = NormenoFacebook.FacebookManager.FacebookID;
            FindSave(facebookID, save =>
            {
                // Reusing the found row keeps one row per ID. Rewriting the device ID makes the
                // row match this device on the next login check.
                ParseObject row = save ?? new ParseObject(_savesClass);
                row[_FbID] = facebookID;
                row[_deviceId] = SystemInfo.deviceUniqueIdentifier;
                row[_data] = Convert.ToBase64String(EncryptedXmlSerializer.ObjectToByteArray(userSave));
                StartCoroutine(SaveParseObjectToParse(row));
            });
        }

        void FindSave(string facebookID, Action<ParseObject> callback)
        {
            InitParse();
            ParseQuery<ParseObject> query = ParseObject.GetQuery(_savesClass).WhereEqualTo(_FbID, facebookID);
            // FirstOrDefault hands the callback null when no row matches the ID.
            StartCoroutine(GetParseObjectsCoroutine(query, (IEnumerable<ParseObject> rows) => callback(rows.FirstOrDefault())));
        }
    }
}
