/*
 * Keeps up to maxFootBallers footballer enemies in play. Init fills the roster and detaches the
 * spawner from its parent. Every E_EnemyDied event removes a footballer that died and tries to
 * spawn a replacement at a random spawn point. A new footballer starts active only if the round
 * has already started.
 */
using System.Collections.Generic;
using UnityEngine;

public class FootBallerSpawner : MonoBehaviour, EventListener
{
    public FootBallerBrain footBallerPrefab;
    public int maxFootBallers = 3;

    private List<EnemyBase> spawnedFootBallers = new List<EnemyBase>();

    private void Awake()
    {
        Eve.Listen<E_EnemyDied>(EnemyDied, this);
    }

    public void Init()
    {
        for (int i = 0; i < maxFootBallers; i++)
        {
            SpawnFootBaller();
        }
        
        // Detaching means later movement of the former parent no longer moves the spawner.
        transform.SetParent(null);
    }

    public void SpawnFootBaller()
    {
        // The cap also blocks extra spawns when a death that was not a footballer triggers a spawn
        // attempt.
        if (spawnedFootBallers.Count < maxFootBallers)
        {
            SpawnPoint currentPoint = MonoSingleton<GameSceneManager>.Instance.SpawnPointsManager.GetRandomPointBasedOnLevelSetup();
            FootBallerBrain footBaller =
                Instantiate(footBallerPrefab, currentPoint.Position, Quaternion.identity) as FootBallerBrain;
            footBaller.spawnPoint = currentPoint;
            spawnedFootBallers.Add(footBaller);
            
            if (GameSceneManager.GameState == RoundState.GAME_STARTED)
            {
                footBaller.isActive = true;
            }
        }
    }

    private void EnemyDied(BaseEvent bEvent)
    {
        E_EnemyDied enemyDied = bEvent as E_EnemyDied;

        if (enemyDied.enemy != null && enemyDied.enemy is FootBallerBrain)
        {
            spawnedFootBallers.Remove(enemyDied.enemy);
        }

        // This runs for any enemy death, but the cap inside SpawnFootBaller limits the roster to
        // maxFootBallers.
        SpawnFootBaller();
    }
}
