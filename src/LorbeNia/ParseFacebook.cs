/*
 * Mirrors a Facebook login into the Parse class FacebookAccounts: when FacebookManager raises
 * Event_UserRetrievedSuccessful, SubmitFacebookLogin builds the friend ID list and starts a
 * coroutine that looks up the row whose FacebookID equals the user's ID. With no row, a new object
 * is saved; with a row, it is rewritten only when its Email field is empty. Each save stores ID,
 * name, email, gender, the device identifier and the friend list, then raises
 * Event_FBUserSubmitSucced.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Parse;
using System.Linq;
using System.Threading.Tasks;

namespace LorbeNia
{
    public class ParseFacebook : ParseBase
    {
        public delegate void FacebookUserSussesfullySubmited();
        public static event FacebookUserSussesfullySubmited Event_FBUserSubmitSucced;
        public delegate void HasEmailDelegate(bool value);
        public static ParseFacebook Instance;


        const string _facebookClass = "FacebookAccounts";

        const string _FbID = "FacebookID";
        const string _name = "Username";
        const string _email = "Email";
        const string _gender = "Gender";
        const string _deviceId = "DeviceID";
        const string _facebookFriends = "FacebookFriends";

        /// <summary>
        /// The first instance wins; a later duplicate destroys only its own component.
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
        /// The subscription lives only while enabled, so a disabled instance ignores logins.
        /// </summary>
        void OnEnable()
        {
            NormenoFacebook.FacebookManager.Event_UserRetrievedSuccessful += SubmitFacebookLogin;
        }
        void OnDisable()
        {
            NormenoFacebook.FacebookManager.Event_UserRetrievedSuccessful -= SubmitFacebookLogin;
        }

        #region Submit Facebook
        void SubmitFacebookLogin(NormenoFacebook.FacebookUser user)
        {
            InitParse();
            string userFacebookID = user.Id;

            // Friend IDs are deduplicated and the user's own ID is appended when absent. Example:
            // friends A, B, A for user U gives [A, B, U]; if FacebookFriends is null or empty, the
            // list is just [U].
            List<string> facebookFriendsIDs = new List<string>();
            if(NormenoFacebook.FacebookManager.FacebookFriends != null && NormenoFacebook.FacebookManager.FacebookFriends.Count > 0)
			{
                foreach (NormenoFacebook.FacebookFriendData friends in NormenoFacebook.FacebookManager.FacebookFriends)
                {
                    if (!facebookFriendsIDs.Contains(friends.Id))
                    {
                        facebookFriendsIDs.Add(friends.Id);
                    }
                }
            }
            if (!facebookFriendsIDs.Contains(userFacebookID))
            {
                facebookFriendsIDs.Add(userFacebookID);
            }

            StartCoroutine(SubmitFacebookDetails(user, facebookFriendsIDs));
        }

        private IEnumerator SubmitFacebookDetails(NormenoFacebook.FacebookUser user, List<string> facebookFriendsIDs)
        {
            var queryGamesList = ParseObject.GetQuery(_facebookClass).WhereEqualTo(_FbID, user.Id);
            // Yielding on the nested coroutine keeps this one alive until the query callback has
            // run; the saves it starts run as separate coroutines.
            yield return StartCoroutine(GetParseObjectsCoroutine(queryGamesList, (IEnumerable<ParseObject> _objects) =>
            {
                if (_objects != null)
                {
					List<ParseObject> dataList = _objects.ToList();

                    if (dataList.Count == 0)
                    {
                        ParseObject po = new ParseObject(_facebookClass);
	                    StartCoroutine(Submit(po, user, facebookFriendsIDs));
                    }
                    else
                    {
                        // Only the first matching row is examined; when it already has an email,
                        // nothing is written.
                        StartCoroutine(ExtractEmail(dataList[0], (bool hasEmail) =>
                        {
                            if (!hasEmail)
                            {
                                StartCoroutine(Submit(dataList[0], user, facebookFriendsIDs));
                            }
                        }));
                    }
                }
            }));
        }

        private IEnumerator Submit(ParseObject parseObject, NormenoFacebook.FacebookUser user, List<string> facebookFriendsIDs)
        {
            parseObject[_FbID] = user.Id;
            parseObject[_name] = user.Name;
            parseObject[_email] = user.Email;
            parseObject[_gender] = user.Gender;
            // The device ID comes from SystemInfo.deviceUniqueIdentifier, so the row reflects
            // whichever device submitted last.
            parseObject[_deviceId] = SystemInfo.deviceUniqueIdentifier;
            parseObject[_facebookFriends] = facebookFriendsIDs;

            Task saveTask = parseObject.SaveAsync();
            while (!saveTask.IsCompleted)
            {
                yield return null;
            }
            // The success event and log run after the save task completes and one more end of
            // frame.
            yield return new WaitForEndOfFrame();

            if (Event_FBUserSubmitSucced != null)
            {
                Event_FBUserSubmitSucced();
            }
            Debug.Log("Facebook details Submited");
        }

        /// <summary>
        /// Calls back synchronously before its single yield, so the caller's decision happens in
        /// the same frame the coroutine was started.
        /// </summary>
        private IEnumerator ExtractEmail(ParseObject parseObject, HasEmailDelegate callback)
        {
            string email = parseObject.Get<string>(_email);
            if (string.IsNullOrEmpty(email))
            {
                callback(false);
            }
            else
            {
                callback(true);
            }
            yield return null;
        }
        #endregion
    }

}
