// Stand-in for the game's Facebook sign-in wrapper (namespace NormenoFacebook) over the Facebook
// SDK: not its code. It signs in the local account named in the stand-ins' settings
// (StandIns.ServiceSettings.Account) and refuses when there is none; the friends come from the same
// file. Profile pictures are blank sprites. Sharing and invites are printed.
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using StandIns;
using UnityEngine;

namespace NormenoFacebook
{
    public class FacebookUser
    {
        public string Id;
        public string Name;
        public string FirstName;
        public string Email;
        public string Gender;
        public Sprite ProfilePicture;
    }

    public class FacebookFriendData
    {
        public string Id;
        public string Name;
        public Sprite ProfilePicture;
    }

    public static class FacebookManager
    {
        public static event Action Event_InitSuccessful;
        public static event Action Event_LoginSuccessful;
        public static event Action<string> Event_LoginFailed;
        public static event Action Event_LogOutSuccessful;
        public static event Action<FacebookUser> Event_UserRetrievedSuccessful;
        public static event Action<List<FacebookFriendData>> Event_FriendsRecievedSuccessful;

        public static bool IsLoggedIn { get { return FB.IsLoggedIn; } }

        /// <summary>The signed-in user; null before a sign-in.</summary>
        public static FacebookUser FacebookUser { get; private set; }

        /// <summary>The signed-in user's friends; null before a sign-in.</summary>
        public static List<FacebookFriendData> FacebookFriends { get; private set; }

        public static string FacebookID { get { return IsLoggedIn ? AccessToken.CurrentAccessToken.UserId : null; } }

        public static void Init()
        {
            Debug.Log("Facebook: Init");
            Event_InitSuccessful?.Invoke();
        }

        /// <summary>Signs in the settings' account, or raises Event_LoginFailed when there is none.</summary>
        public static void Login()
        {
            ServiceSettings.AccountInfo account = ServiceSettings.Account;
            if (account == null || string.IsNullOrEmpty(account.Id))
            {
                Debug.Log("Facebook: login refused, no account in " + ServiceSettings.FilePath);
                Event_LoginFailed?.Invoke("No account");
                return;
            }
            AccessToken.CurrentAccessToken = new AccessToken(account.Id);
            FacebookUser = new FacebookUser { Id = account.Id, Name = account.Name, FirstName = account.FirstName, Email = account.Email, Gender = account.Gender, ProfilePicture = Blank(account.Id) };
            FacebookFriends = ServiceSettings.Friends.Select(f => new FacebookFriendData { Id = f.Id, Name = f.Name, ProfilePicture = Blank(f.Id) }).ToList();
            Debug.Log("Facebook: logged in as " + account.Name);
            AlreadyLoggedIn();
        }

        /// <summary>Announces the current session: login, user and friends.</summary>
        public static void AlreadyLoggedIn()
        {
            if (!IsLoggedIn) return;
            Event_LoginSuccessful?.Invoke();
            Event_UserRetrievedSuccessful?.Invoke(FacebookUser);
            Event_FriendsRecievedSuccessful?.Invoke(FacebookFriends);
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            FacebookUser = null;
            FacebookFriends = null;
            Debug.Log("Facebook: logged out");
            Event_LogOutSuccessful?.Invoke();
        }

        public static void InviteFriends() { Debug.Log("Facebook: invite friends"); }

        public static void Share(string name, string url) { Debug.Log("Facebook: share \"" + name + "\" " + url); }

        private static Sprite Blank(string id)
        {
            return Sprite.Create(new Texture2D(50, 50) { name = id }, new Rect(0, 0, 50, 50), new Vector2(0.5f, 0.5f));
        }
    }
}
