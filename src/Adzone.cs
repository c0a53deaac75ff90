/*
 * Represents one ad placement: its tag, ad type, remaining daily cap, and the delegates the ad
 * flow calls. showAd refuses to show at a cap of 0. Otherwise it chains the default completion
 * handler, the analytics handlers and the caller's callback onto the zone's delegates, then hands
 * the zone to newAdHandler.ShowAD. Completion decrements the cap and, for untimed zones, saves it
 * under the tag.
 */
using UnityEngine;

public class Adzone
{
 	/// <summary>
 	/// newAdHandler.clearCallbacks nulls the four event delegates after each close. The analytics
 	/// delegates are never cleared and are re-added on every show.
 	/// </summary>
 	public System.Action OnAdComplete;
	public System.Action OnCapReached;
	public System.Action OnAdFailed;
	public System.Action OnAdShown;
	public System.Action OnAdClicked;
	public System.Action OnAnalyticsSuccess;
	public System.Action OnAnalyticsFailed;
	public System.Action OnAnalyticsClicked;
	public System.Action OnAnalyticsShown;

	public static System.Action OnDefaultFetchFailed;

	public int dailyCap;
	public float timeOut = 3f;
	public bool enforced;
	public bool isTimed;
	public newAdHandler.AdType type = newAdHandler.AdType.STATIC;
	public string tag = "adzone_name";

	public Adzone()
	{
	}

	public Adzone(string _tag, newAdHandler.AdType _type, int _dailyCap = -1, bool forceShow = false, bool _isTimed = false)
	{
		tag = _tag;
		type = _type;
		enforced = forceShow;
		isTimed = _isTimed;
		dailyCap = _dailyCap;

		if (_dailyCap != 0)
			newAdHandler.FetchAD(this);

		enforced = false;
	}

	public bool IsAvailable
	{
		get
		{
			// Network availability is checked first. An interstitial that is not ready is
			// refetched so a later check can succeed. A capped-out zone reports false even when an
			// ad is loaded.
			bool isResult = !(dailyCap == 0);

			if (!newAdHandler.IsAvailable(this))
			{
				if (type == newAdHandler.AdType.STATIC)
					newAdHandler.FetchAD (this);
				return false;
			}
			else
				return isResult;
		}
	}

	void OnDefaultAdComplete()
	{
		dailyCap--;

		if (type == newAdHandler.AdType.REWARDED)
		{
			OneSignalHandler.RegisterTag(OneSignalHandler.handledTags.AD_WATCHER, null);
			AppsFlyerLayer.CustomEvent("ad_watched", null);
		}

		LorbeNia.ParseMonetizationAnalytics.Instance.SubmitAdsWatched();

		if (!isTimed)
			GameDataLoader.SaveAdCap(tag, dailyCap);
	}

	public void showAd(System.Action onAdComplete = null)
	{
		if (dailyCap == 0)
		{
			if (OnCapReached != null)
				OnCapReached();

			return;
		}

		// Because clearCallbacks nulls these delegates, handlers added here apply to a single
		// show. Otherwise repeated calls would stack OnDefaultAdComplete and decrement the cap
		// more than once per view.
		OnAdComplete += OnDefaultAdComplete;

		if (OnAnalyticsSuccess != null)
			OnAdComplete += OnAnalyticsSuccess;
		if (OnAnalyticsFailed != null)
			OnAdFailed += OnAnalyticsFailed;
		if (OnAnalyticsClicked != null)
			OnAdClicked += OnAnalyticsClicked;
		if (OnAnalyticsShown != null)
			OnAdShown += OnAnalyticsShown;

		if (onAdComplete != null)
			OnAdComplete += onAdComplete;

		newAdHandler.ShowAD(this);
	}

	public void mTest()
	{
		if (OnAdComplete != null)
			Debug.Log("ADCompleteMethodsCount = " + OnAdComplete.GetInvocationList().Length);
		if (OnAdFailed != null)
			Debug.Log("ADFailedMethodsCount = " + OnAdFailed.GetInvocationList().Length);
	}
}
