/*
 * Fills one shop row's UI from an HCShopItemConfigData and starts a purchase on click. Init must
 * run first, since Render and the purchase path read the stored data. A click checks IAP
 * availability and records analytics. Unless a purchase is already running, it then checks for
 * internet. With internet it buys the item's SKU; without, it shows the internet error popup.
 */
using UnityEngine;

public class HCShopItemRenderer : MonoBehaviour
{
    public HCShopItemType ID;
    public TMPro.TextMeshProUGUI ItemName;
    public UnityEngine.UI.Text HCAmmount;
    public UnityEngine.UI.Text SCAmmount;
    public UnityEngine.UI.Text EnergyAmmount;

    public GameObject MostPopular;
    public GameObject BestValue;

    public UnityEngine.UI.Text BonusPercent;
    public GameObject BonusPercentHolder;

    public UnityEngine.UI.Image DisplayImage;
    public UnityEngine.UI.Text Price;

    HCShopItemConfigData data;

    public void Init(HCShopItemConfigData item)
    {
        data = item;
        Render();
    }

    public void OnPurchaseClick()
    {
        
        if (!InAppOBROTRAManager.isAvailable)
        {
            PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp(PopUpNames.INTERNET_ERROR, string.Empty, string.Empty);
            return;
        }

        AnalyticsHelper.GemPurchaseClick(data);
        if (!InAppOBROTRAManager.inAppInProgress)
        {
            InternetCheck.CheckForInternet("HCShop : purchaseClick", HasInternet, NoInternet);
        }
    }

    void HasInternet()
    {
        InAppOBROTRAManager.DoBuy(HCDataSource.GetIAPSKUIdForType(data.ID));
    }

    void NoInternet()
    {
        // The error popup is skipped if a purchase is in progress by the time the internet check
        // fails.
        if (!InAppOBROTRAManager.inAppInProgress)
        {
            PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp(PopUpNames.INTERNET_ERROR, string.Empty, string.Empty);
        }
    }

    void Render()
    {
        ID = data.ID;
        ItemName.text = data.ItemName;
        HCAmmount.text = data.HCAmmount.ToString();
        SCAmmount.text = data.SCAmmount.ToString();
        EnergyAmmount.text = data.EnergyAmmount.ToString();

        Debug.Log("!!! = " + data.Price.ToString());

        // A price of "-" is shown as "Loading".
        Price.text = data.Price.ToString() == "-" ? "Loading" : data.Price.ToString();

        MostPopular.SetActive(data.MostPopular);
        BestValue.SetActive(data.BestValue);

        BonusPercent.text = data.BonusPercent.ToString() + " % EXTRA";
        // The holder is hidden when the bonus is empty or "0", after the label text has already
        // been set.
        if (string.IsNullOrEmpty(data.BonusPercent) || data.BonusPercent == "0")
        {
            BonusPercentHolder.SetActive(false);
        }

        // The sprite is loaded by the item type's enum name, so each type needs a matching sprite
        // under Prefabs/HardCurrency/Chests in Resources.
        Sprite display = Resources.Load<Sprite>("Prefabs/HardCurrency/Chests/" + data.ID.ToString());
        DisplayImage.sprite = display;

    }
}
