/*
 * Turns enum-coded analytics events into lowercase strings and passes them to AnalyticsManager,
 * which writes them to the Unity log. EventBuilder.Build stores the caller's extra parameters in
 * the static extraParams field. It then asks AdCategories, AdActions, AdLabels and AdValues for
 * the four event fields. AdLabels and AdValues read that shared field through lazily built
 * delegate tables, so extraParams must be set before their GetValue runs. ScreenNames converts
 * screen enums and, as a side effect of each conversion, tracks the current screen and the last
 * non-popup screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdCategories
{
    public enum IS
    {
        BEAST_EQUIP_MM = 0,
        BEASTS_MM,
        CHICKEN_BUY_POPUP,
        COMPLETE_STORY_GP,
        CONTINUE_POPUP,
        CREDITS_MM,
        DAILY_BONUS,
        DAILY_COMPLETE_GP,
        DAILY_DEAL_MM,
        DAILY_FAILED_GP,
        DAILY_START_GP,
        DAILY_TAB_MM,
        FB_LOGIN_POPUP,
        FIGHT_TAB_MM,
        FORCE_UPDATE,
        GAME_OVER_STORY_GP,
        GAMEPLAY,
        GEMS_GP,
        GEMS_IAP_POPUP,
        GEMS_MM,
        GEMS_TAB_MM,
        MISSIONS_GP,
        MISSIONS_MM,
        NO_INTERNET_POPUP,
        NOT_ENOUGH_GEMS_POPUP,
        OFFERS_MM,
        OPPS_ERROR_POPUP,
        PAUSE_GP,
        RATING_NO,
        RATINGS,
        RATINGS_YES,
        ROUND_SELECT_GAMES_CON_MM,
        ROUND_SELECT_LABS_MM,
        ROUND_SELECT_SEWERS_MM,
        ROUND_SELECT_TOWER_MM,
        SCORE_STORY_GP,
        SETTINGS_GP,
        SETTINGS_MM,
        SUPPORT_MM,
        TITLE_SCREEN,
        WEAPON_BOX_MM,
        WEAPON_EQUIP_MM,
        WEAPON_SELECT_MM,
        WEAPONS_COLLECTION_MM,
        WEAPONS_SHOP_MM,
        WEAPONS_TAB_MM,
        WEP_SLOT_UNLOCK_MM,
        WHAT_NEXT_POPUP,
        NONE,
        APP_CLOSE_GP,
        BEAST_EQUIP_GP,
        WEAPON_SELECT_GP,
        WEP_SLOT_UNLOCK_GP,
        WEAPON_EQUIP_GP,
        CUSTOM_ERROR_TRACKING
    }
    /// <summary>
    /// Lowercases the enum name, so DAILY_BONUS becomes "daily_bonus".
    /// </summary>
    public static string GetValue(IS category)
    {
        return category.ToString().ToLower();
    }
}

public class AdLabels
{
    /// <summary>
    /// Remembers the label passed to GetValue so StringfyEnum, which takes no argument, can name
    /// it; GetValue resets it to DEFAULT for unmapped labels.
    /// </summary>
    private static IS lastLabel = IS.DEFAULT;
    public enum IS
    {
        DEFAULT = 0,
        SOFT_SOURCE,
        HARD_SINK,
        REWARDED_AD,
        HARD_SOURCE,
        LOGIN,
        INTERSTITIAL_AD, 
        ROUND,
        SCREEN_NAME,
        SLOT,
        SLOTS_USED,
        BEAST_USED,
        WEAPONS_OWNED,
        LAST_ROUND,
        SOFT_SINK,
        DEVICE
    }
    public const string cSlotPositionKey = "slotPosition";
    public const string cSlotEquipKey = "slotsEquipped";
    public const string cBeastKey = "beastSlotsEquipped";
    public const string empty = "-";
    delegate string Label();
    /// <summary>
    /// Stays null until the first GetValue call fills it. DEFAULT has no entry, so asking for it
    /// yields "-".
    /// </summary>
    static Dictionary<IS, Label> labels = null;
    private static void MapMethods()
    {
        labels = new Dictionary<IS, Label>();
        labels.Add(IS.SOFT_SOURCE, StringfyEnum);
        labels.Add(IS.HARD_SINK, StringfyEnum);
        labels.Add(IS.REWARDED_AD, StringfyEnum);
        labels.Add(IS.HARD_SOURCE, StringfyEnum);
        labels.Add(IS.LOGIN, StringfyEnum);
        labels.Add(IS.INTERSTITIAL_AD, StringfyEnum);
        labels.Add(IS.SOFT_SINK, StringfyEnum);
        labels.Add(IS.ROUND, GetRound);
        labels.Add(IS.SCREEN_NAME, GetCurrentScreen);
        labels.Add(IS.SLOT, GetSlotPosition);
        labels.Add(IS.SLOTS_USED, GetSlotsUsed);
        labels.Add(IS.BEAST_USED, GetBeastSlotUsed);
        labels.Add(IS.WEAPONS_OWNED, GetWeaponsOwned);
        labels.Add(IS.LAST_ROUND, GetLastRoundUnlocked);
        labels.Add(IS.DEVICE, GetDevice);
    }
    public static string GetValue(IS label)
    {
        if (labels == null)
        {
            MapMethods();
        }
        if (labels.ContainsKey(label))
        {
            // Must be set before the delegate runs, because StringfyEnum reads it to produce names
            // such as "soft_source".
            lastLabel = label;
            return labels[label]();
        }
        lastLabel = IS.DEFAULT;
        return empty;
    }
    private static object GetParamValue(string key)
    {
        // Returns null whether extraParams is null, the key is absent or the stored value is null,
        // so callers need only one null test.
        if (EventBuilder.extraParams != null && EventBuilder.extraParams.ContainsKey(key) && EventBuilder.extraParams[key] != null)
        {
            return EventBuilder.extraParams[key];
        }
        return null;
    }
    private static string StringfyEnum()
    {
        if (lastLabel != IS.DEFAULT)
        {
            return lastLabel.ToString().ToLower();
        }
        return empty;
    }
    private static string GetRound()
    {
        // From the main menu, the round is taken from the scene about to load rather than the menu
        // itself; a result of 0 gives "-".
        int round = GetRoundNumber(LoadingManager.ActiveScene == "Main Menu" ? MonoSingleton<MainMenuManager>.Instance.SceneToLoad : LoadingManager.ActiveScene);
        if (round > 0)
        {
            return "round#" + round;
        }
        return empty;
    }
    private static bool FindInName(string name, string query)
    {
        if (name.IndexOf(query) != -1)
            return true;
        return false;
    }
    /// <summary>
    /// Reads the last character of a name containing "round" as the round digit, with 0 meaning 10.
    /// It then adds 10 for "sewers", 20 for "convention" and 30 for "tower", and these offsets add
    /// up if several appear. For example, "Sewers_Round3" gives 3 + 10 = 13 and "Tower_Round0"
    /// gives 10 + 30 = 40. Names without "round" give 0. int.Parse throws if that last character is
    /// not a digit.
    /// </summary>
    public static int GetRoundNumber(string name)
    {
        int round = 0;
        const string strRound = "round";
        const string strSewers = "sewers";
        const string strConvention = "convention";
        const string strTower = "tower";
        const int cWorldSize = 10;
        const int i_empty = 0;

        // The string == operator accepts null, so the test order is harmless; null or empty names
        // yield round 0.
        if (name == String.Empty || name == null)
            return round;

        // Lowercasing makes the keyword search case-insensitive.
        name = name.ToLower();
        
        if (FindInName(name, strRound)) 
        {
            var i_round = int.Parse(name[name.Length-1].ToString());
            round = (i_round == i_empty ? cWorldSize : i_round);
            
            if (FindInName(name, strSewers))
                round += cWorldSize;
            
            if (FindInName(name, strConvention))
                round += cWorldSize * 2;
            
            if (FindInName(name, strTower))
                round += cWorldSize * 3;
        } 
        return round;
    }
    private static string GetCurrentScreen()
    {
        // Goes through ScreenNames.GetValue, so it re-records currentScreen and, unless the
        // current screen is a popup, also copies it into lastScreen.
        return ScreenNames.GetValue(ScreenNames.currentScreen);
    }
    private static string GetSlotPosition()
    {
        // Produces, for example, "slot 2" when the entry holds 2.
        if (GetParamValue(cSlotPositionKey) != null)
        {
            return "slot " + GetParamValue(cSlotPositionKey);
        }
        return empty;
    }
    private static string GetSlotsUsed()
    {
        // An absent or null entry is reported as "wep_slots#0" rather than "-".
        const string str1 = "wep_slots#";
        const string str2 = "0";
        if (GetParamValue(cSlotEquipKey) != null)
        {
            return str1 + GetParamValue(cSlotEquipKey);
        }
        return str1 + str2;
    }
    private static string GetBeastSlotUsed()
    {
        // As with weapon slots, an absent entry reports "beast_slots#0".
        const string str1 = "beast_slots#";
        const string str2 = "0";
        if (GetParamValue(cBeastKey) != null)
        {
            return str1 + GetParamValue(cBeastKey);
        }
        return str1 + str2;
    }
    private static string GetWeaponsOwned()
    {
        const string str1 = "wep_owned#";
        return str1 + WeaponDataLoader.GetUnLockedWeapons(true).Count;
    }
    private static string GetLastRoundUnlocked()
    {
        const string str1 = "furthest_unlocked_round#";
        // The number after the prefix is the count of completed levels.
        return str1 + LevelDataLoader.GetCompletedLevels().Count;
    }
    private static string GetDevice()
    {
        return SystemInfo.deviceModel;
    }
}

public class AdValues
{
    public enum IS
    {
        DEFAULT = 0,
        UNIT,
        CURRENCY
    }
    public const string cCurrency = "currency";
    delegate long Value();
    /// <summary>
    /// Built on first GetValue call. DEFAULT is not mapped, so it falls through to the value 1.
    /// </summary>
    static Dictionary<IS, Value> values;

    public static long GetValue(IS value)
    {
        if (values == null)
        {
            MapMethods();
        }
        if (values.ContainsKey(value))
        {
            return values[value]();
        }
        // Unmapped values, including DEFAULT, count as 1.
        return 1;
    }
    private static object GetParamValue(string key)
    {
        if (EventBuilder.extraParams != null && EventBuilder.extraParams.ContainsKey(key) && EventBuilder.extraParams[key] != null)
        {
            return EventBuilder.extraParams[key];
        }
        return null;
    }
    private static long GetOne()
    {
        return 1;
    }
    private static long GetCurrency()
    {
        if (GetParamValue(cCurrency) != null)
        {
            // The "currency" entry must be a string holding an integer: another type throws
            // InvalidCastException, and non-numeric text throws FormatException. An absent entry
            // gives 0.
            return long.Parse((string)GetParamValue(cCurrency));
        }
        return 0;
    }
    private static void MapMethods()
    {
        values = new Dictionary<IS, Value>();
        values.Add(IS.UNIT, GetOne);
        values.Add(IS.CURRENCY, GetCurrency);
    }
}

public class EventBuilder
{
    /// <summary>
    /// Shared by every Build call and by AdLabels/AdValues. Each call overwrites it, and it keeps
    /// the last dictionary (or null) after the call returns.
    /// </summary>
    public static Dictionary<string, object> extraParams;
    public const string gemPurchaseSoft = "soft";
    public const string gemPurchaseHard = "hard";
    public static void Build(ScreenNames.IS screen)
    {
        // WEAPON_EQUIP_GP is reported as WEAPON_EQUIP_MM whenever the active scene differs from
        // the previous scene.
        if (screen == ScreenNames.IS.WEAPON_EQUIP_GP && LoadingManager.ActiveScene != LoadingManager.PreviousScene)
        {
            screen = ScreenNames.IS.WEAPON_EQUIP_MM;
        }
        AnalyticsManager.logScreen(ScreenNames.GetValue(screen));
    }
    public static void Build(AdCategories.IS category, AdActions.IS action, AdLabels.IS label, AdValues.IS value, Dictionary<string, object> _extraParams = null)
    {
        // Must precede the GetValue calls below, which read these parameters.
        extraParams = _extraParams; 
        int multiplier = 1;
        // Sink labels report the value negated, so a currency of 50 with HARD_SINK is logged as
        // -50.
        if (label == AdLabels.IS.HARD_SINK || label == AdLabels.IS.SOFT_SINK)
        {
            multiplier = -1;
        }
        // Arguments are evaluated left to right, so the label's lookup runs before the value's;
        // both see the extraParams set above.
        AnalyticsManager.logEvent(AdCategories.GetValue(category), AdActions.GetValue(action), AdLabels.GetValue(label), AdValues.GetValue(value) * multiplier);
    }
    public static void Build(AdCategories.IS category, AdActions.IS action, Dictionary<string, object> _extraParams = null)
    {
        extraParams = _extraParams;
        // DEFAULT label and value yield "-" and 1.
        AnalyticsManager.logEvent(AdCategories.GetValue(category), AdActions.GetValue(action), AdLabels.GetValue(AdLabels.IS.DEFAULT), AdValues.GetValue(AdValues.IS.DEFAULT));
    }
    /// <summary>
    /// Logs two purchase events under AnalyticsHelper.PurchaseCategory: first with the "hard" entry
    /// as the currency value, then with the "soft" entry. The dictionary must be non-null, hold
    /// "hard" and "soft", and lack "currency", or Add throws. extraParams is the caller's
    /// dictionary itself, so the caller's dictionary keeps the added "currency" entry. Afterwards
    /// the purchase category is reset to NONE.
    /// </summary>
    public static void BuildGemPurchase(Dictionary<string, object> _extraParams = null)
    {
        extraParams = _extraParams;

        extraParams.Add("currency", _extraParams[gemPurchaseHard]);
        AnalyticsManager.logEvent(AdCategories.GetValue(AnalyticsHelper.PurchaseCategory), AdActions.GetValue(AdActions.IS.GEM_PURCHASE_HARD), AdLabels.GetValue(AdLabels.IS.HARD_SOURCE), AdValues.GetValue(AdValues.IS.CURRENCY));

        // The indexer replaces the entry added above; a second Add would throw on the duplicate
        // key.
        extraParams["currency"] = _extraParams[gemPurchaseSoft];
        AnalyticsManager.logEvent(AdCategories.GetValue(AnalyticsHelper.PurchaseCategory), AdActions.GetValue(AdActions.IS.GEM_PURCHASE_SOFT), AdLabels.GetValue(AdLabels.IS.SOFT_SOURCE), AdValues.GetValue(AdValues.IS.CURRENCY));

        AnalyticsHelper.PurchaseCategory = AdCategories.IS.NONE;
    }
}

public class ScreenNames
{
    /// <summary>
    /// Holds the most recent screen whose name does not contain "popup", so it skips over popups.
    /// </summary>
    public static IS lastScreen;
    public static IS currentScreen;
    public enum IS
    {
        WEP_SLOT_UNLOCK_GP = 0,
        BATTLELAB_MM,
        BEAST_EQUIP_MM,
        BEASTS_MM,
        BUY_WEAPONS_TUT,
        CHICKEN_BUY_POPUP,
        CHICKEN_EMPTY_POPUP,
        COMPLETE_BATTLELAB_GP,
        COMPLETE_SLAUGHTERHOUSE_GP,
        COMPLETE_STORY_GP,
        CONTINUE_POPUP,
        CREDITS_MM,
        CRISPY_COCK_TUT,
        DAILY_BONUS,
        DAILY_COMPLETE_GP,
        DAILY_DEAL_MM,
        DAILY_FAILED_GP,
        DAILY_START_GP,
        DAILY_TAB_MM,
        FB_LOGIN_POPUP,
        FIGHT_TAB_MM,
        FIGHT_TAB_TUT,
        FORCE_UPDATE,
        GAME_OVER_BATTLELAB_GP,
        GAME_OVER_STORY_GP,
        GEMS_GP,
        GEMS_IAP_POPUP,
        GEMS_MM,
        GEMS_TAB_MM,
        GP_1_TUT,
        GP_2_TUT,
        IAP_SUCCESSFUL_POPUP,
        MISSIONS_GP,
        MISSIONS_MM,
        NO_INTERNET_POPUP,
        NOT_ENOUGH_GEMS_POPUP,
        NOT_ENOUGH_ILLUMI_POPUP,
        OFFERS_MM,
        OPPS_ERROR_POPUP,
        PAUSE_GP,
        RATING_NO,
        RATINGS,
        RATINGS_YES,
        ROUND_SELECT_GAMES_CON_MM,
        ROUND_SELECT_LABS_MM,
        ROUND_SELECT_SEWERS_MM,
        ROUND_SELECT_TOWER_MM,
        ROUND_SELECT_TUT,
        SCORE_SLAUGHTERHOUSE_GP,
        SCORE_STORY_GP,
        SETTINGS_GP,
        SETTINGS_MM,
        SLAUGHTERHOUSE_MM,
        SUPPORT_MM,
        TITLE_SCREEN,
        UNLOCK_EXPLAIN_POPUP,
        WEAPON_BOX_TUT,
        WEAPON_EQUIP_MM,
        WEAPON_EQUIP_TUT,
        WEAPON_SELECT_MM,
        WEAPON_SELECT_TUT,
        WEAPONS_COLLECTION_MM,
        WEAPONS_SHOP_MM,
        WEAPONS_TAB_MM,
        WEAPONS_TAB_TUT,
        WEP_SLOT_UNLOCK_MM,
        WHAT_NEXT_POPUP,
        UNTRACKED,
        WEAPON_BOX_OPEN_MM,
        WEAPON_SELECT_GP,
        WEAPON_EQUIP_GP,

        BEAST_EQUIP_GP,
        
        TITLE_SCREEN_TUT_0,
        GP_TUT_1,
        DIALOGUE_TUT_2,
        FIGHT_TAB_TUT_3,
        WEAPONS_TAB_TUT_4,
        WEAPON_BOX_OPEN_TUT_5,
        WEAPONS_TAB_TUT_6,
        WEAPONS_SHOP_TUT_7,
        DIALOGUE_TUT_8,
        GP_TUT_9,
        FIGHT_TAB_TUT_10,
        ROUND_SELECT_TUT_11,
        WEAPON_SELECT_TUT_12,
        WEAPON_EQUIP_TUT_13,
        WEAPON_SELECT_TUT_14,
        END_TUT_15,
    }
    public static string GetValue(IS label)
    {
        // Runs before currentScreen is overwritten, so it sees the outgoing screen.
        SavePreviousScreen();
        currentScreen = label;
        return label.ToString().ToLower();
    }
    /// <summary>
    /// Popups are recognised by "popup" in the lowercased name. Moving from FB_LOGIN_POPUP to
    /// another screen leaves lastScreen at whatever preceded the popup.
    /// </summary>
    private static void SavePreviousScreen()
    {
        string p = "popup";
        string s = currentScreen.ToString().ToLower();
        if (s.IndexOf(p) == -1)
        {
            lastScreen = currentScreen;
        }
    }
}

/// <summary>
/// Sends the game's analytics: events, screens and transactions. Here each one is printed as it
/// would be sent.
/// </summary>
public static class AnalyticsManager
{
    public static void logEvent(string category, string action, string label, long value)
    {
        // Fields are joined with " / ", for example "[Analytics] event daily_bonus / … / - / 1".
        Debug.Log("[Analytics] event " + category + " / " + action + " / " + label + " / " + value);
    }

    public static void logScreen(string screen)
    {
        Debug.Log("[Analytics] screen " + screen);
    }

    public static void logTransaction(string transactionId, string affiliation, double revenue, string name, string sku, string currencyCode)
    {
        // Revenue is printed after the sku, followed by a space and the currency code.
        Debug.Log("[Analytics] transaction " + transactionId + " / " + affiliation + " / " + name + " / " + sku + " / " + revenue + " " + currencyCode);
    }
}
