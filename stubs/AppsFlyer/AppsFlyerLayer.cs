// Stand-in for the game's layer over the AppsFlyer attribution SDK (AppsFlyerLayer): not its code,
// nor AppsFlyer's. It prints the events it would send.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppsFlyerLayer
{
    public static void Init() { Debug.Log("AppsFlyer: Init"); }

    public static void CustomEvent(string eventName, Dictionary<string, string> values = null)
    {
        Debug.Log("AppsFlyer: event " + eventName + (values == null ? "" : " " + string.Join(", ", values.Select(v => v.Key + "=" + v.Value))));
    }

    public static void PurchaseEvent(string currency, string revenue, string quantity)
    {
        Debug.Log("AppsFlyer: purchase " + revenue + " " + currency + " x" + quantity);
    }
}
