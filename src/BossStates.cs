/// <summary>
/// The existing comments follow the member they describe rather than precede it.
/// </summary>
public enum BossStates
{
    ACTIVATE,
    // Increase things over time
    WAIT,
    // Does nothing
}
