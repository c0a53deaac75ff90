/*
 * Asset naming one challenge ID and whether the loader includes it.
 */
using UnityEngine;

[System.Serializable]
public class ChallengeID : ScriptableObject
{
    public string id;
    public bool includeInTheBuild = false;
}
