/*
 * Holds one beast's place in the points tree: its saved progress, its tier settings and its
 * parent. Spending a point raises the progress and unlocks the node when the progress reaches the
 * tier total. It also makes the root refresh every listener and save. The unlock finishes a second
 * later, when the renderer animates, the collection controller reacts and the unlock is saved.
 */
using UnityEngine;

public class WeaponPointNode : MonoBehaviour {

	public WeaponPointNodeRoot Root;
	public BeastType ID;			
	
	public WeaponPointNode ParentNode;
	public WeaponPointNodeRenderer weaponPointRenderer;


	public WeaponPointUserData UserData;
	[HideInInspector]
	public WeaponPointConfigData ConfigData;
		
	public bool IsActiveNode { 
		get {
			// A node is active when its parent is full and it is not. For example, with a tier
			// total of 3, a parent at 3 and this node at 1 is active. Nodes without a parent are
			// never active.
			return (ParentNode != null && ParentNode.UserData.Points == ParentNode.GetTotalPoints() && !(UserData.Points == GetTotalPoints()) );
	}
    }


	public void Awake(){
		Root = FindObjectOfType<WeaponPointNodeRoot>();
		weaponPointRenderer = GetComponent<WeaponPointNodeRenderer>();
		// The name is the key Load uses to find this object for saved progress.
		UserData.Name = gameObject.name;
	}

	public void Init(WeaponPointConfigData configData){
		ConfigData = configData;
		UserData.ID = ConfigData.ID;
	}

	public void AwardPoint(){
					
		if ( !WeaponPointsSystem.HasPoints) {
			return;
		}			

		EventBuilder.Build(
			AdCategories.IS.BEASTS_MM,
			AdActions.IS.BEAST_POINTS_SPEND,
			AdLabels.IS.DEFAULT,
			AdValues.IS.UNIT,
			new System.Collections.Generic.Dictionary< string, object > (){
				{ "beast-name", ConfigData.Name }
			});

		WeaponPointsSystem.Spend();
		UserData.Points++;
		
		if (UserData.Points == GetTotalPoints() ) {
			Unlock();
		}

		Root.Invalidate();
		GetComponent<WeaponPointNodeRenderer>().AwardPoint();
	}

	public void Unlock(){
		
		EventBuilder.Build(
			AdCategories.IS.BEASTS_MM,
			AdActions.IS.BEAST_UNLOCK,
			AdLabels.IS.DEFAULT,
			AdValues.IS.UNIT,
			new System.Collections.Generic.Dictionary< string, object > (){
				{ "beast-name", ConfigData.Name }
			});	

		UserData.Unlocked = true;
		Invoke("DoUnlock", 1f);
	}

	public void ShowInfo () {
		Root.ShowInfo (this);
	}
	
	public int GetTotalPoints(){
		switch (ConfigData.Tier) {
			case 0:
				return ConfigurationLoader.Configuration.weapons_points_tier_0;
			case 1:
				return ConfigurationLoader.Configuration.weapons_points_tier_1;
			case 2:
				return ConfigurationLoader.Configuration.weapons_points_tier_2;
			case 3:
				return ConfigurationLoader.Configuration.weapons_points_tier_3;			
			default:
				Debug.LogError("Invalid Tier Set in Node" + gameObject.name);
				return 1;
		}			
	}
	
	void DoUnlock(){		
		weaponPointRenderer.OnUnlock ();
		Root.NodeCollectionController.NodeUnlocked (this);
		BeastsDataLoader.SaveUnlockBeast(this);
	}
}
