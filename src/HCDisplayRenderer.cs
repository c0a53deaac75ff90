/*
 * Shows the hard or soft currency balance, chosen by DType, in a Text label. Each frame it eases
 * the shown number toward the stored balance instead of jumping.
 */
using UnityEngine;
using UnityEngine.UI;

public class HCDisplayRenderer : MonoBehaviour {
	public Text Label;
	public HCType DType;
	float DisplayedValue;
	// Use this for initialization
	void Start () {
		// Starting at the real balance avoids a count-up when the label first appears.
		DisplayedValue = (DType == HCType.HC)? HCSystem.AvailableHC : HCSystem.AvailableSC;
		Render ();
	}
	
	// Update is called once per frame
	void Update () {
		if(DType == HCType.HC){
			if(DisplayedValue == HCSystem.AvailableHC)
				return;
			
			// Each frame covers a deltaTime fraction of the remaining gap; from 100 toward 200 at
			// deltaTime 0.02 the value becomes 102.
			DisplayedValue = Mathf.Lerp(DisplayedValue, HCSystem.AvailableHC, Time.deltaTime);
			Render ();
		}else if(DType == HCType.SC){
			if(DisplayedValue == HCSystem.AvailableSC)
				return;
			DisplayedValue = Mathf.Lerp(DisplayedValue, HCSystem.AvailableSC, Time.deltaTime);
			Render ();
		}
	}
	
	
	void Render(){
		Label.text = Mathf.RoundToInt(DisplayedValue).ToString();
	}
}
