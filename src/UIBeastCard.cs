using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A beast's small card on the beasts pages: its picture and name. Tapping it selects the beast,
/// which the big beast card then shows.
/// </summary>
public class UIBeastCard : MonoBehaviour
{
    public Image beastImage;
    public Text beastNameComponent;

    private BeastsData beast;

    public void Init(BeastsData data)
    {
        beast = data;
        beastImage.sprite = data.image;
        beastNameComponent.text = data.beastName;
    }

    public void SelectBeast()
    {
        Eve.TriggerEvent(new E_BeastSelected(beast));
    }
}
