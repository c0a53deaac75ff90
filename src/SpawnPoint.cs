using UnityEngine;

/// <summary>
/// A place at the edge of the play area where enemies come in, and the side it lies on.
/// </summary>
public class SpawnPoint : MonoBehaviour
{
    public SpawnSides SpawnSide;

    public Vector3 Position
    {
        get { return transform.position; }
    }
}
