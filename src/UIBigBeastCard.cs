/*
 * A large beast card filled in by E_BeastSelected events. It starts in the empty state and
 * switches to the beast's details on each selection. Equip saves that beast, then goes back to the
 * previous panel in the main menu or loads the weapon equip panel in any other scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBigBeastCard : MonoBehaviour, EventListener
{
    public Image beastImage;
    public Text beastDescription;
    public Text beastNameComponent;
    public GameObject equipedCard;
    public GameObject unequiped;

    private string beastName;
    
    void Awake()
    {
        // Listening from Awake lets events raised during other objects' Start reach this card.
        Eve.Listen<E_BeastSelected>(Init, this);
    }

    void Start()
    {
        equipedCard.SetActive(false);
        unequiped.SetActive(true);
    }

    public void Init(BaseEvent bEvent)
    {
        var eventBeast = bEvent as E_BeastSelected;
        // The name is kept for Equip, which logs it and saves it.
        beastName = eventBeast.BeastData.beastName;
        beastImage.sprite = eventBeast.BeastData.image;
        beastDescription.text = eventBeast.BeastData.description;
        beastNameComponent.text = eventBeast.BeastData.beastName;

        equipedCard.SetActive(true);
        unequiped.SetActive(false);
    }

    public void Equip()
    {
        AnalyticsHelper.BeastEquip(new System.Collections.Generic.Dictionary<string, object>()
        {
            {"beast-name", beastName}
        });

        GameDataLoader.EquipedBeast(beastName);


        if (LoadingManager.ActiveScene == "Main Menu")
        {
            // If we come from the beast unlock screen, lets go back in Main Menu
            MonoSingleton<MainMenuPanelNavigation>.Instance.OpenPreviousPanel();
        }
        else
        {
            // else lets go to the equip screen
            PanelManager.Instance.LoadPanel("Weapon equip Panel", string.Empty);
        }
    }

}
