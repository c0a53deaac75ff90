/*
 * Runs a monthly item that pays out once per day for 31 days. The item, last award time and
 * remaining counter persist in GameDataLoader.GameData. Purchase starts the cycle. TestReward runs
 * one second after Start and shows the popup once a day has passed; closing the popup calls
 * ConsumeMonthlyReward. Both paths remove the monthly item from the store list and from shown
 * rows.
 */
using UnityEngine;
using System;

public class HCMonthlyReward : MonoBehaviour {
	// Use this for initialization
	void Start () {
        Invoke("TestReward", 1f);
    }
	
	void TestReward () {
        DateTime lastReward;

        if (GameDataLoader.GameData.monthlyHCActive == null)
            return;

        RemoveMonthlyFromStore();

        lastReward = GameDataLoader.GameData.lastMonthlyHCAwarded;
        if (!DateManager.CheckIfTimePassed(lastReward, 24))
            return;


        // Counter 10 with 3 days since the last award leaves 7, and the last award moves forward 3
        // days, keeping its time of day; if more days passed than remain, nothing is shown.
        int daysSince = DateManager.DaysSince(lastReward);
        int monthlyCounter = GameDataLoader.GameData.monthlyHCCounter;

        monthlyCounter -= daysSince;

        if (monthlyCounter < 0)
            return;

        GameDataLoader.GameData.lastMonthlyHCAwarded = lastReward.AddDays((double)daysSince);
        GameDataLoader.GameData.monthlyHCCounter = monthlyCounter;
        GameDataLoader.GameDataSave();

        HCSystem.ShowMonthlyPopup();
    }

    internal void ConsumeMonthlyReward() {
        var data = GameDataLoader.GameData.monthlyHCActive;
        HCSystem.ConsumeItem(data);
    }

    public void Purchase(HCShopItemConfigData item)
	{
		GameDataLoader.GameData.monthlyHCActive = item;
		GameDataLoader.GameData.lastMonthlyHCAwarded = DateTime.Now;
        GameDataLoader.GameData.monthlyHCCounter = 31;
        GameDataLoader.GameDataSave();

        RemoveMonthlyFromStore();

		HCSystem.ShowMonthlyPopup();
	}

    private void RemoveMonthlyFromStore()
    {
        var source = GetComponent<HCDataSource>();
        source.ShopItems = Array.FindAll(source.ShopItems, item => item.ID != HCShopItemType.MONTHLY);
        foreach (var shown in FindObjectsOfType<HCShopItemRenderer>())
        {
            if (shown.ID == HCShopItemType.MONTHLY)
                Destroy(shown.gameObject);
        }
    }
}
