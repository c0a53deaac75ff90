/*
 * Moves the joystick between two horizontal offsets and makes only one of the two side buttons
 * usable, logging an analytics event each time. The starting side is read once from the saved
 * right-handed setting; after that, Flip toggles only the local copy.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlipControls : MonoBehaviour 
{
    private const float moveValue = 25f;

    public Button leftButton;
    public Button rightButton;

    public Image joystick;

    private bool controlsSide;

    public bool ControlsSide
    {
    	get{ return controlsSide; }
    }


    void Start()
    {
        controlsSide = GameDataLoader.GameData.rightHandedControls;
        FlipImage(controlsSide);
    }

    public void Flip()
    {
        controlsSide = !controlsSide;
        FlipImage(controlsSide);
    }

    void FlipImage(bool toggle)
    {
    	Vector2 pos = joystick.rectTransform.anchoredPosition;

    	// When true (right-handed), the joystick sits at x = -25 and leftButton is usable; when
    	// false, it sits at x = 25 and rightButton is usable. The call from Start also logs an
    	// event.
    	if (toggle)
    	{
    		pos.x = -moveValue;
    		leftButton.interactable = true;
    		rightButton.interactable = false;

    		EventBuilder.Build(AnalyticsHelper.GetFlopContolCategory(), AdActions.IS.SET_CONTROLS_RIGHT);
    	}
    	else
    	{
    		pos.x = moveValue;
    		leftButton.interactable = false;
    		rightButton.interactable = true;

    		EventBuilder.Build(AnalyticsHelper.GetFlopContolCategory(), AdActions.IS.SET_CONTROLS_LEFT);
    	}

    	joystick.rectTransform.anchoredPosition = pos;
    }
}
