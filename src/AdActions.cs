/*
 * Turns an event identifier from the IS enum into the string label for that event, using extra
 * details from EventBuilder.extraParams and some scene or screen state. GetValue builds a lookup
 * table from enum value to label builder on first use, records the requested value in lastAction
 * and then runs the builder. Many builders just lower-case the enum name. Others join fixed
 * prefixes and suffixes to a weapon, beast, mission, daily, filter, slot, enemy or pack value read
 * from the parameter map. Some events share state across calls: an entry event stores its label so
 * that a later SUCCESS/FAIL or AD_SUCCESS/AD_FAILED can append an outcome suffix to it.
 * GEM_PURCHASE stores the pack id that GEM_PURCHASE_HARD and GEM_PURCHASE_SOFT reuse until
 * PurchaseEventComplete clears it.
 */
using System;
using System.Collections.Generic;

public class AdActions
{
	#region IS Enum
	/// <summary>
	/// The label for each value depends on the builder MapMethods binds to it, not on its position
	/// here, so a new value needs a table entry to produce anything other than an empty string.
	/// </summary>
	public enum IS
	{
		/// <summary>
		/// DEFAULT has no table entry. GetValue stores it in lastAction for any unmapped value,
		/// which makes StringfyEnum return the "-" placeholder.
		/// </summary>
		DEFAULT,
		BATTLELAB,
		BATTLELAB_LOCKED,
		BEAST_POINTS_EARN,
		BEASTS,
		CHICKEN_ENERGY_SPEND,
		CHICKEN_PLUS,
		CONTACT_US,
		DAIL_DEAL,
		DAILY4_COMPLETE_EARN,
		DAILY_BONUS_HARD_EARN,
		DAILY_BONUS_SOFT_EARN,
		DOWNLOAD,
		ENEMY_KILL_SOFT_EARN,
		FACEBOOK_LIKE,
		FACEBOOK_LIKE_EARN,
		FACEBOOK_LOGOUT,
		FEEDBACK,
		FIGHT_BEAST_AMOUNT,
		FIGHT_WEAPON_AMOUNT,
		FREE_CURRENCY_REWARDED_EARN,
		FREE_CURRENCY_REWARDED_FAILED,
		FREE_CURRENCY_REWARDED_SUCCESS,
		FREE_CURRENCY_TIMED,
		FREE_CURRENCY_TIMED_EARN,
		GAME_CON,
		GAME_CON_LOCKED,
		GEMS_PLUS,
		GEMS_STARTER,
		GEMS_STARTER_HARD_EARN,
		GEMS_STARTER_HARD_PURCHASED,
		GOOGLE_PLAY_ACHIEVEMENTS,
		GOOGLE_PLAY_LOGOUT,
		HOME,
		LABS,
		MISSIONS,
		NO,
		OFFER_SLOT_1,
		OFFER_SLOT_2,
		OFFER_SLOT_3,
		OFFERS,
		PAGE_TURN,
		RANDOM,
		RATE_US,
		RETRY,
		SET_CONTROLS_LEFT,
		SET_CONTROLS_RIGHT,
		SEWERS,
		SEWERS_LOCKED,
		SLAUGHTERHOUSE,
		SLAUGHTERHOUSE_LOCKED,
		SLOT_UNEQUIP,
		SLOT_UNLOCK,
		START,
		STORY_ROUND_COMPLETE,
		STORY_ROUND_COMPLETE_EARN,
		TIME_OUT,
		TOWER,
		TOWER_LOCKED,
		TWITTER_FOLLOW,
		TWITTER_FOLLOW_EARN,
		WEAPON_BOX_FIRST_RECEIVED,
		WEAPON_BOX_LOCKED,
		WEAPON_BOX_RECEIVED,
		WEAPON_BOX_SPEND,
		WEAPON_SLOT_SPEND,
		WEAPON_STAMPED,
		WEAPONS_COLLECTION,
		WEAPONS_SHOP,
		YES,
		MISSION_SKIP_FAILED_REWARDED,
		MISSION_SKIP_SUCCESS_REWARDED,
		FREE_CURRENCY_REWARDED,
		NEXT_ROUND,
		ENERGY_RUN_OUT,
		BEAST_ACTIVATED,
		FART_ATTACK,
		FOOD_PICKUP,
		HEALTH_LEFT,
		HIGH_COMBO,
		BEAST_READY,

		/// <summary>
		/// FAIL and SUCCESS only carry meaning after an entry event such as FACEBOOK_LOGIN or
		/// CONTINUE_REWARDED, whose label they extend with "_failed" or "_success".
		/// </summary>
		FAIL,
		SUCCESS,
		
		FACEBOOK_LOGIN,
		GAME_CENTER_LOGIN,
		GOOGLE_PLAY_LOGIN,
		WEAPON_REROLL_REWARDED,
		DAILY_BONUS_REWARDED,
		CONTINUE_REWARDED,
		WEAPON_SLOT_UNLOCK_REWARDED,

		GAMECOMPLETE_BATTLELAB_INT_AD,
		GAMECOMPLETE_FORWARD_INT_AD,
		GAMECOMPLETE_HOME_INT_AD,
		GAMECOMPLETE_RETRY_INT_AD,
		GAMECOMPLETE_SLAUGHTERHOUSE_INT_AD,
		GAMEOVER_BATTLELAB_INT_AD,
		GAMEOVER_HOME_INT_AD,
		GAMEOVER_RETRY_INT_AD,
		GAMEOVER_SLAUGHTERHOUSE_INT_AD,
		TITLE_SCREEN_INT_AD,
		WEAPON_SELECT_FIGHT_INT_AD,
		MAIN_MENU_INT_AD,

		/// <summary>
		/// AD_SUCCESS and AD_FAILED extend the label of the most recent *_INT_AD event with
		/// "_ad_success" or "_ad_failed".
		/// </summary>
		AD_SUCCESS,
		AD_FAILED,

		TITLE_SCREEN_CLICKED_INT_AD,
		MAIN_MENU_CLICKED_INT_AD,
		GAMEOVER_HOME_CLICKED_INT_AD,
		GAMEOVER_RETRY_CLICKED_INT_AD,
		GAMECOMPLETE_HOME_CLICKED_INT_AD,
		GAMECOMPLETE_FORWARD_CLICKED_INT_AD,
		GAMECOMPLETE_RETRY_CLICKED_INT_AD,
		WEAPON_SELECT_FIGHT_CLICKED_INT_AD,
		GAMEOVER_SLAUGHTERHOUSE_CLICKED_INT_AD,
		GAMEOVER_BATTLELAB_CLICKED_INT_AD,
		GAMECOMPLETE_SLAUGHTERHOUSE_CLICKED_INT_AD,
		GAMECOMPLETE_BATTLELAB_CLICKED_INT_AD,

		GEM_PURCHASE,
		GEM_PURCHASE_HARD,
		GEM_PURCHASE_SOFT,

		BEAST_EQUIP,
		BEAST_UNLOCK,
		BEAST_POINTS_SPEND,
		SLOT4,

		DAILY_COMPLETE,
		DAILY_DEAL_SPEND,
		DAILY_START,
		DAILY_RETRY,
		DAILY_HOME,

		GAMEPLAY_FIGHT,

		NO_INTERNET,
		OOPS,

		GAMEPLAY_RETRY,

		FIGHT_SLOT,

		FILTER,

		MISSION_COMPLETE,
		MISSION_SKIP,
		RARE_SPEND,
		LEGENDARY_SPEND,

		SLOT_EQUIP,
		WEAPON_UNLOCK,

		SELECT_ROUND,
		LEADERBOARD_ROUND,
		COMMON_SPEND,

		USED_WEAPON,
		OBROTRA_DAMAGED,

		BILLING
	}
	#endregion IS Enum
	/// <summary>
	/// Inside this class the name Action refers to this parameterless string-returning delegate
	/// rather than System.Action. Each builder therefore takes no arguments and reads its inputs
	/// from static state and the parameter map.
	/// </summary>
	delegate string Action();

	/// <summary>
	/// These are keys looked up in EventBuilder.extraParams by the getters below; a missing key or
	/// a null value makes the matching getter return an empty string.
	/// </summary>
	public const string cMissionRef = "mission-ref";
	public const string cPackID = "pack-id";
	public const string cDailyID = "daily-challenge-id";
	public const string cSlotNum = "selected-slot";
	public const string cWeaponName = "weapon-name";
	public const string cFilterName = "filter-name";
	public const string cBeastName = "beast-name";
	public const string cSceneName = "scene-name";
	public const string cEnemyName = "enemy-name";
	/// <summary>
	/// Placeholder returned by StringfyEnum when lastAction is DEFAULT.
	/// </summary>
	public const string empty = "-";


	/// <summary>
	/// Built lazily by MapMethods on the first GetValue call and not rebuilt afterwards.
	/// </summary>
	private static Dictionary<IS, Action> labels;
	/// <summary>
	/// Set by GetValue just before it invokes a builder, so StringfyEnum and the entry builders
	/// that call it see the value being requested.
	/// </summary>
	private static IS lastAction;
	/// <summary>
	/// Label saved by an entry event and consumed by the next SUCCESS or FAIL; null until the first
	/// entry event.
	/// </summary>
	private static string lastActionString;
	/// <summary>
	/// Label of the last interstitial event, consumed by the next AD_SUCCESS or AD_FAILED.
	/// </summary>
	private static string lastADString;
	/// <summary>
	/// Pack id saved by GEM_PURCHASE when a pack-id parameter is present; read by the hard and soft
	/// purchase labels.
	/// </summary>
	private static string gemPackID;

	/// <summary>
	/// Dictionary.Add throws ArgumentException on a repeated key, so each enum value may appear
	/// here only once; a duplicate would make the first GetValue call fail.
	/// </summary>
	static void MapMethods()
	{
		labels = new Dictionary<IS, Action>();
		labels.Add(IS.BATTLELAB, StringfyEnum);
		labels.Add(IS.BATTLELAB_LOCKED, StringfyEnum);
		labels.Add(IS.BEAST_POINTS_EARN, StringfyEnum);
		labels.Add(IS.BEASTS, StringfyEnum);
		labels.Add(IS.CHICKEN_ENERGY_SPEND, StringfyEnum);
		labels.Add(IS.CHICKEN_PLUS, StringfyEnum);
		labels.Add(IS.CONTACT_US, StringfyEnum);
		labels.Add(IS.DAIL_DEAL, StringfyEnum);
		labels.Add(IS.DAILY4_COMPLETE_EARN, StringfyEnum);
		labels.Add(IS.DAILY_BONUS_HARD_EARN, StringfyEnum);
		labels.Add(IS.DAILY_BONUS_SOFT_EARN, StringfyEnum);
		labels.Add(IS.DOWNLOAD, StringfyEnum);
		labels.Add(IS.ENEMY_KILL_SOFT_EARN, StringfyEnum);
		labels.Add(IS.FACEBOOK_LIKE, StringfyEnum);
		labels.Add(IS.FACEBOOK_LIKE_EARN, StringfyEnum);
		labels.Add(IS.FACEBOOK_LOGOUT, StringfyEnum);
		labels.Add(IS.FEEDBACK, StringfyEnum);
		labels.Add(IS.FIGHT_BEAST_AMOUNT, StringfyEnum);
		labels.Add(IS.FIGHT_WEAPON_AMOUNT, StringfyEnum);
		labels.Add(IS.FREE_CURRENCY_REWARDED, StringfyEnum);
		labels.Add(IS.FREE_CURRENCY_REWARDED_EARN, StringfyEnum);
		labels.Add(IS.FREE_CURRENCY_REWARDED_FAILED, StringfyEnum);
		labels.Add(IS.FREE_CURRENCY_REWARDED_SUCCESS, StringfyEnum);
		labels.Add(IS.FREE_CURRENCY_TIMED, StringfyEnum);
		labels.Add(IS.FREE_CURRENCY_TIMED_EARN, StringfyEnum);
		labels.Add(IS.GAME_CON, StringfyEnum);
		labels.Add(IS.GAME_CON_LOCKED, StringfyEnum);
		labels.Add(IS.GEMS_PLUS, StringfyEnum);
		labels.Add(IS.GEMS_STARTER, StringfyEnum);
		labels.Add(IS.GEMS_STARTER_HARD_EARN, StringfyEnum);
		labels.Add(IS.GEMS_STARTER_HARD_PURCHASED, StringfyEnum);
		labels.Add(IS.GOOGLE_PLAY_ACHIEVEMENTS, StringfyEnum);
		labels.Add(IS.GOOGLE_PLAY_LOGOUT, StringfyEnum);
		labels.Add(IS.HOME, StringfyEnum);
		labels.Add(IS.LABS, StringfyEnum);
		labels.Add(IS.MISSIONS, StringfyEnum);
		labels.Add(IS.OFFER_SLOT_1, StringfyEnum);
		labels.Add(IS.OFFER_SLOT_2, StringfyEnum);
		labels.Add(IS.OFFER_SLOT_3, StringfyEnum);
		labels.Add(IS.OFFERS, StringfyEnum);
		labels.Add(IS.PAGE_TURN, StringfyEnum);
		labels.Add(IS.RANDOM, StringfyEnum);
		labels.Add(IS.RATE_US, StringfyEnum);
		labels.Add(IS.RETRY, StringfyEnum);
		labels.Add(IS.SET_CONTROLS_LEFT, StringfyEnum);
		labels.Add(IS.SET_CONTROLS_RIGHT, StringfyEnum);
		labels.Add(IS.SEWERS, StringfyEnum);
		labels.Add(IS.SEWERS_LOCKED, StringfyEnum);
		labels.Add(IS.SLAUGHTERHOUSE, StringfyEnum);
		labels.Add(IS.SLAUGHTERHOUSE_LOCKED, StringfyEnum);
		labels.Add(IS.SLOT_UNEQUIP, StringfyEnum);
		labels.Add(IS.SLOT_UNLOCK, StringfyEnum);
		labels.Add(IS.START, StringfyEnum);
		labels.Add(IS.STORY_ROUND_COMPLETE, StringfyEnum);
		labels.Add(IS.STORY_ROUND_COMPLETE_EARN, StringfyEnum);
		labels.Add(IS.TIME_OUT, StringfyEnum);
		labels.Add(IS.TOWER, StringfyEnum);
		labels.Add(IS.TOWER_LOCKED, StringfyEnum);
		labels.Add(IS.TWITTER_FOLLOW, StringfyEnum);
		labels.Add(IS.TWITTER_FOLLOW_EARN, StringfyEnum);
		labels.Add(IS.WEAPON_BOX_FIRST_RECEIVED, StringfyEnum);
		labels.Add(IS.WEAPON_BOX_LOCKED, StringfyEnum);
		labels.Add(IS.WEAPON_BOX_RECEIVED, StringfyEnum);
		labels.Add(IS.WEAPON_BOX_SPEND, StringfyEnum);
		labels.Add(IS.WEAPON_SLOT_SPEND, StringfyEnum);
		labels.Add(IS.WEAPON_STAMPED, StringfyEnum);
		labels.Add(IS.WEAPONS_COLLECTION, StringfyEnum);
		labels.Add(IS.WEAPONS_SHOP, StringfyEnum);
		labels.Add(IS.MISSION_SKIP_FAILED_REWARDED, StringfyEnum);
		labels.Add(IS.MISSION_SKIP_SUCCESS_REWARDED, StringfyEnum);
		labels.Add(IS.NO, StringfyEnum);
		labels.Add(IS.YES, StringfyEnum);
		labels.Add(IS.NEXT_ROUND, StringfyEnum);
		labels.Add(IS.BEAST_ACTIVATED, StringfyEnum);
		labels.Add(IS.FART_ATTACK, StringfyEnum);
		labels.Add(IS.FOOD_PICKUP, StringfyEnum);
		labels.Add(IS.HEALTH_LEFT, StringfyEnum);
		labels.Add(IS.HIGH_COMBO, StringfyEnum);
		labels.Add(IS.BEAST_READY, StringfyEnum);
		labels.Add(IS.ENERGY_RUN_OUT, StringfyEnum);

		// Outcome and entry builders share lastActionString, so they must fire in order: the entry
		// event first, then SUCCESS or FAIL.
		labels.Add(IS.FAIL, LastEventFail);
		labels.Add(IS.SUCCESS, LastEventSuccess);
		labels.Add(IS.FACEBOOK_LOGIN, SuccessOrFailEntryEvent);
		labels.Add(IS.GAME_CENTER_LOGIN, SuccessOrFailEntryEvent);
		labels.Add(IS.GOOGLE_PLAY_LOGIN, SuccessOrFailEntryEvent);
		labels.Add(IS.WEAPON_REROLL_REWARDED, SuccessOrFailEntryEvent);
		labels.Add(IS.DAILY_BONUS_REWARDED, SuccessOrFailEntryEvent);
		labels.Add(IS.CONTINUE_REWARDED, SuccessOrFailEntryEvent);
		labels.Add(IS.WEAPON_SLOT_UNLOCK_REWARDED, SuccessOrFailEntryEvent);

		// Same pairing, but through lastADString, so an ad outcome is kept apart from a pending
		// login or reward outcome.
		labels.Add(IS.AD_FAILED, ADFailed);
		labels.Add(IS.AD_SUCCESS, ADSuccess);
		labels.Add(IS.GAMECOMPLETE_BATTLELAB_INT_AD, GetADAction);
		labels.Add(IS.GAMECOMPLETE_FORWARD_INT_AD, GetADAction);
		labels.Add(IS.GAMECOMPLETE_HOME_INT_AD, GetADAction);
		labels.Add(IS.GAMECOMPLETE_RETRY_INT_AD, GetADAction);
		labels.Add(IS.GAMECOMPLETE_SLAUGHTERHOUSE_INT_AD, GetADAction);
		labels.Add(IS.GAMEOVER_BATTLELAB_INT_AD, GetADAction);
		labels.Add(IS.GAMEOVER_HOME_INT_AD, GetADAction);
		labels.Add(IS.GAMEOVER_RETRY_INT_AD, GetADAction);
		labels.Add(IS.GAMEOVER_SLAUGHTERHOUSE_INT_AD, GetADAction);
		labels.Add(IS.TITLE_SCREEN_INT_AD, GetADAction);
		labels.Add(IS.MAIN_MENU_INT_AD, GetADAction);
		labels.Add(IS.WEAPON_SELECT_FIGHT_INT_AD, GetADAction);

		labels.Add(IS.GAMECOMPLETE_BATTLELAB_CLICKED_INT_AD, GetADAction);
		labels.Add(IS.GAMECOMPLETE_FORWARD_CLICKED_INT_AD, GetADAction);
		labels.Add(IS.GAMECOMPLETE_HOME_CLICKED_INT_AD, GetADAction);
		labels.Add(IS.GAMECOMPLETE_RETRY_CLICKED_INT_AD, GetADAction);
		labels.Add(IS.GAMECOMPLETE_SLAUGHTERHOUSE_CLICKED_INT_AD, GetADAction);
		labels.Add(IS.GAMEOVER_BATTLELAB_CLICKED_INT_AD, GetADAction);
		labels.Add(IS.GAMEOVER_HOME_CLICKED_INT_AD, GetADAction);
		labels.Add(IS.GAMEOVER_RETRY_CLICKED_INT_AD, GetADAction);
		labels.Add(IS.GAMEOVER_SLAUGHTERHOUSE_CLICKED_INT_AD, GetADAction);
		labels.Add(IS.TITLE_SCREEN_CLICKED_INT_AD, GetADAction);
		labels.Add(IS.MAIN_MENU_CLICKED_INT_AD, GetADAction);
		labels.Add(IS.WEAPON_SELECT_FIGHT_CLICKED_INT_AD, GetADAction);

		// GEM_PURCHASE must come before the hard or soft label, because only GetPack writes
		// gemPackID.
		labels.Add(IS.GEM_PURCHASE, GetPack);
		labels.Add(IS.GEM_PURCHASE_HARD, GetPackHard);
		labels.Add(IS.GEM_PURCHASE_SOFT, GetPackSoft);

		labels.Add(IS.DAILY_START, StartDaily);
		labels.Add(IS.DAILY_RETRY, RetryDaily);
		labels.Add(IS.DAILY_HOME, HomeDaily);
		labels.Add(IS.DAILY_COMPLETE, CompleteDaily);
		labels.Add(IS.DAILY_DEAL_SPEND, DailyDeal);

		labels.Add(IS.BEAST_EQUIP, BeastEquip);
		labels.Add(IS.BEAST_UNLOCK, BeastUnlock);
		labels.Add(IS.BEAST_POINTS_SPEND, BeastPointSpent);

		labels.Add(IS.SLOT4, BeastSlot4);
		labels.Add(IS.GAMEPLAY_FIGHT, GetCurrentFight);
		labels.Add(IS.NO_INTERNET, NoInternet);
		labels.Add(IS.OOPS, OopsError);

		labels.Add(IS.GAMEPLAY_RETRY, GetGameplayRetry);
		labels.Add(IS.FIGHT_SLOT, GetFightSlotWeapon);
		labels.Add(IS.FILTER, GetFilterUsed);
		labels.Add(IS.MISSION_COMPLETE, MissionComplete);
		labels.Add(IS.MISSION_SKIP, MissionSkip);
		labels.Add(IS.COMMON_SPEND, GetCommonWeapon);
		labels.Add(IS.RARE_SPEND, GetRareWeapon);
		labels.Add(IS.LEGENDARY_SPEND, GetLegendaryWeapon);
		labels.Add(IS.SLOT_EQUIP, GetSlotEquip);
		labels.Add(IS.WEAPON_UNLOCK, GetUnlockedWeapon);
		labels.Add(IS.LEADERBOARD_ROUND, GetLeaderboard);
		labels.Add(IS.SELECT_ROUND, GetSelectRound);

		labels.Add(IS.USED_WEAPON, GetWeaponUsed);
		labels.Add(IS.OBROTRA_DAMAGED, GetEnemyDamage);
		labels.Add(IS.BILLING, GetBillingErrorMessage);
	}

    public static string GetValue(IS action)
    {
		// Without this lazy initialisation the lookup below would throw on a null dictionary.
		if (labels == null) MapMethods();

		if (labels.ContainsKey(action))
		{
			// lastAction is written before the builder runs because StringfyEnum reads it; a
			// builder invoked any other way would see a stale value.
			lastAction = action;
			return labels[action]();
		}

		// An unmapped action (DEFAULT, or any value left out of MapMethods) yields an empty label,
		// and lastAction is reset so a later StringfyEnum gives "-".
		lastAction = IS.DEFAULT;
		return string.Empty;
    }

	/// <summary>
	/// Clears the stored pack id. A later GEM_PURCHASE_HARD or GEM_PURCHASE_SOFT without a fresh
	/// GEM_PURCHASE then yields "gems_hard_purchased" or "gems_soft_purchased" instead of reusing
	/// the old id.
	/// </summary>
	public static void PurchaseEventComplete()
	{
		gemPackID = string.Empty;
	}

	/// <summary>
	/// Returns the parameter only when the map exists, holds the key and the stored value is
	/// non-null. Otherwise it returns null, which every getter below turns into an empty string.
	/// </summary>
	private static object GetParamValue(string key)
	{
		if (EventBuilder.extraParams != null && EventBuilder.extraParams.ContainsKey(key) && EventBuilder.extraParams[key] != null)
		{
			return EventBuilder.extraParams[key];
		}
		return null;
	}

    /// <summary>
    /// Gives the lower-cased name of the value GetValue is handling, e.g. BATTLELAB_LOCKED becomes
    /// "battlelab_locked".
    /// </summary>
    static string StringfyEnum()
    {
		if (lastAction != IS.DEFAULT)
			return lastAction.ToString().ToLower();
		return empty;
    }

	/// <summary>
	/// True when query occurs anywhere inside name. The only caller passes an already lower-cased
	/// name and lower-case queries.
	/// </summary>
	static bool FindInName(string name, string query)
	{
		return name.IndexOf(query) != -1;
	}

	/// <summary>
	/// Remembers an entry label so the next SUCCESS or FAIL can extend it.
	/// </summary>
	static void hasSuccessOrFail(string actionStr)
	{
		lastActionString = actionStr;
	}

	/// <summary>
	/// Appends "_success" and clears the stored label so a second SUCCESS does not repeat it. After
	/// FACEBOOK_LOGIN the result is "facebook_login_success". With no entry stored it is just
	/// "_success", since concatenating a null or empty string adds nothing.
	/// </summary>
	static string LastEventSuccess()
	{
		string success = "_success";
		string temp = lastActionString + success;
		lastActionString = string.Empty;
		return temp;
	}

	/// <summary>
	/// Mirror of LastEventSuccess with "_failed", e.g. "google_play_login_failed"; it also clears
	/// the stored label.
	/// </summary>
	static string LastEventFail()
	{
		string fail = "_failed";
		string temp = lastActionString + fail;
		lastActionString = string.Empty;
		return temp;
	}

	/// <summary>
	/// With mission-ref "7" the label is "mission_7_complete_earn"; with no mission-ref it becomes
	/// "mission__complete_earn".
	/// </summary>
	static string MissionComplete()
	{
		string prefix = "mission_";
		string suffix = "_complete_earn";
		return prefix + GetMissionRef() + suffix;
	}

	static string MissionSkip()
	{
		string prefix = "mission_";
		string suffix = "_skip_rewarded";
		return prefix + GetMissionRef() + suffix;
	}

	/// <summary>
	/// The weapon-based labels below use the weapon-name value as given, without changing its case.
	/// </summary>
	static string GetSlotEquip()
	{
		string section = "slot_equip_";
		return section + GetWeaponName();
	}

	static string GetUnlockedWeapon()
	{
		string section = "weapon_unlocked_";
		return section + GetWeaponName();
	}

	static string GetCommonWeapon()
	{
		string section = "common_spend_";
		return section + GetWeaponName();
	}

	static string GetRareWeapon()
	{
		string section = "rare_spend_";
		return section + GetWeaponName();
	}

	static string GetLegendaryWeapon()
	{
		string section = "legendary_spend_";
		return section + GetWeaponName();
	}

	/// <summary>
	/// Beast-based labels take the beast-name parameter; with none set, BeastEquip returns just
	/// "equip_".
	/// </summary>
	static string BeastEquip()
	{
		string section = "equip_";
		return section + GetBeastName();
	}

	static string GetWeaponUsed()
	{
		string section = "used_weapon_";
		return section + GetWeaponName ();
	}

	static string BeastUnlock()
	{
		string section = "beast_unlocked_";
		return section + GetBeastName();
	}

	static string BeastPointSpent()
	{
		string prefix = "beast_points_";
		string suffix = "_spend";
		return prefix + GetBeastName() + suffix;
	}

	static string BeastSlot4()
	{
		string section = "fight_slot4_";
		return section + GetBeastName();
	}

	static string GetEnemyDamage()
	{
		string section = "obrotra _damaged_by_";
		return section + GetEnemyName();
	}

	/// <summary>
	/// Returns a fixed message and reads no parameters.
	/// </summary>
	static string GetBillingErrorMessage()
	{
		string section = "Android billing not supported on device";
		return section;
	}

	/// <summary>
	/// Daily labels append the daily-challenge-id value, or nothing when it is missing. For
	/// example, id "d2" gives "retry_d2", and the "retry_" prefix is shared with GetGameplayRetry
	/// labels.
	/// </summary>
	static string RetryDaily()
	{
		string section = "retry_";
		return section + GetDailyRef();
	}

	static string HomeDaily()
	{
		string section = "home_";
		return section + GetDailyRef();
	}

	static string StartDaily()
	{
		string section = "daily_start_";
		return section + GetDailyRef();
	}

	static string CompleteDaily()
	{
		string section = "daily123_complete_earn_";
		return section + GetDailyRef();
	}

	/// <summary>
	/// Uses the weapon name, not a daily id, e.g. weapon "axe" gives "daily_deal_axe_spend".
	/// </summary>
	static string DailyDeal()
	{
		string prefix = "daily_deal_";
		string suffix = "_spend";
		return prefix + GetWeaponName() + suffix;
	}

	/// <summary>
	/// This and GetGameplayRetry both append the mode from GetCurrentGameplay, e.g. "fight_story"
	/// or "retry_battlelab".
	/// </summary>
	static string GetCurrentFight()
	{
		string section = "fight_";
		return section + GetCurrentGameplay();
	}

	static string GetGameplayRetry()
	{
		string section = "retry_";
		return section + GetCurrentGameplay();
	}

	/// <summary>
	/// Screen-based errors append the lower-cased name of ScreenNames.currentScreen.
	/// </summary>
	static string NoInternet()
	{
		string section = "no_internet_error_";
		return section + GetCurrentScreen();
	}

	static string OopsError()
	{
		string section = "oops_error_";
		return section + GetCurrentScreen();
	}

	/// <summary>
	/// Returns the plain enum label and also stores it as the pending entry for SUCCESS or FAIL.
	/// </summary>
	static string SuccessOrFailEntryEvent()
	{
		string value = StringfyEnum();
		hasSuccessOrFail(value);
		return value;
	}

	/// <summary>
	/// Returns the plain enum label and stores it for the ad outcome. MAIN_MENU_INT_AD followed by
	/// AD_FAILED yields "main_menu_int_ad" and then "main_menu_int_ad_ad_failed".
	/// </summary>
	static string GetADAction()
	{
		string value = StringfyEnum();
		lastADString = value;
		return value;
	}

	/// <summary>
	/// Appends "_ad_failed" and clears the stored ad label, so a repeated outcome without a new ad
	/// event yields just "_ad_failed".
	/// </summary>
	static string ADFailed()
	{
		string fail = "_ad_failed";
		string temp = lastADString + fail;
		lastADString = string.Empty;
		return temp;
	}

	static string ADSuccess()
	{
		string success = "_ad_success";
		string temp = lastADString + success;
		lastADString = string.Empty;
		return temp;
	}

	static string GetCurrentScreen()
	{
		return ScreenNames.currentScreen.ToString().ToLower();
	}

	/// <summary>
	/// Maps the scene to one of three mode names by substring match. The tests run in order, so a
	/// name containing "round" gives "story" even if it also contains another keyword. No match
	/// yields "-".
	/// </summary>
	static string GetCurrentGameplay()
	{
		string story = "round";
		string slaughterhouse = "slaughterhouse";
		string battlelab = "battlelab";

		string storyStr = "story";
		string slaughterhouseStr = "slaughterhouse";
		string battlelabStr = "battlelab";

		string current = LoadingManager.ActiveScene.ToLower();
		if (current == "Main Menu".ToLower()) // all about bundle loading, being in "main menu" scene
			current = MonoSingleton<MainMenuManager>.Instance.SceneToLoad.ToLower();

		// A scene named "Round 3" lower-cases to "round 3" and returns "story".
		if (FindInName(current, story))
			return storyStr;
		if (FindInName(current, slaughterhouse))
			return slaughterhouseStr;
		if (FindInName(current, battlelab))
			return battlelabStr;
		return "-";
	}

	/// <summary>
	/// Joins slot and weapon with an underscore: selected-slot "2" and weapon "axe" give
	/// "fight_slot2_axe". Missing values leave their places empty, as in "fight_slot_".
	/// </summary>
	static string GetFightSlotWeapon()
	{
		string section = "fight_slot";
		return section + GetSlotFight() + "_" + GetWeaponName();
	}

	/// <summary>
	/// The round part comes from AdLabels.GetRoundNumber applied to the active scene name.
	/// </summary>
	static string GetLeaderboard()
	{
		string section = "leaderboard_round_";
		return section + AdLabels.GetRoundNumber(LoadingManager.ActiveScene);
	}

	/// <summary>
	/// When a scene-name parameter is present, it replaces the active scene as the input to
	/// GetRoundNumber.
	/// </summary>
	static string GetSelectRound()
	{
		string section = "select_round_";
		string sceneName = LoadingManager.ActiveScene;
		if (GetParamValue(cSceneName) != null)
		{
			sceneName = (string)GetParamValue(cSceneName);
		}

		return section + AdLabels.GetRoundNumber(sceneName);
	}

	/// <summary>
	/// Reads the id stored by the last GEM_PURCHASE, e.g. "gems3_soft_purchased" after a purchase
	/// with pack-id "3".
	/// </summary>
	static string GetPackSoft()
	{
		string section = "gems";
		string suffix = "_soft_purchased";

		return section + gemPackID + suffix;
	}

	static string GetPackHard()
	{
		string section = "gems";
		string suffix = "_hard_purchased";
		return section + gemPackID + suffix;
	}

	/// <summary>
	/// Unlike the other labels, this one lower-cases its parameter, e.g. filter "Sepia" gives
	/// "filter_used_sepia".
	/// </summary>
	static string GetFilterUsed()
	{
		string section = "filter_used_";
		return section + GetFilterName ().ToLower ();
	}

	/// <summary>
	/// Without a pack-id parameter the label is "gems0" and gemPackID keeps its previous value.
	/// With pack-id "3" it is "gems3", and "3" is stored for the hard and soft labels.
	/// </summary>
	static string GetPack()
	{
		string section = "gems";
		string id = "0";
		if (GetParamValue(cPackID) != null)
		{
			// The cast throws InvalidCastException if the stored parameter is not a string, and
			// the same holds for every getter below.
			id = (string)GetParamValue(cPackID);
			gemPackID = id;
		}

		return section + id;
	}

    static string GetBeastName()
    {
        if (GetParamValue(cBeastName) != null)
        {
            return (string)GetParamValue(cBeastName);
        }
        return string.Empty;
    }

	static string GetDailyRef()
	{
		if (GetParamValue(cDailyID) != null)
		{
			return (string)GetParamValue(cDailyID);
		}
		return string.Empty;
	}

	static string GetMissionRef()
	{
		if (GetParamValue(cMissionRef) != null)
		{
			return (string)GetParamValue(cMissionRef);
		}
		return string.Empty;
	}

	static string GetFilterName ()
	{
		if (GetParamValue (cFilterName) != null) {
			return (string)GetParamValue (cFilterName);
		}
		return string.Empty;
	}

    static string GetWeaponName()
    {
        if (GetParamValue(cWeaponName) != null)
        {
            return ((string)GetParamValue(cWeaponName));
        }

        return string.Empty;
    }

	static string GetSlotFight()
	{
		if (GetParamValue(cSlotNum) != null)
		{
			return (string)GetParamValue(cSlotNum);
		}

		return string.Empty;
	}

	/// <summary>
	/// Supplies the enemy name for GetEnemyDamage, or an empty string when the enemy-name parameter
	/// is missing.
	/// </summary>
	static string GetEnemyName()
	{
		if (GetParamValue(cEnemyName) != null)
		{
			return (string)GetParamValue(cEnemyName);
		}
		return string.Empty;
	}
}
