/// <summary>
/// Gathers fixed string values into five holder classes: names of panels, names of popups, level
/// names, tag names, and outside web, mail and store addresses. None of the classes has methods or
/// state. Other code reads the constants by class-qualified name, so a member name used in two
/// classes, such as WEAPON_BOX or FACEBOOK, gives a different string in each. Every member is
/// const, so its value is fixed at compile time, and code that refers to it sees a change only once
/// that code is rebuilt.
/// </summary>
public class PanelNames
{
    public const string CREDITS = "Credits Panel";
    public const string GAMEOVER = "Game Over Panel";
    public const string SETTINGS = "Settings Panel";
    public const string WEAPON_EQUIP = "Weapon equip Panel";
    public const string WEAPON_BOX = "Weapon Box Panel";
    public const string WEAPON_SELECTION = "Weapon Selection Panel";
    /// <summary>
    /// Unlike every other value in this class, this one lacks the " Panel" suffix, so anything
    /// matching on it must use the text exactly as written here.
    /// </summary>
    public const string BEASTS_EQUIP = "Beasts equip";
    public const string LEVEL_SELECTION = "Level Selection Panel";
    public const string PAUSE = "Pause Panel";
    public const string SUPPORT = "Support Panel";
    public const string TITLE_SCREEN = "Title Screen Panel";
    public const string LEVEL_COMPLETED = "Level Completed Panel";
    public const string LEADERBOARD = "LeaderBoard Panel";
    public const string BATTLE_LAB = "Battle Lab Panel";
    public const string SLAUGHTER_HOUSE = "Slaughter House Panel";
    public const string CHALLENGES = "Challenge Panel";
    public const string MISSIONS = "Missions Panel";
}

public class PopUpNames
{
    public const string RETRY = "Retry Popup";
    public const string RATE_US = "Rate us Popup";
    public const string MISSION_COMPLETE = "Mission complete Popup";
    public const string SOFT_LOADER = "Soft loader Popup";
    public const string LOTTERY_READY = "Lottery ready Popup";
    public const string WHATS_NEXT = "Whats next Popup";
    public const string INTERNET_ERROR = "Internet Error Popup";
    public const string CHALLENGE_FAILED = "Challenge Failed Popup";
    public const string CHALLENGE_COMPLETED = "Challenge Completed Popup";
    public const string OUT_OF_ENERGY = "Out Of Energy Popup";
    public const string FACEBOOK = "Facebook Popup";
    /// <summary>
    /// This differs from PanelNames.WEAPON_BOX only in its suffix. An unqualified WEAPON_BOX inside
    /// either class resolves to that class's own constant.
    /// </summary>
    public const string WEAPON_BOX = "Weapon Box Popup";
    public const string NOT_ENOUGH_GEMS = "Not Enough Gems Popup";
    public const string DAILY_GEM = "Daily Gem Popup";
    /// <summary>
    /// This value ends in "PopUp" with a capital U, unlike the "Popup" used elsewhere in this
    /// class. C# string equality is case-sensitive, so exact matches must keep this spelling.
    /// </summary>
    public const string OVERWRITE_DATA = "Overwrite Data PopUp";
    /// <summary>
    /// The text says "Succeed" where the member name says COMPLETE. Callers get the text, so
    /// anything matched against it must use "Purchase Succeed Popup".
    /// </summary>
    public const string PURCHASE_COMPLETE = "Purchase Succeed Popup";
    public const string PURCHASE_FAILED = "";
    public const string TO_UNLOCK_THIS = "Unlock This By Popup";
    public const string UNLOCK_SLOT = "Unlock Slot Popup";
    public const string FORCE_UPDATE = "Force Update Popup";
    /// <summary>
    /// The stored text speaks of buying chicken, while the member name speaks of energy. Only the
    /// text reaches whatever consumes this value.
    /// </summary>
    public const string BUY_ENERGY = "Buy Chicken Popup";
    public const string INFO_ENEMY_FIRST_TIME_CHARGE = "Info First time enemy charges Popup";
    public const string INFO_FAST_TRAVEL = "Info Fast travel Popup";
    public const string INFO_WEAPON_SELECTION = "Info Weapon Selection Popup";
    public const string TUTORIAL_BEAST_UNLEASHED_BUTTON = "Tutorial Beast Unleashed button Popup";
    public const string TUTORIAL_DEFEAT_ENEMIES = "Tutorial Defeat enemies Popup";
    public const string TUTORIAL_BEAST_BUTTON = "Tutorial Beast button Popup";
    public const string TUTORIAL_JOYSTICK_USE = "Tutorial Joystick use Popup";
    public const string TUTORIAL_HEALTH_INFO = "Tutorial Health info Popup";
    public const string TUTORIAL_LOTTERY = "Tutorial Lottery Popup";
    public const string TUTORIAL_LOTTERY_CARDS = "Tutorial Lottery cards Popup";
    public const string TUTORIAL_LEAVE_SHOP = "Tutorial Leave shop Popup";
    public const string TUTORIAL_BLACK_CARD = "Tutorial Black card Popup";
    public const string TUTORIAL_WEAPON_SWAP = "Tutorial Weapon swap Popup";
    public const string TUTORIAL_WEAPON_DURABILITY = "Tutorial Weapon durability Popup";
    public const string TUTORIAL_WEAPON_BROKEN = "Tutorial Weapon broken Popup";
    public const string TUTORIAL_SPECIAL_WEAPON_APPEAR = "Tutorial Special weapon Popup";
    public const string TUTORIAL_SPECIAL_WEAPON_INFO = "Tutorial Special weapon info Popup";
    public const string TUTORIAL_SPECIAL_WEAPON_EXPLANATION = "Tutorial Special weapon explanation Popup";
    public const string TUTORIAL_SPECIAL_WEAPON_USE = "Tutorial Special weapon use Popup";
	public const string TUTORIAL_FREE_WEAPON  = "Tutorial Free Weapon Popup";

}

public class LevelNames
{
    /// <summary>
    /// These values are upper-case and can hold spaces. For example, GameConvention holds "GAMES
    /// CONVENTION", with a plural GAMES that the member name does not have.
    /// </summary>
    public const string Labs = "LABS";
    public const string Sewers = "SEWERS";
    public const string GameConvention = "GAMES CONVENTION";
}

public class TagNames
{
    public const string Player= "Player";
    public const string Enemy= "Enemy";
    public const string Trap= "Trap";
    public const string Item= "Item";
    public const string Boss= "Boss";
    public const string Area= "Area";
    public const string PickUp = "PickUp";
    /// <summary>
    /// BeastPoint and MainCanvas hold text with a space between the words, while
    /// InteractiveCollider's text has none. String == in C# is ordinal and case-sensitive, so the
    /// spacing and case must match exactly.
    /// </summary>
    public const string BeastPoint = "Beast Point";
    public const string MainCanvas = "Main Canvas";
    public const string InteractiveCollider = "InteractiveCollider";
}

public class SocialLinks
{
    public const string FEEDBACK = "http://links.game-site.example/feedback";
    public const string APPSTORE = "http://links.game-site.example/yesprompt";
    public const string FAQ_URL = "http://www.game-site.example/faq/";
    /// <summary>
    /// This is a bare mail address with no scheme, while every other entry in this class carries
    /// one, such as http, https, itms-apps or market.
    /// </summary>
    public const string SUPPORT_EMAIL = "support@game-site.example";
    public const string TERMS_AND_CONDITIONS_URL = "http://www.game-site.example/terms-of-use/";
    public const string PRIVACY_POLICY_URL = "http://www.game-site.example/privacy-policy/";
    public const string FACEBOOK = "https://www.facebook.com/GamePage";
    public const string TWITTER = "https://twitter.com/gamepage";
    /// <summary>
    /// On iOS the itms-apps scheme opens the App Store app, and on Android the market scheme below
    /// opens Google Play, rather than a web page in a browser.
    /// </summary>
    public const string APPLE_STORE = "itms-apps://itunes.apple.com/app/game/idYOUR_APP_ID";
    public const string GOOGLE_PLAY_STORE = "market://details?id=com.example.game";
}
