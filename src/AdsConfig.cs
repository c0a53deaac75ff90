/*
 * Builds and holds the game's ad zones as static fields. Init creates six rewarded zones, each
 * with a daily cap from saved per-key data or else the configuration, and wires their success and
 * failure analytics events. It then calls InitStaticZones for eight uncapped interstitial zones
 * that report shown and clicked events, and raises OnInitComplete. Init reads
 * ConfigurationLoader.Configuration and GameDataLoader.GameData, so both must be loaded before it
 * runs. Every Adzone constructor with a non-zero cap starts a fetch, so calling Init also begins
 * preloading ads.
 */
using UnityEngine;

public class AdsConfig
{
	/// <summary>
	/// Each key is also the zone's tag. It is passed to the ad network on fetch and show, and it is
	/// the lookup key for saved caps in getDailyCap.
	/// </summary>
	const string freeCurrencyKey = "free_currency_rewarded";
	const string skipMissionKey = "skip_mission_rewarded";
	const string cardRerollKey = "wep_reroll_rewarded";
	const string slotUnlockKey = "wep_slot_unlock_rewarded";
	const string continueKey = "continue_rewarded";
	const string dailyBonusKey = "daily_bonus_rewarded";
	const string titleScreenKey = "title_screen";
	const string mainMenuKey = "main_menu";
	const string gameOverHomeKey = "gameover_home";
	const string gameOverRetryKey = "gameover_retry";
	const string gameCompleteHomeKey = "gamecomplete_home";
	const string gameCompleteForwardKey = "gamecomplete_forward";
	const string gameCompleteRetryKey = "gamecomplete_retry";
	const string weaponSelectionKey = "weapon_select_fight";

	/// <summary>
	/// These fields stay null until Init runs. Each Init call replaces every zone with a new
	/// instance, which re-reads the caps and issues fresh fetches.
	/// </summary>
	public static Adzone freeCurrencyAdzone;
	public static Adzone skipMissionAdzone;
	public static Adzone cardRerollAdzone;
	public static Adzone slotUnlockAdzone;
	public static Adzone continueAdzone;
	public static Adzone dailyBonusAdzone;
	public static Adzone titleScreenAdzone;
	public static Adzone mainMenuAdzone;
	public static Adzone gameOverHomeAdzone;
	public static Adzone gameOverRetryAdzone;
	public static Adzone gameCompleteHomeAdzone;
	public static Adzone gameCompleteForwardAdzone;
	public static Adzone gameCompleteRetryAdzone;
	public static Adzone weaponSelectionAdzone;

	/// <summary>
	/// Raised at the end of Init, after both rewarded and static zones exist. A subscriber must be
	/// attached before Init runs to hear it.
	/// </summary>
	public static System.Action OnInitComplete;

	/// <summary>
	/// Only a null argument triggers Init, which assigns every static zone field.
	/// </summary>
	public static Adzone GetAdzone(Adzone zone)
	{
		if (zone == null)
		{
			Init();
			return zone;
		}

		return zone;
	}

	public static void Init()
	{
		// A cap of -1 means uncapped. showAd blocks only at exactly 0, and counting down from -1
		// never reaches 0. Zones built with a cap of 0 are also not prefetched when
		// constructed.
		freeCurrencyAdzone = new Adzone(freeCurrencyKey, newAdHandler.AdType.REWARDED, _dailyCap : -1);
		// The remaining rewarded zones follow one pattern: the cap is the saved value for the tag
		// when present, else the configuration field of the same name. For example, a configured 3
		// with a saved 1 gives a cap of 1.
		skipMissionAdzone = new Adzone(skipMissionKey, newAdHandler.AdType.REWARDED, _dailyCap : getDailyCap(skipMissionKey, ConfigurationLoader.Configuration.skip_mission_rewarded));
		cardRerollAdzone = new Adzone(cardRerollKey, newAdHandler.AdType.REWARDED, _dailyCap : getDailyCap(cardRerollKey, ConfigurationLoader.Configuration.wep_reroll_rewarded));
		slotUnlockAdzone = new Adzone(slotUnlockKey, newAdHandler.AdType.REWARDED, _dailyCap : getDailyCap(slotUnlockKey, ConfigurationLoader.Configuration.wep_slot_unlock_rewarded));
		continueAdzone = new Adzone(continueKey, newAdHandler.AdType.REWARDED, _dailyCap : getDailyCap(continueKey, ConfigurationLoader.Configuration.continue_rewarded));
		dailyBonusAdzone = new Adzone(dailyBonusKey, newAdHandler.AdType.REWARDED, _dailyCap : getDailyCap(dailyBonusKey, ConfigurationLoader.Configuration.daily_bonus_rewarded));

		/// Analytics setup - free currency
		freeCurrencyAdzone.OnAnalyticsSuccess = () =>
		{
			// These handlers are only stored here. Each Adzone.showAd call chains
			// OnAnalyticsSuccess onto OnAdComplete and OnAnalyticsFailed onto OnAdFailed.
			EventBuilder.Build(AdCategories.IS.OFFERS_MM, AdActions.IS.AD_SUCCESS);
		};
		freeCurrencyAdzone.OnAnalyticsFailed = () =>
		{
			EventBuilder.Build(AdCategories.IS.OFFERS_MM, AdActions.IS.AD_FAILED);
		};

		/// Analytics setup - skip mission
		skipMissionAdzone.OnAnalyticsSuccess = () =>
		{
			// The category is computed when the event fires, not at setup, so it reflects the
			// mission type current at that moment.
			EventBuilder.Build(AnalyticsHelper.GetMissionType(), AdActions.IS.AD_SUCCESS);
		};
		skipMissionAdzone.OnAnalyticsFailed = () =>
		{
			EventBuilder.Build(AnalyticsHelper.GetMissionType(), AdActions.IS.AD_FAILED);
		};

		/// Analytics setup - reroll weps
		cardRerollAdzone.OnAnalyticsSuccess = () =>
		{
			EventBuilder.Build(AdCategories.IS.WEAPON_BOX_MM, AdActions.IS.AD_SUCCESS);
		};
		cardRerollAdzone.OnAnalyticsFailed = () =>
		{
			EventBuilder.Build(AdCategories.IS.WEAPON_BOX_MM, AdActions.IS.AD_FAILED);
		};

		/// Analytics setup - unlock weps
		slotUnlockAdzone.OnAnalyticsSuccess = () =>
		{
			EventBuilder.Build(AdCategories.IS.WEP_SLOT_UNLOCK_MM, AdActions.IS.AD_SUCCESS);
		};
		slotUnlockAdzone.OnAnalyticsFailed = () =>
		{
			EventBuilder.Build(AdCategories.IS.WEP_SLOT_UNLOCK_MM, AdActions.IS.AD_FAILED);
		};

		/// Analytics setup - continue pop-up
		continueAdzone.OnAnalyticsSuccess = () =>
		{
			EventBuilder.Build(AdCategories.IS.CONTINUE_POPUP, AdActions.IS.AD_SUCCESS);
		};
		continueAdzone.OnAnalyticsFailed = () =>
		{
			EventBuilder.Build(AdCategories.IS.CONTINUE_POPUP, AdActions.IS.AD_FAILED);
		};

		/// Analytics setup - daily bonus
		dailyBonusAdzone.OnAnalyticsSuccess = () =>
		{
			EventBuilder.Build(AdCategories.IS.DAILY_BONUS, AdActions.IS.AD_SUCCESS);
		};
		dailyBonusAdzone.OnAnalyticsFailed = () =>
		{
			EventBuilder.Build(AdCategories.IS.DAILY_BONUS, AdActions.IS.AD_FAILED);
		};

		// Static zones are built after the rewarded ones, so OnInitComplete is raised only once
		// both sets exist.
		InitStaticZones();
		if (OnInitComplete != null)
			OnInitComplete();
	}

	private static void InitStaticZones()
	{
		// Interstitial zones are uncapped (-1), so each one is prefetched at construction.
		titleScreenAdzone = new Adzone(titleScreenKey, newAdHandler.AdType.STATIC, _dailyCap : -1);
		mainMenuAdzone = new Adzone(mainMenuKey, newAdHandler.AdType.STATIC, _dailyCap : -1);
		gameOverHomeAdzone = new Adzone(gameOverHomeKey, newAdHandler.AdType.STATIC, _dailyCap : -1);
		gameOverRetryAdzone = new Adzone(gameOverRetryKey, newAdHandler.AdType.STATIC, _dailyCap : -1);
		gameCompleteHomeAdzone = new Adzone(gameCompleteHomeKey, newAdHandler.AdType.STATIC, _dailyCap : -1);
		gameCompleteForwardAdzone = new Adzone(gameCompleteForwardKey, newAdHandler.AdType.STATIC, _dailyCap : -1);
		gameCompleteRetryAdzone = new Adzone(gameCompleteRetryKey, newAdHandler.AdType.STATIC, _dailyCap : -1);
		weaponSelectionAdzone = new Adzone(weaponSelectionKey, newAdHandler.AdType.STATIC, _dailyCap : -1);

		// Each static zone sends the same label and value, and only the category and action
		// differ. showAd attaches these handlers to OnAdShown and OnAdClicked.
		titleScreenAdzone.OnAnalyticsShown = () =>
		{
			EventBuilder.Build(AdCategories.IS.TITLE_SCREEN, AdActions.IS.TITLE_SCREEN_INT_AD, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);
		};
		titleScreenAdzone.OnAnalyticsClicked = () =>
		{
			EventBuilder.Build(AdCategories.IS.TITLE_SCREEN, AdActions.IS.TITLE_SCREEN_CLICKED_INT_AD, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);
		};

		mainMenuAdzone.OnAnalyticsShown = () =>
		{
			EventBuilder.Build(AdCategories.IS.FIGHT_TAB_MM, AdActions.IS.MAIN_MENU_INT_AD, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);
		};
		mainMenuAdzone.OnAnalyticsClicked = () =>
		{
			EventBuilder.Build(AdCategories.IS.FIGHT_TAB_MM, AdActions.IS.MAIN_MENU_CLICKED_INT_AD, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);
		};

		gameOverHomeAdzone.OnAnalyticsShown = () =>
		{
			EventBuilder.Build(AdCategories.IS.GAME_OVER_STORY_GP, AdActions.IS.GAMEOVER_HOME_INT_AD, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);
		};
		gameOverHomeAdzone.OnAnalyticsClicked = () =>
		{
			EventBuilder.Build(AdCategories.IS.GAME_OVER_STORY_GP, AdActions.IS.GAMEOVER_HOME_CLICKED_INT_AD, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);
		};

		gameOverRetryAdzone.OnAnalyticsShown = () =>
		{
			EventBuilder.Build(AdCategories.IS.GAME_OVER_STORY_GP, AdActions.IS.GAMEOVER_RETRY_INT_AD, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);
		};
		gameOverRetryAdzone.OnAnalyticsClicked = () =>
		{
			EventBuilder.Build(AdCategories.IS.GAME_OVER_STORY_GP, AdActions.IS.GAMEOVER_RETRY_CLICKED_INT_AD, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);
		};

		gameCompleteHomeAdzone.OnAnalyticsShown = () =>
		{
			EventBuilder.Build(AdCategories.IS.SCORE_STORY_GP, AdActions.IS.GAMECOMPLETE_HOME_INT_AD, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);
		};
		gameCompleteHomeAdzone.OnAnalyticsClicked = () =>
		{
			EventBuilder.Build(AdCategories.IS.SCORE_STORY_GP, AdActions.IS.GAMECOMPLETE_HOME_CLICKED_INT_AD, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);
		};

		gameCompleteForwardAdzone.OnAnalyticsShown = () =>
		{
			EventBuilder.Build(AdCategories.IS.SCORE_STORY_GP, AdActions.IS.GAMECOMPLETE_FORWARD_INT_AD, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);
		};
		gameCompleteForwardAdzone.OnAnalyticsClicked = () =>
		{
			EventBuilder.Build(AdCategories.IS.SCORE_STORY_GP, AdActions.IS.GAMECOMPLETE_FORWARD_CLICKED_INT_AD, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);
		};

		gameCompleteRetryAdzone.OnAnalyticsShown = () =>
		{
			EventBuilder.Build(AdCategories.IS.SCORE_STORY_GP, AdActions.IS.GAMECOMPLETE_RETRY_INT_AD, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);
		};
		gameCompleteRetryAdzone.OnAnalyticsClicked = () =>
		{
			EventBuilder.Build(AdCategories.IS.SCORE_STORY_GP, AdActions.IS.GAMECOMPLETE_RETRY_CLICKED_INT_AD, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);
		};

		weaponSelectionAdzone.OnAnalyticsShown = () =>
		{
			EventBuilder.Build(AdCategories.IS.WEP_SLOT_UNLOCK_MM, AdActions.IS.WEAPON_SELECT_FIGHT_INT_AD, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);
		};
		weaponSelectionAdzone.OnAnalyticsClicked = () =>
		{
			EventBuilder.Build(AdCategories.IS.WEP_SLOT_UNLOCK_MM, AdActions.IS.WEAPON_SELECT_FIGHT_CLICKED_INT_AD, AdLabels.IS.ROUND, AdValues.IS.DEFAULT);
		};
	}

	/// <summary>
	/// Looks up a saved cap under the zone key in GameData.mAdCaps and unboxes it to int. A missing
	/// table or missing entry falls back to configValue. For example, a stored 2 for
	/// continue_rewarded yields 2 whatever the configuration says. Adzone saves its decremented cap
	/// through GameDataLoader.SaveAdCap under this same tag.
	/// </summary>
	private static int getDailyCap(string key, int configValue)
	{
		if (GameDataLoader.GameData.mAdCaps == null)
			return configValue;
		if (GameDataLoader.GameData.mAdCaps.GetValue(key) == null)
			return configValue;
		else
			return (int)GameDataLoader.GameData.mAdCaps.GetValue(key);
	}

	private static int getTimedCap(string key, int configValue)
	{
		return 1;
	}
	void SaveAdsConfig()
	{
	}

	/// <summary>
	/// Logs the free-currency zone's remaining cap. Because that zone starts at -1, the value drops
	/// one further below -1 with each completed view since Init.
	/// </summary>
	static void RewardIllumies()
	{
		Debug.Log("Reward Illumies");
		Debug.Log("cap = " + freeCurrencyAdzone.dailyCap);
	}

	static void SkipMission()
	{
		Debug.Log("skip mission reward");
		Debug.Log("cap = " + skipMissionAdzone.dailyCap);
	}
}
