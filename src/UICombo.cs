/*
 * Shows the combo counter as "N X" text and fires the Animator trigger that matches the given
 * combo phase.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICombo : MonoBehaviour
{
    private const string Fail = "Fail";
    private const string Start = "Start";
    private const string Increase = "Increase";
    private const string Critical = "Critical";

    public Text comboText;

    private Animator myAnimator;


    void Awake()
    {
        myAnimator = GetComponent<Animator>();
    }

    public void ComboHit(Combo.ComboPhase combo, int count)
    {
        // If this object has no Animator, the call changes nothing, not even the text.
        if (myAnimator != null)
        {
            // For example, count 4 shows "4 X"; the FAIL case below clears the text again.
            comboText.text = count + " X";

            switch (combo)
            {
                case Combo.ComboPhase.START:
                    myAnimator.SetTrigger(Start);
                    break;
                case Combo.ComboPhase.COMBO:
                    myAnimator.SetTrigger(Increase);
                    break;
                case Combo.ComboPhase.FAIL:
                    comboText.text = string.Empty;
                    myAnimator.SetTrigger(Fail);
                    break;
                case Combo.ComboPhase.CRITICAL:
                    myAnimator.SetTrigger(Critical);
                    break;
            }
        }
    }
}
