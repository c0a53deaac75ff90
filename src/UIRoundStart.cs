using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The banner that names the level and the round when the round begins, shown for showTime
/// seconds.
/// </summary>
public class UIRoundStart : MonoBehaviour
{
    public GameObject banner;
    public Text levelName;
    public Text roundName;
    public float showTime = 2f;

    void Awake()
    {
        banner.SetActive(false);
    }

    public void SetLevelDetails(string level, string round)
    {
        levelName.text = level;
        roundName.text = round;
    }

    public void PlayRoundStart()
    {
        StopAllCoroutines();
        StartCoroutine(ShowBanner());
    }

    private IEnumerator ShowBanner()
    {
        banner.SetActive(true);
        yield return new WaitForSeconds(showTime);
        banner.SetActive(false);
    }
}
