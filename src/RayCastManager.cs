/*
 * Turns left mouse presses and releases into ButtonDown and ButtonUp calls on the RayCastButton
 * hit by a 3D physics ray from the main camera. All input is ignored while Scrolling or Locked is
 * set, and ScrollController drives both flags.
 */
using UnityEngine;

public class RayCastManager : MonoBehaviour {

    private Camera cam;
    public bool Locked;
    public bool Scrolling;

	void Start () {
        Scrolling = false;
        Locked = false;
        cam = Camera.main;        
	}

    void Update()
    {

        if(Scrolling)
        {
            return;
        }

        if (Locked)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            RayCastButton bp = GetButtonUnderPointer();

            if(bp != null)
            {
                bp.ButtonDown();
            }
        }


        if (Input.GetMouseButtonUp(0))
        {
            // The release is raycast again, so ButtonUp goes to whatever button is under the
            // pointer now, which may differ from the pressed one.
            RayCastButton bp = GetButtonUnderPointer();

            if (bp != null)
            {
                bp.ButtonUp();
            }
        }
    }

    public RayCastButton GetButtonUnderPointer()
    {
        Ray ray = cam.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        if(Physics.Raycast(ray, out hit))
        {
            // Returns null both when nothing is hit and when the hit collider's object has no
            // RayCastButton.
            return hit.collider.GetComponent<RayCastButton>();
        }

        return null;
    }
}
