/*
 * Draws one node: its beast, name and tier window sprites, the spend button and the points label,
 * plus the unlock and award animations that the node requests.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponPointNodeRenderer : MonoBehaviour {

	private WeaponPointNode WPNode;
	private Text Label;
	public GameObject MainButton;
	public Animator animator;
	public SpriteRenderer Beast;
	public SpriteRenderer NameSprite;
	public SpriteRenderer WindowFullSprite;
	public SpriteRenderer WindowSmashedSprite;

	public void Init(WeaponPointsRenderData renderData, 
	    WeaponPointsNodeSpriteData nodeSpriteData){
	    
		animator = GetComponent<Animator>();
		
		WPNode = GetComponent<WeaponPointNode>();
		Label = GetComponentInChildren<Text>();

		WindowFullSprite.sprite = nodeSpriteData.WindowFull;
		WindowSmashedSprite.sprite = nodeSpriteData.WindowSmashed;

		Beast.sprite = renderData.BeastSprite;
		NameSprite.sprite = renderData.NameSprite;

		// Nodes already unlocked get the Empty trigger during setup.
		if (WPNode.UserData.Unlocked) {
			animator.SetTrigger ("Empty");
		}
	}	

	void OnInvalidate(){	
		// The spend button shows only on an active node while the player has points; the label
		// reads like 1/3.
		MainButton.SetActive (WPNode.IsActiveNode && WeaponPointsSystem.HasPoints);
		Label.text = string.Format("{0}/{1}", WPNode.UserData.Points, WPNode.GetTotalPoints());
	} 


	public void OnUnlock(){
		animator.SetTrigger("Unlock");
	}

	public void AwardPoint(){
		Vector2 pos = RectTransformUtility.WorldToScreenPoint(Camera.main, transform.position);
		// Starts the flying point 25 pixels left of and above the node's screen position.
		pos.x -= 25;
		pos.y += 25;
		WeaponPointsSystem.AnimateAwardTo(1, pos);
		WPNode.Root.NodeCollectionRenderer.AnimationActive(1.0f);
	}
}
