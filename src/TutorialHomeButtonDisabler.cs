/*
 * Makes this object's Button non-interactable at Start if the katana tutorial has not been shown
 * yet; otherwise leaves it alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialHomeButtonDisabler : MonoBehaviour
{
    #region MEMBERS
    private Button homeButton;
    #endregion

    void Awake()
    {
        homeButton = GetComponent<Button>();
    }

    void Start ()
    {
        if (homeButton != null && !TutorialDataLoader.TutorialData.hasShowedKatanaTutorial)
        {
            homeButton.interactable = false;
        }
    }
}
