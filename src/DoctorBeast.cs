/*
 * Heals the player by hitPoints every time more than rate seconds of unpaused time have passed.
 */
using UnityEngine;

public class DoctorBeast : MonoBehaviour
{
	public int hitPoints = 1;
	public float rate = 0.5f;

	private float timer;
	private Player player;

	#region IUnityMessages

	void Start ()
	{
        player = MonoSingleton<GameSceneManager>.Instance.Player as Player;
	}

	void Update ()
	{
	    if (GameSceneManager.GameIsPaused == false)
	    {
	        // Time is not accumulated while the game is paused, so healing halts rather than
	        // bursting on resume.
	        timer += Time.deltaTime;

	        if (timer > this.rate)
	        {
	            this.RegenerateHealth();
	            // Resetting to 0 discards overflow; with rate 0.5 and hitPoints 1 this heals about
	            // 2 points per second at most.
	            timer = 0;
	        }
	    }
	}

	#endregion

	private void RegenerateHealth()
	{
		player.HealthPickedUP(hitPoints);
	}
}
