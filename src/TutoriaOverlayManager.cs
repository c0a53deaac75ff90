/*
 * Shows and hides tutorial overlays found among this object's children, each tagged with an
 * OverlayID. OpenOverlay opens every overlay with the given id and closes all others, CloseOverlay
 * closes only the matches, and CloseAll closes each one.
 */
using UnityEngine;

public class TutoriaOverlayManager : MonoSingleton<TutoriaOverlayManager> 
{
	public enum OverlayID
	{
		FIGHT,
		WEAPONS,
		WEAPON_SHOP,
		WEAPON_PURCHASE,
		KATANA,
		PURCHASE_BUTTON,
		LABS,
		ROUND_1,
		SLOT_1,
		EQUIP_KATANA,
		EQUIP_GUITAR,
		EQUIP_BUTTON_KATANA,
		EQUIP_BUTTON_GUITAR,
		BACK,
		START_FIGHT
	}

	TutorialOverlayBehavior overlayBehavior;
	TutorialOverlayID[] ids;

	private void Awake()
	{
		// Passing true includes inactive children, so overlays hidden at start can still be
		// opened.
		ids = GetComponentsInChildren<TutorialOverlayID> (true);
		overlayBehavior = GetComponent<TutorialOverlayBehavior> ();
	}

	public void ButtonPressed(OverlayID id)
	{
		overlayBehavior.overlayAnimator.DoAction ();
	}

	public void OpenOverlay(OverlayID id)
	{
		foreach (TutorialOverlayID i in ids)
		{
			if(i.ID == id)
				i.Open();
			else
				i.Close();
		}
	}

	public void CloseOverlay(OverlayID id)
	{
		foreach (TutorialOverlayID i in ids)
		{
			if(i.ID == id)
				i.Close();
		}
	}

	public void CloseAll()
	{
		foreach (TutorialOverlayID i in ids)
		{
			i.Close();
		}
	}
}
