/*
 * Ordered list of card info assets, indexed by the loader's filtered ID position.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ChallengeInfoList : ScriptableObject
{
    public List<ChallengeInfo> challenges = new List<ChallengeInfo>();
}
