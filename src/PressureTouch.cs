using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Tells when the beast button is pressed.
/// </summary>
public class PressureTouch : MonoBehaviour, IPointerDownHandler
{
    public delegate void PressureTouchDelegate();
    public static event PressureTouchDelegate Event_PressureTouch;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (Event_PressureTouch != null)
        {
            Event_PressureTouch();
        }
    }
}
