/*
 * MonoBehaviour whose constructor, Start and Update have empty bodies, adding no behavior.
 */
using UnityEngine;

public class UISlaughterHouseCard : MonoBehaviour 
{
	public UISlaughterHouseCard()
	{
		
	}

	void Start () 
	{

	}

	void Update () 
	{
	
	}
}
