/*
 * Animates point icons as clones of one template image next to the points counter. Credited points
 * burst out around a position, then fly one by one into the counter, and each arrival raises the
 * displayed count. Awarded points fly from the counter to a position and shrink, and each one
 * lowers the count.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class WeaponPointsAwardAnimation : MonoBehaviour {

	public Image WeaponPointImage;
	public WeaponPointsSystemRenderer weaponPointsSystemRenderer;
	
	Vector3 DefPos;
	
	int points;
	Vector3 pos;

	public void AnimateCreditFrom(int points, Vector3 pos, float delay)
	{		
		this.points = points;
		this.pos = pos;
			
		DoAnimateFrom();
	}

	void DoAnimateFrom(){
		// This is the spacing between launches. With 4 points, each clone waits 0.25 s more than
		// the last, so the last one starts homing at 1.0 s. With zero points, no clone is made.
		float duration = 1f/points;
		
		for (int i = 0; i < points; i++) {
			Image image = (Image)Instantiate(WeaponPointImage);
			image.transform.SetParent (WeaponPointImage.transform.parent);
			image.transform.position = pos;
			
			
			
			// Bursts each clone to a random spot within 100 units before it homes in.
			Vector2 r = UnityEngine.Random.insideUnitCircle*100;
			Vector3 endPos = pos + new Vector3(r.x, r.y);

			image.GetComponent<CanvasRenderer>().SetAlpha(0);
			image.transform.localScale = new Vector3(0,0,0);

			image.CrossFadeAlpha(1f, 1f, true);
			LeanTween.scale(image.gameObject, new Vector3(1,1,1), 1f+2.25f).setEase(LeanTweenType.easeOutElastic);
			
			LeanTween.move(image.gameObject, endPos, 1.25f).setEase(LeanTweenType.easeOutElastic);			
			LTBezierPath ltPath = new LTBezierPath(new Vector3[]{endPos, RandomX(), RandomX(), WeaponPointImage.transform.position});
			LeanTween.move(image.gameObject, ltPath.pts, 1f).setDelay(0.25f+duration*i).setEase(LeanTweenType.easeInOutQuad).setOnComplete(OnFromComplete).setOnCompleteParam(image);
		}
	}

	void OnFromComplete(object i){
		weaponPointsSystemRenderer.PointAnimatedIn();
		Destroy ((Image)i);
	}
	
	/// <summary>
	/// Picks a control point near the counter, offset by a whole number from -100 to 99 on each
	/// axis.
	/// </summary>
	Vector3 RandomX(){
		Vector3 vec = WeaponPointImage.transform.position;
		vec.x += UnityEngine.Random.Range(-100, 100);
		vec.y += UnityEngine.Random.Range(-100, 100);
		return vec;
	}

	public void AnimateAwardTo(int points, Vector3 pos){
		float duration = 2f/(points);
		for (int i = 0; i < points; i++) {
			Image image = (Image)Instantiate(WeaponPointImage);
			image.transform.SetParent (WeaponPointImage.transform.parent);
			image.transform.position = pos;
			image.transform.localScale = new Vector3(1,1,1);

			LTBezierPath ltPath = new LTBezierPath(new Vector3[]{WeaponPointImage.transform.position, RandomX(), RandomX(), pos});
			LeanTween.move(image.gameObject, ltPath.pts, 1f).setDelay(duration*i).setEase(LeanTweenType.easeInOutQuad);
			// The shrink starts 0.85 s in, so a single point's icon is gone by 1.35 s.
			LeanTween.scale(image.gameObject, new Vector3(0,0,0), 0.5f).setEase (LeanTweenType.easeInQuad).setDelay(0.85f).setOnComplete(OnToComplete).setOnCompleteParam(image);
		}
	}

	void OnToComplete(object i){
		weaponPointsSystemRenderer.PointAnimatedOut();
		Destroy ((Image)i);
	}
}
