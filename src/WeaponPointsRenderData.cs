/*
 * Pairs a beast ID with the sprites its node renderer shows.
 */
using UnityEngine;

[System.Serializable]
public class WeaponPointsRenderData{
	public BeastType ID;
	public Sprite BeastSprite;
	public Sprite NameSprite;
}
