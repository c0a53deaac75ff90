using UnityEngine;

/// <summary>
/// The button that unleashes the beast, shown while the beast bar is full.
/// </summary>
public class BeastButton : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
