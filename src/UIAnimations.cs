/*
 * Static per-frame helpers that ease a rotation, anchored position, scale or rect size toward a
 * target. Each call moves one step and returns, so a caller invokes it every frame until the
 * target is reached. The step is the remaining distance times deltaTime divided by time, so motion
 * starts fast and slows as it nears the goal. Once within minValue, the target is assigned
 * directly.
 */
using UnityEngine;

public class UIAnimations
{
	/// <summary>
	/// Snap threshold shared by every helper: at or below this remaining distance the target is set
	/// outright.
	/// </summary>
	static float minValue = 0.001f;
	
	//rotate a UI object with a target rotation
	public static void Rotate(RectTransform currentTransform, Vector3 targetRotation, float time)
	{
		// Each axis takes the shorter way round, so 350 to 10 travels 20 degrees rather than
		// 340.
		Vector3 current = currentTransform.localEulerAngles;
		// Goal is current plus the signed shortest difference per axis, so it can leave the 0 to
		// 360 range; current 350 with target 10 gives goal 370.
		Vector3 goal = current + new Vector3(Mathf.DeltaAngle(current.x, targetRotation.x), Mathf.DeltaAngle(current.y, targetRotation.y), Mathf.DeltaAngle(current.z, targetRotation.z));
		float dist = Vector3.Distance(current, goal);
		// Step shrinks with what is left: dist 100, time 0.5, deltaTime 0.02 gives 4 units, then
		// 3.84 next frame at dist 96. A time of zero makes the step infinite, so MoveTowards lands
		// on the goal in one call.
		float velocity = dist / time * Time.deltaTime;
		
		if(dist > minValue)
		{
			currentTransform.localEulerAngles = Vector3.MoveTowards(current, goal, velocity);
			dist = Vector3.Distance(currentTransform.localEulerAngles, targetRotation);
		}
		else
		{
			// Assigns targetRotation itself rather than goal, so the final angles are in the
			// caller's form.
			currentTransform.localEulerAngles = targetRotation;
		}
	}
	
	//move a UI object with a target position
	public static void Move(RectTransform currentTransform, Vector2 targetPosition, float time)
	{
		float dist = Vector2.Distance(currentTransform.anchoredPosition, targetPosition);
		float velocity = dist / time * Time.deltaTime;
		
		if(dist > minValue)
		{
			currentTransform.anchoredPosition = Vector2.MoveTowards(currentTransform.anchoredPosition, targetPosition, velocity);
			dist = Vector2.Distance(currentTransform.anchoredPosition, targetPosition);
		}
		else
		{
			currentTransform.anchoredPosition = targetPosition;
		}
	}
	
	//scale a UI object with a target scale
	public static void Scale(RectTransform currentTransform, Vector2 target, float time)
	{
		// The 2D target is lifted to 3D with a z scale of 1.
		Vector3 targetScale = new Vector3(target.x, target.y, 1.0f);
		float dist = Vector3.Distance(currentTransform.localScale, targetScale);
		float velocity = dist / time * Time.deltaTime;
		
		if(dist > minValue)
		{
			currentTransform.localScale = Vector3.MoveTowards(currentTransform.localScale, targetScale, velocity);
			dist = Vector3.Distance(currentTransform.localScale, targetScale);
		}
		else
		{
			currentTransform.localScale = targetScale;
		}
	}
	
	//scale a UI object with a target scale
	public static void Scale(Transform currentTransform, Vector2 targetScale, float time)
	{
		float dist = Vector2.Distance(currentTransform.localScale, targetScale);
		float velocity = dist / time * Time.deltaTime;
		
		if(dist > minValue)
		{
			currentTransform.localScale = Vector2.MoveTowards(currentTransform.localScale, targetScale, velocity);
			dist = Vector2.Distance(currentTransform.localScale, targetScale);
		}
		else
		{
			currentTransform.localScale = targetScale;
		}
	}
	
	//scale a UI image with a target scale
	public static void ImageScale(RectTransform currentTransform, Vector2 target, float time)
	{
		// Despite the name, this animates sizeDelta, the rect's size, not its localScale.
		Vector3 targetScale = new Vector3(target.x, target.y, 1.0f);
		float dist = Vector3.Distance(currentTransform.sizeDelta, targetScale);
		float velocity = dist / time * Time.deltaTime;
		
		if(dist > minValue)
		{
			currentTransform.sizeDelta = Vector2.MoveTowards(currentTransform.sizeDelta, targetScale, velocity);
			dist = Vector3.Distance(currentTransform.sizeDelta, targetScale);
		}
		else
		{
			currentTransform.sizeDelta = targetScale;
		}
	}
}
