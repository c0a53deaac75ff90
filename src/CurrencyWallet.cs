/*
 * Slides a wallet UI element between its scene position and a spot 200 units higher, starting
 * hidden, and opens the gem store only when in-app purchasing reports available, otherwise showing
 * an internet error popup.
 */
using UnityEngine;

public class CurrencyWallet : MonoBehaviour
{
	public Vector3 showPos;
	public Vector3 hidePos;

	public Vector3 ShowPos
	{
		get { return showPos; }
	}

	public Vector3 HidePos
	{
		get { return hidePos; }
	}

	void Start()
	{
		this.showPos = transform.localPosition;
		this.hidePos = new Vector3(showPos.x, showPos.y + 200, showPos.z);
		transform.localPosition = hidePos;
	}

	public void ShowGemStore()
	{
		if(!InAppOBROTRAManager.isAvailable)
		{
			PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Internet Error Popup", string.Empty, string.Empty);
			return;
		}
		AnalyticsHelper.LogCurrencyWalletOpen();
		HCSystem.ShowStore();
	}
}
