/*
 * Raises a beast-mode transform event half a second after the special state starts, then spends
 * the charge a second later. The start swaps the right-hand sprite for the left-hand one and plays
 * the summon animation while the coroutine waits.
 */
using System.Collections;
using UnityEngine;

public class CockSock : SpecialWeapons
{
    private const float HATCHING_TIME = 0.5f;

    private void Start()
    {
        weaponDuration = 10.0f;
        skipAttackAnimation = true;
    }

    public override void OnSpecialWeaponStateStart()
    {
        base.OnSpecialWeaponStateStart();
        currentPlayer.weaponManager.rightHand.sprite = leftHand;
        currentPlayer.PlayerAnimator.SetTrigger("SummonCock");
        isActive = true;
        StartCoroutine(SummonCock());
    }

    void SetFXActive(bool state)
    {
        weaponFX.SetActive(state);
        animator.enabled = state;
    }

    IEnumerator SummonCock()
    {
        yield return new WaitForSeconds(HATCHING_TIME);
        Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.ENABLE_COCK));
        isActive = false;
        ChargesCheck();
        yield return new WaitForSeconds(1.0f);
        DecreaseCharges(true);
    }
}
