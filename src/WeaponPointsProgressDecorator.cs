/*
 * Recolours each progress bar's dots for the tier of its target node. Dots that show the first
 * type-one sprite take that tier's type-one sprite, and the rest take the type-two sprite. The
 * tiers must already be set.
 */
using UnityEngine;

public class WeaponPointsProgressDecorator : MonoBehaviour {

	public Sprite[] Type1Sprites;
	public Sprite[] Type2Sprites;

	public void Init () {

		WeaponPointProgress[] progressBar = FindObjectsOfType<WeaponPointProgress>();
		foreach (WeaponPointProgress progress in progressBar) {	
			
			int tier = progress.Target.ConfigData.Tier; 
			// Step through dots
			foreach (WeaponPointConnectionRenderer dot in progress.gameObject.GetComponent<WeaponPointProgressRenderer>().Dots) {						
				dot.GetComponent<SpriteRenderer>().sprite = (
					dot.GetComponent<SpriteRenderer>().sprite == Type1Sprites[0] ? Type1Sprites[tier] : Type2Sprites[tier]
				);
			}
		}
	}
}
