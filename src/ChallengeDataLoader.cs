/*
 * Static store for daily challenges: it lazily reads the IDs marked includeInTheBuild from the
 * ChallengeList resource and the progress saved under CHALLENGE_KEY, and clears that progress when
 * a day has passed since the last login. Every public member except FinalCardClaimed calls
 * ValidateDatabase first, so the first access triggers the load. Per-challenge assets (core, info,
 * backgrounds) are found by the ID's position in the filtered ID list, so those resource lists
 * must be ordered the same way. Each progress change is written back through MobileSaveLoadManager
 * straight away.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ChallengeDataLoader : MonoBehaviour {

    private const string CHALLENGE_KEY = "data9";

	/// <summary>
	/// Filtered at load to entries with includeInTheBuild set; its order gives the index used for
	/// the parallel asset lists.
	/// </summary>
	private static List<ChallengeID> challengeIDs;
	private static ChallengesProgress challengesProgress;
    public static List<ChallengeID> IDs
    {
        get {
            ValidateDatabase();
            return ChallengeDataLoader.challengeIDs; 
        }
    }
    
    /// <summary>
    /// Set only after LoadLevelForce finishes; UnloadDatabase clears it so the next access reloads.
    /// </summary>
    private static bool _isDatabaseLoaded = false;
	/// <summary>
	/// IDs of today's challenges that are not yet claimed; rebuilt by SaveTodaysChallenges and
	/// InitTodaysChallanges.
	/// </summary>
	private static List<string> todaysIDs = new List<string>();

    public static List<string> TodaysIds
    {
        get 
        {
            ValidateDatabase(); 
            return ChallengeDataLoader.todaysIDs;
        }
    }

    /// <summary>
    /// True once today's picks are stored in progress; the new-day reset in LoadLevelForce empties
    /// that list, which makes this false again.
    /// </summary>
    public static bool ChallengesHaveBeenSelected
    {
        get
        {
            ValidateDatabase();
            if (challengesProgress.challenges.Count > 0)
            {
                return true;
            }
            return false;
        }
    }
    public static bool FinalCardHasBeenClaimed
    {
        get
        {
            ValidateDatabase();
            return challengesProgress.finalChallenge.claimed;
        }
    }

    /// <summary>
    /// Needs challengeIDs to exist already, since LoadLevelForce adds into it; ValidateDatabase
    /// creates it before calling here.
    /// </summary>
    public static void LoadDatabase () 
	{
        if (!_isDatabaseLoaded)
        {
			LoadLevelForce();
		    _isDatabaseLoaded = true;
        }
	}

	/// <summary>
	/// Keeps the cleared ID list object, so a later ValidateDatabase reloads into the same list.
	/// </summary>
	public static void UnloadDatabase()
	{
		challengeIDs.Clear();
		challengesProgress.challenges.Clear();
		challengesProgress = null;
		_isDatabaseLoaded = false;
	}

	public static List<string> GetIds() 
	{
        ValidateDatabase();
        List<string> all = new List<string>();
        foreach (var id in challengeIDs)
        {
            all.Add(id.id);
        }
		return all;


	}

    /// <summary>
    /// The ID's position in the filtered list picks the entry from ChallengeListCore; e.g. the
    /// third included ID returns the third core. The list asset is unloaded after the entry is
    /// taken.
    /// </summary>
    public static ChallengeCore GetChallenge(string id)
    {
        ValidateDatabase();
		ChallengeListCore challengeCoresList = Resources.Load("Challenges/ChallengeListCore") as ChallengeListCore;
		var index = 0;
		if (challengeCoresList != null) 
		{
			 index = challengeIDs.FindIndex(item => item.id == id);
		}

		ChallengeCore core = challengeCoresList.challenges[index];
		Resources.UnloadAsset(challengeCoresList);
		return core;
		
    }

    /// <summary>
    /// An unknown ID leaves progress untouched and nothing is saved.
    /// </summary>
    public static void ChallengeIsClaimed(string id)
    {
        ValidateDatabase();
        var item = challengesProgress.challenges.Find(item2 => item2.id == id);
        if (item != null)
        {
            item.claimed = true;
            MobileSaveLoadManager.SaveData(CHALLENGE_KEY, challengesProgress);
        }
    }

    /// <summary>
    /// Reads challengesProgress without ValidateDatabase, so a load must have happened before this
    /// call.
    /// </summary>
    public static void FinalCardClaimed()
    {
        challengesProgress.finalChallenge.claimed = true;
        MobileSaveLoadManager.SaveData(CHALLENGE_KEY, challengesProgress);
    }

    public static bool IsChallengeCompleted(string id)
    {
        ValidateDatabase();
        foreach (var item in challengesProgress.challenges)
        {
            if (item.id == id && item.completed == true)
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsChallengeClaimed(string id)
    {
        ValidateDatabase();
        foreach (var item in challengesProgress.challenges)
        {
            if (item.id == id && item.claimed == true)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Counts the final card as one more item while it is unclaimed; e.g. three picks with one
    /// completed and the final card unclaimed gives 2 + 1 = 3.
    /// </summary>
    public static int UncompletedChallenges()
    {
        ValidateDatabase();
        int uncompetedChallenges = 0;
        foreach (var item in challengesProgress.challenges)
        {
            if (item.completed == false)
            {
                uncompetedChallenges++;
            }
        }
        if (challengesProgress.finalChallenge.claimed == false)
        {
            uncompetedChallenges++;
        }
        return uncompetedChallenges;
    }

    public static int CompletedChallenges()
    {
        ValidateDatabase();
        int completedChallenges = 0;
        foreach (var item in challengesProgress.challenges)
        {
            if (item.completed)
            {
                completedChallenges++;
            }
        }
        return completedChallenges;
    }

	/// <summary>
	/// Same index lookup as GetChallenge, against the ChallengeInfo list asset.
	/// </summary>
	public static ChallengeInfo GetCardChallengeInfo(string id) 
	{
        ValidateDatabase();
        ChallengeInfoList cardsInfoList = Resources.Load("Challenges/ChallengeInfo") as ChallengeInfoList;
        var index = 0;
        if (cardsInfoList != null)
        {
            index = challengeIDs.FindIndex(item => item.id == id);
        }
        return cardsInfoList.challenges[index];
	}

    public static ChallengeBackgrounds GetCardChallengeBackground(string id)
    {
        ValidateDatabase();
        ChallengeBackgroundList backgroundList = Resources.Load("Challenges/ChallengeBackgroundsList") as ChallengeBackgroundList;
        var index = 0;
        if (backgroundList != null)
        {
            index = challengeIDs.FindIndex(item => item.id == id);
        }
        ChallengeBackgrounds background = backgroundList.challenges[index];
        Resources.UnloadAsset(backgroundList);
        return background;
    }

    public static void ChallengeCompleted(string id)
    {
        ValidateDatabase();
        int index= challengesProgress.challenges.FindIndex(item => item.id == id);
        if (index != -1)
        {
            challengesProgress.challenges[index].completed = true;
            MobileSaveLoadManager.SaveData(CHALLENGE_KEY, challengesProgress);
        }
    }

    /// <summary>
    /// todaysIDs is computed first, from the claimed flags in the existing progress. Picks are
    /// stored only when progress holds none, so entries already saved for the day are kept; the
    /// final card is reset to unclaimed and the result is saved.
    /// </summary>
    public static void SaveTodaysChallenges(List<string> selectedIds)
    {
        ValidateDatabase();
        todaysIDs = GetRemainingChallenges(selectedIds);
        if (challengesProgress != null)
        {
            if (challengesProgress.challenges.Count == 0)
            {
                foreach (var id in selectedIds)
                {
                    ChallengeData data = new ChallengeData(id);
                    challengesProgress.challenges.Add(data);
                }
            }
            challengesProgress.finalChallenge.claimed = false;
            MobileSaveLoadManager.SaveData(CHALLENGE_KEY, challengesProgress);
        }
    }

    /// <summary>
    /// Rebuilds todaysIDs from the IDs already saved in progress, dropping the claimed ones.
    /// </summary>
    public static void InitTodaysChallanges() 
    {
        ValidateDatabase();
        List<string> savedIDs = new List<string>();
        foreach (var challenge in challengesProgress.challenges)
        {
            savedIDs.Add(challenge.id);
        }
        todaysIDs = GetRemainingChallenges(savedIDs);
    }

    /// <summary>
    /// Keeps the input order; an ID with no progress entry counts as unclaimed and is kept.
    /// </summary>
    private static List<string> GetRemainingChallenges(List<string> todaysIDs)
    {
        List<string> remainingChallenges = new List<string>();
        for (int i = 0; i < todaysIDs.Count; i++)
        {
            bool claimed = IsChallengeClaimed(todaysIDs[i]);
            if (!claimed)
            {
                remainingChallenges.Add(todaysIDs[i]);
            }
        }
        return remainingChallenges;
    }

    private static void LoadLevelForce()
	{
		//Get all the challenge IDs
		ChallengeList challengeList = Resources.Load("Challenges/ChallengeList") as ChallengeList;
		if (challengeList != null)
		{
			foreach (var challenge in challengeList.challenges)
			{
				if (challenge.includeInTheBuild)
				{
					challengeIDs.Add(challenge);
				}
			}
        }
        // A missing save yields a fresh, empty progress object.
        challengesProgress = MobileSaveLoadManager.LoadData<ChallengesProgress>(CHALLENGE_KEY) as ChallengesProgress;
        if (challengesProgress == null)
        {
            challengesProgress = new ChallengesProgress();
        }
        //Is it a new day?
        DateTime lastDate = GameDataLoader.GameData.lastLoggedInDay;
		// Any positive day count since the last login wipes yesterday's picks and final-card
		// claim, then saves at once so the reset persists.
		if (DateManager.DaysSince(lastDate) > 0)
        {
            //reset the saved Data and Resave
            challengesProgress.challenges.Clear();
            challengesProgress.finalChallenge.claimed = false;
            MobileSaveLoadManager.SaveData(CHALLENGE_KEY, challengesProgress);
        }
        Resources.UnloadAsset(challengeList);
   }
   
	private static void ValidateDatabase() 
    {
        // challengeIDs has to be created here before LoadDatabase runs, because the load fills it.
        if (!_isDatabaseLoaded)
        {
          if (challengeIDs == null)
          {
             challengeIDs = new List<ChallengeID>();
          }
			LoadDatabase();
        }
    }
}
