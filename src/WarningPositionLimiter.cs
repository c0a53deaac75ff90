using UnityEngine;

/// <summary>
/// Keeps this object inside the camera's bounds, inset by xOffset and yOffset, clamping each axis
/// every unpaused frame. Example: with CamFollow.Max.x of 10 and an xOffset of 1, an x of 12 is
/// pulled back to 9.
/// </summary>
public class WarningPositionLimiter : MonoBehaviour
{	
	public float xOffset;
	public float yOffset;
	
	private void Update() 
	{
		if (!GameSceneManager.GameIsPaused)
		{
			var pos = transform.position;
			// X and Y are each corrected every frame, so a corner overshoot settles at once.
			if (pos.x > GameSceneManager.Instance.CamFollow.Max.x - xOffset)
			{
				pos.x = GameSceneManager.Instance.CamFollow.Max.x - xOffset;
				// The position is written only when an axis was clamped, so in-bounds objects are
				// left alone.
				transform.position = pos;
			} else if (pos.x < GameSceneManager.Instance.CamFollow.Min.x + xOffset)
			{
				pos.x = GameSceneManager.Instance.CamFollow.Min.x + xOffset;
				transform.position = pos;
			}
			if (pos.y > GameSceneManager.Instance.CamFollow.Max.y - yOffset)
			{
				pos.y = GameSceneManager.Instance.CamFollow.Max.y - yOffset;
				transform.position = pos;
			} else if (pos.y < GameSceneManager.Instance.CamFollow.Min.y + yOffset)
			{
				pos.y = GameSceneManager.Instance.CamFollow.Min.y + yOffset;
				transform.position = pos;
			}
		}
	}	
}
