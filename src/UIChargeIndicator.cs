/*
 * Charge fill indicator that faces the player's direction on each enable and clears its fill.
 */
using UnityEngine;

public class UIChargeIndicator : MonoBehaviour
{
    public UnityEngine.UI.Image chargeIndicator;
    public UnityEngine.UI.Image chargeIndicatorBackground;

    void OnEnable()
    {
        Vector3 scale = transform.localScale;
        if (MonoSingleton<GameSceneManager>.Instance.Player.Direction == Vector3.left)
        {
            // Sets x to exactly -1 or 1 rather than negating it, so repeated enables never flip it
            // back.
            if (scale.x != -1)
            {
                scale.x = -1;
            }
        }
        else
        {
            if (scale.x != 1)
            {
                scale.x = 1;
            }
        }
        chargeIndicator.fillAmount = 0;
        transform.localScale = scale;
    }

    public void UpdateChargeIndicator(float charge)
    {
        chargeIndicator.fillAmount = charge;
    }
}
