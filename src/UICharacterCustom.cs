/*
 * Holds a carousel card's image and display name and lets BattleLab tint it. Awake caches the
 * RectTransform and Image, so SetDetails and ChangeShade depend on Awake having run.
 */
using UnityEngine.UI;
using UnityEngine;

public class UICharacterCustom : MonoBehaviour
{
    public string screenName;
	public bool unlocked;

	private Image characterImage;
	private RectTransform myRectTransform;
 
    public RectTransform MyRectTransform { get { return myRectTransform; } }

    void Awake()
    {
        myRectTransform = (RectTransform)transform;
		characterImage = GetComponent<Image>();
    }

	public void SetDetails(Sprite sprite, string cName)
	{
		characterImage.sprite = sprite;
        screenName = cName;
    }

    public void ChangeShade(Color shade)
    {
        // Image color multiplies the sprite, so white shows it untinted.
        characterImage.color = shade;
    }
}
