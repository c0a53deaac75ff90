/*
 * Switches between two overlapping tabs: the chosen tab moves last among its siblings so it draws
 * on top, and its own button is disabled while the other button is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
public class UILevelCardTabs : MonoBehaviour
{
    public Button challengeButton;
    public Button scoreButton;

    public RectTransform challengeTab;
    public RectTransform scoreTab;

    public void ShowChallengeTab()
    {
        challengeTab.transform.SetAsLastSibling();
        challengeButton.interactable = false;
        scoreButton.interactable = true;
    }
    public void ShowScoreTab()
    {
        scoreTab.transform.SetAsLastSibling();
        scoreButton.interactable = false;
        challengeButton.interactable = true;
    }
}
