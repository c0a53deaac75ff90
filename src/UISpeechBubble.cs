/*
 * Replaces the bubble's Text content with the given string.
 */
using UnityEngine.UI;
using UnityEngine;

public class UISpeechBubble : MonoBehaviour 
{
    public Text bubble;

    public void UpdateBubbleText(string text)
    {
        bubble.text = text;
    }
}
