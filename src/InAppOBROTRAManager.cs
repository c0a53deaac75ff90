/*
 * Defines the game's purchasable gem packs and connects them to the billing layer in
 * PurchaseManager. CollectSKUS supplies the catalogue, SetIAPPrices receives the store prices once
 * the inventory queries finish, and DoBuy starts a purchase only when none is pending. While
 * enabled, the component listens to PurchaseManager's success and failure events. On success it
 * reports revenue, consumes the product, raises Event_Purchase_Success and clears inAppInProgress.
 * On failure it clears the flag, may consume lastSku, and raises Event_Purchase_Failed. The static
 * flags and lastSku are shared by every instance.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one catalogue entry: display name, full product id in priceID, store price and currency
/// strings, and skuID, the part of priceID after its last dot.
/// </summary>
public class IAPInfo{
	public string name;
	public string priceID;
	public string currency;
	public string price;
	public string skuID;
	/// <summary>
	/// Catalogue form used before store prices are known; price and currency start as empty strings
	/// rather than null.
	/// </summary>
	public IAPInfo(string _name,string _priceID){
		name = _name;
		priceID = _priceID;
		price = string.Empty;
		currency = string.Empty;
		skuID = GetSkuID(_priceID);
	}

	public IAPInfo(string _name, string _priceID, string _price, string _currency){
		name = _name;
		priceID = _priceID;
		price = _price;
		currency = _currency;
		skuID = GetSkuID(_priceID);
	}
	/// <summary>
	/// Returns the text after the last '.', so "obrotra.iap2.pack3" gives "pack3". With no dot,
	/// LastIndexOf gives -1, so Substring(0, Length) returns the whole id. A null id throws.
	/// </summary>
	public static string GetSkuID(string _priceID){
		return _priceID.Substring(_priceID.LastIndexOf(".")+1,_priceID.Length - _priceID.LastIndexOf(".") - 1);
	}
}

public class InAppOBROTRAManager : MonoBehaviour {
	public delegate void PurchaseDelegate(string id);
	public static event PurchaseDelegate Event_Purchase_Success;
	public static event PurchaseDelegate Event_Purchase_Failed;
	public delegate void PricesRecievedDelegate ();
	public static event PricesRecievedDelegate Event_Prices_Recieved;
	public const string InAppHCPack1 = "obrotra.iap2.pack1";
	public const string InAppHCPack2 = "obrotra.iap2.pack2";
	public const string InAppHCPack3 = "obrotra.iap2.pack3";
	public const string InAppHCPack4 = "obrotra.iap2.pack4";
	public const string InAppHCPack5 = "obrotra.iap2.pack5";
	public const string InAppHCPack6 = "obrotra.iap2.pack6";
	
	public const string InAppHCMonthlyPack = "obrotra.iap2.monthlypack";
	public static bool isAvailable;
	public static bool inAppInProgress;
	private static string currencyCode = string.Empty;
	private static string lastSku = string.Empty;

	
	private void OnEnable(){
		PurchaseManager.purchaseFailed += PurchasedFailed;
		PurchaseManager.purchaseSucceeded += PurchaseSucceeded;
	}
	private void OnDisable(){
		PurchaseManager.purchaseFailed -= PurchasedFailed;
		PurchaseManager.purchaseSucceeded -= PurchaseSucceeded;
	}
	public static void Init(){
		PurchaseManager.init();
	}
	/// <summary>
	/// Calls made while a purchase is pending are dropped. lastSku keeps the requested id so the
	/// failure handler can consume it for error code 7.
	/// </summary>
	public static void DoBuy(string sku){
		if (!inAppInProgress) {
			PurchaseManager.purchaseProduct(sku);
			lastSku = sku;
			inAppInProgress = true;
		}
	}

	
	/// <summary>
	/// Builds a new list on each call. PurchaseManager adds these entries to a dictionary keyed by
	/// skuID, so the skuIDs must stay distinct or Dictionary.Add throws.
	/// </summary>
	public static List<IAPInfo> CollectSKUS(){
		List<IAPInfo> skuList = new List<IAPInfo>{
				new IAPInfo("Pile of Gems" ,InAppHCPack1),
				new IAPInfo("Pouch of Gems" ,InAppHCPack2),
				new IAPInfo("Bag of Gems",InAppHCPack3),
				new IAPInfo("Box of Gems" ,InAppHCPack4),
				new IAPInfo("Chest of Gems",InAppHCPack5),
				new IAPInfo("Vault of Gems",InAppHCPack6),	
				new IAPInfo("Starter Pack", InAppHCMonthlyPack)

			};
			return skuList;
		}
		/// <summary>
		/// Uses the first entry's currency for every pack, passes the list to HCSystem, marks the
		/// store available and raises Event_Prices_Recieved. A null or empty list changes nothing.
		/// </summary>
		public static void SetIAPPrices(List<IAPInfo> iapPrices){

		if (iapPrices != null && iapPrices.Count > 0) {
			if (iapPrices != null && iapPrices.Count > 0 && iapPrices[0] != null) {
				// An entry that never received store data still has an empty currency here.
				currencyCode = iapPrices [0].currency.ToString();
			}
			HCSystem.SetPrices(iapPrices,currencyCode);
			isAvailable = true;
			if (Event_Prices_Recieved != null) {
				Event_Prices_Recieved ();
			}
		}
	}
	/// <summary>
	/// Fixed price table used only for revenue reporting, separate from the store price. Any id not
	/// listed, including the monthly pack, yields 0.
	/// </summary>
	private float GetPackCost(string id) {
		float cost = 0;
		switch (id) {
			case InAppHCPack1 : cost = 1.49f; break;
			case InAppHCPack2 : cost = 2.99f; break;
			case InAppHCPack3 : cost = 5.99f; break;
			case InAppHCPack4 : cost = 11.99f; break;
			case InAppHCPack5 : cost = 23.99f; break;
			case InAppHCPack6 : cost = 49.99f; break;
		}

		return cost;
	}
	private void SubmitUserTag(string id) {
		LorbeNia.ParseMonetizationAnalytics.Instance.SubmitIAPPurchase(id, GetPackCost(id));
	}
	
	
	/// <summary>
	/// Finds the catalogue entry whose priceID equals the purchased product id. Analytics and
	/// attribution are sent only when a match exists; consumption, the success event and the user
	/// tag follow either way. Without purchase data it returns before clearing inAppInProgress.
	/// </summary>
	private void PurchaseSucceeded(Purchase purchase){
		Debug.Log("InAppOBROTRAManager : PurchaseSucceeded");
		if (purchase.data == null) {
			return;
		}

		IAPInfo item = null;
		foreach(KeyValuePair<string, IAPInfo> pair in PurchaseManager.IAPsInfo) {
			if (pair.Value.priceID == purchase.data.productId) {
				item = pair.Value;
				break;
			}
		}
		
		if (item != null) { 
			double revenue = GetPackCost(purchase.data.productId);
			AnalyticsManager.logTransaction(purchase.data.orderId, "IAP", revenue, item.name, item.skuID, currencyCode);	

			AppsFlyerLayer.PurchaseEvent(currencyCode, revenue.ToString(), "1");
		}

		// Consuming the product lets the same consumable pack be bought again.
		PurchaseManager.ConsumeProduct(purchase.id);
		Debug.Log("InAppOBROTRAManager : Purchase success -> " + Event_Purchase_Success);
		if (Event_Purchase_Success != null) {
			Event_Purchase_Success(purchase.id);
		}		
		SubmitUserTag (purchase.data.productId);
		Debug.Log("?!?!?!?!?");
		
		inAppInProgress = false;
	}
	/// <summary>
	/// Clears the pending flag before raising the event, so listeners can start a new purchase.
	/// </summary>
	private  void PurchasedFailed(string failed,int code){
		inAppInProgress = false;
		// For error code 7 the last requested product is consumed and lastSku cleared; other codes
		// leave lastSku unchanged.
		if (code == 7) {
			if (lastSku != string.Empty) {
				PurchaseManager.ConsumeProduct(lastSku);
			}
			lastSku = string.Empty;
		}
		if (Event_Purchase_Failed != null) {
			Event_Purchase_Failed(failed);
		}
	}
}
