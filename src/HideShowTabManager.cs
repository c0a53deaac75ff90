/*
 * Hides the shared tab bar while this object is enabled and shows it again when it is disabled.
 */
using UnityEngine;

public class HideShowTabManager : MonoBehaviour {

	void OnEnable()
	{
		MonoSingleton<TabBarAnimation>.Instance.Hide();
	}
		

	void OnDisable()
	{
        MonoSingleton<TabBarAnimation>.Instance.Show();
	}
}
