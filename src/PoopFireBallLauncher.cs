using UnityEngine;

/// <summary>
/// Spits its fireballs from where it stands toward the player's side, one every fireRate seconds
/// while launching, each at a random height of the player's area. The fireballs are the
/// launcher's children, reused in turn.
/// </summary>
public class PoopFireBallLauncher : MonoBehaviour
{
    public float fireRate = 1.5f;

    private ThrowingWeapon[] fireballs;
    private bool launching;
    private float timer;
    private int index;

    private void Awake()
    {
        fireballs = GetComponentsInChildren<ThrowingWeapon>(true);
    }

    private void Update()
    {
        if (launching && !GameSceneManager.GameIsPaused)
        {
            timer += Time.deltaTime;
            if (timer > fireRate)
            {
                timer = 0;
                LaunchFireball();
            }
        }
    }

    public void LaunchFireballs()
    {
        launching = true;
    }

    public void StopFireBalls()
    {
        launching = false;
    }

    private void LaunchFireball()
    {
        GameSceneManager manager = MonoSingleton<GameSceneManager>.Instance;
        Vector3 dir = manager.Player.transform.position.x < transform.position.x ? Vector3.left : Vector3.right;
        Vector3 start = new Vector3(transform.position.x, Random.Range(manager.ActiveArea.PlayerBounds.min.y, manager.ActiveArea.PlayerBounds.max.y), 0);

        fireballs[index].ThrowWeapon(dir, start, start);
        index = (index + 1) % fireballs.Length;
    }
}
