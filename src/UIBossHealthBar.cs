/*
 * Shows a boss name and a fill bar. SetBossName stores the reference hit points that UpdateHealth
 * divides by.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBossHealthBar : PopUp
{
    public Text bossName;
    public Image health;

    private float initialHealth;

    public void Activate(bool activate)
    {
        gameObject.SetActive(activate);
    }

    public void SetBossName(string Name, float hitPoints)
    {
        bossName.text = Name;
        initialHealth = hitPoints;
    }

    public void UpdateHealth(float hp)
    {
        // With initial 200 and hp 50, fill is 1 - 0.25 = 0.75.
        health.fillAmount = 1f - hp / initialHealth;
    }
}
