/*
 * Serializable set of four edge values, set together by the constructor in left, right, top,
 * bottom order.
 */
using UnityEngine;

[System.Serializable]
public class Borders{

    public float left, right, top, bottom;

    public Borders(float Left, float Right, float Top, float Bottom)
    {
        this.left = Left;
        this.right = Right;
        this.top = Top;
        this.bottom = Bottom;
    }

}
