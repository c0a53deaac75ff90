/*
 * Logs the energy wallet opening, then asks PopUpManager for the buy popup with empty title and
 * message and no callbacks.
 */
using UnityEngine;

public class CurrencyWalletEnergy : MonoBehaviour
{
    public void BuyEnergy()
    {
        AnalyticsHelper.LogEnergyWalletOpen ();

        PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Buy Chicken Popup", string.Empty, string.Empty, null, null);
    }
}
