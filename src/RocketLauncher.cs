using UnityEngine;

/// <summary>
/// Sends its rockets across the screen, one every fireRate seconds until the set number is out,
/// each from just past a random side of the camera's view. A rocket flies at a random height of
/// the player's area or, homing, at the player's height as it is launched. The rockets are the
/// launcher's children, reused in turn.
/// </summary>
public class RocketLauncher : MonoBehaviour
{
    public float fireRate = 1;
    public float edgeOffset = 2;

    private ThrowingWeapon[] rockets;
    private int rocketsLeft;
    private bool homing;
    private bool launching;
    private float timer;
    private int index;

    private void Awake()
    {
        rockets = GetComponentsInChildren<ThrowingWeapon>(true);
    }

    private void Update()
    {
        if (launching && rocketsLeft > 0 && !GameSceneManager.GameIsPaused)
        {
            timer += Time.deltaTime;
            if (timer > fireRate)
            {
                timer = 0;
                LaunchRocket();
            }
        }
    }

    public void SetLaunchInfo(int numberOfRockets, bool homing)
    {
        rocketsLeft = numberOfRockets;
        this.homing = homing;
    }

    public void LaunchRockets()
    {
        launching = true;
    }

    public void StopSendingRockets()
    {
        launching = false;
    }

    private void LaunchRocket()
    {
        GameSceneManager manager = MonoSingleton<GameSceneManager>.Instance;
        bool fromLeft = Random.Range(0, 2) == 0;
        float x = fromLeft ? manager.CamFollow.Min.x - edgeOffset : manager.CamFollow.Max.x + edgeOffset;
        float y = homing ? manager.Player.transform.position.y : Random.Range(manager.ActiveArea.PlayerBounds.min.y, manager.ActiveArea.PlayerBounds.max.y);
        Vector3 start = new Vector3(x, y, 0);

        rockets[index].ThrowWeapon(fromLeft ? Vector3.right : Vector3.left, start, start);
        index = (index + 1) % rockets.Length;
        rocketsLeft--;
    }
}
