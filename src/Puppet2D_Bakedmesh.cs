/*
 * In play and edit mode, bakes the skinned mesh every frame and moves each child transform to the
 * baked vertex with the same index, matching children to vertices by child order.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class Puppet2D_Bakedmesh : MonoBehaviour
{
    public SkinnedMeshRenderer skin;

    // Use this for initialization
    void Start()
    {
        skin = transform.GetComponent<SkinnedMeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (skin)
        {
            Mesh mymesh = new Mesh();
            skin.BakeMesh(mymesh);
            int vi = 0;
            foreach (Transform ctrl in transform)
            {
                // A NaN vertex leaves that child where it was and logs a warning.
                if (!float.IsNaN(mymesh.vertices[vi].x))
                    ctrl.localPosition = mymesh.vertices[vi];
                else
                    Debug.LogWarning("vertex " + vi + " is corrupted");
                vi++;
            }
            // The temporary mesh is destroyed each frame.
            DestroyImmediate(mymesh);
        }
    }
}
