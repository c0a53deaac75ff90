/*
 * Slides a top and a bottom UI panel into view and back out with LeanTween, then raises a static
 * event. Start records each panel's starting place as its hidden position and derives the shown
 * one, so Close and Open depend on Start having run. Listeners subscribe to Event_DoorsClosed or
 * Event_DoorsOpened, which fire when the bottom panel's tween completes.
 */
using UnityEngine;

public class TransitionManager : MonoSingleton<TransitionManager> 
{
	//declare game elements
	public RectTransform topPart,bottomPart;
	
	private Vector3 topShowPos,bottomShowPos;
	private Vector3 topHidePos,bottomHidePos;
	
	/// <summary>
	/// Passed to LeanTween as the tween time in seconds, so larger values mean slower moves.
	/// </summary>
	public float speed = 0.5f;

	#region Events and Delegates

	public delegate void TransitionDelegate();

	public static event TransitionDelegate Event_DoorsClosed;

	public static event TransitionDelegate Event_DoorsOpened;

	#endregion
	
	void Start()
	{
		topHidePos = topPart.localPosition;
		bottomHidePos = bottomPart.localPosition;
		
		// Top moves down by its own height and bottom moves up by its own; for example, hidden y
		// 300 with height 200 gives shown y 100.
		topShowPos = new Vector3(topHidePos.x,topHidePos.y-topPart.sizeDelta.y, topHidePos.z);
		bottomShowPos = new Vector3(bottomHidePos.x,bottomHidePos.y+bottomPart.sizeDelta.y, bottomHidePos.z);
	}
	
	//close the transition
	public void Close()
	{
		LeanTween.moveLocalY (topPart.gameObject, topShowPos.y,speed);

		LeanTween.moveLocalY (bottomPart.gameObject, bottomShowPos.y, speed)
			.setOnComplete (TransitionClosed)
				.setEase (LeanTweenType.easeInOutQuad);

	}
	
	public void Open()
	{
		LeanTween.moveLocalY (topPart.gameObject, topHidePos.y,speed);

		LeanTween.moveLocalY (bottomPart.gameObject, bottomHidePos.y, speed)
			.setOnComplete (TransitionOpened)
				.setEase (LeanTweenType.easeInOutQuad);

	}
	
	private void TransitionClosed()
	{
		if (Event_DoorsClosed != null) 
			Event_DoorsClosed ();
	}
	
	private void TransitionOpened()
	{
		if (Event_DoorsOpened != null)
			Event_DoorsOpened ();
	}

}
