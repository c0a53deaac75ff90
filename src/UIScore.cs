/*
 * Keeps a running score and shows it in a text field.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScore : MonoBehaviour
{
    public Text scoreText;

    private int score = 0;


    public int Score
    {
        get { return score; }
    }

    public void IncreaseScore(float damage, int comboCounter)
    {
        // The cast applies only to damage, so 12.7 damage at combo 3 adds 12 × 3 = 36.
        score += (int)damage * comboCounter;
        UpdateUI();
    }

    public void ResetScore()
    {
        score = 0;
        UpdateUI();
    }

    void UpdateUI()
    {
        scoreText.text = score.ToString();
    }
}
