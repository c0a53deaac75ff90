using UnityEngine;

/// <summary>
/// Counts the player's hits in a row. A hit more than comboTimeout seconds after the last one
/// starts a new combo; every third hit is critical and hits harder. The animation counter runs
/// from 0 to MaxHitCombo and then starts again.
/// </summary>
public class Combo
{
    public enum ComboPhase
    {
        START,
        COMBO,
        CRITICAL,
        FAIL
    }

    public delegate void ComboDelegate();

    public event ComboDelegate ComboSuccess;
    public event ComboDelegate ComboFailed;

    public float comboTimeout = 1.5f;
    public float criticalMultiplier = 1.2f;

    private int comboCount;
    private int comboCountForAnimation;
    private bool hasMaxHitCombo = true;
    private int maxHitCombo = 17;
    private float lastHitTime;

    public int ComboCount { get { return comboCount; } }
    public int ComboCountForAnimation { get { return comboCountForAnimation; } }
    public int MaxHitCombo { get { return maxHitCombo; } }

    /// <summary>
    /// Without a maximum the animation counter follows the combo count.
    /// </summary>
    public void SetMaxHitCombo(bool hasMax, int max)
    {
        hasMaxHitCombo = hasMax;
        maxHitCombo = max;
    }

    public void ComboIncrease()
    {
        comboCount++;

        if (!hasMaxHitCombo)
        {
            comboCountForAnimation = comboCount;
        }
        else if (comboCountForAnimation >= maxHitCombo)
        {
            comboCountForAnimation = 0;
        }
        else
        {
            comboCountForAnimation++;
        }

        lastHitTime = Time.time;

        if (ComboSuccess != null)
        {
            ComboSuccess();
        }
    }

    /// <summary>
    /// Breaks the combo once comboTimeout has passed since the last hit.
    /// </summary>
    public void ComboFailCheck()
    {
        if (comboCount > 0 && Time.time - lastHitTime > comboTimeout)
        {
            ComboBreak();
        }
    }

    /// <summary>
    /// A critical hit (every third of the combo) multiplies the damage; other hits keep it.
    /// </summary>
    public float ApplyDamageMultiplier(float damage)
    {
        if (comboCount > 0 && comboCount % 3 == 0)
        {
            return damage * criticalMultiplier;
        }

        return damage;
    }

    /// <summary>
    /// Ends a running combo, telling the listeners; without one it only clears the counters.
    /// </summary>
    public void ComboBreak()
    {
        bool wasRunning = comboCount > 0;

        comboCount = 0;
        comboCountForAnimation = 0;

        if (wasRunning && ComboFailed != null)
        {
            ComboFailed();
        }
    }
}
