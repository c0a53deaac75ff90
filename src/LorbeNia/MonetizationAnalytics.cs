/*
 * Keeps one player's spending record: ad views, first and latest real-money and gem purchases,
 * total spend and a spend tier tag. Each update method also refreshes levelReached from the latest
 * completed level, and only real-money purchases re-evaluate the tag.
 */
using UnityEngine;

namespace LorbeNia
{
	public class MonetizationAnalytics
	{
		public const string NO_PURCHASERS = "Non purchasers";
		public const string MINNOWS = "Minnows";
		public const string DOLPHINS = "Dolphins";
		public const string WHALES = "Whales";
        
		public string tag = NO_PURCHASERS;
		public int numberOfAdsWatched = 0;
		public string firstIap = "";
		public string latestIap = "";
		public string firstHCpurchase = "";
		public string latestHcpurchase = "";
		public string appVersion;
		public string levelReached = "";
		public float moneySpendAmount = 0;
		public string facebookID = "";
		public MonetizationAnalytics()
		{

		}

		/// <summary>
		/// Unlike the parameterless constructor, this one stamps Application.version and, when
		/// logged in to Facebook, the Facebook ID; the Tag argument is stored as given and is not
		/// checked against spend.
		/// </summary>
		public MonetizationAnalytics(string Tag, int AdsWatched, string FirstIap, string LatestIap, string FirstHC, string LatestHC, float spend)
		{
			tag = Tag;
			numberOfAdsWatched = AdsWatched;
			firstIap = FirstIap;
			latestIap = LatestIap;
			firstHCpurchase = FirstHC;
			latestHcpurchase = LatestHC;
			moneySpendAmount = spend;
			appVersion = Application.version;
			if(NormenoFacebook.FacebookManager.IsLoggedIn)
			{
				facebookID = NormenoFacebook.FacebookManager.FacebookID;
			}
		}

		public void IncreaseWatchedVideoAds()
		{
			numberOfAdsWatched += 1;
			UpdateRemainingData();
		}

		public void UpdateIAPPurchase(string purchase, float amount)
		{
			if(string.IsNullOrEmpty(firstIap))
			{
				firstIap = purchase;
			}
			latestIap = purchase;
			moneySpendAmount += amount;
			UpdateRemainingData();
			CheckUserStatus();
		}

		public void UpdateHCPurchase(string purchase)
		{
			if(string.IsNullOrEmpty(firstHCpurchase))
			{
				firstHCpurchase = purchase;
			}
			latestHcpurchase = purchase;
			UpdateRemainingData ();	
		}

		private void UpdateRemainingData()
		{
			levelReached = LevelDataLoader.GetLatestCompletedLevel().roundName;
		}

		private void CheckUserStatus()
		{
			// Tiers by total spend are: above 20 Whales, 5 to 20 Dolphins, above 0 and below 5
			// Minnows, otherwise Non purchasers. For example, 4.99 then 0.99 totals 5.98, which
			// moves the player from Minnows to Dolphins.
			if(moneySpendAmount > 20f)
			{
				tag = WHALES;
			}
			else if(moneySpendAmount >= 5 && moneySpendAmount <= 20)
			{
				tag = DOLPHINS;
			}
			else if(moneySpendAmount > 0 && moneySpendAmount < 5)
			{
				tag = MINNOWS;
			}
			else
			{
				tag = NO_PURCHASERS;
			}
		}
	} 
}
