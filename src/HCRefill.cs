/*
 * Buttons on the not-enough-gems popup. Each logs the choice, then either opens the store or runs
 * the pending failure callback.
 */
using UnityEngine;

public class HCRefill : MonoBehaviour
{
	public void ShowStore()
	{
        EventBuilder.Build(AdCategories.IS.NOT_ENOUGH_GEMS_POPUP, AdActions.IS.YES);
		HCSystem.ShowStore();
		HCSystem.InProgressHCWarning();
	}
	
	public void CloseAndFail()
    {
        EventBuilder.Build(AdCategories.IS.NOT_ENOUGH_GEMS_POPUP, AdActions.IS.NO);
		HCSystem.FailHCWarning();
	}

}
