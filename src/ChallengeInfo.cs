/*
 * Asset holding a challenge card's title, description, reward, image and timer flag.
 */
using UnityEngine;

[System.Serializable]
public class ChallengeInfo : ScriptableObject
{
    public string title;
    public string description;
    public int reward;
    public Sprite image;
    public bool hasTimer;
}
