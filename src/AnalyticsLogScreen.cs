/*
 * Sends one screen event for the configured screen on start.
 */
using UnityEngine;

public class AnalyticsLogScreen : MonoBehaviour {

	public ScreenNames.IS screen;

	private void Start () {

		EventBuilder.Build(screen);
	}
}
