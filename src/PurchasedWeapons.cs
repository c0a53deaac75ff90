using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The names of the weapons the player owns, saved under "data3".
/// </summary>
[Serializable]
[XmlRoot("PurchasedWeapons")]
public class PurchasedWeapons
{
    public List<string> purchasedItems = new List<string>();
}
