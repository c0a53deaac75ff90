/*
 * Popup shown when gems run short: BuyGems logs a yes event, opens the store and raises the gem
 * warning, while Close logs a no event after the out animation closes it.
 */
using System;
using UnityEngine;

public class NotEnoughGemsPopUp : PopUp
{
    public PopUpAnimation popUpAnimation;

    void Start()
    {
        popUpAnimation.AnimationIn();
    }

    public void BuyGems()
    {
        EventBuilder.Build(AdCategories.IS.NOT_ENOUGH_GEMS_POPUP, AdActions.IS.YES, null);
        HCSystem.ShowStore();
        HCSystem.InProgressHCWarning();
    }
    
    public void Close()
    {
        popUpAnimation.AnimationOut(new Action(ClosePopUp));
    }

    private void ClosePopUp()
    {
        PopUpManager.Instance.ClosePopUp();
        EventBuilder.Build(AdCategories.IS.NOT_ENOUGH_GEMS_POPUP, AdActions.IS.NO, null);
    }

}
