/*
 * Exposes the world-space bounds of two assigned 2D box colliders. GameSceneManager uses
 * PlayerBounds to pick random positions and to clamp them.
 */
using UnityEngine;

public class Area : MonoBehaviour
{
    public BoxCollider2D cameraBoundsCollider;
    public BoxCollider2D playerBoundsCollider;

    public Bounds CameraBounds
    {
        get { return cameraBoundsCollider.bounds; }
    }

    public Bounds PlayerBounds
    {
        get { return playerBoundsCollider.bounds; }
    }
}
