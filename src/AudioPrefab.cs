using System;
using UnityEngine;

/// <summary>
/// A sound as the game names it: its clip and the name it is found by.
/// </summary>
[Serializable]
public class AudioPrefab
{
    public string Name;
    public AudioClip clip;
}
