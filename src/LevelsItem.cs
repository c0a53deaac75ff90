/*
 * Level, round and mission records are kept as ScriptableObject assets, and list assets gather
 * each kind. One level's data is split across three assets: progress and setup, a round background
 * image, and the enemy and item prefabs to spawn. Missions count their own progress towards a
 * target, while the other records change only when their fields are assigned.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LevelData : ScriptableObject
{
    public string sceneName = " ";
    public string LevelName = " ";
    public string roundName = " ";

    public bool hasIntro;
    public bool hideControlsAtStart;

    public bool unlocked;
    public bool completed;
    public bool hasItems;
    public bool isBossRound;

    public int playerScore;

    public Vector2 playerStartingPosition = new Vector2(0, 0);
    public bool hidePlayerOnStart;
    public float roundEndDelay = 3.0f;

    public SpawnSides spawnSide;

    /// <summary>
    /// Overwrites the three progress fields together, so callers must pass the current value of any
    /// field they mean to keep.
    /// </summary>
    public void UpdateLevelData(bool Completed, bool Unlocked, int PlayerScore)
    {
        this.completed = Completed;
        this.unlocked = Unlocked;
        this.playerScore = PlayerScore;
    }
}


[System.Serializable]
public class LevelDataImages: ScriptableObject
{
    public Sprite roundImageBackground;
}

[System.Serializable]
public class LevelDataResources : ScriptableObject
{
    public List<EntityLevelData> enemyPrefabs = new List<EntityLevelData>();
    public List<Entity> items = new List<Entity>();
}

[System.Serializable]
public class EntityLevelData
{
    public int count;
    public bool isSeparator;
    public EnemyBase Entity;

    /// <summary>
    /// A call with no arguments picks this constructor over the optional-parameter one, so count
    /// stays 0 rather than 1.
    /// </summary>
    public EntityLevelData()
    {
    }

    /// <summary>
    /// Reached only with an explicit argument; for example, new EntityLevelData(true) makes a
    /// separator entry with count 1.
    /// </summary>
    public EntityLevelData(bool isSeparator = false)
    {
        this.isSeparator = isSeparator;
        this.count = 1;
    }

}

[System.Serializable]
public class LevelList : ScriptableObject
{
    public List<LevelData> levelList = new List<LevelData>();
}

[System.Serializable]
public class LevelListImages : ScriptableObject
{
    public List<LevelDataImages> levelImages = new List<LevelDataImages>();
}

[System.Serializable]
public class LevelListResources : ScriptableObject
{
    public List<LevelDataResources> resourcesList = new List<LevelDataResources>();
}

[System.Serializable]
public class Mission : ScriptableObject
{
    public bool Completed
    {
        get
        {
            return completed;
        }
        
    }

    public bool Claimed
    {
        get
        {
            return claimed;
        }
    }

    public int Progress
    {
        get
        {
            return progress;
        }
    }

    public bool completed;
    public bool claimed;
    public int target = 1;
    public int reward;
    public int progress;
    public string reference;
    public string description;
    public bool includeInTheBuild;


    public void UpdateProgress(bool isCompleted, bool isClaimed, int missionProgress)
    {
        this.claimed = isClaimed;
        this.completed = isCompleted;
        this.progress = missionProgress;
    }

    /// <summary>
    /// Adds one to progress, and sets completed and returns true only on the step where progress
    /// equals target exactly: with target 3, going from 2 to 3 returns true, and going on to 4
    /// returns false while completed stays true.
    /// </summary>
    public bool MissionIncrease()
    {
        return target == ++progress ? completed = true : false;
    }

}

[System.Serializable]
public class RoundEnemyList : ScriptableObject
{
    public List<RoundItem> roundList = new List<RoundItem>();
}

[System.Serializable]
public class RoundItem : ScriptableObject
{
    public int RoundNumber;
    public string roundName;
    private string levelName;

    /// <summary>
    /// Setting the level name rebuilds roundName from RoundNumber, so "Forest" with round 2 gives
    /// "Forest_Round_2"; set RoundNumber first, because changing it later leaves roundName as it
    /// was.
    /// </summary>
    public string LevelName { get { return levelName; } set { levelName = value; roundName = levelName + "_Round_" + RoundNumber.ToString(); } }
    public List<EnemyBase> enemies;
}
