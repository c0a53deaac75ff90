/*
 * Pans and zooms the main camera onto a node when it unlocks and back to the starting view, and
 * locks scrolling in between.
 */
using UnityEngine;

public class WeaponPointsCameraController : MonoBehaviour {
	
	Camera cam;
	float defSize;
	Vector3 defPos;
			
	int index;

	public float speedPan = 1f;
	public float speedzoom = 1f;
	
	// Use this for initialization
	void Start () {
		// Caches the view that ZoomOut returns to.
		cam = Camera.main;
		defSize = cam.orthographicSize;
		defPos = cam.transform.position;
		index = 0;
	}

	public void NodeUnlocked(WeaponPointNode node){
		ZoomTo(node.transform);	
	}

	public void ZoomTo(Transform t){
		GetComponent<ScrollController>().Locked = true;
		
		Vector3 pos = t.position;
		pos.z = cam.transform.position.z;

		LeanTween.move(cam.gameObject, pos, speedPan).setEase(LeanTweenType.easeInOutQuad);
		// Zooms to 30% of the starting size; for example, a size of 10 becomes 3.
		LeanTween.value(gameObject, cam.orthographicSize, defSize*0.3f, speedzoom).setOnUpdate(delegate(float val) {
			cam.orthographicSize = val;
		}).setEase(LeanTweenType.easeInOutQuad);
	}

	public void ZoomOut(){
		LeanTween.move(cam.gameObject, defPos, speedPan).setEase(LeanTweenType.easeInOutQuad);
		LeanTween.value(gameObject, cam.orthographicSize, defSize, speedzoom).setOnUpdate(delegate(float val) {
			cam.orthographicSize = val;
		}).setEase(LeanTweenType.easeInOutQuad).setOnComplete(OnZoomOutComplete);
	}

	/// <summary>
	/// Only a completed zoom-out unlocks scrolling again.
	/// </summary>
	void OnZoomOutComplete ()
	{
		GetComponent<ScrollController>().Locked = false;
	}

	/// <summary>
	/// Each call steps to the next node, wrapping at the end, then zooms to it and unlocks it.
	/// </summary>
	void TestZoom(){
		if (index == FindObjectsOfType<WeaponPointNode>().Length) {
			index = 0;
		}
		WeaponPointNode node =  FindObjectsOfType<WeaponPointNode>()[index++];
		ZoomTo(node.transform);
		node.Unlock();
	}
}
