using System;

/// <summary>
/// The player's progress on one node of the beast tree: points spent and whether its beast is
/// unlocked.
/// </summary>
[Serializable]
public class WeaponPointUserData
{
    public string Name;
    public BeastType ID;
    public int Points;
    public bool Unlocked;
}
