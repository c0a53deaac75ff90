/*
 * Opens the WeaponPoints scene when its button is pressed.
 */
using UnityEngine;

public class WeaponPointsSystemButtonHandler : MonoBehaviour {

	public void OnPress() {
		
		LoadingManager.LoadScene ("WeaponPoints");
	}
}
