/*
 * Controls the challenge menu: on Awake it either restores today's saved picks or draws three new
 * ones seeded by the day of year and saves them. It then shows either the final-card message or
 * the challenge tabs, depending on whether the final card was claimed, and switches to the message
 * live when the claim event fires.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class ChallengesManager : MonoBehaviour {

	public Text finalText;
	public ChallengesTabManager tabManager;

	private void Awake() 
	{
            if (ChallengeDataLoader.ChallengesHaveBeenSelected)
            {
				ChallengeDataLoader.InitTodaysChallanges();
            }
            else
            {
                List<string> selectedIDs = new List<string>();
                // Seeding with the day of year makes the draw repeat the same three picks for the
                // same day and ID list.
                int seed = DateManager.DayOfYear();
                selectedIDs = this.SelectTodaysChallenges(seed);
                ChallengeDataLoader.SaveTodaysChallenges(selectedIDs);
            }
	}

    private void OnEnable()
    {
        ChallengeFinalCard.Event_ChallengeGemsClaimed += ChallengeFinalCard_Event_ChallengeGemsClaimed;
    }

    private void Start()
    {
        if (ChallengeDataLoader.FinalCardHasBeenClaimed)
        {
			this.finalText.gameObject.SetActive(true);
        	this.tabManager.gameObject.SetActive(false);
        }
        else
        {
			this.finalText.gameObject.SetActive(false);
        	this.tabManager.gameObject.SetActive(true);
        }
        
    }

    private void OnDisable()
    {
        ChallengeFinalCard.Event_ChallengeGemsClaimed -= ChallengeFinalCard_Event_ChallengeGemsClaimed;
    }

    private List<string> SelectTodaysChallenges(int seed) 
	{
		
        System.Random rand = new System.Random(seed);
		List<string> challenges = ChallengeDataLoader.GetIds();
		List<string> selectedId = new List<string>();
	
        // Each pick is removed from the pool, so the three IDs differ, and the pool needs at least
        // three IDs; e.g. five IDs are drawn from ranges of 5, then 4, then 3.
        for (int i = 0; i < 3; i++) 
		{
         int x = rand.Next(0, challenges.Count);
         selectedId.Add(challenges[x]);
	     challenges.RemoveAt(x);
        }    	
		return selectedId;
	}

    private void ChallengeFinalCard_Event_ChallengeGemsClaimed()
    {
        this.finalText.gameObject.SetActive(true);
        this.tabManager.gameObject.SetActive(false);
    }
}
