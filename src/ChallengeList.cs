/*
 * Full list of challenge ID assets, which the loader filters at load.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ChallengeList : ScriptableObject
{
    public List<ChallengeID> challenges = new List<ChallengeID>();
}
