/*
 * Ordered list of challenge cores, indexed by the loader's filtered ID position.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ChallengeListCore : ScriptableObject
{
    public List<ChallengeCore> challenges = new List<ChallengeCore>();
}
