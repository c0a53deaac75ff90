using UnityEngine;

/// <summary>
/// One dot of a progress line between beast nodes: full or empty by the points, and lit while the
/// running light passes it.
/// </summary>
public class WeaponPointConnectionRenderer : MonoBehaviour
{
    private static readonly Color fullColor = Color.white;
    private static readonly Color emptyColor = Color.grey;
    private const float litScale = 1.3f;

    public void SetIsFull(bool isFull)
    {
        GetComponent<SpriteRenderer>().color = isFull ? fullColor : emptyColor;
    }

    public void TurnOn()
    {
        transform.localScale = Vector3.one * litScale;
    }

    public void TurnOff()
    {
        transform.localScale = Vector3.one;
    }
}
