/*
 * Bubble pickup. When the player touches it outside a transformation, the player enters its bubble
 * state and BubbleIsOn is set, which arms the boss's double-damage fast attack. Then the bubble
 * hides itself.
 */
using UnityEngine;

public class CaptainAnimeBubble : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            if (!TransformationController.IsTransformationOn)
            {
                Player player = other.GetComponent<Player>();
                if (player != null)
                {
                    player.EnterBubbleState();
                    CaptainSailorMoon.BubbleIsOn = true;

                    gameObject.SetActive(false);
                }
            }
        }
    }
}
