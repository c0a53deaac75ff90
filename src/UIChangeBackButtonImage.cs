/*
 * Swaps this object's Image sprite for backImage when the active scene is the battle lab or the
 * slaughter house. Other scenes keep the original sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChangeBackButtonImage : MonoBehaviour 
{
    public Sprite backImage;

    Image backButtonImage;

    void Awake()
    {
        backButtonImage = GetComponent<Image>();
    }

    void Start()
    {
        if (backButtonImage != null && (LoadingManager.ActiveScene == "Battlelab" || LoadingManager.ActiveScene == "SlaughterHouse"))
        {
            backButtonImage.sprite = backImage;
        }
    }
}
