/*
 * Holds the player's saved game state: settings, counters, currencies and timestamps, with later
 * additions marked OptionalField so older data lacking them can still be read by formatters that
 * honour it. Fields given DateTime.UtcNow are stamped when a new GameData is constructed, not when
 * it is saved. bundleVersionCode is readonly at 21, and ForceUpdate shows its popup when the
 * server's version_code exceeds it.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

/// <summary>
/// Used as a map between XMLSerializer and editable information of the game data save
/// </summary>
[XmlRoot("GameData")]
[Serializable]
public class GameData
{
    #region PERMANENT VARIABLES TO SAVE

    //Versioning.
    public readonly int bundleVersionCode = 21;

    public bool showTutorial = true;

    public bool rightHandedControls = true;

    public bool slotIsUnlocked = false;

    public bool hasShowRateUs = false;

    public bool facebookLiked = false;

    public bool twitterFollowed = false;

    public bool hasAdayPassed = true;

    [OptionalField(VersionAdded = 13)]
    public bool showFacebooKPopup = true;

    public int currentIllumi = 0;

    public int arenaRank = 0;

    public int arenaScore = 0;

    public int cardSwapAdCounter = 0;

    public int missionAdCounter = 0;

    public int slotAdCounter = 0;

    public int megadealCounter = 0; // How many times the mega deal has been shown in the day

    public float musicVolume = 0.72f;

    public float sfxVolume = 0.72f;

    public string weaponDealChosenWeapon = string.Empty;

    public DateTime lastLeaderboardUpdate = DateTime.UtcNow;

    public DateTime lastLoggedInDay = DateTime.UtcNow;

    /// <summary>
    /// Starts one day before construction, so on a new save this time is already a day in the past.
    /// </summary>
    public DateTime freeIllumiDateTime = DateTime.UtcNow.AddDays(-1.0);

    /// <summary>
    /// default(DateTime) is DateTime.MinValue, earlier than any real timestamp.
    /// </summary>
    public DateTime rateUsReminder = default(DateTime);

    public DateTime lastUpdatedTime = default(DateTime);

    #endregion

    #region TEMPORARY VARIABLES TO SAVE

    #region Added version 2

    [OptionalField(VersionAdded = 2)]
    public int energy_system_units = 10;

    [OptionalField(VersionAdded = 2)]
    public DateTime energy_system_LastUse = default(DateTime);

    #endregion

    #region Added version 3

    /// <summary>
    /// Three slots, each null until a weapon name is stored in it.
    /// </summary>
    [OptionalField(VersionAdded = 3)]
    public string[] equipedWeapons = new string[3];

    #endregion

    #region Added version 4

    [OptionalField(VersionAdded = 4)]
    public bool largeWeaponDealShowed = false;

    #endregion

    #region Added version 6

    [OptionalField(VersionAdded = 6)]
    public int currentWeaponsPoints = 0;

    #endregion

    #region Added version 7
    [OptionalField(VersionAdded = 7)]
    public int currentHardCurrency = 25;

    [OptionalField(VersionAdded = 7)]
    public int monthlyHCCounter = 0;

    [OptionalField(VersionAdded = 7)]
    public DateTime lastMonthlyHCAwarded = default(DateTime);

    [OptionalField(VersionAdded = 7)]
    public HCShopItemConfigData monthlyHCActive = null;

    #endregion

    #region Added Version 8
    [OptionalField(VersionAdded = 8)]
    public string EquipedBeast = string.Empty;
    #endregion

    #region Added Version 9
    [OptionalField(VersionAdded = 9)]
    public bool hasPostPonedRateUs = false;
    #endregion

    #region Added Version 10
    [OptionalField(VersionAdded = 10)]
    public bool firstTimeWeaponBox = true;
    #endregion

    #region Added Version 11
    /// <summary>
    /// Has no initializer, so it is null on a new GameData; the CustomDictionary's own key and
    /// value lists exist only once one is constructed.
    /// </summary>
    [OptionalField(VersionAdded = 11)]
    public CustomDictionary<string, object> mAdCaps;
    #endregion

    #region Added Version 12
    /// <summary>
    /// Like freeIllumiDateTime, starts one day before construction.
    /// </summary>
    [OptionalField(VersionAdded = 12)]
    public DateTime watch_video_wait_time = DateTime.UtcNow.AddDays(-1);
    #endregion
    #endregion
}
