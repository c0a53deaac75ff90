using UnityEngine;

/// <summary>
/// Slides a mission card in from the right when it is made, each card delay seconds after the one
/// above it, and out to the left when asked.
/// </summary>
public class UIMissionAnimation : MonoBehaviour
{
    public float time = 0.3f;
    public float delay = 0.1f;
    public float distance = 2000f;

    private RectTransform rectTransform;
    private Vector2 restPosition;

    /// <summary>
    /// The card's place is where it stands when this is called.
    /// </summary>
    public void Init(int index)
    {
        rectTransform = transform as RectTransform;
        restPosition = rectTransform.anchoredPosition;
        rectTransform.anchoredPosition = restPosition + new Vector2(distance, 0f);
        LeanTween.move(rectTransform, restPosition, time).setDelay(index * delay);
    }

    public void AnimationOut()
    {
        LeanTween.move(rectTransform, restPosition - new Vector2(distance, 0f), time);
    }
}
