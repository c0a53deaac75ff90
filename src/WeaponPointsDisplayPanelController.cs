/*
 * Slides a panel 200 units down into view on Show and back up out of view on Hide. The panel
 * starts hidden.
 */
using UnityEngine;

public class WeaponPointsDisplayPanelController : MonoBehaviour {

	Vector3 StartPos;
	Vector3 EndPos;

	void Start () {
		StartPos = transform.localPosition;
		EndPos = StartPos;
		EndPos.y += 200f;

		transform.localPosition = EndPos;
	}

	public void Show(){				
		LeanTween.moveLocalY (gameObject, StartPos.y, 1).setEase (LeanTweenType.easeOutQuad);
	}

	public void Hide(){
		LeanTween.moveLocalY (gameObject, EndPos.y, 1).setEase (LeanTweenType.easeOutQuad);
	}
}
