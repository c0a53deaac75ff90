/*
 * End-of-story popup that animates in on start, then sends the player to the SlaughterHouse scene
 * or, after its out animation, to the main menu.
 */
using UnityEngine;

public class EndOfStory : PopUp
{
    public PopUpAnimation popUpAnimation;

    void Start()
    {
        popUpAnimation.AnimationIn();
    }

    public void WhatsNext()
    {
		LoadingManager.LoadScene("SlaughterHouse");
    }

    public void Close()
    {
        EventBuilder.Build(AdCategories.IS.WHAT_NEXT_POPUP, AdActions.IS.HOME);
        popUpAnimation.AnimationOut(ClosePopUp);
    }

    void ClosePopUp()
    {
		LoadingManager.LoadScene("Main Menu");
    }
}
