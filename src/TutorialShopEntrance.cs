using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One-shot trigger that hands the player over to the green solo thug scene.
/// </summary>
public class TutorialShopEntrance : MonoBehaviour
{
    bool activatedOneTime;
    Player player;

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (!activatedOneTime && other.tag == "InteractiveCollider")
        {
            player = other.GetComponentInParent<Player>();
            if (player != null)
            {
                MonoSingleton<UIControlsManager>.Instance.ActivateJoystick(false);
                player.StartCoroutine(FlipPlayer());
                // The coroutine runs on the player, so deactivating this object right after start
                // does not stop FlipPlayer before its 0.1 s wait ends.
                gameObject.SetActive(false);
                TutorialManager.Instance.ActivatGreenSoloThug();
                activatedOneTime = true;
            }
        }
    }

    IEnumerator FlipPlayer()
    {
        yield return new WaitForSeconds(0.1f);
        if (player.Direction == Vector3.left)
        {
            player.Flip();
        }
    }
}
