// Stand-in for Prime31's Google In-App Billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo): not its code. It answers unpaid: billing starts and the inventory query answers
// with no purchases and no prices, but every purchase fails. Only a test's own call to
// GoogleIAB.SucceedPurchasesForTests(true) makes purchases succeed. Answers come in the next frame.
using System;
using System.Collections.Generic;
using StandIns;
using UnityEngine;

public class GooglePurchase
{
    public string orderId;
    public string productId;

    public GooglePurchase(Dictionary<string, object> dict)
    {
        if (dict == null) return;
        orderId = dict.TryGetValue("orderId", out object o) ? o as string : null;
        productId = dict.TryGetValue("productId", out object p) ? p as string : null;
    }
}

public class GoogleSkuInfo
{
    public string productId;
    public string price;
    public string priceCurrencyCode;
}

public static class GoogleIABManager
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string, int> purchaseFailedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;

    internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
    internal static void PurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
    internal static void PurchaseFailed(string error, int code) { purchaseFailedEvent?.Invoke(error, code); }
    internal static void InventoryQueried() { queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), new List<GoogleSkuInfo>()); }
}

public static class GoogleIAB
{
    /// <summary>Google Play's answer when billing is unavailable.</summary>
    private const int BillingUnavailable = 3;
    private static bool succeedPurchases;
    private static int orders;

    /// <summary>Not Prime31's: for tests only, makes the following purchases succeed (true) or fail (false, the default).</summary>
    public static void SucceedPurchasesForTests(bool succeed) { succeedPurchases = succeed; }

    public static void init(string publicKey)
    {
        Debug.Log("Billing: init");
        NextFrame.Run(GoogleIABManager.BillingSupported);
    }

    public static void queryInventory(string[] skus)
    {
        Debug.Log("Billing: query inventory (" + string.Join(", ", skus) + ")");
        NextFrame.Run(GoogleIABManager.InventoryQueried);
    }

    public static void purchaseProduct(string sku)
    {
        bool succeed = succeedPurchases;
        Debug.Log("Billing: purchase " + sku + (succeed ? " (test purchase)" : " refused, this build takes no payments"));
        if (succeed)
        {
            var data = new Dictionary<string, object> { { "orderId", "TEST." + (++orders) }, { "productId", sku } };
            NextFrame.Run(() => GoogleIABManager.PurchaseSucceeded(new GooglePurchase(data)));
        }
        else
        {
            NextFrame.Run(() => GoogleIABManager.PurchaseFailed("Billing is unavailable", BillingUnavailable));
        }
    }

    public static void consumeProduct(string sku) { Debug.Log("Billing: consume " + sku); }

    public static void consumeProducts(string[] skus) { Debug.Log("Billing: consume " + string.Join(", ", skus)); }
}
