/*
 * Opening and closing each play a UI sound, fire the same animator trigger and flip a shared flag.
 */
using UnityEngine;

public class FastTravel : MonoBehaviour
{
	/// <summary>
	/// Shared trigger: the animator's own transitions pick whether the next state is open or
	/// closed.
	/// </summary>
	private const string next = "Next";

	private Animator animator;

	private bool toggleOpen = true;

	private void Awake()
	{
		animator = GetComponent<Animator>();
	}

	public void OpenFastTravel()
	{
		MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General, false);
		animator.SetTrigger(next);
		toggleOpen = !toggleOpen;
	}

	public void CloseFastTravel()
	{
		MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.Negative, false);
		animator.SetTrigger(next);
		toggleOpen = !toggleOpen;
	}
}
