/*
 * Sets sprite and skinned mesh draw order from a pivot's height, so things lower on screen draw in
 * front. Awake saves each renderer's starting sortingOrder as a base, in a static or a moving set
 * chosen by isStatic. Static objects apply the offset once in Start; moving ones recompute it
 * every frame while the pivot is inside the camera follow bounds. The pivot comes from the
 * inspector or, with attachToPlayer, from the Player tag.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Responsible for sorting the rendering layer
/// </summary>
/// 
public class SortingLayerUpdater : MonoBehaviour
{
	/// <summary>
	/// Offset per whole unit of pivot y: y 2.7 truncates to 2, giving -400, so a base of 5 becomes
	/// -395. Truncation is toward zero, so y -0.5 and 0.4 both give 0.
	/// </summary>
	private const int 	valueToAdd 							= -200;
	private const string LayerName 							= "Default";

	public bool			isStatic;
	public Transform	pivotPoint;
	public bool 		attachToPlayer;
	private int 		characterSortingOrder;
	private SpriteRenderer[] spriteList;
	private SkinnedMeshRenderer[] meshes;

	Dictionary<Renderer,int> spriteSortingOrder = new Dictionary<Renderer, int>();
	Dictionary<Renderer,int> StaticspriteSortingOrder = new Dictionary<Renderer, int>();
	KeyValuePair<Renderer,int>[] spriteValues;

	private void Awake()
	{
		spriteList 	= GetComponentsInChildren<SpriteRenderer>(true);
		meshes 		= GetComponentsInChildren<SkinnedMeshRenderer>(true);

		//For the sprites in this component
		if(isStatic)
		{
			foreach(SpriteRenderer renderer in spriteList)
			{
				// Only sprites on the Default sorting layer are tracked; skinned meshes below are
				// added whatever their layer.
				if(renderer.sortingLayerName == LayerName)
				{
					AddSpriteAtDictioanry(StaticspriteSortingOrder,renderer);
				}
			}
		}
		else
		{
			foreach(SpriteRenderer renderer in spriteList)
			{
				if(renderer.sortingLayerName == LayerName)
				{
					AddSpriteAtDictioanry(spriteSortingOrder,renderer);
				}
			}
		}

		//For the meshes in this component
		if(isStatic)
		{
			foreach(SkinnedMeshRenderer renderer in meshes)
			{
				
					AddMeshAtDictionary(StaticspriteSortingOrder,renderer);
				
			}
		}
		else
		{
			foreach(SkinnedMeshRenderer renderer in meshes)
			{
			
					AddMeshAtDictionary(spriteSortingOrder,renderer);
				
			}
		}

		// Copies the moving set into an array that Update loops over; the static set is not copied
		// because it is applied once.
		spriteValues = new KeyValuePair<Renderer,int>[spriteSortingOrder.Count];

		int i = 0;
		foreach(KeyValuePair<Renderer,int> entry in spriteSortingOrder)
		{
			spriteValues[i] = entry;
			i++;
		}
	}

	private void Start() {
		if(isStatic)
		{
			if(pivotPoint != null)
			{
				UpdateStaticSortingLayer();
			}
		}
	}

	void Update()
	{
		if(attachToPlayer && pivotPoint == null)
		{
			// Repeats every frame for as long as pivotPoint is still null.
			pivotPoint = GameObject.FindGameObjectWithTag("Player").transform;
		}

		if(!isStatic)
		{
			if(pivotPoint != null)
			{
				// Both bounds are strict: at exactly Min.x or Max.x the order is left unchanged.
				if(pivotPoint.position.x > MonoSingleton<GameSceneManager>.Instance.CamFollow.Min.x)
				{
					if(pivotPoint.position.x < MonoSingleton<GameSceneManager>.Instance.CamFollow.Max.x)
					{
						UpdateSortingLayer();
					}
				}
			}
		}
	}

	void AddMeshAtDictionary(Dictionary<Renderer,int> dictionary,SkinnedMeshRenderer mesh)
	{
		// Dictionary.Add throws on a duplicate key, so this warning logs the object's name just
		// before that exception.
		if(dictionary.ContainsKey(mesh)) { Debug.LogWarning(mesh.gameObject.name); }
		dictionary.Add(mesh,mesh.sortingOrder);
	}

	void AddSpriteAtDictioanry(Dictionary<Renderer,int> dictionary,SpriteRenderer sRenderer)
	{
		if(dictionary.ContainsKey(sRenderer)) { Debug.LogWarning(sRenderer.gameObject.name); }
		dictionary.Add(sRenderer,sRenderer.sortingOrder);
	}

	private void UpdateSortingLayer()
	{
		characterSortingOrder = (int)(pivotPoint.position.y) * valueToAdd;

		for(int i = 0; i < spriteValues.Length; i++)
		{
			KeyValuePair<Renderer,int> pair = spriteValues[i];
			
			// Disabled renderers keep their old order until they are enabled and updated again.
			if(!pair.Key.enabled) continue;

			int value = pair.Value + characterSortingOrder;

			// Writes only when the value changed, skipping unneeded assignments.
			if(pair.Key.sortingOrder != value)
				pair.Key.sortingOrder = pair.Value + characterSortingOrder;
		}
	}

	private void UpdateStaticSortingLayer()
	{
		characterSortingOrder = (int)pivotPoint.position.y * valueToAdd;

		foreach(KeyValuePair<Renderer,int> pair in StaticspriteSortingOrder)
		{
			pair.Key.sortingOrder = pair.Value + characterSortingOrder;
		}
	}
}
