using System;
using System.Xml.Serialization;

/// <summary>
/// Which tutorial parts and one-time hints the player has seen, saved under "data7".
/// </summary>
[Serializable]
[XmlRoot("TutorialData")]
public class TutorialData
{
    public bool tutorialPartOneCompleted;
    public bool tutorialPartTwoCompleted;
    public bool hasShowedLabTutorial;
    public bool hasShowedKatanaTutorial;
    public bool hasShowedBeastButtonInfo;
    public bool hasShowUnleashedBarInfo;
    public bool enemiesHasFirstTimeCharged;
}
