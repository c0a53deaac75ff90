using System;
using System.Collections.Generic;
using UnityEngine;

public class UIMegaDealsManager : MonoSingleton<UIMegaDealsManager> 
{
	public enum MegaDealsID
	{
		WEAPON_DEAL,
		FACEBOOK_DEAL, 
		TWITTER_DEAL,
		WATCH_VIDEO_DEAL,
		FREE_ILLUMI_DEAL,
		OPEN_URL_DEAL_1,
		OPEN_URL_DEAL_2,
		OPEN_URL_DEAL_3
	}

	public UIFreeIllumiDeal illumiDealUI;
	public UIFacebookDeal facebookDealUI;
	public UITwitterDeal twitterDealUI;
	public UIWatchVideoDeal watchVidelDealUI;
	public UICustomDeal urlDealUI1;

	/// <summary>
	/// Every spawned deal instance; OnDisable destroys them all and RemoveDeal drops one by ID.
	/// </summary>
	private List<UIDeal> deals = new List<UIDeal>();
	private RectTransform rectTransform;
	/// <summary>
	/// Right/top offset captured in Awake and restored in OnDisable, so widening from IncreaseWidth
	/// does not pile up across enable cycles.
	/// </summary>
	private Vector2 baseOffsetMax;

	void Awake()
	{
		rectTransform = GetComponent<RectTransform>();
		baseOffsetMax = rectTransform.offsetMax;
	}

	/// <summary>
	/// Deals are rebuilt each time the panel is enabled, matching the teardown in OnDisable.
	/// </summary>
	void OnEnable () 
	{
		InitializeUIDeals();
	} 

	void OnDisable()
	{
		for (int i = 0; i < deals.Count; i++)
		{
			Destroy(deals[i].gameObject);
		}
		deals.Clear();
		rectTransform.offsetMax = baseOffsetMax;
	}

	public void RemoveDeal(MegaDealsID ID)
	{
		// Find returns the first match or null, so an ID with no live deal does nothing.
		UIDeal dealToDestory = deals.Find(item => item.dealID == ID);
		if (dealToDestory != null)
		{
			deals.Remove(dealToDestory);
			Destroy(dealToDestory.gameObject);
		}
	}

	void InitializeUIDeals()
	{
		SpawnDeal(MegaDealsID.WATCH_VIDEO_DEAL, watchVidelDealUI);

		if (ConfigurationLoader.Configuration.mega_deal_free_currency_isOn)
		{
			SpawnDeal(MegaDealsID.FREE_ILLUMI_DEAL, illumiDealUI);
		}

		if (!GameDataLoader.GameData.facebookLiked)
		{
			SpawnDeal(MegaDealsID.FACEBOOK_DEAL, facebookDealUI);
		}

		if (!GameDataLoader.GameData.twitterFollowed)
		{
			SpawnDeal(MegaDealsID.TWITTER_DEAL, twitterDealUI);
		}

		// A link counts as set only when it is neither null, empty nor a single space.
		if (!string.IsNullOrEmpty(ConfigurationLoader.Configuration.mega_deal_link_1) && !string.Equals(ConfigurationLoader.Configuration.mega_deal_link_1, " "))
		{
			SpawnDeal(MegaDealsID.OPEN_URL_DEAL_1, urlDealUI1);
			// Each URL deal adds 550 to offsetMax.x; with two links set, offsetMax.x becomes base
			// + 1100.
			IncreaseWidth();
		}

		if (!string.IsNullOrEmpty(ConfigurationLoader.Configuration.mega_deal_link_2) && !string.Equals(ConfigurationLoader.Configuration.mega_deal_link_2, " "))
		{
			// All three URL deals share the urlDealUI1 prefab and differ only by the ID passed to
			// Init.
			SpawnDeal(MegaDealsID.OPEN_URL_DEAL_2, urlDealUI1);
			IncreaseWidth();
		}

		if (!string.IsNullOrEmpty(ConfigurationLoader.Configuration.mega_deal_link_3) && !string.Equals(ConfigurationLoader.Configuration.mega_deal_link_3, " "))
		{
			SpawnDeal(MegaDealsID.OPEN_URL_DEAL_3, urlDealUI1);
			IncreaseWidth();
		}
	}

	void SpawnDeal(MegaDealsID id, UIDeal deal)
	{
		UIDeal newDeal = Instantiate(deal) as UIDeal;
		newDeal.Init(id);
		newDeal.transform.SetParent(this.transform);
		// SetParent keeps the world transform by default, so the scale is reset to one after
		// reparenting.
		newDeal.transform.localScale = Vector3.one;
		deals.Add(newDeal);
	}

	private void IncreaseWidth()
	{
		rectTransform.offsetMax = new Vector2(rectTransform.offsetMax.x + 550.0f, rectTransform.offsetMax.y);
	}
}
