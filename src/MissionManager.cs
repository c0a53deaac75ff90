using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The in-play counters and checks of the missions that need more than one event; each check
/// counts a step of its mission through MissionDataLoader.
/// </summary>
public class MissionManager
{
    #region Constants
    private static readonly Dictionary<WeaponType, string> weaponKillMissions = new Dictionary<WeaponType, string>
    {
        { WeaponType.FIST, "A7" }, { WeaponType.SHORT, "B1" }, { WeaponType.MEDIUM, "B2" }, { WeaponType.LONG, "C1" }, { WeaponType.THROWABLE, "D1" }
    };

    /// <summary>
    /// Kills each this close after the one before make a streak.
    /// </summary>
    private const float streakSeconds = 2f;
    private const int streakKills = 5;
    private const float lowHealth = 0.25f;
    private const float arenaSurvivalSeconds = 60f;
    private const int battleLabEnemies = 10;
    #endregion

    #region Counters
    /// <summary>
    /// Enemies killed by the current swing, by the current charge attack, by the current swing
    /// with a weapon, and chickens killed by the current charge attack; PlayerCombat resets them.
    /// </summary>
    public static int killedEnemyCounter;
    public static int chargeAttackKilledEnemyCounter;
    public static int killEnemiesWithWeapon;
    public static int killedChickenCounter;

    private static float lastKillTime = float.MinValue;
    private static int streak;
    private static float arenaStartTime;
    private static bool commonWeaponsOnly;
    private static int customEnemiesCount;
    #endregion

    #region Kills
    public static void KillEnemies(WeaponType weaponType)
    {
        string reference;
        if (weaponKillMissions.TryGetValue(weaponType, out reference))
        {
            MissionDataLoader.CheckIfMissionIsCompleted(reference);
        }
    }

    public static void KillEnemiesInBeastMode()
    {
        MissionDataLoader.CheckIfMissionIsCompleted("A8");
    }

    public static void KillEnemiesInLowHealth(float life, float maxLife)
    {
        if (life > 0 && life <= maxLife * lowHealth)
        {
            MissionDataLoader.CheckIfMissionIsCompleted("B3");
        }
    }

    /// <summary>
    /// Called on each death: counts chickens for the charge attack, and a streak of kills each
    /// within streakSeconds of the one before.
    /// </summary>
    public static void KillEnemiesTimerCheck(string enemyName, float time)
    {
        if (enemyName != null && enemyName.Contains("Chicken"))
        {
            killedChickenCounter++;
        }
        streak = time - lastKillTime <= streakSeconds ? streak + 1 : 1;
        lastKillTime = time;
        if (streak == streakKills)
        {
            MissionDataLoader.CheckIfMissionIsCompleted("B5");
            streak = 0;
        }
    }

    /// <summary>
    /// After a swing or a charge attack: several enemies killed at once.
    /// </summary>
    public static void SameTimeKilledEnemiesCheck()
    {
        if (killedEnemyCounter >= 2 || chargeAttackKilledEnemyCounter >= 2)
        {
            MissionDataLoader.CheckIfMissionIsCompleted("A11");
        }
        if (killEnemiesWithWeapon >= 3)
        {
            MissionDataLoader.CheckIfMissionIsCompleted("C3");
        }
        if (killedChickenCounter >= 2)
        {
            MissionDataLoader.CheckIfMissionIsCompleted("B6");
        }
    }

    /// <summary>
    /// At the end of a round: finished on low health.
    /// </summary>
    public static void HealthLowCheck(float health, float maxHealth)
    {
        if (health > 0 && health <= maxHealth * lowHealth)
        {
            MissionDataLoader.CheckIfMissionIsCompleted("B7");
        }
    }
    #endregion

    #region Arena and Battle Lab
    /// <summary>
    /// At the start of a fight in the arena or the Battle Lab: notes whether only common weapons
    /// are equipped, and starts the clock.
    /// </summary>
    public static void CheckForRareWeaponsInArena()
    {
        commonWeaponsOnly = true;
        foreach (string weapon in GameDataLoader.EquipedWeapons)
        {
            WeaponItem item = string.IsNullOrEmpty(weapon) ? null : WeaponDataLoader.WeaponList.Find(w => w.weaponName == weapon);
            if (item != null && item.weaponRarety != Rarety.COMMON)
            {
                commonWeaponsOnly = false;
            }
        }
        ArenaStarted();
    }

    public static void ArenaStarted()
    {
        arenaStartTime = Time.time;
    }

    /// <summary>
    /// At the end of an arena run: survived a minute, and with common weapons only.
    /// </summary>
    public static void ArenaFinished()
    {
        if (Time.time - arenaStartTime >= arenaSurvivalSeconds)
        {
            MissionDataLoader.CheckIfMissionIsCompleted("B8");
            if (commonWeaponsOnly)
            {
                MissionDataLoader.CheckIfMissionIsCompleted("C6");
            }
        }
    }

    public static void InitCustomMissionCheck(List<EnemyEntry> enemies)
    {
        customEnemiesCount = 0;
        foreach (EnemyEntry entry in enemies)
        {
            customEnemiesCount += entry.Count;
        }
    }

    /// <summary>
    /// On a Battle Lab win: beat a big enough selection.
    /// </summary>
    public static void MissionEnemyCheck()
    {
        if (customEnemiesCount >= battleLabEnemies)
        {
            MissionDataLoader.CheckIfMissionIsCompleted("B9");
        }
    }
    #endregion
}
