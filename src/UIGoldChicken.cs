/*
 * Shows the gold chicken, tinted normal when unlocked and shaded otherwise, with a flare and a
 * reward number as text; this class never turns the flare back off.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGoldChicken : MonoBehaviour
{
    public Color normalColor;
    public Color shadedColor;

    public Image flare;
    public Image Chicken;
     
    public Text rewardText;

    public void SetColor(bool unlock)
    {
        if (unlock)
        {
            Chicken.color = normalColor;
        }
        else
        {
            Chicken.color = shadedColor;
        }
    }
    public void ActivateFlare()
    {
        flare.enabled = true;    
    }

    public void UpdateReward(int reward)
    {
        rewardText.text = reward.ToString();
    }

}
