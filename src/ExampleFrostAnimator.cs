/*
 * Every frame sets the attached Frost coverage to |sin(0.1·time)|, repeating roughly every 31
 * seconds.
 */
using UnityEngine;
using BlackfireStudio;

public class ExampleFrostAnimator : MonoBehaviour 
{
	void Update () 
	{
		GetComponent<Frost>().coverage = Mathf.Abs(Mathf.Sin(Time.time * 0.1f));
	}
}
