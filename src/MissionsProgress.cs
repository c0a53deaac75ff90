using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The active missions by reference with their progress (kept in step by index), and the missions
/// already claimed; saved under FileNames.Missions.
/// </summary>
[Serializable]
[XmlRoot("Missions")]
public class MissionsProgress
{
    public List<string> active = new List<string>();
    public List<int> progress = new List<int>();
    public List<string> claimed = new List<string>();
}
