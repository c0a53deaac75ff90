/*
 * Beast entries hold a name, description, image and type for display, and a list asset gathers
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BeastsData : ScriptableObject
{
    public string beastName;
    public string description;
    public Sprite image;
    public BeastType beastType;
}

[System.Serializable]
public class BeastsList : ScriptableObject
{
    public List<BeastsData> list = new List<BeastsData>();
}
