/*
 * Caches the WeaponPointNode on the same object when it starts.
 */
using UnityEngine;

public class WeaponPointNodeButtonHandler : MonoBehaviour {

    WeaponPointNode WPNode;

    void Start() {
        WPNode = GetComponent<WeaponPointNode>();
    }
}
