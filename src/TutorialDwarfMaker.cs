/*
 * Opens the tutorial special weapon popup when DwarfMakerLander is called.
 */
using UnityEngine;

public class TutorialDwarfMaker : MonoBehaviour {

	public void DwarfMakerLander()
    {
        PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Tutorial Special weapon Popup", string.Empty, string.Empty, null, null);
    }
}
