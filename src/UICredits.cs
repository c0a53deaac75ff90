/*
 * Scrolls the credits upward at scrollSpeed units per second and doubles the speed while the mouse
 * button or the first touch is held.
 */
using UnityEngine;

public class UICredits : MonoBehaviour
{
    public float scrollSpeed;
    public Transform scrollingCredits;

    private float _initialSpeed;
    private float _fastSpeed;

    void Awake()
    {
        _initialSpeed = scrollSpeed;
        // Both speeds are fixed from the inspector value in Awake; for example, 40 becomes 80
        // while held.
        _fastSpeed = scrollSpeed * 2;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            scrollSpeed = _fastSpeed;
        }
        if (Input.GetMouseButtonUp(0))
        {
            scrollSpeed = _initialSpeed;
        }

        foreach (Touch t in Input.touches)
        {
            // Only the first finger (fingerId 0) changes the speed; other touches are ignored.
            if (t.fingerId == 0)
            {
                if (t.phase == TouchPhase.Began)
                {
                    scrollSpeed = _fastSpeed;
                }
                if (t.phase == TouchPhase.Ended ||
                    t.phase == TouchPhase.Canceled)
                {
                    scrollSpeed = _initialSpeed;
                }
            }
        }

        scrollingCredits.position += new Vector3(0, Time.deltaTime * scrollSpeed, 0);
    }

    public void BackButton()
    {
        PrefabMonoSingleton<PanelManager>.Instance.ClosePanel();
    }
}
