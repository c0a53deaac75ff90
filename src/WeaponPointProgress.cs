/*
 * Marks a progress bar and names the node it tracks.
 */
using UnityEngine;

public class WeaponPointProgress : MonoBehaviour {
	public WeaponPointNode Target;
}
