using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The frame of a round leaderboard row, drawn in its level's style.
/// </summary>
public class UIRoundLeaderBoardFrame : MonoBehaviour
{
    public Image frame;
    public Sprite labsFrame;
    public Sprite sewersFrame;
    public Sprite gamesConventionFrame;

    /// <summary>
    /// Takes the level's name as the level list gives it (LABS, SEWERS, GAMES CONVENTION).
    /// </summary>
    public void Init(string levelName)
    {
        switch (levelName)
        {
            case "LABS":
                frame.sprite = labsFrame;
                break;
            case "SEWERS":
                frame.sprite = sewersFrame;
                break;
            case "GAMES CONVENTION":
                frame.sprite = gamesConventionFrame;
                break;
        }
    }
}
