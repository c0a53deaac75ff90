/*
 * Gives each node in the scene its configuration and sprites, chosen by beast ID from inspector
 * tables, then refreshes everything.
 */
using UnityEngine;

[System.Serializable]
public class WeaponPointsNodeSpriteData {
    public Sprite WindowFull;
    public Sprite WindowSmashed;
}

[System.Serializable]
public class NodeData{
	public BeastType ID;
	public WeaponPointConfigData ConfigData;
	public WeaponPointsRenderData RenderData;
}

public class WeaponPointsNodesDecorator : MonoBehaviour {

	public WeaponPointsNodeSpriteData[] NodeSpriteData;	
	public NodeData[] NodeData;

	public void Init(){
		
		WeaponPointNodeRenderer[] renderers = FindObjectsOfType<WeaponPointNodeRenderer>();
		
		foreach(var renderer in renderers){
			WeaponPointNode node = renderer.GetComponent<WeaponPointNode>();
			
			NodeData nodeData = GetDataById(node.ID);
			
			// Nodes with no entry keep their current settings and only log a warning.
			if (nodeData == null) {
				Debug.LogWarning("Cant locate any data for " + node.ID);
				continue;
			}
			                                                                  
			node.Init(nodeData.ConfigData);                         
			// The tier indexes NodeSpriteData, so every tier in use needs an entry there.
			renderer.Init(nodeData.RenderData, NodeSpriteData[nodeData.ConfigData.Tier]);
		}		
		FindObjectOfType<WeaponPointNodeRoot>().Invalidate();
	}
	/// <summary>
	/// Linear search: the first entry with the ID wins, and null means no entry has it.
	/// </summary>
	private NodeData GetDataById(BeastType Id){
		for (int i = 0; i < this.NodeData.Length; i++) {
			if(this.NodeData[i].ID == Id){
				return this.NodeData[i];
			}
		}
		return null;
	}
}
