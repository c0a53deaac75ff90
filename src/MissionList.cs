using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// All missions, in the order they are handed out; only those with includeInTheBuild are used.
/// </summary>
[System.Serializable]
public class MissionList : ScriptableObject
{
    public List<Mission> missions = new List<Mission>();
}
