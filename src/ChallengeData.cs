using System;

/// <summary>
/// One of today's challenges in the saved progress.
/// </summary>
[Serializable]
public class ChallengeData
{
    public string id;
    public bool completed;
    public bool claimed;

    /// <summary>
    /// For the XmlSerializer.
    /// </summary>
    public ChallengeData()
    {
    }

    public ChallengeData(string id)
    {
        this.id = id;
    }
}
