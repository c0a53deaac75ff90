/*
 * Drives a loading image fill bar, and turns itself and a mini loader off when done.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitializationLoading : MonoBehaviour {

	public Image 		fillBar;
	public GameObject 	loadingMiniLoader;

	public void Disable()
	{
		gameObject.SetActive(false);
		loadingMiniLoader.SetActive(false);
	}

	public void UpdateFillBar(float current, float total)
	{
		// Fill is the plain ratio, so 3 of 4 gives 0.75; a total of 0 gives infinity or NaN.
		fillBar.fillAmount = current / total;
	}

}
