/*
 * Both shop buttons act the same here: each only closes the current popup through PopUpManager.
 */
using UnityEngine;

public class UICockShopPopup : MonoBehaviour
{
    public void EnterShop()
    {
        PrefabMonoSingleton<PopUpManager>.Instance.ClosePopUp();
    }

    public void DontEnterShop()
    {
        PrefabMonoSingleton<PopUpManager>.Instance.ClosePopUp();
    }

}
