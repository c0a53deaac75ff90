/*
 * Store screen that on Start creates one row under parent for each configured shop item and logs
 * an overlay-shop analytics event; closing delegates to HCSystem.
 */
using UnityEngine;

public class HCStore : MonoBehaviour {
	public HCShopItemRenderer gemsPrefab;
	public Transform parent;

	// Use this for initialization
	void Start () {
		Init ();
		EventBuilder.Build(AnalyticsHelper.GetOverlayShopScreen ());
	}
	
	public void CloseStore()
	{
		HCSystem.CloseStore ();
	}
	
	void Init()
	{
        foreach (var item in HCSystem.GetAllShopItemConfigs()) {
            CreateShopItem(item);
        }
	}
	
	void CreateShopItem(HCShopItemConfigData item)
	{
		HCShopItemRenderer button = Instantiate (gemsPrefab) as HCShopItemRenderer;
		// Passing false keeps the row's local layout values relative to parent rather than its
		// world position.
		button.transform.SetParent (parent, false);
		button.Init (item);
	}
}
