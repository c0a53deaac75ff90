using System.Collections;
using UnityEngine;

/// <summary>
/// The closing scene of tutorial part 3: the cart rolls in with the camera on its point, and once
/// its animation is over the next dialogue starts; the assassins that end the part are brought in
/// and out here.
/// </summary>
public class TutorialAnimPart2 : MonoBehaviour
{
    public EnemyBase[] assasins;
    public Transform cameraPoint;
    public Animator animator;
    public float animationTime = 3f;

    /// <summary>
    /// The assassins appear and fight, or stop and disappear.
    /// </summary>
    public void ActivateAssasins(bool activate)
    {
        foreach (EnemyBase assasin in assasins)
        {
            assasin.gameObject.SetActive(activate);
            assasin.isActive = activate;
        }
    }

    public void StartAnimation()
    {
        animator.SetTrigger("Start");
        StartCoroutine(AnimationFinished());
    }

    private IEnumerator AnimationFinished()
    {
        yield return new WaitForSeconds(animationTime);
        PrefabMonoSingleton<UIDialogs>.Instance.StartDialog(DialogIDs.TutorialPart7);
    }
}
