// Stand-in for the Facebook SDK for Unity (Facebook.Unity): FB, AccessToken and IResult, as the
// game calls them. Not Facebook's code. The session is the local account of the stand-ins' settings
// (StandIns.ServiceSettings), signed in by NormenoFacebook.FacebookManager.
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>The result of an SDK call (the vendor copies in src/Facebook/Unity build on it).</summary>
    public interface IResult
    {
    }

    public class AccessToken
    {
        /// <summary>The token of the signed-in account; null when no one is signed in.</summary>
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; private set; }

        internal AccessToken(string userId) { UserId = userId; }
    }

    public static class FB
    {
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        /// <summary>Prints the app-activation event it would send.</summary>
        public static void ActivateApp() { Debug.Log("Facebook: ActivateApp"); }
    }
}
