/*
 * Collects gameplay statistics during a round and sends them, along with menu, shop, weapon and
 * currency events, through EventBuilder or AnalyticsManager. Round counters live in one lazily
 * created static dictionary: the Count and Log methods add to it, and LogGameplayMetrics sends
 * everything and then resets it. Many helpers choose a category or screen by comparing
 * LoadingManager.ActiveScene with "Main Menu" or by searching it for "round". Illumi pickups are
 * summed through an instance event listener and sent by a static call. All state is static, so
 * every instance and caller shares it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AnalyticsHelper : MonoBehaviour, EventListener
{
	// Event types
	public const string gp_story = "story";
	public const string gp_slaugtherhouse = "slaugtherhouse";
	public const string gp_battlelab = "battlelab";

	private const string games_con_round = "GamesCon";
	private const string labs_round = "Lab";
	private const string sewers_round = "Sewers";

	private const string labsPanelID = "LABS";
	private const string sewersPanelID = "SEWERS";
	private const string GCPanelID = "GAMES CONVENTION";
	private const string SHPanelID = "SLAUGHTERHOUSE";
	private const string BLPanelID = "BATTLELAB";

	private const string round_key = "round";

	#region GAMEPLAY

	/// <summary>
	/// Values are boxed: the enemy entry is a Dictionary of name to damage, the weapon entry a List
	/// of names, and the rest int counters read back with casts.
	/// </summary>
	static Dictionary<string, object> gpMetrics;

	static string gpKey_enemyDamageList = "enemy-list";
	static string gpKey_weaponsUsedList = "weapons-list";
	static string gpKey_BeastReady = "beast-ready";
	static string gpKey_BeastUsed = "beast-unleashed";
	static string gpKey_FastAttack = "fart-attack";
	static string gpKey_FoodPickedUp = "food-picked-up";

	public static string lastHitEnemyName = string.Empty;

	public static AdCategories.IS PurchaseCategory = AdCategories.IS.NONE;

	public static AdCategories.IS FacebookLoginCategory = AdCategories.IS.NONE;

	/// <summary>
	/// Every method that touches gpMetrics calls this first, so the dictionary and all six keys
	/// exist before any cast or increment.
	/// </summary>
	private static void GameplayMetricsHandler()
	{
		if (gpMetrics != null)
			return;

		gpMetrics = new Dictionary<string, object>();

		gpMetrics.Add(gpKey_enemyDamageList, new Dictionary<string, int>());
		gpMetrics.Add(gpKey_weaponsUsedList, new List<string>());
		gpMetrics.Add(gpKey_BeastReady, 0);
		gpMetrics.Add(gpKey_BeastUsed, 0);
		gpMetrics.Add(gpKey_FastAttack, 0);
		gpMetrics.Add(gpKey_FoodPickedUp, 0);
	}

	/// <summary>
	/// Sends one damage event per enemy and one per weapon, then one each for the counters, player
	/// health and max combo. It then swaps in fresh collections and zeroed counters so the next
	/// round starts empty.
	/// </summary>
	public static void LogGameplayMetrics()
	{
		GameplayMetricsHandler();

		Dictionary<string, int> enemiesList = (Dictionary<string, int>)gpMetrics[gpKey_enemyDamageList];

		foreach (KeyValuePair<string, int> item in enemiesList)
		{
			EventBuilder.Build(
				AdCategories.IS.GAMEPLAY,
				AdActions.IS.OBROTRA_DAMAGED,
				AdLabels.IS.ROUND,
				AdValues.IS.CURRENCY,
				new Dictionary<string, object>{
					{ "currency", item.Value.ToString() },
					{ "enemy-name", item.Key } });
		}

		List<string> weaponsUsed = (List<string>)gpMetrics[gpKey_weaponsUsedList];

		foreach (string item in weaponsUsed)
		{
			EventBuilder.Build(
				AdCategories.IS.GAMEPLAY,
				AdActions.IS.USED_WEAPON,
				AdLabels.IS.ROUND,
				AdValues.IS.DEFAULT,
				new Dictionary<string, object>{
					{ "weapon-name", item } });
		}

		string beastReady = ((int)gpMetrics[gpKey_BeastReady]).ToString();
		EventBuilder.Build(
			AdCategories.IS.GAMEPLAY,
			AdActions.IS.BEAST_READY,
			AdLabels.IS.ROUND,
			AdValues.IS.CURRENCY,
			new Dictionary<string, object>{
				{ "currency", beastReady } });

		string beastActivated = ((int)gpMetrics[gpKey_BeastUsed]).ToString();
		EventBuilder.Build(
			AdCategories.IS.GAMEPLAY,
			AdActions.IS.BEAST_ACTIVATED,
			AdLabels.IS.ROUND,
			AdValues.IS.CURRENCY,
			new Dictionary<string, object>{
				{ "currency", beastActivated } });

		string fartAttack = ((int)gpMetrics[gpKey_FastAttack]).ToString();
		EventBuilder.Build(
			AdCategories.IS.GAMEPLAY,
			AdActions.IS.FART_ATTACK,
			AdLabels.IS.ROUND,
			AdValues.IS.CURRENCY,
			new Dictionary<string, object>{
				{ "currency", fartAttack } });

		string foodDrop = ((int)gpMetrics[gpKey_FoodPickedUp]).ToString();
		EventBuilder.Build(
			AdCategories.IS.GAMEPLAY,
			AdActions.IS.FOOD_PICKUP,
			AdLabels.IS.ROUND,
			AdValues.IS.CURRENCY,
			new Dictionary<string, object>{
				{ "currency", foodDrop } });

		// Reads current health from the scene manager's player, so this needs a live gameplay
		// scene.
		string healthLeft = (MonoSingleton<GameSceneManager>.Instance.Player as Player).LifeValue.ToString();
		EventBuilder.Build(
			AdCategories.IS.GAMEPLAY,
			AdActions.IS.HEALTH_LEFT,
			AdLabels.IS.ROUND,
			AdValues.IS.CURRENCY,
			new Dictionary<string, object>{
				{ "currency", healthLeft } });
		LogMaxCombo();

		// Reset the gameplay metrics collections
		gpMetrics[gpKey_enemyDamageList] = new Dictionary<string, int>();
		gpMetrics[gpKey_weaponsUsedList] = new List<string>();

		gpMetrics[gpKey_BeastReady] = 0;
		gpMetrics[gpKey_BeastUsed] = 0;

		gpMetrics[gpKey_FastAttack] = 0;
		gpMetrics[gpKey_FoodPickedUp] = 0;
	}

	/// <summary>
	/// The next four counters each add one per call and are sent and reset by LogGameplayMetrics.
	/// </summary>
	public static void CountBeastReady()
	{
		GameplayMetricsHandler();
		gpMetrics[gpKey_BeastReady] = (int)gpMetrics[gpKey_BeastReady] + 1;
	}

	public static void CountBeastActive()
	{
		GameplayMetricsHandler();
		gpMetrics[gpKey_BeastUsed] = (int)gpMetrics[gpKey_BeastUsed] + 1;
	}

	public static void CountFartAttack()
	{
		GameplayMetricsHandler();
		gpMetrics[gpKey_FastAttack] = (int)gpMetrics[gpKey_FastAttack] + 1;
	}

	public static void CountFoodCollected()
	{
		GameplayMetricsHandler();
		gpMetrics[gpKey_FoodPickedUp] = (int)gpMetrics[gpKey_FoodPickedUp] + 1;
	}

	/// <summary>
	/// Relies on lastHitEnemyName being set just before the call. The name is cleared afterwards,
	/// so each hit needs a new name assignment. Example: hits of 5 then 7 on the same name leave
	/// that entry at 12.
	/// </summary>
	public static void LogEnemyDamage(int damage)
	{
		if (lastHitEnemyName == string.Empty)
		{
			Debug.LogWarning(@"AnalyticsHelper : LogEnemyDamage last enemy name is empty. Not logging this event.");
			return;
		}

		GameplayMetricsHandler();

		Dictionary<string, int> enemyDamagedList = (Dictionary<string, int>)gpMetrics[gpKey_enemyDamageList];

		if (enemyDamagedList.ContainsKey(lastHitEnemyName))
			enemyDamagedList[lastHitEnemyName] += damage;
		else
			enemyDamagedList.Add(lastHitEnemyName, damage);

		gpMetrics[gpKey_enemyDamageList] = enemyDamagedList;

		lastHitEnemyName = string.Empty;
	}

	/// <summary>
	/// Keeps each weapon name once, in first-use order, so LogGameplayMetrics sends one event per
	/// distinct weapon.
	/// </summary>
	public static void LogWeaponHit(string weaponName)
	{
		GameplayMetricsHandler();

		List<string> weaponsUsed = (List<string>)gpMetrics[gpKey_weaponsUsedList];

		foreach (string item in weaponsUsed)
		{
			if (item == weaponName)
				return;
		}

		weaponsUsed.Add(weaponName);
		gpMetrics[gpKey_weaponsUsedList] = weaponsUsed;
	}

	static int _maxCombo;
	/// <summary>
	/// The setter only raises the stored value. Setting 4, 9, then 6 leaves 9.
	/// </summary>
	public static int maxCombo
	{
		get
		{
			return _maxCombo;
		}
		set
		{
			_maxCombo = _maxCombo = value > _maxCombo ? value : _maxCombo;
		}
	}
	public static void LogMaxCombo()
	{
		EventBuilder.Build(AdCategories.IS.GAMEPLAY, AdActions.IS.HIGH_COMBO, AdLabels.IS.ROUND, AdValues.IS.CURRENCY, new Dictionary<string, object>{
					{ "currency", maxCombo.ToString() } });
		// Cleared through the field because the setter would refuse to lower the value.
		_maxCombo = 0;
	}
	#endregion

	#region SCREEN NAMES

	/// <summary>
	/// Sends a screen event only when the last screen's lower-case name contains "tab_mm".
	/// </summary>
	public static void LogBackButtonScreen()
	{
		string containsTabMM = "tab_mm";

		ScreenNames.IS lastScreenName = ScreenNames.lastScreen;

		string lowerString = lastScreenName.ToString().ToLower();
		Debug.Log(lowerString);

		if (FindInName(lowerString, containsTabMM))
			EventBuilder.Build(lastScreenName);
	}

	public static ScreenNames.IS GetChickenPopupScreen()
	{
		if (LoadingManager.ActiveScene == "Main Menu")
			return ScreenNames.IS.WEP_SLOT_UNLOCK_MM;
		else
			return ScreenNames.IS.WEP_SLOT_UNLOCK_GP;
	}

	public static AdCategories.IS GetMissionType()
	{
		if (LoadingManager.ActiveScene == "Main Menu")
			return AdCategories.IS.MISSIONS_MM;
		else
			return AdCategories.IS.MISSIONS_GP;
	}

	// MM GET SCREEN GEM POPUP
	public static void GemPurchaseClick(HCShopItemConfigData data)
	{
		Debug.Log("AnalyticsHelper : GemPurchaseClick");

		string ID = GetIDNumber(data.ID.ToString());

		if (ScreenNames.currentScreen == ScreenNames.IS.GEMS_TAB_MM)
		{
			PurchaseCategory = AdCategories.IS.GEMS_TAB_MM;
			EventBuilder.Build(
				PurchaseCategory,
				AdActions.IS.GEM_PURCHASE,
				new Dictionary<string, object>{
					{ "pack-id", ID } });
		}
		else if (ScreenNames.currentScreen == ScreenNames.IS.GEMS_MM)
		{
			PurchaseCategory = AdCategories.IS.GEMS_MM;
			EventBuilder.Build(
				PurchaseCategory,
				AdActions.IS.GEM_PURCHASE,
				new Dictionary<string, object>{
					{ "pack-id", ID } });
		}
		else if (ScreenNames.currentScreen == ScreenNames.IS.GEMS_GP)
		{
			PurchaseCategory = AdCategories.IS.GEMS_GP;
			EventBuilder.Build(
				PurchaseCategory,
				AdActions.IS.GEM_PURCHASE,
				AdLabels.IS.ROUND,
				AdValues.IS.DEFAULT,
				new Dictionary<string, object>{
					{ "pack-id", ID } });
		}
	}

	/// <summary>
	/// Only WEAPON_SHOP maps to its own action; every other panel sends DEFAULT. Nothing is sent
	/// when the screen has no matching category.
	/// </summary>
	public static void LogPanelEvent(MainMenuPanelNavigation.PanelID panel, bool isLocked = false)
	{
		AdActions.IS action = AdActions.IS.DEFAULT;

		switch (panel)
		{
		case MainMenuPanelNavigation.PanelID.WEAPON_SHOP:
			action = AdActions.IS.WEAPONS_SHOP;
			break;
		}

		AdCategories.IS category = ScreenCategory();
		if (category != AdCategories.IS.NONE)
			EventBuilder.Build(category, action);
	}

	/// <summary>
	/// Maps a screen to the category whose enum name is identical. Enum.Parse throws when there is
	/// no such name, and that case returns NONE.
	/// </summary>
	public static AdCategories.IS ScreenCategory()
	{
		object parsedEvent;
		try {
			parsedEvent = Enum.Parse(typeof(AdCategories.IS), ScreenNames.currentScreen.ToString());
		} catch (Exception) {
			Debug.Log("AnalyticsHelper : LogPanelEvent key inexistent on Categories -> " + ScreenNames.currentScreen.ToString());
			return AdCategories.IS.NONE;
		}
		if (parsedEvent != null)
			return (AdCategories.IS)parsedEvent;
		return AdCategories.IS.NONE;
	}

	/// <summary>
	/// The screen-view event, beast count and slot-4 beast events are sent first. The weapon-count
	/// argument is computed before the last Build runs, so every per-slot event from
	/// GetEquippedWeaponsCount goes out before the fight-weapon-amount event.
	/// </summary>
	public static void LogWeaponEquipAnalyticsEvents(List<string> Weapons)
	{
		// Set send category by scene name
		AdCategories.IS category;
		if (LoadingManager.ActiveScene == "Main Menu")
			category = AdCategories.IS.WEAPON_SELECT_MM;
		else if (LoadingManager.ActiveScene == LoadingManager.PreviousScene)
			category = AdCategories.IS.WEAPON_SELECT_GP;
		else
			category = AdCategories.IS.WEAPON_SELECT_MM;

		// GAMEPLAY FIGHT SCREEN VIEW
		EventBuilder.Build(category, AdActions.IS.GAMEPLAY_FIGHT, AdLabels.IS.ROUND, AdValues.IS.DEFAULT, null);
		// FIGHT BEAST AMOUNT
		EventBuilder.Build(category, AdActions.IS.FIGHT_BEAST_AMOUNT, AdLabels.IS.ROUND, AdValues.IS.CURRENCY, new Dictionary<string, object>{
					{ "currency", (GameDataLoader.GameData.EquipedBeast != string.Empty) ? "1" : "0" } });
		// SLOT 4 BEAST
		EventBuilder.Build(category, AdActions.IS.SLOT4, AdLabels.IS.ROUND, AdValues.IS.DEFAULT, new Dictionary<string, object>{
					{ "beast-name", (GameDataLoader.GameData.EquipedBeast != string.Empty) ? GameDataLoader.GameData.EquipedBeast : "empty" } });
		// GET BUILD FIGHT AMOUNT
		EventBuilder.Build(category, AdActions.IS.FIGHT_WEAPON_AMOUNT, AdLabels.IS.ROUND, AdValues.IS.CURRENCY, new Dictionary<string, object>{
					{ "currency", GetEquippedWeaponsCount(Weapons).ToString() } });
	}

	/// <summary>
	/// Picks its category from the main-menu check alone, without the caller's previous-scene
	/// comparison. It sends one FIGHT_SLOT event per list entry, using "empty" for null, with slot
	/// number index + 1. It returns the count of non-null entries. Example: [a, null, b] gives
	/// slots 1–3 and returns 2.
	/// </summary>
	static int GetEquippedWeaponsCount(List<string> Weapons)
	{
		AdCategories.IS category;
		if (LoadingManager.ActiveScene == "Main Menu")
			category = AdCategories.IS.WEAPON_SELECT_MM;
		else
			category = AdCategories.IS.WEAPON_SELECT_GP;

		int count = 0;

		// Log weapon on each slot
		for (int i = 0; i < Weapons.Count; i++)
		{
			if (Weapons[i] != null)
			{
				count++;
				// Send for each slot the equiped weapon name only on its corresponding
				// slot, the other slots are left with "empty" string.
				EventBuilder.Build(category, AdActions.IS.FIGHT_SLOT, AdLabels.IS.ROUND, AdValues.IS.DEFAULT, new Dictionary<string, object>{
					{ "weapon-name", Weapons[i] },
					{ "selected-slot", (i + 1).ToString() },
					});
			}
			else
			{
				EventBuilder.Build(category, AdActions.IS.FIGHT_SLOT, AdLabels.IS.ROUND, AdValues.IS.DEFAULT, new Dictionary<string, object>{
					{ "weapon-name", "empty" },
					{ "selected-slot", (i + 1).ToString() },
					});
			}
		}

		return count;
	}

	/// <summary>
	/// "_mm" is tested first, so a name containing both suffixes maps to GEMS_MM.
	/// </summary>
	public static ScreenNames.IS GetOverlayShopScreen()
	{
		string lowerClassName = ScreenNames.currentScreen.ToString().ToLower();
		string mmPostFix = "_mm";
		string gpPostFix = "_gp";

		if (FindInName(lowerClassName, mmPostFix))
			return ScreenNames.IS.GEMS_MM;
		else if (FindInName(lowerClassName, gpPostFix))
			return ScreenNames.IS.GEMS_GP;
		else
			return ScreenNames.IS.UNTRACKED;
	}

	// Get Round select overlay screen names by loaded scene
	public static ScreenNames.IS GetRoundSelectScreen(string roundSceneName){
		// The comparison is case-sensitive, so the scene name must contain "Lab", "Sewers" or
		// "GamesCon" with this exact casing.
		if (FindInName(roundSceneName, labs_round))
			return ScreenNames.IS.ROUND_SELECT_LABS_MM;
		else if (FindInName(roundSceneName, sewers_round))
			return ScreenNames.IS.ROUND_SELECT_SEWERS_MM;
		else if (FindInName(roundSceneName, games_con_round))
			return ScreenNames.IS.ROUND_SELECT_GAMES_CON_MM;
		else
			return ScreenNames.IS.UNTRACKED;
	}

	#endregion

	#region EVENTS

	/// <summary>
	/// A static total shared across instances. It is filled by OnIllumiCollected and zeroed after
	/// each send or reset.
	/// </summary>
	static int illumiesCount;

	public static void LogIllumiesCollected(AdCategories.IS cat)
	{
		// Track event
		EventBuilder.Build(
			cat,
			AdActions.IS.ENEMY_KILL_SOFT_EARN,
			AdLabels.IS.SOFT_SOURCE,
			AdValues.IS.CURRENCY,
			new Dictionary<string, object>{
				{ "currency", illumiesCount.ToString() } });

		illumiesCount = 0;
	}

	public static void ResetIllumiCounter()
	{
		illumiesCount = 0;
	}

	/// <summary>
	/// Must be called on an instance before any pickup is counted, because the handler is an
	/// instance method registered on Eve.
	/// </summary>
	public void ListenForIllumiCollection()
	{
		Eve.Listen<E_PlayerCollectedIllumi>(OnIllumiCollected, this);
	}

	void OnIllumiCollected(BaseEvent be)
	{
		E_PlayerCollectedIllumi e = (E_PlayerCollectedIllumi)be;

		if (HasCollectedFromGP())
			illumiesCount += e.IllumiAmount;
	}

	/// <summary>
	/// Counts as gameplay when the scene is Battlelab, SlaughterHouse or Challenges, or when its
	/// lower-case name contains "round".
	/// </summary>
	bool HasCollectedFromGP()
	{
		if (LoadingManager.ActiveScene == "Battlelab" ||
			LoadingManager.ActiveScene == "SlaughterHouse" ||
			LoadingManager.ActiveScene == "Challenges" ||
			FindInName(LoadingManager.ActiveScene.ToLower(), round_key))
		{
			return true;
		}

		return false;
	}

	public static AdCategories.IS GetFlopContolCategory()
	{
		if (LoadingManager.ActiveScene == "Main Menu")
			return AdCategories.IS.SETTINGS_MM;
		else
			return AdCategories.IS.SETTINGS_GP;
	}

	/// <summary>
	/// The category is the current screen's lower-case enum name, not an AdCategories value.
	/// </summary>
	public static void LogEnergyWalletOpen()
	{
		AnalyticsManager.logEvent(
			ScreenNames.currentScreen.ToString().ToLower(),
			AdActions.GetValue(AdActions.IS.CHICKEN_PLUS),
			AdLabels.GetValue(AdLabels.IS.ROUND),
			AdValues.GetValue(AdValues.IS.DEFAULT)
		);
	}

	/// <summary>
	/// Inside a round scene the category is fixed to GEMS_GP; elsewhere it is the current screen's
	/// name.
	/// </summary>
	public static void LogCurrencyWalletOpen()
	{
		if (FindInName(LoadingManager.ActiveScene.ToLower(), round_key))
		{
			AnalyticsManager.logEvent(
				AdCategories.GetValue(AdCategories.IS.GEMS_GP),
				AdActions.GetValue(AdActions.IS.GEMS_PLUS),
				AdLabels.GetValue(AdLabels.IS.ROUND),
				AdValues.GetValue(AdValues.IS.DEFAULT)
			);
		}
		else
		{
			AnalyticsManager.logEvent(
				ScreenNames.currentScreen.ToString().ToLower(),
				AdActions.GetValue(AdActions.IS.GEMS_PLUS),
				AdLabels.GetValue(AdLabels.IS.ROUND),
				AdValues.GetValue(AdValues.IS.DEFAULT)
			);
		}
	}

	#endregion

	#region MAIN MENU ACTIONS

	// WEAPON POP UP
	public static AdActions.IS GetPurchaseWeaponRarity(Rarety weaponRarity)
	{
		switch (weaponRarity)
		{
		case Rarety.COMMON:
			return AdActions.IS.COMMON_SPEND;
		case Rarety.RARE:
			return AdActions.IS.RARE_SPEND;
		case Rarety.LEGENDARY:
			return AdActions.IS.LEGENDARY_SPEND;
		default:
			return AdActions.IS.DEFAULT;
		}
	}

	// PURCHASE MATRIX
	public static AdActions.IS GetLockedOrUnlockedLevel(bool locked, string levelID)
	{
		if (locked)
		{
			switch (levelID)
			{
			case sewersPanelID:
				return AdActions.IS.SEWERS_LOCKED;
			case GCPanelID:
				return AdActions.IS.GAME_CON_LOCKED;
			case SHPanelID:
				return AdActions.IS.SLAUGHTERHOUSE_LOCKED;
			case BLPanelID:
				return AdActions.IS.BATTLELAB_LOCKED;
			}
		}

		switch (levelID)
		{
		case labsPanelID:
			return AdActions.IS.LABS;
		case sewersPanelID:
			return AdActions.IS.SEWERS;
		case GCPanelID:
			return AdActions.IS.GAME_CON;
		case SHPanelID:
			return AdActions.IS.SLAUGHTERHOUSE;
		case BLPanelID:
			return AdActions.IS.BATTLELAB;
		default:
			return AdActions.IS.DEFAULT;
		}
	}

	/// <summary>
	/// Only story gameplay has a game-over category; every other type returns NONE.
	/// </summary>
	public static AdCategories.IS GetGameOverCategory()
	{
		switch (GetGameplayType())
		{
		case gp_story:
			return AdCategories.IS.GAME_OVER_STORY_GP;
		default:
			return AdCategories.IS.NONE;
		}
	}

	// GET ROUND SELECT MENU CATEGORY (FOR BIG ICONS)
	public static AdCategories.IS GetRoundSelectCategory(string roundSceneName)
	{
		if (FindInName(roundSceneName, labs_round))
			return AdCategories.IS.ROUND_SELECT_LABS_MM;
		else if (FindInName(roundSceneName, sewers_round))
			return AdCategories.IS.ROUND_SELECT_SEWERS_MM;
		else if (FindInName(roundSceneName, games_con_round))
			return AdCategories.IS.ROUND_SELECT_GAMES_CON_MM;
		else
			return AdCategories.IS.NONE;
	}

	// MM - WEAPON EQUIP
	public static void WeaponSelect(AdActions.IS action)
	{
		if (LoadingManager.ActiveScene == "Main Menu")
			EventBuilder.Build(AdCategories.IS.WEAPON_EQUIP_MM, action);
		else
			EventBuilder.Build(AdCategories.IS.WEAPON_EQUIP_GP, action);
	}

	public static void WeaponEquip(AdActions.IS action, AdLabels.IS label = AdLabels.IS.DEFAULT, Dictionary<string, object> data = null)
	{
		if (LoadingManager.ActiveScene == "Main Menu")
			EventBuilder.Build(AdCategories.IS.WEAPON_EQUIP_MM, action, label, AdValues.IS.DEFAULT, data);
		else
			EventBuilder.Build(AdCategories.IS.WEAPON_EQUIP_GP, action, label, AdValues.IS.DEFAULT, data);
	}

	/// <summary>
	/// When data is given, the action argument is ignored and a WEAPON_SLOT_SPEND hard-sink
	/// currency event is sent instead.
	/// </summary>
	public static void WeaponSlotUnlock(AdActions.IS action, Dictionary<string, object> data = null)
	{
		if (data != null)
		{
			if (LoadingManager.ActiveScene == "Main Menu")
				EventBuilder.Build(AdCategories.IS.WEP_SLOT_UNLOCK_MM, AdActions.IS.WEAPON_SLOT_SPEND, AdLabels.IS.HARD_SINK, AdValues.IS.CURRENCY, data);
			else
				EventBuilder.Build(AdCategories.IS.WEP_SLOT_UNLOCK_GP, AdActions.IS.WEAPON_SLOT_SPEND, AdLabels.IS.HARD_SINK, AdValues.IS.CURRENCY, data);
		} else {
			if (LoadingManager.ActiveScene == "Main Menu")
				EventBuilder.Build(AdCategories.IS.WEP_SLOT_UNLOCK_MM, action);
			else
				EventBuilder.Build(AdCategories.IS.WEP_SLOT_UNLOCK_GP, action);
		}
	}

	public static void BeastEquip(Dictionary<string, object> data)
	{
		if (LoadingManager.ActiveScene == "Main Menu")
			EventBuilder.Build(AdCategories.IS.BEAST_EQUIP_MM, AdActions.IS.BEAST_EQUIP, data);
		else
			EventBuilder.Build(AdCategories.IS.BEAST_EQUIP_GP, AdActions.IS.BEAST_EQUIP, data);
	}

	#endregion

	#region HELPERS

	/// <summary>
	/// Exact scene names are checked before the "round" search, so the return is battlelab,
	/// slaugtherhouse or story, or empty outside gameplay.
	/// </summary>
	public static string GetGameplayType()
	{
		if (LoadingManager.ActiveScene == "Battlelab")
			return gp_battlelab;
		else if (LoadingManager.ActiveScene == "SlaughterHouse")
			return gp_slaugtherhouse;
		else if (FindInName(LoadingManager.ActiveScene.ToLower(), round_key))
			return gp_story;
		else
			return string.Empty;
	}

	/// <summary>
	/// Returns 1 when the name lacks "round". Otherwise the last character must be a digit, or
	/// int.Parse throws. A 0 means 10, and sewers, convention or tower add 10, 20 or 30. Example:
	/// "sewers_round3" gives 3 + 10 = 13; "tower_round0" gives 10 + 30 = 40.
	/// </summary>
	public static int GetRoundNumber(string name)
	{
		int parsedNumber = 1;

		string key = round_key;
		string postFixSewers = "sewers";
		string postFixConvention = "convention";
		string postFixTower = "tower";

		int roundsPerArea = 10;
		int zero = 0;

		name = name.ToLower();

		if (FindInName(name, key))
		{
			char last = name[name.Length - 1];
			int parsedValue = int.Parse(last.ToString());

			parsedNumber = parsedValue == zero ? roundsPerArea : parsedValue;

			if (FindInName(name, postFixSewers))
			{
				parsedNumber += roundsPerArea;
			}
			else if (FindInName(name, postFixConvention))
			{
				parsedNumber += roundsPerArea * 2;
			}
			else if (FindInName(name, postFixTower))
			{
				parsedNumber += roundsPerArea * 3;
			}
		}

		return parsedNumber;
	}

	/// <summary>
	/// Case-sensitive substring test, so callers lower-case both sides when case can vary.
	/// </summary>
	public static bool FindInName(string name, string query)
	{
		if (name.IndexOf(query) != -1)
			return true;
		return false;
	}

	/// <summary>
	/// Returns the last character when it is a digit, otherwise "_starter". Example: "pack3" gives
	/// "3", "packB" gives "_starter".
	/// </summary>
	public static string GetIDNumber(string ID)
	{
		string idToReturn = "_starter";

		Debug.Log("AnalyticsHelper : GetIDNumber -> " + ID);

		string lastChar = ID[ID.Length - 1].ToString();

		int parseResult;

		if (!int.TryParse(lastChar, out parseResult))
			return idToReturn;
		else
			return lastChar;
	}

	#endregion
}
