#region Using Directives

using UnityEngine;
using System.Collections.Generic;

#endregion

/// <summary>
/// List of General Events
/// </summary>
public static class E_GenericEventList {

    /// <summary>
    /// Called when ADzone finished fetching data from ADzone online source.
    /// </summary>
    public const string AD_DATA_FETCHED = "onADzoneDataFinished";

    /// <summary>
    /// Called when a scene is loaded
    /// </summary>
    public const string ON_SCENE_LOADED = "onSceneLoaded";
    /// <summary>
    /// Listeners match on the string value, so changing a value cuts senders off from receivers;
    /// the constant names can change freely.
    /// </summary>
    public const string ON_LEAVE_SHOP = "onShopLeft";
    public const string ON_LOTTERY_DRAW = "onLotteryDraw";
    public const string ON_GIFT_RECEIVED = "onGiftReceived";

    /// <summary>
    /// This constant's value is onPlayerRevive, so search by value, not name, to find its handlers.
    /// </summary>
    public const string ON_RESSUSSECTION = "onPlayerRevive";

    public const string TUTORIAL_NEXT_DIALOG = "onNextTutorialDialog";

    public const string TUTORIAL_DIALOG_OVER = "onTutorialDialogOver";

    public const string ON_TUTORIAL_STATE_ENDED = "onTutorialStateEnded";    

    public const string TUTORIAL_HIDE_NEWSPAPER = "onHideNewspaper";

    public const string TUTORIAL_NEWSPAPER_OVER = "onNewspaperOver";

    /// <summary>
    /// OBROTRA is uppercase inside these values; the text must match exactly.
    /// </summary>
    public const string TUTORIAL_OBROTRA_FIRST_HIT = "onOBROTRAFirstHit";

    public const string TUTORIAL_OBROTRA_FIRST_ATTACK = "onOBROTRAFirstAttack";
    
    public const string TUTORIAL_WEAPON_SELECTION = "onTutorialWeaponSelection";
    
    public const string TUTORIAL_SCREEN_CLICK = "onTutorialScreenClicked";
    
    public const string TUTORIAL_BUY_WEAPON = "onTutorialWeaponBought";
    
    public const string TUTORIAL_ACTION_BUTTON = "onTutorialActionButtonPressed";

    public const string COMBO_ZOOM = "onComboZoom";
}
