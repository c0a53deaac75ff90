/*
 * Handles the fade of the scene cover, the node info popup and scroll locking.
 */
using UnityEngine;

public class WeaponPointsNodeCollectionRenderer : MonoBehaviour {

	public CanvasGroup canvasGroup;
	public WeaponPointNodeRoot root;
    public ScrollController scrollController;

	void Awake(){		
		scrollController = GetComponent<ScrollController>();
		root = GetComponentInChildren<WeaponPointNodeRoot>();				
		// The cover starts opaque; Init fades it to clear over one second after a half-second
		// delay.
		canvasGroup.alpha = 1f;
	}

	public void Init(){
		LeanTween.value(gameObject, 1, 0, 1).setOnUpdate(delegate(float val) {
			canvasGroup.alpha = val;
		}).setDelay(0.5f);
	}
    
	public void AnimationActive(float s){
		scrollController.AnimationActive(s);
	}
		
	public void RemoveInfo(){
		// Scrolling unlocks 0.1 s after the popup and card hide, while ShowInfo locks it at once.
		Invoke("EnableScroll",0.1f);
		FindObjectOfType<WeaponPointInfoPopup>().Hide();
		GetComponent<WeaponPointsNodeCollectionController>().canvasController.OnHideCard();
    }
    
    private void EnableScroll(){
        scrollController.Locked = false;
    }


	public void ShowInfo(WeaponPointNode weaponPointNode){
		scrollController.Locked = true;
		FindObjectOfType<WeaponPointInfoPopup>().ShowInfo(weaponPointNode);
		GetComponent<WeaponPointsNodeCollectionController>().canvasController.ShowInfo(weaponPointNode);
	}
}
