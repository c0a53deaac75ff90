/*
 * Data for one leaderboard row: name, score, FacebookID, scene and an optional picture. All are
 * set by the constructor or the two setters.
 */
using UnityEngine;

public class LeaderboardFBEntry 
{
	public LeaderboardFBEntry()
	{

	}

    public LeaderboardFBEntry(string playerName,int playerScore,string facebookID,string scene)
	{
		Name = playerName;
		Score = playerScore;
		FacebookID = facebookID;
        Scene = scene;
	}

    public string Name
	{
		get; private set;
	}

	public int Score
	{
		get; private set;
	}

	public string FacebookID
	{
		get; private set;
	}

	public Sprite ProfilePicture
	{
		get; private set;
	}

    public string Scene
    {
        get; private set;
    }

    public void SetPicture(Sprite picture)
    {
        ProfilePicture = picture;
    }

	/// <summary>
	/// Replaces the score with no comparison; LeaderBoard calls it only when the new score is
	/// higher.
	/// </summary>
	public void UpdateScore(int score)
	{
		Score = score;
	}
}
