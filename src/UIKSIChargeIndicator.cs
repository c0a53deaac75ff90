/*
 * Charge fill indicator for two images. While the player faces left, it negates their x scale on
 * enable and again on disable.
 */
using UnityEngine;

public class UIKSIChargeIndicator : MonoBehaviour 
{
    public UnityEngine.UI.Image chargeIndicator;
    public UnityEngine.UI.Image chargeIndicatorBackground;
   
    void OnEnable()
    {
        chargeIndicator.fillAmount = 0;
        if (MonoSingleton<GameSceneManager>.Instance.Player.Direction == Vector3.left)
        {
            Vector3 scale = chargeIndicator.transform.localScale;
            // Both images receive the indicator's scale, so the background's own x scale is
            // replaced, not negated.
            scale.x *= -1;
            chargeIndicator.transform.localScale = scale;
            chargeIndicatorBackground.transform.localScale = scale;
        }
    }

    void OnDisable()
    {
        // The same flip on disable restores the enable-time scale when the player faces left both
        // times.
        if (MonoSingleton<GameSceneManager>.Instance.Player.Direction == Vector3.left)
        {
            Vector3 scale = chargeIndicator.transform.localScale;
            scale.x *= -1;
            chargeIndicator.transform.localScale = scale;
            chargeIndicatorBackground.transform.localScale = scale;
        }
    }

    public void UpdateChargeIndicator(float charge)
    {
        chargeIndicator.fillAmount = charge;
    }
}
