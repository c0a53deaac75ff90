/// <summary>
/// Serializable record pairing a Transform with float min and max values.
/// </summary>
[System.Serializable]
public class AngleLimitNode
{
    public UnityEngine.Transform Transform;
    public float min;
    public float max;
}
