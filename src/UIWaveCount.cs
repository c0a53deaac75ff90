/*
 * Shows the wave banner text on each wave update event and plays its Animator triggers on a fixed
 * delay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIWaveCount : MonoBehaviour, EventListener
{
    private const string playTrigger = "Play";
    private const string backTrigger = "Back";

    public Text roundText;

    private Animator animator;
    private float deactivateTime = 2f;

    void Awake()
    {
        animator = GetComponent<Animator>();

        Eve.Listen<E_WaveUIUpdate>(SetWaveInfo, this);
    }

    void OnDestroy()
    {
        Eve.CancelListener(this, "UIWaveCount");
    }

    void SetWaveInfo(BaseEvent bEvent)
    {
        E_WaveUIUpdate eEvent = bEvent as E_WaveUIUpdate;

        if (LoadingManager.ActiveScene != "SlaughterHouse")
        {
            // For example, "WAVE 3/10"; the SlaughterHouse scene shows only "WAVE 3" with no
            // total.
            roundText.text = "WAVE " + eEvent.CurrentWave + "/" + eEvent.TotalWaves;
        }
        else 
        {
            roundText.text = "WAVE " + eEvent.CurrentWave;
        }

        // Both coroutines start together, so Play fires 1 s after the event and Back 2 s after it,
        // one second apart.
        StartCoroutine(PlayAnimation(1)); 
        StartCoroutine(ResetAnimation(deactivateTime));
    }

    IEnumerator PlayAnimation(float time)
    {
        yield return new WaitForSeconds(time);
        animator.SetTrigger(playTrigger);
    }

    IEnumerator ResetAnimation(float time)
    {
        yield return new WaitForSeconds(time);
        animator.SetTrigger(backTrigger);
    }
}
