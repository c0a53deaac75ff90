// Stand-in for the relay of Heyzap's ad callbacks (ADManager) that the game's newAdHandler
// subscribes to: not its code, nor Heyzap's. A shown ad reports, in the next frame, that it was
// shown, that a rewarded one was watched to the end, and that it closed.
using System;
using UnityEngine;

public static class ADManager
{
    public static event Action onAdvertClicked;
    public static event Action onAdvertShow;
    public static event Action onAdvertShowFailed;
    public static event Action onAdvertClosed;
    public static event Action onIncentivizedComplete;
    public static event Action onIncentivizedIncomplete;

    /// <summary>Starts the ad network; prints the start-up switches it is given.</summary>
    public static void init(params bool[] switches) { Debug.Log("Ads: init (" + string.Join(", ", switches) + ")"); }

    /// <summary>Drops every handler of the six callbacks (beforeShow: asked before a new show).</summary>
    public static void ClearAdzoneCallbacks(bool beforeShow)
    {
        onAdvertClicked = onAdvertShow = onAdvertShowFailed = onAdvertClosed = onIncentivizedComplete = onIncentivizedIncomplete = null;
    }

    internal static void Shown(string kind, string tag, bool rewarded)
    {
        Debug.Log("Ads: showing " + kind + " ad (" + tag + ")");
        StandIns.NextFrame.Run(() =>
        {
            onAdvertShow?.Invoke();
            if (rewarded) onIncentivizedComplete?.Invoke();
            onAdvertClosed?.Invoke();
        });
    }
}
