using UnityEngine;

/// <summary>
/// The warning over an enemy that is charging: shown when the charge starts, hidden when it
/// breaks off.
/// </summary>
public class UIEnemyCharge : MonoBehaviour
{
    public enum ChargeStates
    {
        START,
        BREAK
    }

    public GameObject warning;

    public void ActivateChargingAnimation(ChargeStates state)
    {
        warning.SetActive(state == ChargeStates.START);
    }
}
