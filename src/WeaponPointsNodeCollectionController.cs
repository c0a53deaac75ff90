/*
 * Sets up the points scene and passes node events on. Start runs in order. Load fills in saved
 * progress, and the decorators give the nodes their settings and sprites. Then the root refreshes
 * and saves, the cover fades and the points display shows.
 */
using UnityEngine;

public class WeaponPointsNodeCollectionController : MonoBehaviour {

	public WeaponPointCanvasController canvasController;

	WeaponPointsNodeCollectionRenderer collectionRenderer;
	ScrollController scrollController;
	WeaponPointsCameraController cameraController;

	WeaponPointNodeRoot Root;	

    WeaponPointNode[] Nodes;
	
	void Awake () {		
		canvasController = GetComponent<WeaponPointCanvasController>();
		cameraController = GetComponent<WeaponPointsCameraController>();
		scrollController = GetComponent<ScrollController>();
		collectionRenderer = GetComponent<WeaponPointsNodeCollectionRenderer>();

		Nodes = GetComponentsInChildren<WeaponPointNode>();
		Root = FindObjectOfType<WeaponPointNodeRoot>();
	}
			
	void Start () {
				
		Load();

		GetComponent<WeaponPointsNodesDecorator>().Init();
		GetComponent<WeaponPointsProgressDecorator>().Init();

		Root.Invalidate();
		collectionRenderer.Init();
				
		WeaponPointsSystem.Show();
	}
	
	public void OnExit(){	
		WeaponPointsSystem.Hide();
		LoadingManager.LoadScene("Main Menu");
	}

	/// <summary>
	/// An unlock moves the scroll, the canvas and the camera together.
	/// </summary>
	public void NodeUnlocked(WeaponPointNode node){		
		scrollController.NodeUnlocked(node);
		canvasController.NodeUnlocked(node);
		cameraController.NodeUnlocked(node);
	} 
	
	/// <summary>
	/// Saved entries are matched by object name. Entries with no object of that name are skipped,
	/// and each matched node's progress is replaced wholesale.
	/// </summary>
	public void Load(){
		
		foreach (var data in BeastsDataLoader.GetBeastsProgress()) {			
			GameObject node =  GameObject.Find(data.Name);
   
		    if (node == null) {
		        continue;
		    }
		    
			node.GetComponent<WeaponPointNode>().UserData = data;
		}				
	}

    public void Save() {
        BeastsDataLoader.Save(Nodes);
    }
}
