/*
 * Wraps the Google Play billing plugin (GoogleIAB, GoogleIABManager) behind static C# events. Once
 * init reports billing as supported, the catalogue from InAppOBROTRAManager is queried in batches
 * of up to 19 ids. The returned store data is merged into IAPsInfo, and the priced list goes back
 * through SetIAPPrices. Purchases and restores attach plugin handlers for one request, and every
 * result handler detaches them before re-raising the result as a Purchase, a product list or an
 * error. Product ids of queried purchases go into managedPurchases, which restore and bulk consume
 * use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.MiniJSON;

public class PurchaseManager : MonoBehaviour {

	public static event Action billingSupported;
	public static event Action<string> billingNotSupported;
	
	public static event Action<List<string>> restoreTransactionsFinished;
	public static event Action<string> restoreTransactionsFailed;
	
	public static event Action<string,int> purchaseFailed;
	public static event Action<Purchase> purchaseSucceeded;
	public static event Action<Purchase> purchaseCompleteAwaitingVerification;
	public static event Action<string> purchaseCancelled;
	/// <summary>
	/// IAPs is the priced list built after the last batch. IAPsInfo is keyed by skuID, and its
	/// entries are replaced with priced copies as store data arrives.
	/// </summary>
	public static List<IAPInfo> IAPs;
	public static Dictionary<string,IAPInfo> IAPsInfo;

	/// <summary>
	/// lastQuery turns true once doNextQuery runs out of ids. invQueryList holds the full product
	/// ids still to be queried, taken from the front.
	/// </summary>
	private static bool lastQuery = false;
	private static List<string> invQueryList;

	private static List<string> allPurchases = new List<string>();
	/// <summary>
	/// Collects product ids reported by the catalogue queries; restorePurchases and
	/// ConsumeManagedProducts read it.
	/// </summary>
	private static List<string> managedPurchases = new List<string>();
	private static List<string> unmanagedPurchases = new List<string>();
	private static int queryIterations;

	private static string androidPublicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";

	/// <summary>
	/// Subscribes before calling GoogleIAB.init so the billing result reaches a handler; both
	/// handlers detach themselves when called.
	/// </summary>
	public static void init() {
		GoogleIABManager.billingSupportedEvent += onAndroidBillingSupported;
		GoogleIABManager.billingNotSupportedEvent += onAndroidBillingNotSupported;
		GoogleIAB.init(androidPublicKey);
	}

	/// <summary>
	/// Attaches three result handlers, and whichever result arrives removes all three.
	/// </summary>
	public static void purchaseProduct(string productId) {
		Debug.Log("puchase product called with id "+productId);
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += onPurchaseCompleteAwaitingVerification;
		GoogleIABManager.purchaseSucceededEvent += onPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += onPurchaseFailed;
		GoogleIAB.purchaseProduct(productId);
	}

	/// <summary>
	/// Queries only ids already recorded in managedPurchases; the result goes to
	/// onQueryInventorySucceeded or onQueryInventoryFailed.
	/// </summary>
	public static void restorePurchases() {
		GoogleIABManager.queryInventorySucceededEvent += onQueryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent += onQueryInventoryFailed;
		GoogleIAB.queryInventory(managedPurchases.ToArray());
	}

	/// <summary>
	/// Rebuilds both collections from the catalogue: the dictionary keyed by skuID for later price
	/// merging, and the query list holding full product ids.
	/// </summary>
	private static void GetInvQueryList(){
		IAPsInfo = new Dictionary<string,IAPInfo>();
		invQueryList = new List<string>();
		foreach(IAPInfo info in InAppOBROTRAManager.CollectSKUS()){
			IAPsInfo.Add(info.skuID,info);
			invQueryList.Add(info.priceID);
		}
	}

	
	public static void ConsumeProduct(string sku){
		GoogleIAB.consumeProduct(sku);
	}

	public static void ConsumeManagedProducts() {
		GoogleIAB.consumeProducts(managedPurchases.ToArray());
	}

	#region event listeners
	/// <summary>
	/// Accumulates store SKU data over all batches of a catalogue load.
	/// </summary>
	private static List<GoogleSkuInfo> SKUcompleteList;
	/// <summary>
	/// Handles one batch. It detaches itself, appends the returned SKU data and owned product ids,
	/// then builds the priced list if doNextQuery has marked the end, or else requests the next
	/// batch.
	/// </summary>
	private static void onQueryReturn(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
		GoogleIABManager.queryInventorySucceededEvent -= onQueryReturn;
		if (SKUcompleteList == null) SKUcompleteList = new List<GoogleSkuInfo>();
		for (int i = 0; i < skus.Count; ++i) {
			SKUcompleteList.Add(skus[i]);
		} 

		Debug.Log("Purchases Count : "+purchases.Count);
		foreach(GooglePurchase purchase in purchases){
			managedPurchases.Add(purchase.productId);
			Debug.Log("purchase id : "+purchase.productId);
		}		
		if (lastQuery == true) {
			createIAPInfoList(SKUcompleteList);
		} else {
			doNextQuery();
		}
	}
	/// <summary>
	/// Takes up to 19 ids from the front of invQueryList; an empty list, or a null or empty id,
	/// sets lastQuery. With the 7 catalogue ids, the first call takes all 7 and finds the list
	/// empty on the eighth pass. It then sets lastQuery, so onQueryReturn builds the list after
	/// that single batch.
	/// </summary>
	private static void doNextQuery() {
		List<string> query = new List<string>();
		for (int i=0; i<19; ++i) {
			if (invQueryList.Count <= 0) {
				lastQuery = true;
				break;
			}
			string laststr = invQueryList[0];
			if (laststr != null && laststr != string.Empty) {
				query.Add(laststr);
				invQueryList.RemoveAt(0);
			} else {
				lastQuery = true;
				break;
			}
		}
		// onQueryReturn detaches this subscription when the batch result arrives.
		GoogleIABManager.queryInventorySucceededEvent += onQueryReturn;
		if (query.Count > 0) {
			GoogleIAB.queryInventory(query.ToArray());
		}
	}
	
	/// <summary>
	/// Replaces the billing-status handlers with the catalogue-query failure handler, rebuilds the
	/// query list, resets lastQuery and starts the first batch.
	/// </summary>
	private static void onAndroidBillingSupported() {
		Debug.Log("ANDROID BILLING SUPPORTED");
		GoogleIABManager.billingSupportedEvent -= onAndroidBillingSupported;
		GoogleIABManager.billingNotSupportedEvent -= onAndroidBillingNotSupported;
		GoogleIABManager.queryInventoryFailedEvent += onQueryInfoInventoryFailed;
		GetInvQueryList();
		lastQuery = false;
		doNextQuery();
	}
	
	
	/// <summary>
	/// Reports the lack of billing support to the custom event tracker before raising
	/// billingNotSupported.
	/// </summary>
	private static void onAndroidBillingNotSupported(string error) {
		Debug.Log("ANDROID BILLING NOT SUPPORTED: "+error);
		GoogleIABManager.billingSupportedEvent -= onAndroidBillingSupported;
		GoogleIABManager.billingNotSupportedEvent -= onAndroidBillingNotSupported;
		EventBuilder.Build(AdCategories.IS.CUSTOM_ERROR_TRACKING, 			
			AdActions.IS.BILLING, 
			AdLabels.IS.DEVICE, 
			AdValues.IS.DEFAULT, null);
		
		if(billingNotSupported != null)
			billingNotSupported(error);
	}
	
	
	/// <summary>
	/// Handled like a direct success. purchaseData is parsed as JSON into a GooglePurchase,
	/// converted, and raised through purchaseSucceeded.
	/// </summary>
	public static void onPurchaseCompleteAwaitingVerification(string purchaseData, string signature) {
		Debug.Log("ANDROID PURCHASE COMPLETE AWAITING VERIFICATION: "+purchaseData);
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= onPurchaseCompleteAwaitingVerification;
		GoogleIABManager.purchaseSucceededEvent -= onPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= onPurchaseFailed;
		
		var json = Json.Deserialize(purchaseData) as Dictionary<string, object>;

		Purchase purchase = Purchase.parseGooglePurchase(new GooglePurchase(json));

		if(purchaseSucceeded != null)
			purchaseSucceeded(purchase);
	}
	
	
	static void onPurchaseSucceeded(GooglePurchase googlePurchase) {
		Debug.Log("ANDROID PURCHASE SUCCEDED: "+googlePurchase);
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= onPurchaseCompleteAwaitingVerification;
		GoogleIABManager.purchaseSucceededEvent -= onPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= onPurchaseFailed;

		Purchase purchase = Purchase.parseGooglePurchase(googlePurchase);

		if(purchaseSucceeded != null)
			purchaseSucceeded(purchase);
	}
	
	
	static void onPurchaseFailed(string error, int errorCode) {
		Debug.Log("ANDROID PURCHASE FAILED: "+ error);
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= onPurchaseCompleteAwaitingVerification;
		GoogleIABManager.purchaseSucceededEvent -= onPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= onPurchaseFailed;

		if (purchaseFailed != null)
			purchaseFailed(error, errorCode);
	}
	
	
	/// <summary>
	/// Passes the product id of each returned purchase to restoreTransactionsFinished.
	/// </summary>
	static void onQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
		Debug.Log("QUERY INVENTORY SUCCEEDED");
		GoogleIABManager.queryInventorySucceededEvent -= onQueryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent -= onQueryInventoryFailed;

		List<string> productIds = new List<string>();
		for(int i = 0; i < purchases.Count; i++) {
			productIds.Add(purchases[i].productId);
		}
		
		if (restoreTransactionsFinished != null)
			restoreTransactionsFinished(productIds);
	}
	
	/// <summary>
	/// Ends a catalogue load by detaching the batch handlers. No event is raised and SetIAPPrices
	/// is not called, so InAppOBROTRAManager.isAvailable keeps its value.
	/// </summary>
	static void onQueryInfoInventoryFailed(string error) {
		Debug.Log("QUERY INFO INVENTORY FAILED: " + error);
		GoogleIABManager.queryInventorySucceededEvent -= onQueryReturn;
		GoogleIABManager.queryInventoryFailedEvent -= onQueryInfoInventoryFailed;
	}
	
	
	/// <summary>
	/// Raises restoreTransactionsFailed before detaching the restore handlers.
	/// </summary>
	static void onQueryInventoryFailed(string error) {
		Debug.Log("QUERY INVENTORY FAILED: "+error);
		if (restoreTransactionsFailed != null)
			restoreTransactionsFailed(error);
		GoogleIABManager.queryInventorySucceededEvent -= onQueryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent -= onQueryInventoryFailed;
	}
	#endregion

	/// <summary>
	/// For each store SKU, derives the skuID from its product id and replaces the matching
	/// catalogue entry with a priced copy; SKUs outside the catalogue are logged and skipped. IAPs
	/// then gets every catalogue entry in dictionary order, priced or not. An entry the store did
	/// not return keeps an empty price and currency.
	/// </summary>
	private static void createIAPInfoList(List<GoogleSkuInfo> skus){
		IAPs = new List<IAPInfo>();
		for(int i = 0; i < skus.Count; i++) {
			GoogleSkuInfo sku = skus[i];
			if(sku != null) {
				string skuID = IAPInfo.GetSkuID(sku.productId);
				if(IAPsInfo.ContainsKey(skuID)){
					IAPInfo col = IAPsInfo[skuID];
					IAPsInfo[skuID] = new IAPInfo(col.name,col.priceID,sku.price,sku.priceCurrencyCode);	
				}else{
					Debug.Log("!!!!!!!!!!!!!!SKU id not found in the dict -> "+skuID);
				}
			}
		}
		foreach(KeyValuePair<string,IAPInfo> iapIt in IAPsInfo){
			Debug.Log("IAP key: "+iapIt.Key + " | "+iapIt.Value.skuID);
			IAPs.Add(iapIt.Value);
		}
		InAppOBROTRAManager.SetIAPPrices(IAPs);
	}
}





/// <summary>
/// Pairs the product id with the plugin's purchase object; InAppOBROTRAManager reads data.productId
/// and data.orderId from it.
/// </summary>
public class Purchase {

	public string id;
	public GooglePurchase data;

	public static Purchase parseGooglePurchase(GooglePurchase googlePurchase) {
		Purchase purchase = new Purchase();
		purchase.id = googlePurchase.productId;
		purchase.data = googlePurchase;
		return purchase;
	}

	public static Purchase parseGooglePurchase(string purchaseData) {
		Purchase purchase = new Purchase();
		return purchase;
	}
}
