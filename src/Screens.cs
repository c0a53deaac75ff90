/// <summary>
/// Values count from INTRO = 0 with no gaps, so inserting a member shifts every later value, and
/// stored or serialized values would then point to a different screen.
/// </summary>
public enum Screens
{
    // INTRO    
    INTRO,

    // LOGIN
    LOGIN,

    // LOADING
    LOADING,

    // MENU
    MENU,
    MENU_SIGN,
    MENU_PAUSE,
    MENU_SETTINGS,
    MENU_SUPPORT,

    ///SHOP
    SHOP_DEAL,
    SHOP,
    SHOP_ACTIVE_COLLECT,
    SHOP_THROWN,
    SHOP_SHORT,
    SHOP_MEDIUM,
    SHOP_LONG,
    SHOP_FIST,
    SHOP_GOLD,
    SHOP_PACKOPEN,

    // MODES
    CUSTOM,
    SURVIVAL,
    CHALLENGE,

    // COMPLETES
    COMPLETE_SURVIVAL,

    // GAMES
    GAME_SURVIVAL,
    BONUS,

    // GAME PAUSE
    GAME_PAUSE,

    // WEAPONSELECT
    WEAPONSELECT,

    // GAMEOVER
    GAMEOVER_SURVIVAL,
    GAMEOVER_CUSTOM,

    // GAMECOMPLETE
    GAMECOMPLETE_CUSTOM,

    // RATINGS
    RATINGS,
    RATINGS_NO,
    RATINGS_YES,

    // STORY MODE
    GAME_STORY,
    GAMECOMPLETE_STORY,
    GAMEOVER_STORY,

    // USE BY NOTIFICATIONS
    GAMESHOP,
    GAMESHOP_PACKOPEN,

    // WEAPONSELECT > DEAL MESSAGE
    WEAPONSELECT_UNLOCK,

    // TUTORIAL
    TUTORIAL1,
    TUTORIAL2,
    TUTORIAL3
}
