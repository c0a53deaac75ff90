/*
 * Routes ad requests from Adzone to the Heyzap SDK by ad type. FetchAD preloads by tag and
 * IsAvailable checks readiness. ShowAD stores the zone as currentAdzone, calls
 * ADManager.ClearAdzoneCallbacks, subscribes the zone's delegates to the ADManager events for its
 * type, and shows the ad. When an advert closes, clearCallbacks nulls that zone's per-show
 * delegates. All state is static, so it always refers to the most recently shown zone.
 */
using UnityEngine;

public class newAdHandler
{
	#region enums

	public enum AdType
	{
		REWARDED,
		STATIC,
		VIDEO,
		BANNER
	};

	#endregion

	#region constants

	const bool isDebug = true;

	#endregion

	#region private fields

	static Adzone currentAdzone;
	static bool isTimedOut;
	static System.Action OnEnforcedFetchReturn;
	static bool isEnforcing = false;

	#endregion

	#region public methods

	/// <summary>
	/// Banner zones always count as available, and any unlisted type returns false.
	/// </summary>
	public static bool IsAvailable(Adzone zone)
	{
		switch (zone.type)
		{
		case AdType.STATIC:
			return Heyzap.HZInterstitialAd.IsAvailable(zone.tag);
		case AdType.VIDEO:
			return Heyzap.HZVideoAd.IsAvailable(zone.tag);
		case AdType.REWARDED:
			return Heyzap.HZIncentivizedAd.IsAvailable(zone.tag);
		case AdType.BANNER:
			return true;
		default:
			return false;
		}
	}

	public static void ShowAD(Adzone zone)
	{
		currentAdzone = zone;
		isTimedOut = false;

		ADManager.ClearAdzoneCallbacks(true);

		switch (zone.type)
		{
		case AdType.STATIC:
			// Adding zone.OnAdComplete to an event copies the delegate as it is at this moment.
			// For this reason showAd must finish chaining handlers before it calls ShowAD.
			ADManager.onAdvertClicked += zone.OnAdClicked;
			ADManager.onAdvertShow += zone.OnAdShown;
			ADManager.onAdvertShowFailed += zone.OnAdFailed;
			ADManager.onAdvertClosed += zone.OnAdComplete;
			ShowStaticAD();
			break;
		case AdType.VIDEO:
			ADManager.onAdvertShowFailed += zone.OnAdFailed;
			ADManager.onAdvertClosed += zone.OnAdComplete;
			ShowVideoAD();
			break;
		case AdType.REWARDED:
			// For rewarded zones, both an incomplete view and a show failure go to OnAdFailed.
			// Only onIncentivizedComplete triggers OnAdComplete and its cap decrement.
			ADManager.onIncentivizedIncomplete += zone.OnAdFailed;
			ADManager.onAdvertShowFailed += zone.OnAdFailed;
			ADManager.onIncentivizedComplete += zone.OnAdComplete;
			ShowRewardedAD();
			break;
		case AdType.BANNER:
			ShowBannerAD();
			break;
		}

		// Once the ad has closed its handlers are dropped, since showAd adds them again on each
		// show.
		ADManager.onAdvertClosed += clearCallbacks;
	}

	public static void clearCallbacks()
	{
		Debug.Log("AdsConfig : Clear callbacks");

		currentAdzone.OnAdFailed = null;
		currentAdzone.OnAdComplete = null;
		currentAdzone.OnAdClicked = null;
		currentAdzone.OnAdShown = null;
		currentAdzone.mTest();

		ADManager.ClearAdzoneCallbacks(false);
	}

	public static void FetchAD(Adzone zone)
	{
		switch (zone.type)
		{
		case AdType.STATIC:
			Heyzap.HZInterstitialAd.Fetch(zone.tag);
			break;
		case AdType.VIDEO:
			Heyzap.HZVideoAd.Fetch(zone.tag);
			break;
		case AdType.REWARDED:
			Heyzap.HZIncentivizedAd.Fetch(zone.tag);
			break;
		}
	}

	/// <summary>
	/// Runs OnEnforcedFetchReturn once and then clears it. This happens only when the fetched tag
	/// matches currentAdzone and HasTimedOut has not run since the last ShowAD.
	/// </summary>
	static void EnforcedFetch(string zone)
	{
		if (currentAdzone.tag == zone && !isTimedOut)
		{
			if (OnEnforcedFetchReturn != null)
			{
				OnEnforcedFetchReturn();
				OnEnforcedFetchReturn = null;
			}
		}
	}

	static void HasTimedOut()
	{
		Debug.Log("AdHandler : AD - " + currentAdzone.tag + " fetching has timed out.");
		isTimedOut = true;
	}

	#region Showzone

	static void ShowRewardedAD()
	{
		Debug.Log("AdHandler : Show Rewarded AD - " + currentAdzone.tag + " = " + Heyzap.HZIncentivizedAd.IsAvailable(currentAdzone.tag));

		// When no rewarded ad is ready, the failure handlers run at once and a fetch starts, so a
		// later attempt may succeed.
		if (!Heyzap.HZIncentivizedAd.IsAvailable(currentAdzone.tag))
		{
			Debug.Log("AdHandler : Rewarded AD - " + currentAdzone.tag + " not available.");

			if (currentAdzone.OnAdFailed != null)
				currentAdzone.OnAdFailed();
			Heyzap.HZIncentivizedAd.Fetch(currentAdzone.tag);
		}
		else
		{
			Heyzap.HZIncentivizedShowOptions incentivizedShowOptions = new Heyzap.HZIncentivizedShowOptions ();
			incentivizedShowOptions.Tag = currentAdzone.tag;
			Heyzap.HZIncentivizedAd.ShowWithOptions (incentivizedShowOptions);
		}
	}

	static void ShowStaticAD()
	{
		Debug.Log("AdHandler : Show Static AD - " + currentAdzone.tag);

		if (!Heyzap.HZInterstitialAd.IsAvailable(currentAdzone.tag))
		{
			Debug.Log("AdHandler : Static AD - " + currentAdzone.tag + " not available.");

			if (currentAdzone.OnAdFailed != null)
				currentAdzone.OnAdFailed();
			// No close event will arrive on this path, so clearCallbacks is called here to drop
			// the handlers for this show.
			clearCallbacks();
			Heyzap.HZInterstitialAd.Fetch(currentAdzone.tag);
		}
		else
		{
			Heyzap.HZShowOptions showOptions = new Heyzap.HZShowOptions ();
			showOptions.Tag = currentAdzone.tag;
			Heyzap.HZInterstitialAd.ShowWithOptions (showOptions);
		}
	}

	static void ShowVideoAD()
	{
		Debug.Log("AdHandler : Show Video AD - " + currentAdzone.tag);

		if (!Heyzap.HZVideoAd.IsAvailable(currentAdzone.tag))
		{
			Debug.Log("AdHandler : Video AD - " + currentAdzone.tag + " not available.");

			if (currentAdzone.OnAdFailed != null)
				currentAdzone.OnAdFailed();
			Heyzap.HZVideoAd.Fetch(currentAdzone.tag);
		}
		else
		{
			Heyzap.HZShowOptions showOptions = new Heyzap.HZShowOptions ();
			showOptions.Tag = currentAdzone.tag;
			Heyzap.HZVideoAd.ShowWithOptions (showOptions);
		}
	}

	static void ShowBannerAD()
	{
		Debug.Log("AdHandler : Show Banner AD - " + currentAdzone.tag);

		// Banners get no availability check here, and ShowAD subscribes no callbacks for them.
		Heyzap.HZBannerShowOptions showOptions = new Heyzap.HZBannerShowOptions ();
		showOptions.Tag = currentAdzone.tag;
		Heyzap.HZBannerAd.ShowWithOptions (showOptions);
	}
	#endregion

	#endregion
}
