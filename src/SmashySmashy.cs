/*
 * Daily challenge that spawns numberOfCrates crates at random points in Awake and completes when
 * that many break before the timer ends; the timer ending fails it.
 */
using UnityEngine;

public class SmashySmashy : DailyChallenge {

    public int numberOfCrates;
    public LevelItem cratePrefab;
    public float seconds;
    private int counter;
    private ChallengeTimer timer;

    protected override void Awake() {
        base.Awake();
        // Crates are created in Awake so they exist before Start runs.
        SpawnCrates();
    }

    protected override void Start() {
        base.Start();
        if (timer == null)
        {
            timer = GameObject.FindObjectOfType<ChallengeTimer>();
        }
        timer.SetTimer(this.seconds);
    }
    private void OnEnable() {
        LevelItem.Event_Item_Broke += LevelItem_Event_Item_Broke;
        ChallengeTimer.Event_TimeFinished += ChallengeTimer_Event_TimeFinished;
    }
    
    private void OnDisable() {
        LevelItem.Event_Item_Broke -= LevelItem_Event_Item_Broke;
        ChallengeTimer.Event_TimeFinished -= ChallengeTimer_Event_TimeFinished;
    }

    void SpawnCrates() {
        for (int i = 0; i < numberOfCrates; i++) { 
            LevelItem _item = Instantiate(cratePrefab) as LevelItem;
            _item.transform.SetParent(this.transform);
            Vector2 _positon = AIHelper.GenerateNewPointInArea();
            _item.transform.position = _positon;
        }
    }

    /// <summary>
    /// Counts every LevelItem break event, not only these crates; e.g. with 5 crates, the fifth
    /// break of any item completes the run.
    /// </summary>
    private void LevelItem_Event_Item_Broke(LevelItem item)
    {
        counter++;
        if (numberOfCrates == counter)
        {
            ChallengeCompleted();
        }
    }

    private void ChallengeTimer_Event_TimeFinished()
    {
        ChallengeFailed();
    }
}
