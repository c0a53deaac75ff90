// Stand-in for the game's Google Play Games wrapper (PlatformsSystem): not its code, nor Google's.
// It signs in the local account of the stand-ins' settings (StandIns.ServiceSettings.Account) and
// refuses when there is none; leaderboards, scores and achievements are printed. The ids are the
// game's enums (PlatformLeaderboardsId, PlatformAchievementId, AdCategories.IS).
using System;
using StandIns;
using UnityEngine;

public static class PlatformsSystem
{
    /// <summary>Raised when a sign-in ends: true when signed in.</summary>
    public static event Action<bool> OnActivationComplete;

    public static bool isSignedIn { get; private set; }

    public static void Init() { Debug.Log("Google Play Games: Init"); }

    /// <summary>Signs in the settings' account (category: where the game asked from).</summary>
    public static void Login(Enum category)
    {
        isSignedIn = ServiceSettings.Account != null;
        Debug.Log("Google Play Games: " + (isSignedIn ? "signed in as " + ServiceSettings.Account.Name : "sign-in refused, no account") + " (" + category + ")");
        OnActivationComplete?.Invoke(isSignedIn);
    }

    public static void Logout()
    {
        isSignedIn = false;
        Debug.Log("Google Play Games: signed out");
    }

    public static void Show(Enum leaderboard) { Debug.Log("Google Play Games: show " + leaderboard); }

    public static void PostScore(long score, Enum leaderboard) { Debug.Log("Google Play Games: post " + score + " to " + leaderboard); }

    public static void Award(Enum achievement) { Debug.Log("Google Play Games: award " + achievement); }
}
