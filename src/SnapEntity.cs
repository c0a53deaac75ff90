using UnityEngine;

/// <summary>
/// Nudges a fighter a short way along one axis, as a hit pushes the attacker in or the target
/// back; the play area's borders still hold.
/// </summary>
public class SnapEntity
{
    public enum SnapAxis
    {
        X,
        Y
    }

    public float snapDistance = 0.5f;

    public void Snap(Transform target, Vector3 direction, SnapAxis axis)
    {
        Snap(target, direction, snapDistance, axis);
    }

    /// <summary>
    /// Only the direction's component on the axis moves the target.
    /// </summary>
    public void Snap(Transform target, Vector3 direction, float distance, SnapAxis axis)
    {
        Vector3 position = target.position;

        if (axis == SnapAxis.X)
        {
            position.x += Mathf.Sign(direction.x) * distance;
        }
        else
        {
            position.y += Mathf.Sign(direction.y) * distance;
        }

        target.position = position;
        AIHelper.CheckBorders(target);
    }
}
