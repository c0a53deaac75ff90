/*
 * UI side of HCSystem. It creates the wallet, store and monthly popup from Resources prefabs as
 * children of this object. It tweens the wallet in and out and opens the gem warning through
 * PopUpManager. Each Show reuses an existing child instead of duplicating it. Each Close destroys
 * the instance and unloads unused assets.
 */
using UnityEngine;

public class HCSystemRenderer : MonoBehaviour {
	
	CurrencyWallet currencyWallet;
	HCStore Store;
	HCRefill Refill;
	HCMonthlyPopup MonthlyPopup;

    void Start() {
        HCSystem.Init();
        currencyWallet = GetComponentInChildren<CurrencyWallet>();
		if(currencyWallet == null){
			currencyWallet = Instantiate(Resources.Load<GameObject>("Prefabs/HardCurrency/CurrencyWallet")).GetComponent<CurrencyWallet>();
			currencyWallet.gameObject.transform.SetParent(this.transform, false);
		}
	}

    internal void ShowWallet() {
        // Rerunning Start makes sure the wallet exists even when Show comes before Unity calls
        // Start; it also repeats HCSystem.Init.
        Start();
        LeanTween.moveLocalY(currencyWallet.gameObject, currencyWallet.ShowPos.y, 1f).setEase(LeanTweenType.easeOutQuad);
    }

    internal void HideWallet() {
        LeanTween.moveLocalY(currencyWallet.gameObject, currencyWallet.HidePos.y, 1f).setEase(LeanTweenType.easeInQuad);
    }

    internal void ShowStore() {
        Store = GetComponentInChildren<HCStore>();
		if(Store == null){
			Store = Instantiate(Resources.Load<GameObject>("Prefabs/HardCurrency/HardCurrencyStore")).GetComponent<HCStore>();
			Store.gameObject.transform.SetParent(this.transform, false);
		}
    }

    internal void CloseStore() {
		if(Store != null){
			Destroy(Store.gameObject);
			Store = null;
		}
		// Runs even when no store was open.
		Resources.UnloadUnusedAssets ();
    }

    internal void ShowMonthlyPopup() {
        MonthlyPopup = GetComponentInChildren<HCMonthlyPopup>();
        if (MonthlyPopup == null) {
            MonthlyPopup = Instantiate(Resources.Load<GameObject>("Prefabs/HardCurrency/MonthlyHC")).GetComponent<HCMonthlyPopup>();
            MonthlyPopup.gameObject.transform.SetParent(this.transform, false);
        }
    }

    internal void CloseMonthlyPopup() {
        if (MonthlyPopup != null) {
            Destroy(MonthlyPopup.gameObject);
            MonthlyPopup = null;
        }
        Resources.UnloadUnusedAssets();
    }

    internal void ShowHCWarning() {
        PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp(PopUpNames.NOT_ENOUGH_GEMS, string.Empty, string.Empty);
    }

    internal void CloseHCWarning() {
        PrefabMonoSingleton<PopUpManager>.Instance.ClosePopUp();
    }
}
