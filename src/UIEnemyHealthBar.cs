using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bar over an enemy: full at the life it started with, empty at none.
/// </summary>
public class UIEnemyHealthBar : MonoBehaviour
{
    public Image health;

    private float initialHealth;

    public void InitHealth(float life)
    {
        initialHealth = life;
        health.fillAmount = 1f;
    }

    public void UpdateHealth(float life)
    {
        health.fillAmount = initialHealth > 0 ? Mathf.Clamp01(life / initialHealth) : 0f;
    }
}
