using UnityEngine;
using UnityEngine.UI;

public class WeaponPointsSystemRenderer : MonoBehaviour {

	public Text Label;
	public Text ChangeLabel;
	public Image NavigateButton;
	Vector3 StartPos;
	Vector3 EndPos;

	/// <summary>
	/// Count shown on screen: the stored total on Start and Show; then it moves one step per
	/// finished animation, up to the stored total.
	/// </summary>
	int DisplayedPoints;


	void Start(){		
		DisplayedPoints = WeaponPointsSystem.AvailablePoints;
		
		RenderWP();
	}
	
	public void Show(){
		DisplayedPoints = WeaponPointsSystem.AvailablePoints;
		RenderWP();
		GetComponentInChildren<WeaponPointsDisplayPanelController>().Show();
	}
	
	public void Hide(){
		GetComponentInChildren<WeaponPointsDisplayPanelController>().Hide();
	}

	void RenderWP(){
		Label.text = string.Format("{0}", DisplayedPoints);
	}

	public void PointAnimatedIn(){
		DisplayedPoints = Mathf.Min(DisplayedPoints + 1, WeaponPointsSystem.AvailablePoints);
		RenderWP();
	}

	public void PointAnimatedOut(){
		DisplayedPoints--;
		RenderWP();
	}

	void HideChangeText () {
		ChangeLabel.gameObject.SetActive(false);
	}

}
