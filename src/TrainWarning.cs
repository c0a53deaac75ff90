using UnityEngine;

/// <summary>
/// Shows one of four countdown signs for a given duration. ActivateWarning records which sign,
/// starts its animation and remembers its position. Each unpaused frame the timer counts down, the
/// sign's X is pinned to the matching camera edge inset by offset, and the sign receives the
/// remaining time. Once the timer drops below zero the sign is deactivated. Only one warning is
/// tracked at a time, so a new call replaces the previous one.
/// </summary>
public class TrainWarning : MonoBehaviour {
		
	public float offset;
	public WarningCountDown topLeftWarning;
	public WarningCountDown topRightWarning;
	public WarningCountDown bottomLeftWarning;
	public WarningCountDown bottomRightWarning;
	
	private bool warningIsActive;
	private float bottomLeftY;
	private float bottomRightY;
	private float topLeftY;
	private float topRightY;
	private float timer;
	private float delay;
	private Vector3 position;
	private WarningSignPosition _warning;
	
	private void Update() 
	{
		if (!GameSceneManager.GameIsPaused && warningIsActive)
		{
			timer -= Time.deltaTime;
			MoveWarning(timer);		
			// MoveWarning runs before this test, so on the last frame the sign receives a slightly
			// negative time.
			if (timer < 0)
			{
				DisableWarning();
				warningIsActive = false;
				// The timer is reloaded from delay, but it is not used again until the next
				// ActivateWarning.
				timer = delay;
			}
		}
	}
	
	public void ActivateWarning(WarningSignPosition warning, float Delay)
	{
		_warning = warning;
		warningIsActive = true;
		// delay keeps the duration so the timer can be refilled after the warning ends.
		timer = delay = Delay;
		ActivateWarning();
	}
	
	private void ActivateWarning()
	{
		switch (_warning)
		{
		case WarningSignPosition.TOP_LEFT:
				topLeftWarning.ActivateAnim(true, WarningSignPosition.BOTTOM_RIGHT);
				// Capturing the position once keeps the sign's Y and Z fixed while MoveWarning
				// rewrites only X every frame.
				position = topLeftWarning.transform.position;
				break;
			case WarningSignPosition.TOP_RIGHT:
				topRightWarning.ActivateAnim(true, WarningSignPosition.BOTTOM_RIGHT);
				position = topRightWarning.transform.position;
				break;
			case WarningSignPosition.BOTTOM_LEFT:
				bottomLeftWarning.ActivateAnim(true, WarningSignPosition.BOTTOM_RIGHT);
				position = bottomLeftWarning.transform.position;
				break;
			case WarningSignPosition.BOTTOM_RIGHT:
				bottomRightWarning.ActivateAnim(true, WarningSignPosition.BOTTOM_RIGHT);
				position = bottomRightWarning.transform.position;
				break;
		}
	}

	private void MoveWarning(float timer)
	{
		switch (_warning)
		{
		case WarningSignPosition.TOP_LEFT:
			// Example: with CamFollow.Min.x of -12 and offset 1.5, a left sign sits at x = -10.5.
			position.x = GameSceneManager.Instance.CamFollow.Min.x + offset;
			topLeftWarning.transform.position = position;
			topLeftWarning.UpdateTimer(timer);
				break;
		case WarningSignPosition.TOP_RIGHT:
			position.x = GameSceneManager.Instance.CamFollow.Max.x - offset;
			topRightWarning.transform.position = position;
			topRightWarning.UpdateTimer(timer);
				break;
		case WarningSignPosition.BOTTOM_LEFT:
			position.x = GameSceneManager.Instance.CamFollow.Min.x + offset;
			bottomLeftWarning.transform.position = position;
			bottomLeftWarning.UpdateTimer(timer);
				break;
		case WarningSignPosition.BOTTOM_RIGHT:
			position.x = GameSceneManager.Instance.CamFollow.Max.x - offset;
			bottomRightWarning.transform.position = position;
			bottomRightWarning.UpdateTimer(timer);
				break;
		}		
	}
	
	private void DisableWarning()
	{		
		switch (_warning)
		{
		case WarningSignPosition.TOP_LEFT:
			topLeftWarning.DeactivateAnim();
			break;
		case WarningSignPosition.TOP_RIGHT:
			topRightWarning.DeactivateAnim();
			break;
		case WarningSignPosition.BOTTOM_LEFT:
			bottomLeftWarning.DeactivateAnim();
			break;
		case WarningSignPosition.BOTTOM_RIGHT:
			bottomRightWarning.DeactivateAnim();
			break;		
		}
	}
}
