/*
 * Subscribes to the in-app purchase events on Awake. On success it maps the SKU id to a shop item
 * type and closes the store. It then credits that item through HCSystem and shows the
 * purchase-complete popup. When the player is logged in to Facebook, it also saves user data
 * online.
 */
using UnityEngine;

public class HCIAPHandler : MonoBehaviour {

    void Awake() {
        InAppOBROTRAManager.Event_Purchase_Failed += new InAppOBROTRAManager.PurchaseDelegate(InAppOBROTRAManager_Event_Purchase_Failed);
        InAppOBROTRAManager.Event_Purchase_Success += new InAppOBROTRAManager.PurchaseDelegate(InAppOBROTRAManager_Event_Purchase_Success);
        Debug.Log("HCIAPHandler : Awake");
    }

    private void InAppOBROTRAManager_Event_Purchase_Failed(string id) {
        Debug.Log("PurchasedFailed");
    }

    private void InAppOBROTRAManager_Event_Purchase_Success(string id) {
        Debug.Log("HCIAPHandler : InAppOBROTRAManager_Event_Purchase_Success");
        var type = HCDataSource.GetTypeForIAPSKUId(id);
        HCSystem.CloseStore();
        HCSystem.PurchaseItem(HCSystem.GetShopItemConfigById(type));
        PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp(PopUpNames.PURCHASE_COMPLETE, string.Empty, string.Empty);
        
        if (NormenoFacebook.FacebookManager.IsLoggedIn) {
            GameDataLoader.SaveUserDataOnline();
        }

    }
}
