/// <summary>
/// Lists spawn sides: single edges, one corner, and groupings such as ANY.
/// </summary>
public enum SpawnSides
{
    ANY_EXCEPT_BOTTOM,
    ANY_HORIZONTAL,
    ANY_VERTICAL,
    LEFT,
    RIGHT,
    TOP,
    BOTTOM,
    TOP_RIGHT,
    ANY
}
