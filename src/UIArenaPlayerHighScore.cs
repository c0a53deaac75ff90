/*
 * Shows a player's score and rank; a rank of zero shows only the hash sign with no number.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIArenaPlayerHighScore : MonoBehaviour
{
    public Text playerScore;
    public Text playerPosition;

    public void SetPlayerHighScore(int score,int index)
    {
        playerScore.text = score.ToString();
        if (index != 0)
        {
            playerPosition.text = "#" + index.ToString();
        }
        else
        {
            playerPosition.text = "#";
        }
    }
}
