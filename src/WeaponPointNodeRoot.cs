/*
 * Connects the nodes to the scene's collection renderer and controller, and forwards info requests
 * and refresh-and-save calls to them.
 */
using UnityEngine;

public class WeaponPointNodeRoot : MonoBehaviour {

    public bool IsLoaded;

    public WeaponPointsNodeCollectionRenderer NodeCollectionRenderer;
    public WeaponPointsNodeCollectionController NodeCollectionController;

    void Awake() {
        NodeCollectionRenderer = FindObjectOfType<WeaponPointsNodeCollectionRenderer>();
        NodeCollectionController = FindObjectOfType<WeaponPointsNodeCollectionController>();
    }

    public void Invalidate() {
        // Sends OnInvalidate to the parent object and all its children so the renderers there
        // redraw, then saves every node.
        transform.parent.BroadcastMessage("OnInvalidate");
        NodeCollectionController.Save();
    }

	public void ShowInfo(WeaponPointNode weaponPointNode){
		NodeCollectionRenderer.ShowInfo(weaponPointNode);
	}
}
