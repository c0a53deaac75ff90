/*
 * A sprite button pressed through RayCastManager. ButtonDown darkens the sprite to 70% grey, fires
 * OnPress and restores full colour 0.3 seconds later through Invoke.
 */
using UnityEngine;
using UnityEngine.Events;

public class RayCastButton : MonoBehaviour
{
    public UnityEvent OnPress;

    void Start()
    {

    }

    public void ButtonDown()
    {
        GetComponent<SpriteRenderer>().color = new Color(0.7f, 0.7f, 0.7f);
        OnPress.Invoke();
        Invoke("RestoreState", 0.3f);

    }

    public void ButtonUp()
    {

    }

    public void ButtonOut()
    {

    }

    void RestoreState()
    {
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);
    }
}
