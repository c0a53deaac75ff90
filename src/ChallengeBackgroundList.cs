/*
 * Asset types that pair each challenge with a left and a right background sprite, kept in an
 * ordered list.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ChallengeBackgroundList : ScriptableObject {
	
	public List<ChallengeBackgrounds> challenges = new List<ChallengeBackgrounds>();
}

[System.Serializable]
public class ChallengeBackgrounds : ScriptableObject {

    public Sprite leftBackground;
    public Sprite rightBackground;
}
