using System;

/// <summary>
/// The fixed data of one node of the beast tree; Tier (0 to 3) sets the points it needs.
/// </summary>
[Serializable]
public class WeaponPointConfigData
{
    public BeastType ID;
    public string Name;
    public int Tier;
}
