/*
 * Passes 2D trigger enter and exit events up to receiver methods on this object or its ancestors,
 * named by the two string fields set in the inspector.
 */
using UnityEngine;


public class AreaTrigger : MonoBehaviour {

    public int selectedLayer;

    public string EnterColliderFunction;
    public string ExitColliderFunction;


    void OnTriggerEnter2D(Collider2D other)
    {
        // The collider must have the Player tag and the chosen layer; the collider is passed as
        // the message argument, and a missing receiver method is ignored.
        if (other.CompareTag("Player") && other.gameObject.layer == selectedLayer)
        {
            SendMessageUpwards(EnterColliderFunction,other,SendMessageOptions.DontRequireReceiver);     
        }
    }   

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player") && other.gameObject.layer == selectedLayer)
        {
            SendMessageUpwards(ExitColliderFunction,other,SendMessageOptions.DontRequireReceiver);
        }
    }
}
