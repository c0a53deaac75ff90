/*
 * Shows the equipped beast's name, image and description, or an empty state when no beast is
 * saved, and lets the player clear that choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBeastEquip : MonoBehaviour
{
    public Text beastName;
    public Text beastDescription;
    public Image beastImage;
    public GameObject equiped;
    public GameObject unEquiped;

    void OnEnable()
    {
        // An empty saved name means no beast is equipped.
        if (!string.IsNullOrEmpty(GameDataLoader.GameData.EquipedBeast))
        {
            BeastsData data = BeastsDataLoader.LoadBeast(GameDataLoader.GameData.EquipedBeast);

            UpdateUI(data);

            equiped.gameObject.SetActive(true);
            unEquiped.gameObject.SetActive(false);
        }
        else
        {
            equiped.gameObject.SetActive(false);
            unEquiped.gameObject.SetActive(true);
        }
    }

    public void UnequipBeast()
    {
        equiped.gameObject.SetActive(false);
        unEquiped.gameObject.SetActive(true);
        // Saving an empty name is what the next OnEnable reads as nothing equipped.
        GameDataLoader.EquipedBeast(string.Empty);

    }

    void UpdateUI(BeastsData data)
    {
        beastName.text = data.beastName;
        beastImage.sprite = data.image;
        beastDescription.text = data.description;
    }
}
