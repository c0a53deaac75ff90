using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The currency twin of WeaponPointsAwardAnimation: illumi coins fly from a point to the wallet's
/// icon, one after another over a second; the event tells when the last has landed.
/// </summary>
public class AwardAnimation : MonoBehaviour
{
    public delegate void AwardAnimationCompletedDelegate();
    public static event AwardAnimationCompletedDelegate Event_Animation_Completed;

    public Image IllumiImage;

    private int flying;

    public void AnimateCredit(int coins, Vector3 pos)
    {
        float spread = 1f / coins;
        flying += coins;

        for (int i = 0; i < coins; i++)
        {
            Image coin = Instantiate(IllumiImage, IllumiImage.transform.parent);
            coin.transform.position = pos;
            LeanTween.move(coin.gameObject, IllumiImage.transform.position, 1f).setDelay(spread * i).setEase(LeanTweenType.easeInOutQuad).setOnComplete(OnCoinLanded).setOnCompleteParam(coin);
        }
    }

    void OnCoinLanded(object coin)
    {
        Destroy(((Image)coin).gameObject);

        if (--flying == 0 && Event_Animation_Completed != null)
        {
            Event_Animation_Completed();
        }
    }
}
