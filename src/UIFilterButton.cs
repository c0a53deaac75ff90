/*
 * Marks a filter button as pressed, shows its pressed sprite, raises a static event carrying its
 * filter and logs an analytics event. Resetting restores the sprite saved at Start, which runs
 * after Awake has cached the Button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFilterButton : MonoBehaviour
{
	/// <summary>
	/// Static, so all instances share one subscriber list.
	/// </summary>
	public static event FilterByDelegate Event_FilterApplied;
	public delegate void FilterByDelegate( UIWeaponFilter.Filters filter );
	
	public UIWeaponFilter.Filters filterID;
	bool isPressed = false;
	public bool IsPressed { get { return this.isPressed; } }
	private Sprite unPressedSprite;
	Button button;
	
	private void Awake()
	{
		this.button = GetComponent<Button>();
	}
	
	void Start()
	{
		// Until Start runs, this is null, so an earlier reset would clear the image.
		unPressedSprite = this.button.image.sprite;
	}
	
	public void ButtonPressed()
	{
		this.isPressed = true;
		this.button.image.sprite = this.button.spriteState.pressedSprite;
		if(Event_FilterApplied != null) Event_FilterApplied(this.filterID);
		AnalyticsHelper.WeaponEquip(AdActions.IS.FILTER, 
                                    AdLabels.IS.DEFAULT,
                                    new System.Collections.Generic.Dictionary<string, object>() { 
			                            { "filter-name", filterID.ToString() }
		                            });        
	}
	
	public void ResetButtton()
	{
		this.isPressed = false;
		this.button.image.sprite = unPressedSprite;
	}
}
