/*
 * Central gem system, a prefab singleton. Its static members read and write balances in
 * GameDataLoader.GameData and save on every set. A purchase credits the item's gems, soft currency
 * and energy; the monthly item goes to HCMonthlyReward instead. Spending stores success and
 * failure callbacks in static fields. On a short balance, TrySpendHC shows a warning and the
 * callbacks wait for HCRefill. UI and data work go to the HCSystemRenderer and HCDataSource
 * components on the singleton's GameObject.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public struct HCParseData {
	public int HCAmout;
	public int SCAmount;
	public int EnergyAmout;

	public HCParseData (int hcAmount, int scAmount, int energyAmount) {
		this.HCAmout = hcAmount;
		this.SCAmount = scAmount;
		this.EnergyAmout = energyAmount;
    }
}

public class HCSystem : PrefabMonoSingleton<HCSystem>
{
	public static Action TrySpendHCOnSucess;
	public static Action TrySpendHCOnFail;

	CurrencyWallet currenyWallet;

	public static int AvailableHC {
		get { return GameDataLoader.GameData.currentHardCurrency; }
		// Every assignment saves the game data immediately, so a += costs one save.
		set { GameDataLoader.GameData.currentHardCurrency = value; GameDataLoader.GameDataSave(); }
	}
	
	public static int AvailableSC {
		get{ return GameDataLoader.GameData.currentIllumi; }
		set { GameDataLoader.GameData.currentIllumi = value; GameDataLoader.GameDataSave(); }
	}

	/// <summary>
	/// Returns the amount credited, not the new balance.
	/// </summary>
	public static int CreditHC(int points)
	{
		AvailableHC += points;
		return points;
	}
	
	/// <summary>
	/// Keeps the singleton across scene loads; HCSystemRenderer.Start calls this.
	/// </summary>
	public static void Init()
	{
		DontDestroyOnLoad (PrefabMonoSingleton<HCSystem>.Instance.gameObject);
	}
	
	public static void AniamteCreditFrom(int points, Vector3 pos, float delay = 0)
	{
		var component = PrefabMonoSingleton<HCSystem>.Instance.GetComponent<WeaponPointsAwardAnimation> ();
		component.AnimateCreditFrom (points, pos, delay);
    }

    /// <summary>
    /// Credits each part of the item separately: gems through CreditHC, soft currency through
    /// IllumiTopUp plus a collected-illumi event, and energy through EnergySystemManager.
    /// </summary>
    public static void ConsumeItem(HCShopItemConfigData item)
    {
        Debug.Log("Consume HC : " + item.HCAmmount);
        CreditHC(item.HCAmmount);
        OneSignalHandler.RegisterTag(OneSignalHandler.handledTags.GEM_PURCHASES, item.ItemName);
        GameDataLoader.IllumiTopUp(item.SCAmmount);
        Eve.TriggerEvent(new E_PlayerCollectedIllumi(item.SCAmmount));
        EnergySystemManager.Instance.Credit(item.EnergyAmmount);

        AppsFlyerLayer.CustomEvent(item.AppsFlyerEventID);

    }

    public static void PurchaseItem(HCShopItemConfigData item)
    {
        // The monthly item is not credited here; Purchase stores it and each later popup close
        // credits it.
        if (item.ID == HCShopItemType.MONTHLY)
			PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCMonthlyReward>().Purchase(item);
		else
            ConsumeItem(item);

        EventBuilder.BuildGemPurchase(new Dictionary<string, object>
        {
            {"hard", item.HCAmmount.ToString()},
            {"soft", item.SCAmmount.ToString()}
        });

        // HCIAPHandler already closes the store before calling this; HCSystemRenderer.CloseStore
        // skips the destroy when no store is open.
        CloseStore();
	}

	
	public static void AniamteAwardTo(int points, Vector3 pos)
	{
		var component = PrefabMonoSingleton<HCSystem>.Instance.GetComponent<WeaponPointsAwardAnimation> ();
		component.AnimateAwardTo (points, pos);
	}

	/// <summary>
	/// Callbacks are stored before the balance check, so a later FailHCWarning runs this request's
	/// OnFail. Balance 30 with cost 50 shows the warning and spends nothing; balance 80 leaves 30
	/// and runs OnSucess at once.
	/// </summary>
	public static void TrySpendHC(int points, string id, Action OnSucess, Action OnFail = null)
	{
		TrySpendHCOnSucess = OnSucess;
		TrySpendHCOnFail = OnFail;
		
		if(AvailableHC < points)
		{
			ShowHCWarning();
			return;
		}

        AvailableHC -= points;
        SuccessHCWarning();

        // The purchase analytics call needs both a non-empty id and a live analytics instance.
        if (!String.IsNullOrEmpty(id) && LorbeNia.ParseMonetizationAnalytics.Instance != null)
        {
            LorbeNia.ParseMonetizationAnalytics.Instance.SubmitHCPurchase(id);
		}
    }
	
	public static void ShowHCWarning()
	{
        PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCSystemRenderer>().ShowHCWarning();
	}
	
	public static void FailHCWarning()
	{
		if (TrySpendHCOnFail != null)
			TrySpendHCOnFail();
		TrySpendHCOnSucess = null;
		TrySpendHCOnFail = null;
        PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCSystemRenderer>().CloseHCWarning();
    }
	
	public static void SuccessHCWarning()
	{
		// Invoked without a null check, so TrySpendHC needs a non-null OnSucess whenever the
		// balance suffices.
		TrySpendHCOnSucess();
		TrySpendHCOnSucess = null;
		TrySpendHCOnFail = null;
		PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCSystemRenderer>().CloseHCWarning();
    }
	
	/// <summary>
	/// Closes the popup but keeps the stored callbacks, so the request stays pending until
	/// FailHCWarning or another TrySpendHC.
	/// </summary>
	internal static void InProgressHCWarning() {
		PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCSystemRenderer>().CloseHCWarning();
    }
	
	public static bool HasHC
	{
		get {
            // A zero or negative balance counts as having no gems.
            return AvailableHC > 0;
        }
    }

    public static void Show() {
        PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCSystemRenderer>().ShowWallet();
    }

    public static void Hide() {
        PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCSystemRenderer>().HideWallet();
    }

    internal static void ShowStore() {
        PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCSystemRenderer>().ShowStore();
    }

    internal static void CloseStore() {
        PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCSystemRenderer>().CloseStore();
    }

    internal static void ShowMonthlyPopup() {
        PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCSystemRenderer>().ShowMonthlyPopup();
    }

    internal static void CloseMonthlyPopup() {
        PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCSystemRenderer>().CloseMonthlyPopup();
        // Each close credits the stored monthly item's contents once.
        PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCMonthlyReward>().ConsumeMonthlyReward();
    }

    #region Data
    /// <summary>
    /// Linear search by type; returns null when no configured item matches.
    /// </summary>
    public static HCShopItemConfigData GetShopItemConfigById(HCShopItemType ID) {
        foreach (var item in GetAllShopItemConfigs()) {
            if (item.ID == ID) {
                return item;
            }
        }
        return null;
    }
    public static HCShopItemConfigData[] GetAllShopItemConfigs() {
        // Reads HCDataSource.Items, a separate member from the ShopItems array that
        // HCMonthlyReward filters.
        return PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCDataSource>().Items;
    }
    #endregion


    #region weapons
    public static int HCCostFromRarity(Rarety rarity)
    {
        // Gem cost per weapon rarity from configuration; any other rarity costs 0.
        switch (rarity)
        {
            case Rarety.COMMON:
                return ConfigurationLoader.Configuration.weapons_hc_tier_0;
            case Rarety.RARE:
                return ConfigurationLoader.Configuration.weapons_hc_tier_1;
            case Rarety.LEGENDARY:
                return ConfigurationLoader.Configuration.weapons_hc_tier_2;

            default:
                return 0;
        }
    }

    #endregion

    internal static void SetPrices(List<IAPInfo> iapPrices, string CurrencyCode) {
		PrefabMonoSingleton<HCSystem>.Instance.GetComponent<HCDataSource>().SetPrices(iapPrices, CurrencyCode);
    }
}
