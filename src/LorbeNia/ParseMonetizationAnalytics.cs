/*
 * Keeps one row per device in a Parse analytics class, matched by the device's unique identifier.
 * Each public method calls InitParse and then starts a coroutine that looks up this device's row.
 * SubmitInitialData creates the row only when the lookup returns none. The purchase and ad methods
 * read the first matching row into a MonetizationAnalytics value, change it, and write its fields
 * back through Submit, so they have an effect only once a row exists.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using Parse;
using UnityEngine;

namespace LorbeNia
{
	public class ParseMonetizationAnalytics : ParseBase
	{

		/// <summary>
		/// Parse class and column names shared by InitialSubmit, Submit and
		/// ExtractMonetizationAnalytics; renaming one here changes which stored column every path
		/// reads or writes.
		/// </summary>
		static private string monetizationClass = "MonetizationAnalytics";
		static private string userTag = "UserTag";
		static private string deviceId = "DeviceID";
		static private string deviceModel = "DeviceModel";
		static private string os = "OS";
		static private string installDate = "InstallDate";
		static private string numberOfAdsWatched = "NumberOfAdsWatched";
		static private string firstIap = "FirstIAP";
		static private string latestIap = "LatestIAP";
		static private string country = "Country";
		static private string firstHCPurchase = "FirstHCPurchase";
		static private string latestHCPurchase = "LatestHCPurchase";
		static private string currentAppVersion = "CurrentAppVersion";
		static private string levelReached = "LevelReached";
		static private string moneySpendAmount = "MoneySpendAmount";
		static private string AdvertismentID = "AdvertismentID";
		static private string facebookID = "FacebookID";

		/// <summary>
		/// Set by the first Awake; later copies remove themselves.
		/// </summary>
		public static ParseMonetizationAnalytics Instance;

		/// <summary>
		/// Destroy(this) removes only this component, so a duplicate's GameObject and its other
		/// components stay in the scene.
		/// </summary>
		private void Awake()
		{
			if (Instance == null)
			{
				Instance = this;
			}

			if (Instance != this)
			{
				Destroy(this);
			}
		}

		// ---- Functions ---
		public void SubmitHCPurchase(string purchaseId)
		{
			InitParse();
			StartCoroutine(SubmitHCPurchaseToServer(purchaseId));
		}

		public void SubmitIAPPurchase(string purchaseId, float amount)
		{
			InitParse();
			StartCoroutine(SubmitIAPPurchaseToServer(purchaseId, amount));
		}

		public void SubmitAdsWatched()
		{
			InitParse();
			StartCoroutine(SubmitADsWatchedToServer());
		}

		public void SubmitInitialData()
		{
			InitParse();
			StartCoroutine(SubmitInitialMonetizationData());
		}

		/// <summary>
		/// Reads back only the tag, ad count, IAP and HC purchase ids and spend total; appVersion,
		/// levelReached and facebookID, which Submit also writes, come from whatever the
		/// seven-argument constructor sets.
		/// </summary>
		private MonetizationAnalytics ExtractMonetizationAnalytics(ParseObject parseObject)
		{
			int adsWatched = parseObject.Get<int>(numberOfAdsWatched);
			string tag = parseObject.Get<string>(userTag);
			string _firstIap = parseObject.Get<string>(firstIap);
			string _latestIap = parseObject.Get<string>(latestIap);
			string _firstHCPurchase = parseObject.Get<string>(firstHCPurchase);
			string _latestHCPurchase = parseObject.Get<string>(latestHCPurchase);
			float _moneySpendAmount = parseObject.Get<float>(moneySpendAmount);

			Debug.Log("Monetization details Extracted");

			return new MonetizationAnalytics(tag, adsWatched, _firstIap, _latestIap, _firstHCPurchase, _latestHCPurchase, _moneySpendAmount);
		}

		// ---- Co-routines ---
		private IEnumerator SubmitInitialMonetizationData()
		{
			// The query is keyed only on deviceUniqueIdentifier, so every device gets its own row
			// regardless of the user tag.
			var queryGamesList = ParseObject.GetQuery(monetizationClass).WhereEqualTo(deviceId, SystemInfo.deviceUniqueIdentifier);
			yield return StartCoroutine(GetParseObjectsCoroutine(queryGamesList, delegate(IEnumerable<ParseObject> _objects)
			{
				if (_objects != null)
				{
					List<ParseObject> returnObjects = _objects.ToList();
					// A null result and a non-empty result both leave the server unchanged; only
					// an empty result creates a row.
					if (returnObjects.Count == 0)
					{
						// Started without being yielded, so this coroutine ends before the save
						// has finished.
						StartCoroutine(InitialSubmit());
					}
				}
			}));
		}

		private IEnumerator SubmitHCPurchaseToServer(string id)
		{
			var queryGamesList = ParseObject.GetQuery(monetizationClass).WhereEqualTo(deviceId, SystemInfo.deviceUniqueIdentifier);
			yield return StartCoroutine(GetParseObjectsCoroutine(queryGamesList, delegate(IEnumerable<ParseObject> _objects)
			{
				if (_objects != null)
				{
					List<ParseObject> returnObjects = _objects.ToList();
					// If several rows match this device, only the first returned is read and
					// updated; the others stay as they are.
					if (returnObjects.Count > 0)
					{
						MonetizationAnalytics analytics1 = ExtractMonetizationAnalytics(returnObjects[0]);
						analytics1.UpdateHCPurchase(id);
						StartCoroutine(Submit(returnObjects[0], analytics1));
					}
				}
			}));
		}

		private IEnumerator SubmitIAPPurchaseToServer(string id, float amount)
		{
			var queryGamesList = ParseObject.GetQuery(monetizationClass).WhereEqualTo(deviceId, SystemInfo.deviceUniqueIdentifier);
			yield return StartCoroutine(GetParseObjectsCoroutine(queryGamesList, delegate(IEnumerable<ParseObject> _objects)
			{
				if (_objects != null)
				{
					List<ParseObject> returnObjects = _objects.ToList();
					if (returnObjects.Count > 0)
					{
						MonetizationAnalytics analytics1 = ExtractMonetizationAnalytics(returnObjects[0]);
						// The spend amount is passed with the id so the analytics value can add it
						// to the stored total before it is written back.
						analytics1.UpdateIAPPurchase(id, amount);
						StartCoroutine(Submit(returnObjects[0], analytics1));
					}
				}
			}));
		}

		private IEnumerator SubmitADsWatchedToServer()
		{
			var queryGamesList = ParseObject.GetQuery(monetizationClass).WhereEqualTo(deviceId, SystemInfo.deviceUniqueIdentifier);
			yield return StartCoroutine(GetParseObjectsCoroutine(queryGamesList, delegate(IEnumerable<ParseObject> _objects)
			{
				if (_objects != null)
				{
					List<ParseObject> returnObjects = _objects.ToList();
					if (returnObjects.Count > 0)
					{
						MonetizationAnalytics analytics1 = ExtractMonetizationAnalytics(returnObjects[0]);
						// The incremented count is written back to the same row by Submit, so two
						// calls that both read before either saves can store the same count.
						analytics1.IncreaseWatchedVideoAds();
						StartCoroutine(Submit(returnObjects[0], analytics1));
					}
				}
			}));
		}

		private IEnumerator InitialSubmit()
		{
			var analytics = new MonetizationAnalytics();

			// The device model, OS, install date and country are written only here, at creation;
			// Submit never touches them.
			var parseObject = new ParseObject(monetizationClass);
			parseObject[deviceId] = SystemInfo.deviceUniqueIdentifier;
			parseObject[deviceModel] = SystemInfo.deviceModel;
			parseObject[os] = SystemInfo.operatingSystem;
			// Stored as a UTC timestamp, independent of the device's time zone.
			parseObject[installDate] = System.DateTime.UtcNow;
			parseObject[country] = MonoSingleton<GeoLocation>.Instance.GeoData.country;
			parseObject[userTag] = analytics.tag;
			parseObject[numberOfAdsWatched] = analytics.numberOfAdsWatched;
			parseObject[firstIap] = analytics.firstIap;
			parseObject[latestIap] = analytics.latestIap;
			parseObject[firstHCPurchase] = analytics.firstHCpurchase;
			parseObject[latestHCPurchase] = analytics.latestHcpurchase;
			parseObject[currentAppVersion] = analytics.appVersion;
			parseObject[levelReached] = analytics.levelReached;
			parseObject[moneySpendAmount] = analytics.moneySpendAmount;
			parseObject[facebookID] = analytics.facebookID;
			parseObject[AdvertismentID] = AdvertismentIDWrapper.AdvertismentID();

			Task saveTask = parseObject.SaveAsync();
			// A coroutine cannot await the Task, so it checks IsCompleted once per frame;
			// IsCompleted is also true for a faulted or canceled task, so the log below runs after
			// any outcome.
			while (!saveTask.IsCompleted)
			{
				yield return null;
			}

			yield return new WaitForEndOfFrame();

			Debug.Log("Initial Monetization details Submited");
		}

		/// <summary>
		/// Overwrites the row's mutable columns with the values held by the analytics object and
		/// saves the same ParseObject, so the update lands on the existing row instead of creating
		/// a new one.
		/// </summary>
		private IEnumerator Submit(ParseObject parseObject, MonetizationAnalytics analytics)
		{
			parseObject[userTag] = analytics.tag;
			parseObject[numberOfAdsWatched] = analytics.numberOfAdsWatched;
			parseObject[firstIap] = analytics.firstIap;
			parseObject[latestIap] = analytics.latestIap;
			parseObject[firstHCPurchase] = analytics.firstHCpurchase;
			parseObject[latestHCPurchase] = analytics.latestHcpurchase;
			parseObject[currentAppVersion] = analytics.appVersion;
			parseObject[levelReached] = analytics.levelReached;
			parseObject[moneySpendAmount] = analytics.moneySpendAmount;
			parseObject[facebookID] = analytics.facebookID;
			// The advertising id is fetched again on every save, so a changed value replaces the
			// stored one.
			parseObject[AdvertismentID] = AdvertismentIDWrapper.AdvertismentID();

			Task saveTask = parseObject.SaveAsync();
			while (!saveTask.IsCompleted)
			{
				yield return null;
			}

			yield return new WaitForEndOfFrame();

			Debug.Log("Monetization details Submited");
		}
	}
}
