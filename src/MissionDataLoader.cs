using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The three active missions, copied from the mission list asset, with their progress saved under
/// FileNames.Missions. A mission that is claimed or skipped makes way for the next one of the list
/// that is neither active nor claimed; when all are claimed, the list starts over.
/// </summary>
public class MissionDataLoader
{
    #region Constants
    private const string missionsDataPath = "Missions/MissionList";
    private const int activeCount = 3;
    #endregion

    #region Properties
    private static List<Mission> missions;
    private static List<Mission> activeMissions;
    private static MissionsProgress progress;

    public static List<Mission> ActiveMissions { get { ValidateDatabase(); return activeMissions; } }

    public static bool HasUnclaimedMissions { get { return GetUnclaimedMissionsCount() > 0; } }
    #endregion

    #region Public Methods
    /// <summary>
    /// Counts one step of the active mission with this reference; true when that step completes
    /// it. An inactive or already completed mission is not counted.
    /// </summary>
    public static bool CheckIfMissionIsCompleted(string reference)
    {
        Mission mission = ActiveMissions.Find(item => item != null && item.reference == reference && !item.completed);
        if (mission == null)
        {
            return false;
        }
        bool completed = mission.MissionIncrease();
        Save();
        return completed;
    }

    public static int GetUnclaimedMissionsCount()
    {
        return ActiveMissions.FindAll(item => item != null && item.completed && !item.claimed).Count;
    }

    /// <summary>
    /// Replaces an open mission (skipped by an ad) with the next one; null when there is none.
    /// </summary>
    public static Mission NewMission(Mission oldMission)
    {
        return Replace(oldMission);
    }

    /// <summary>
    /// Claims a completed mission and replaces it with the next one; null when there is none.
    /// </summary>
    public static Mission MissionCompleted(Mission oldMission)
    {
        MissionClaimed(oldMission);
        return Replace(oldMission);
    }

    /// <summary>
    /// Only a completed mission can be claimed, and only once.
    /// </summary>
    public static void MissionClaimed(Mission mission)
    {
        ValidateDatabase();
        if (mission != null && mission.completed && !mission.claimed)
        {
            mission.claimed = true;
            progress.claimed.Add(mission.reference);
        }
        Save();
    }
    #endregion

    #region Private Methods
    private static Mission Replace(Mission oldMission)
    {
        int index = ActiveMissions.IndexOf(oldMission);
        Mission next = index == -1 ? null : NextMission(oldMission);
        if (next == null)
        {
            return null;
        }
        activeMissions[index] = next;
        Save();
        return next;
    }

    /// <summary>
    /// A fresh copy of the first mission of the list that is not active, not claimed and not the
    /// one being replaced.
    /// </summary>
    private static Mission NextMission(Mission oldMission)
    {
        for (int pass = 0; pass < 2; pass++)
        {
            Mission next = missions.Find(item => item.reference != oldMission.reference
                && !progress.claimed.Contains(item.reference)
                && !activeMissions.Exists(active => active.reference == item.reference));
            if (next != null)
            {
                return Object.Instantiate(next);
            }
            progress.claimed.Clear();
        }
        return null;
    }

    /// <summary>
    /// A completed mission is saved at its target, so it comes back completed.
    /// </summary>
    private static void Save()
    {
        progress.active.Clear();
        progress.progress.Clear();
        foreach (Mission mission in activeMissions)
        {
            progress.active.Add(mission.reference);
            progress.progress.Add(mission.completed ? Mathf.Max(mission.progress, mission.target) : mission.progress);
        }
        MobileSaveLoadManager.SaveData(FileNames.Missions, progress);
    }

    private static void ValidateDatabase()
    {
        if (activeMissions != null)
        {
            return;
        }
        missions = Resources.Load<MissionList>(missionsDataPath).missions.FindAll(item => item.includeInTheBuild);
        progress = MobileSaveLoadManager.LoadData<MissionsProgress>(FileNames.Missions) as MissionsProgress ?? new MissionsProgress();

        activeMissions = new List<Mission>();
        for (int i = 0; i < progress.active.Count; i++)
        {
            Mission saved = missions.Find(item => item.reference == progress.active[i]);
            if (saved != null)
            {
                Mission mission = Object.Instantiate(saved);
                mission.UpdateProgress(progress.progress[i] >= mission.target, false, progress.progress[i]);
                activeMissions.Add(mission);
            }
        }
        foreach (Mission mission in missions)
        {
            if (activeMissions.Count < activeCount && !progress.claimed.Contains(mission.reference) && !activeMissions.Exists(item => item.reference == mission.reference))
            {
                activeMissions.Add(Object.Instantiate(mission));
            }
        }
    }
    #endregion
}
