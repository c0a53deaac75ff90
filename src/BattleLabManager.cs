/*
 * Scene controller for the custom battle mode. It builds a list of enemy prefabs from a
 * name-and-count selection, then spawns that list through the base class when SetMode is called.
 * While alive it owns extra manager instances, and on destroy it clears the arena data.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleLabManager : GameSceneManager
{
    public BeastManager beastManager;
    public TransformationController transformationController;

    private List<EnemyBase> customModeEnemies = new List<EnemyBase>();

    protected override void Awake()
    {
        base.Awake();
        // These calls clone the assigned objects rather than using them in place, so each scene
        // load gets its own instances.
        Instantiate(beastManager);
        Instantiate(transformationController);        
    }

    protected void OnDestroy()
    {
        // Clears the arena database so that a later load of this scene starts from empty data.
        ArenaDataLoader.ClearDatabase();
    }

    public override void SetMode()
    {
        SpawnEnemies(customModeEnemies);
    }

    public override void FeedEnemySelection(List<EnemyEntry> enemies)
    {
        // Clearing first means each call replaces the previous selection instead of adding to it.
        customModeEnemies.Clear();
        MissionManager.InitCustomMissionCheck(enemies);
        foreach (EnemyEntry entry in enemies)
        {
            // The lookup matches on the exact object name, and the first match wins.
            EnemyBase selectedEnemy = ArenaDataLoader.EnemiesList.Find(item => item.name == entry.Name);

            if (selectedEnemy != null)
            {
                // The same prefab reference is added Count times. For example, an entry with Count
                // 3 yields three list slots that spawn three separate clones. A Count of 0 or less
                // adds nothing.
                for (int i = 0; i < entry.Count; i++)
                {
                    customModeEnemies.Add(selectedEnemy);
                }
            }
            else
            {
                Debug.LogError(entry.Name + " not found");
            }
        }
    }
}
