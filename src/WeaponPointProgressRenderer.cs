/*
 * Draws the dotted bar that leads to one node: dots fill in proportion to its points and a label
 * shows the percentage. While the node is active, a lit dot runs along the bar every 0.1 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class WeaponPointProgressRenderer : MonoBehaviour {
	
	Text Label;
	WeaponPointNode Target;
		
	public WeaponPointConnectionRenderer[] Dots;
	
	int index;
	
	// Use this for initialization
	void Awake () {
		Label = GetComponentInChildren<Text>();
		Target = GetComponent<WeaponPointProgress>().Target;		
		Dots = GetComponentsInChildren<WeaponPointConnectionRenderer>();

		Hide();
				
	}
	
	void Start(){
		OnInvalidate();
	}
	
	void Hide(){
		for (int i = 0; i < Dots.Length; i++) {
			Dots[i].GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	public void Show () {
		for (int i = 0; i < Dots.Length; i++) {
			Dots[i].GetComponent<SpriteRenderer>().enabled = true;
		}
	}	
	
	void UpdateInvoked(){

        // ParentNode is not null here because the loop starts only on an active node. With 4 dots,
        // index 0 lights dot 0 and dims dot 3.
        if(Target.ParentNode.UserData.Unlocked) {
            Show();
        }
		
		Dots[index].TurnOn();
		int lastIndex = index == 0 ? Dots.Length - 1 : index - 1;
		Dots[lastIndex].TurnOff();
		
		index = index == Dots.Length - 1 ? 0 : index + 1;
	}
	
	void OnInvalidate(){
		CancelInvoke();
		SetupDots();
		
		if (Target.IsActiveNode) {
			InvokeRepeating("UpdateInvoked", 0.1f, 0.1f);
	    }
	}
		
	void SetupDots(){
		// With 2 of 5 points the ratio is 0.4, so of 4 dots, the ones at thresholds 0 and 0.25
		// fill.
		float progressPoints = (float)Target.UserData.Points/(float)Target.GetTotalPoints();
		for (int i = 0; i < Dots.Length; i++) {			
			// Calc percentage of current dot
			float value = (float)i / (float) Dots.Length;
			Dots[i].SetIsFull(progressPoints > value);
		}
		Label.text = String.Format("{0:P}", progressPoints);	
	}

}
