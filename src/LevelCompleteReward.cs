/*
 * Grants the round completion reward and shows it counting down. Awake reads the amount from
 * configuration; Start waits delay seconds, then adds it once, raises the collected event and
 * resets the analytics counter.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using TMPro;

public class LevelCompleteReward : MonoBehaviour {

    public TextMeshProUGUI textComponent;
    public AwardAnimation awardAnimation;
    
    public float delay = 0.3f;
    public float speed = 1;
        
    private int         reward;
    private float       currentIllumi;
    private bool        giveReward;

    private void Awake()
    {
        reward = ConfigurationLoader.Configuration.round_complete_illumi_reward;
        textComponent.text = reward.ToString();

    }

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(delay);
        giveReward = true;
        currentIllumi = reward;
        awardAnimation.AnimateCredit(10, transform.position);

        GameDataLoader.IllumiTopUp(reward);
        Eve.TriggerEvent(new E_PlayerCollectedIllumi(reward));
        AnalyticsHelper.ResetIllumiCounter();
    }

    private void Update()
    {
        if (giveReward)
        {
            // Removes a fraction of what is left each frame: with 100, speed 1 and 60 frames per
            // second, the first frame gives about 98.3. It never reaches 0 exactly, but the text
            // reads 0 once it drops below 0.5.
            currentIllumi = Mathf.Lerp(currentIllumi, 0, Time.deltaTime * speed);
            Render();
        }    
    }

    private void Render()
    {
        textComponent.text = Mathf.RoundToInt(currentIllumi).ToString();     
    }
}
