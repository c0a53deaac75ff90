using UnityEngine;

/// <summary>
/// Keeps the camera on its target (the player unless told otherwise) along x, inside the active
/// area's camera bounds. Min and Max are the corners of what the camera shows.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public static bool cameraFollowsThePlayer = true;

    public Transform Target;
    public float followSpeed = 5f;

    private Camera cam;

    public Vector2 Min
    {
        get { return (Vector2)transform.position - HalfView; }
    }

    public Vector2 Max
    {
        get { return (Vector2)transform.position + HalfView; }
    }

    private Vector2 HalfView
    {
        get { return new Vector2(cam.orthographicSize * cam.aspect, cam.orthographicSize); }
    }

    void Awake()
    {
        cam = GetComponent<Camera>();
        cameraFollowsThePlayer = true;
    }

    void Start()
    {
        if (Target == null && MonoSingleton<GameSceneManager>.Instance.Player != null)
        {
            Target = MonoSingleton<GameSceneManager>.Instance.Player.transform;
        }
    }

    void LateUpdate()
    {
        if (!cameraFollowsThePlayer || Target == null)
        {
            return;
        }

        Bounds bounds = MonoSingleton<GameSceneManager>.Instance.ActiveArea.CameraBounds;
        Vector3 position = transform.position;
        float x = Mathf.Clamp(Target.position.x, bounds.min.x, bounds.max.x);
        position.x = Mathf.Lerp(position.x, x, Mathf.Clamp01(followSpeed * Time.deltaTime));
        transform.position = position;
    }
}
