/*
 * Drives the main menu by tapping named UI objects and checks the weapon shop, the weapon box, the
 * daily deal and the box poster against what WeaponDataLoader and GameDataLoader hold. Each class
 * seeds its own gems or illumi in a BeforeStart override. Lookups go through GameObject.Find by
 * scene object names, so a renamed object or prefab breaks these tests even when the game still
 * works. Purchases are checked in the UI, then in the loaders, and where Restart is used, again
 * after a reload from the save.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// In the main menu: today's weapon shop, bought with the player's first gems, the weapon
/// found in the loadout and in the collection on the Weapons tab; the shop's rules, the collection's
/// filter and the not-enough-gems popup, which leads to the gem store.
/// </summary>
public class WeaponShopTests : RoundTest
{
    /// <summary>
    /// GameObject.Find only returns active objects, so this is false both for a name that does not
    /// exist and for one that is hidden.
    /// </summary>
    private static bool Shown(string name)
    {
        GameObject go = GameObject.Find(name);
        return go != null && go.activeInHierarchy;
    }

    /// <summary>
    /// Queried again on every read, so after a panel closes or reopens it reflects the slots
    /// present at that moment; the slots' order is whatever FindObjectsOfType returns.
    /// </summary>
    private static UIWeaponShopSlot[] ShopSlots
    {
        get { return Object.FindObjectsOfType<UIWeaponShopSlot>(); }
    }

    /// <summary>Today's first common weapon in the shop.</summary>
    private static string TodaysCommon
    {
        // The slot object's name is the weapon's id, which the tests tap by and compare with the
        // purchased list; First throws if today's shop has no common slot.
        get { return ShopSlots.First(s => s.Weapon.weaponRarety == Rarety.COMMON).name; }
    }

    [Fact]
    public void ACommonWeaponBoughtWithTheFirstGemsIsEquippedFromTheLoadoutAndShownInTheCollection()
    {
        Tap("Weapons");
        Tap("Weapon Shop");
        // Eight slots, matching the one legendary, three rare and four common counted in the third
        // test.
        Assert.Equal(8, ShopSlots.Length);
        string weapon = TodaysCommon;
        Tap(weapon);
        Assert.Equal(weapon, GameObject.Find("Big Card/Data/Name").GetComponent<Text>().text);
        // A common costs 25 gems, and the balance is 0 right after buying, so the player starts
        // with exactly 25 (25 - 25 = 0).
        Assert.Equal("25", GameObject.Find("Big Card/Buy/Cost").GetComponent<Text>().text);
        Tap("Buy");
        Assert.Equal(0, GameDataLoader.GameData.currentHardCurrency);
        Assert.Contains(weapon, WeaponDataLoader.PurchasedWeapon);
        // unlockedBackground is the slot's owned marker, switched on as soon as the purchase goes
        // through.
        Assert.True(GameObject.Find(weapon).GetComponent<UIWeaponShopSlot>().unlockedBackground.activeSelf);
        Tap("Back");
        Assert.False(Shown("Weapon Shop Panel"));

        Tap("Fight");
        Tap("LABS");
        // A second passes so the round list can load before the round is tapped.
        EngineLoop.Run(1f);
        Tap(Round);
        Tap("Pick Weapon 1");
        // The selection list holds only owned weapons, each named "WS " plus the weapon id, so the
        // one purchase gives exactly one entry.
        Assert.Equal(new[] { "WS " + weapon }, Object.FindObjectsOfType<UIWeaponSelectionSlot>().Select(s => s.name));
        Tap("WS " + weapon);
        Tap("Equip");
        // An equipped weapon leaves the selection list.
        Assert.False(Shown("WS " + weapon));
        Tap("Back");
        Assert.True(Shown("Weapon equip Panel"));
        Assert.Equal(weapon, GameObject.Find("Slot 1/Name").GetComponent<Text>().text);
        // A filled slot hides its own pick button.
        Assert.False(Shown("Pick Weapon 1"));
        Assert.Equal(weapon, GameDataLoader.EquipedWeapons[0]);

        Tap("Back");
        Tap("Back");
        Tap("Weapons");
        UIWeaponCollectionSlot[] collection = Object.FindObjectsOfType<UIWeaponCollectionSlot>();
        Assert.Equal(WeaponDataLoader.GetAllWeapons().Count, collection.Length);
        // The collection has a slot for every weapon, but only owned ones are drawn with a white
        // tint, so exactly one slot is white here.
        Assert.Equal(new[] { weapon + "Slot" }, collection.Where(s => s.weaponImage.color == Color.white).Select(s => s.name));
        Tap(weapon + "Slot");
        Assert.Equal(weapon, GameObject.Find("Collection/Big Card/Data/Name").GetComponent<Text>().text);

        // After a reload the purchase is still there, so it was written to the save and not only
        // kept in memory.
        Restart();
        Assert.Equal(new[] { weapon }, WeaponDataLoader.PurchasedWeapon);
    }

    [Fact]
    public void APickSlidesTheBigCardInInTheShopAndInTheLoadout()
    {
        Tap("Weapons");
        Tap("Weapon Shop");
        string weapon = TodaysCommon;
        // The card's transform is captured before the tap so its slide can be sampled right
        // afterwards.
        RectTransform card = (RectTransform)GameObject.Find("Weapon Shop Panel/Big Card").transform;
        Tap(weapon);
        // One frame after the tap the card is still between its start and its rest position.
        Assert.InRange(card.anchoredPosition.x, 1f, 641f);
        EngineLoop.Run(0.2f);
        // After 0.2 s it rests at x 642.
        Assert.Equal(new Vector2(642f, 0f), card.anchoredPosition);

        Tap("Buy");
        Tap("Back");
        Tap("Fight");
        Tap("LABS");
        EngineLoop.Run(1f);
        Tap(Round);
        Tap("Pick Weapon 1");
        // The selection panel has a Big Card of its own, so the transform is looked up again.
        card = (RectTransform)GameObject.Find("Weapon Selection Panel/Big Card").transform;
        Tap("WS " + weapon);
        Assert.InRange(card.anchoredPosition.x, 1f, 641f);
        EngineLoop.Run(0.2f);
        Assert.Equal(new Vector2(642f, 0f), card.anchoredPosition);
    }

    [Fact]
    public void TodaysShopHasOneLegendaryThreeRareAndFourCommonAnOwnedWeaponCannotBeBoughtAgainAndTooFewGemsOpenNotEnoughGems()
    {
        Tap("Weapons");
        Tap("Weapon Shop");
        string[] today = ShopSlots.Select(s => s.name).ToArray();
        // The eight names are distinct, so no weapon appears twice in one day's shop.
        Assert.Equal(8, today.Distinct().Count());
        // Counts per rarity, in the order legendary, rare, common.
        Assert.Equal(new[] { 1, 3, 4 }, new[] { Rarety.LEGENDARY, Rarety.RARE, Rarety.COMMON }.Select(r => ShopSlots.Count(s => s.Weapon.weaponRarety == r)));
        // With no weapon picked, Buy cannot be pressed.
        Assert.False(GameObject.Find("Big Card/Buy").GetComponent<Button>().interactable);

        string common = TodaysCommon;
        Tap(common);
        Tap("Buy");
        // After a purchase the Buy button stays disabled.
        Assert.False(GameObject.Find("Big Card/Buy").GetComponent<Button>().interactable);
        // Picking the owned weapon again shows the Owned label instead of a usable Buy button.
        Tap(common);
        Button buy = GameObject.Find("Big Card/Buy").GetComponent<Button>();
        Assert.False(buy.interactable);
        Assert.True(GameObject.Find("Big Card/Buy/Owned").GetComponent<Text>().enabled);

        string rare = ShopSlots.First(s => s.Weapon.weaponRarety == Rarety.RARE).name;
        Tap(rare);
        Tap("Buy");
        // The 25 starting gems are gone, so buying a rare fails: the popup opens, nothing is
        // charged and nothing is added.
        Assert.True(Shown("Not Enough Gems Popup(Clone)"));
        Assert.Equal(0, GameDataLoader.GameData.currentHardCurrency);
        Assert.DoesNotContain(rare, WeaponDataLoader.PurchasedWeapon);
        // Buy Gems swaps the popup for the gem store, which lists seven items.
        Tap("Buy Gems");
        Assert.False(Shown("Not Enough Gems Popup(Clone)"));
        Assert.True(Shown("HardCurrencyStore(Clone)"));
        Assert.Equal(7, Object.FindObjectsOfType<HCShopItemRenderer>().Length);
        Tap("Close Store");
        Assert.False(Shown("HardCurrencyStore(Clone)"));

        Tap("Back");
        // The Rare filter shows three rare slots, in the order given.
        Tap("Rare");
        Assert.Equal(new[] { "SLEDGEHAMMERSlot", "SHURIKENSlot", "BASEBALL BATSlot" }, Object.FindObjectsOfType<UIWeaponCollectionSlot>().Select(s => s.name));
        Tap("Weapon Shop");
        // Reopening the shop gives the same weapons in the same order, so the day's selection is
        // fixed.
        Assert.Equal(today, ShopSlots.Select(s => s.name));
        // Ownership still shows after the panel was rebuilt.
        Assert.True(GameObject.Find(common).GetComponent<UIWeaponShopSlot>().unlockedBackground.activeSelf);
    }
}

/// <summary>
/// The weapon box on the Weapons tab, bought with the illumi the player has collected.
/// </summary>
public class WeaponBoxTests : RoundTest
{
    protected override void BeforeStart()
    {
        // With exactly 1000 illumi, which is the poster's target, the first tap opens a box.
        GameDataLoader.IllumiTopUp(1000);
    }

    private static string PosterText
    {
        // The poster's text reads collected/needed illumi.
        get { return GameObject.Find("Weapons Tab/Weapon Box/Illumi").GetComponent<Text>().text; }
    }

    private static string BoxWeapon
    {
        // The weapon shown on the card of the opened box panel.
        get { return GameObject.Find("Weapon Box Panel(Clone)/Card/Name").GetComponent<Text>().text; }
    }

    [Fact]
    public void ABoxOpenedWith1000IllumiGivesAWeaponAndThePosterThenAsksForMore()
    {
        Tap("Weapons");
        Assert.Equal("1000/1000", PosterText);
        Tap("Weapon Box");
        // Opening the box spends the full 1000, so 1000 - 1000 = 0.
        Assert.Equal(0, GameDataLoader.GameData.currentIllumi);
        Assert.Equal(new[] { BoxWeapon }, WeaponDataLoader.PurchasedWeapon);

        Tap("Close");
        // Closing the panel destroys the box.
        Assert.Null(Object.FindObjectOfType<WeaponBox>());
        Assert.Equal("0/1000", PosterText);
        // With 0 of 1000 collected, the tap opens a popup instead of a box.
        Tap("Weapon Box");
        Assert.NotNull(GameObject.Find("Weapon Box Popup(Clone)"));
        Assert.Null(Object.FindObjectOfType<WeaponBox>());
    }

    [Fact]
    public void TheTutorialsGiftCostsNothingAndAWeaponAlreadyOwnedIsPaidInWeaponPointsOfItsRarity()
    {
        // Loading the panel with a weapon argument opens a box for that weapon; one frame lets the
        // panel set itself up.
        PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Weapon Box Panel", "GUITAR");
        EngineLoop.Step(EngineLoop.FrameTime);
        Assert.Equal("GUITAR", BoxWeapon);
        Assert.Equal(new[] { "GUITAR" }, WeaponDataLoader.PurchasedWeapon);
        // The 1000 illumi seeded in BeforeStart are untouched, so this path is free.
        Assert.Equal(1000, GameDataLoader.GameData.currentIllumi);
        Tap("Close");

        // Every weapon is marked as owned, so whatever the box draws is a duplicate.
        WeaponDataLoader.SavePurchasedWeapons(WeaponDataLoader.GetAllWeapons());
        Tap("Weapons");
        Tap("Weapon Box");
        Assert.Equal(0, GameDataLoader.GameData.currentIllumi);
        Rarety rarity = WeaponDataLoader.GetWeaponData(BoxWeapon).weaponRarety;
        // A duplicate is paid in weapon points for its rarity, and the balance equals exactly one
        // duplicate's worth.
        Assert.Equal(WeaponPointsSystem.GetPointsFromRarety(rarity), WeaponPointsSystem.AvailablePoints);
        EngineLoop.Run(4f);
        // After 4 seconds the shield's text on the panel shows the available points.
        Assert.Equal(WeaponPointsSystem.AvailablePoints.ToString(), GameObject.Find("Weapon Box Panel(Clone)/Shield/Points").GetComponent<Text>().text);
        // No weapon is added for a duplicate.
        Assert.Equal(WeaponDataLoader.GetAllWeapons().Count, WeaponDataLoader.PurchasedWeapon.Count);
    }
}

/// <summary>
/// The daily deal, from its poster on the Weapons tab, for a player with 200 gems: today's
/// deal, a weapon drawn by the day, at half its gem price; then, in the next run, a deal set by the
/// remote config (kept from the run before) sells its weapon at its price.
/// </summary>
public class DailyDealTests : RoundTest
{
    protected override void BeforeStart()
    {
        // The balance is saved, so the run starting after BeforeStart begins with 200 gems.
        GameDataLoader.GameData.currentHardCurrency = 200;
        GameDataLoader.GameDataSave();
    }

    private static string TextOf(string path)
    {
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    /// <summary>Buys the deal from its poster; once bought the deal shows it owned.</summary>
    private static void BuyTheDeal(string weapon, string percent, int price, int cost)
    {
        Tap("Weapons");
        Assert.Equal(weapon, TextOf("Weapons Tab/Daily Deal/Name"));
        Assert.Equal(percent, TextOf("Weapons Tab/Daily Deal/Percent"));
        Tap("Daily Deal");
        Assert.Equal(percent, TextOf("Daily Deal Panel/Discount"));
        Assert.Equal(weapon, TextOf("Daily Deal Panel/Card/Name"));
        Assert.Equal(price.ToString(), TextOf("Daily Deal Panel/Price"));
        Assert.Equal(cost.ToString(), TextOf("Daily Deal Panel/Buy/Cost"));
        int gems = GameDataLoader.GameData.currentHardCurrency;
        Tap("Buy");
        Assert.Equal(gems - cost, GameDataLoader.GameData.currentHardCurrency);
        Assert.Equal(weapon, WeaponDataLoader.PurchasedWeapon.Last());
        Assert.Null(GameObject.Find("Daily Deal Panel"));

        Tap("Daily Deal");
        Assert.False(GameObject.Find("Daily Deal Panel/Buy").GetComponent<Button>().interactable);
        Assert.True(GameObject.Find("Daily Deal Panel/Buy/Owned").GetComponent<Text>().enabled);
    }

    [Fact]
    public void TodaysDealIsBoughtAtHalfPriceAndAConfiguredOneAtItsPriceAndEachIsThenShownOwned()
    {
        Tap("Weapons");
        string today = TextOf("Weapons Tab/Daily Deal/Name");
        // The full price comes from the weapon's rarity; the cost is half of it with integer
        // division, so a 25-gem weapon would cost 12.
        int price = HCSystem.HCCostFromRarity(WeaponDataLoader.GetWeaponData(today).weaponRarety);
        BuyTheDeal(today, "50% OFF", price, price / 2);

        // A common weapon not bought yet, its id as the config spells it.
        string configured = today == "GUITAR" ? "KATANA" : "GUITAR";
        // The override is saved to the configuration file before Restart, so the next run loads
        // it; the id is given in lower case while the deal displays it in upper case.
        ConfigurationLoader.Configuration.override_weapon_deal_isOn = true;
        ConfigurationLoader.Configuration.daily_deal_weapon_override = configured.ToLower();
        ConfigurationLoader.Configuration.daily_deal_weapon_override_price = 10;
        MobileSaveLoadManager.SaveData<GameConfiguration>(FileNames.Configuration, ConfigurationLoader.Configuration);
        Restart();
        // The same start sequence the tutorial tests use: 3 s for the title screen, then Start,
        // then 2 s for the menu.
        StartGame();
        EngineLoop.Run(3f);
        Tap("Start Button");
        EngineLoop.Run(2f);
        // A price of 25 sold for 10 shows as 60% off, because (25 - 10) / 25 = 0.6.
        BuyTheDeal(configured, "60% OFF", 25, 10);
    }
}

/// <summary>
/// The poster counts the illumi collected while the Weapons tab is shown, here the monthly
/// pack's reward that comes a second after the Gems tab was first opened.
/// </summary>
public class WeaponBoxPosterTests : RoundTest
{
    protected override void BeforeStart()
    {
        GameDataLoader.IllumiTopUp(500);
        // An active monthly pack whose last award was a day ago, with its counter at 31, makes a
        // reward due on this run.
        GameDataLoader.GameData.monthlyHCActive = new HCShopItemConfigData { ID = HCShopItemType.MONTHLY, ItemName = "Starter Pack", HCAmmount = 300, SCAmmount = 1000 };
        GameDataLoader.GameData.monthlyHCCounter = 31;
        GameDataLoader.GameData.lastMonthlyHCAwarded = System.DateTime.UtcNow.AddDays(-1);
        GameDataLoader.GameDataSave();
    }

    [Fact]
    public void IllumiCollectedWhileThePosterIsShownIsAddedToIt()
    {
        Tap("Gems");
        Tap("Weapons");
        // The 1.5 s wait covers the one second after the Gems tab opened, so the reward is ready
        // before Collect is tapped.
        EngineLoop.Run(1.5f);
        Tap("Collect");
        // 500 seeded plus 1000 collected, the pack's SCAmmount, gives 1500 against the target of
        // 1000.
        Assert.Equal("1500/1000", GameObject.Find("Weapons Tab/Weapon Box/Illumi").GetComponent<Text>().text);
        Tap("Weapon Box");
        // Being over the target, the box opens.
        Assert.NotNull(Object.FindObjectOfType<WeaponBox>());
    }
}
