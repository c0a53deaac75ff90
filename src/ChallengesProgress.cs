/*
 * Serializable saved state for the day: one progress entry per picked challenge plus the claim
 * flag of the final card.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

[Serializable]
[XmlRoot("Completed Missions")]
public class ChallengesProgress
{
    [XmlArray("Challenges")]
    [XmlArrayItem("Challenge")]
    public List<ChallengeData> challenges = new List<ChallengeData>();
    public FinalChallengeCard finalChallenge = new FinalChallengeCard();
}

[Serializable]
public class FinalChallengeCard
{
    public bool claimed = false;
}
