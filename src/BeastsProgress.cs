using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Points and unlocks of the beast tree, saved under "data8".
/// </summary>
[Serializable]
[XmlRoot("BeastsProgress")]
public class BeastsProgress
{
    public List<WeaponPointUserData> beasts = new List<WeaponPointUserData>();
}
