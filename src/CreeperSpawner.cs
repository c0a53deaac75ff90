/*
 * Spawns creepers at random spawn points on a timer while active and the round is running, with no
 * more than maxCreepers alive at once. It listens for enemy deaths to free slots and sometimes
 * drop the comic book. Dropping the book pauses spawning; ComicFireIsOff, called from the wizard's
 * turn-fire-off state, resumes spawning and puts out the book's fire.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CreeperSpawner : MonoBehaviour, EventListener
{
	public bool isActive = false;
	public int maxCreepers = 10;
	public int dropPercentage = 10;
	public CreeperBrain creeperPrefab;
    public float spawnRate = 3.0f;
    public ComicBook comicBook;

    private CaptainWizard wizard;
	private float timer;
	/// <summary>
	/// Tracks live creepers for the cap; each entry is removed when its death event arrives.
	/// </summary>
	private List<EnemyBase> spawnedCreepers = new List<EnemyBase>();

    private void Awake()
    {
		Eve.Listen<E_EnemyDied>(EnemyDied, this);
    }

    private void Update()
    {
		if (!GameSceneManager.GameIsPaused)
		{
			if (GameSceneManager.GameState == RoundState.GAME_STARTED)
			{
				if (isActive)
				{
					timer += Time.deltaTime;
					// With spawnRate 3, a spawn is tried once the timer passes 3 seconds, and the
					// timer restarts even when the cap blocks the spawn.
					if (timer > spawnRate)
					{
						SpawnCreeper();
						timer = 0;
					}
				}
			}
		}
    }

	public void Init(CaptainWizard captain)
	{
		wizard = captain;
	}

	public void ActivateSpawning()
	{
		isActive = true;
	}

	public void SpawnCreeper()
	{
        if (spawnedCreepers.Count < maxCreepers)
		{
			var point = GameSceneManager.Instance.SpawnPointsManager.GetRandomPointBasedOnLevelSetup();
			var creep = Instantiate(creeperPrefab, point.Position, Quaternion.identity) as CreeperBrain;
			creep.spawnPoint = point;
            creep.isActive = true;
			spawnedCreepers.Add(creep);
		}
	}

    public void ComicFireIsOff()
    {
        isActive = true;
        timer = 0;
        comicBook.TurnFireOff();
    }

    private void EnemyDied(BaseEvent bEvent)
    {
        var myEvent = bEvent as E_EnemyDied;
        // Only creeper deaths free a slot.
        if (myEvent.enemy != null && myEvent.enemy is CreeperBrain)
        {
            spawnedCreepers.Remove(myEvent.enemy);
        }

        // Books drop only from creepers that die where the player can reach them, in fire phases.
        // Random.Range(0, 100) gives 0 to 99, so a dropPercentage of 10 gives an 11 in 100 chance.
        if (myEvent.enemy is CreeperBrain && AIHelper.IsInsidePlayerArea(myEvent.enemy.transform) && (wizard.CurrentPhase == BossBase.BossPhases.PHASE_1 || wizard.CurrentPhase == BossBase.BossPhases.PHASE_3))
        {
            var randomValue = UnityEngine.Random.Range(0, 100);
            if (comicBook != null && !comicBook.comicIsDropped && randomValue <= dropPercentage)
            {
                comicBook.DropComic(myEvent.enemy.transform.position);
                // Spawning stays off until the book's fire is put out.
                isActive = false;
                timer = 0;
            }
        }
    }

}
