/*
 * Shows the player's illumi total and counts it up smoothly when collection events arrive.
 * OnEnable copies the saved value into both the shown and target values. Each event raises the
 * target and restarts the easing that Update runs.
 */
using UnityEngine;
using TMPro;

public class UIIllumi : MonoBehaviour, EventListener
{
    bool increaseIllumi = false;

    public TextMeshProUGUI illumisText;

    float timePassed = 0.0f;
    public float accelerateTime = 3f;

    float currentIllumi;
    float targetIllumi;

    void Awake()
    {
        Eve.Listen<E_PlayerCollectedIllumi>(IllumiCollected, this);
    }

    void OnEnable()
    {
        currentIllumi = targetIllumi = GameDataLoader.GameData.currentIllumi;
        illumisText.text = currentIllumi.ToString("F0");
    }

    void Update()
    {
        if (increaseIllumi)
        {
            if (currentIllumi < targetIllumi)
            {
                timePassed += Time.deltaTime;
                // The blend fraction grows with timePassed, so with accelerateTime 3 the shown
                // value reaches the target exactly after 3 s. A new pickup resets timePassed and
                // extends the count.
                currentIllumi = Mathf.Lerp(currentIllumi, targetIllumi, timePassed / accelerateTime);
                illumisText.text = currentIllumi.ToString("F0");
            }
            else
            {
                // Writes the exact target once the count has caught up, then stops updating.
                illumisText.text = targetIllumi.ToString("F0");
                increaseIllumi = false;
            }
        }
    }

    void IllumiCollected(BaseEvent bEvent)
    {
        E_PlayerCollectedIllumi eEvent = bEvent as E_PlayerCollectedIllumi;

        increaseIllumi = true;
        timePassed = 0;

        targetIllumi += eEvent.IllumiAmount;
    }

    void UpdateIllumi(BaseEvent bEvent)
    {
        E_UpdateIllumi eEvent = bEvent as E_UpdateIllumi;

        currentIllumi = targetIllumi = eEvent.IllumiAmount;
        illumisText.text = currentIllumi.ToString("F0");
    }
}
