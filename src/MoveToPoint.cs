using UnityEngine;

/// <summary>
/// Moves this object to point at speed once move is set, and stops there.
/// </summary>
public class MoveToPoint : MonoBehaviour
{
    public bool move;
    public Transform point;
    public float speed = 5;

    private void Update()
    {
        if (move && !GameSceneManager.GameIsPaused)
        {
            if (AIHelper.GetDistance(transform.position, point.position) > 0.1f)
            {
                AIHelper.MoveTowards(transform, point.position, Time.deltaTime, speed);
            }
            else
            {
                move = false;
            }
        }
    }
}
