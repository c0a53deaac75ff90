/*
 * Drags its own transform with the mouse and lets it coast. A press that is not on a RayCastButton
 * starts a drag, each dragging frame adds the mouse delta to Velocity, and every frame Dampen
 * moves, clamps and slows the transform. It shares the RayCastManager on the same object and sets
 * that manager's flags so motion or a lock blocks button presses.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class ScrollController : MonoBehaviour
{
    private Vector3 Velocity;
    private Vector3 LastPosition;
    private Vector3 defPos;

    private Transform target;

    public Vector3 Limit = new Vector3(-16,0f, 0);
    public float DistanceCoefficient = 0.0001f;
    [Range(0, 1)]
    public float Dampening = 0.8f;

    private bool Scrolling;

    private RayCastManager rcm;

    private bool _locked;
    /// <summary>
    /// Any set zeroes momentum, resyncs the mouse reference, mirrors the lock into RayCastManager
    /// and cancels pending Invokes such as AnimationComplete. It needs rcm, which Start assigns.
    /// </summary>
    public bool Locked
    {
        get
        {
            return _locked;
        }
        set
        {
            _locked = value;
            Velocity = Vector3.zero;
            LastPosition = Input.mousePosition;
            rcm.Locked = _locked;
            CancelInvoke();
        }
    }

    void Start()
    {
        rcm = GetComponent<RayCastManager>();
        Scrolling = false;
        LastPosition = Input.mousePosition;
        target = transform;
        defPos = target.position;
        // Limit arrives as an offset and becomes an absolute corner. The default -16 on x allows x
        // from defPos.x - 16 to defPos.x, while y and z stay pinned to defPos.
        Limit = defPos + Limit;
    }

    void Update()
    {

        if (Locked)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0) && rcm.GetButtonUnderPointer() == null)
        {
            Scrolling = true;
            LastPosition = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0))
        {
            Scrolling = false;
        }

        Dampen();

        if (Scrolling)
        {
            DoScroll();
        }
    }

    void Dampen()
    {
        Vector3 pos = target.position;

        pos = pos + Velocity;
        pos = Vector3.Max(Limit, pos);
        pos = Vector3.Min(defPos, pos);

        target.position = pos;

        // Keeps 99% of the speed each frame; buttons respond again once the speed is 0.1 or below.
        Velocity *= 0.99f;

        rcm.Scrolling = (Velocity.magnitude > 0.1f);
    }

    void DoScroll()
    {
        Velocity += (Input.mousePosition - LastPosition) * 0.001f;
        LastPosition = Input.mousePosition;
    }

    public void AnimationActive(float seconds)
    {
        CancelInvoke();
        Locked = true;
        // Undoes the lock the setter just mirrored, so buttons stay usable while only scrolling is
        // frozen until AnimationComplete.
        rcm.Locked = false;
        Invoke("AnimationComplete", seconds);
    }

    void AnimationComplete()
    {
        Locked = false;
    }

    public void NodeUnlocked(WeaponPointNode node)
    {
        Locked = true;
    }
}
