/*
 * Close button for the monthly reward popup; closing through HCSystem also grants the stored
 * monthly item.
 */
using UnityEngine;

public class HCMonthlyPopup : MonoBehaviour {

    public void OnCloseClicked()
	{
		HCSystem.CloseMonthlyPopup();
	}
}
