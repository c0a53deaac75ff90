/*
 * Asset that bundles a challenge's behaviour prefab with the enemy entries to spawn.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ChallengeCore : ScriptableObject {
	public DailyChallenge challenge;
    public List<EntityLevelData> enemyPrefabs= new List<EntityLevelData>();
}
