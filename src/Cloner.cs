using UnityEngine;

public class Cloner : MonoBehaviour
{
	//Distance between the cloner position and the spawn position
	private const float heightDifference = 0.5f;
	
	public Entity enemy;
	public BossSwitch clonerSwitch;

	private Animator animator;
	private Vector3 spawnPosition;

	public const string activateCloner = "Activate";

	private const string openDoor = "Open";

	void Awake()
	{
		animator = GetComponent<Animator>();
	}

	// Use this for initialization
	void Start()
	{
		// Fixed once here, so later moves don't shift it; a cloner at y 3.0 spawns at y 2.5.
		spawnPosition = transform.position;
		spawnPosition.y -= heightDifference;
	}

	public void GameIsPaused(bool paused)
	{
		if (paused)
		{
			// This also holds back the spawn animation event.
			animator.speed = 0.0f;
		}
		else
		{
			animator.speed = 1.0f;
		}
	}

	public void ActivateTrap()
	{
		PlayAnimation(openDoor);
	}

	public void PlayAnimation(string animation, bool state)
	{
		animator.SetBool(animation, state);
	}

	private void PlayAnimation(string animation)
	{
		animator.SetTrigger(animation);
	}

	/// <summary>
	/// Animation event called to spawn the enemy
	/// </summary>
	private void AnimationEventSpawnEnemy()
	{
		// The enemy must be an EnemyBase, or the cast gives null and the next line throws.
		var enemyInstance = Instantiate(enemy, spawnPosition, Quaternion.identity) as EnemyBase;
		enemyInstance.isActive = true;

		MonoSingleton<GameSceneManager>.Instance.AddEnemyUI(enemyInstance);

		// Make the switch not interactable
		clonerSwitch.DeactivateSwitch();
	}
}
