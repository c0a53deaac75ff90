using UnityEngine;

/// <summary>
/// One tutorial overlay, known by its id to the overlay manager, which opens and closes it.
/// </summary>
public class TutorialOverlayID : MonoBehaviour
{
    public TutoriaOverlayManager.OverlayID ID;

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
