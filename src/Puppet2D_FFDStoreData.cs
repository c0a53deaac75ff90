/*
 * Stores FFD control transforms with path numbers and, while Editable, removes destroyed controls
 * every frame, including in edit mode.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode()]
public class Puppet2D_FFDStoreData : MonoBehaviour
{
    public List<Transform> FFDCtrls = new List<Transform>();
    public List<int> FFDPathNumber = new List<int>();
    [HideInInspector]
    public bool Editable = true;

    void Update()
    {
        if (Editable)
            for (int t = FFDCtrls.Count - 1; t >= 0; t--)
            {
                if (FFDCtrls[t] == null)
                    FFDCtrls.RemoveAt(t);
            }
    }
}
