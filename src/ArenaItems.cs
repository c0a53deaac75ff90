/*
 * Arena entry assets pair an enemy with a sprite and an inclusion flag, and a list asset collects
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ArenaItem : ScriptableObject
{
    public bool isIncludedOnTheArena;
    public EnemyBase enemy;
    public Sprite sprite;

    public string Name
    {
        get
        {
            return enemy.Name;
        }
    }
}

[System.Serializable]
public class ArenaList : ScriptableObject
{
    public List<ArenaItem> enemiesList = new List<ArenaItem>();
}
