/*
 * Builds the scene's two pools of floor drops, illumi and health pickups, and gathers every pooled
 * item under a new "Dropables" object parented to the given transform. InstatiatePools must run
 * before IllumiPool or HealthPool are read, since both stay null until then.
 */
using UnityEngine;

/// <summary>
/// The scene's pools of items that drop to the floor, made under one holder object
/// (dropablesPrefab) of the scene manager.
/// </summary>
[System.Serializable]
public class PickableItemsManager
{
    public IllumiPickUp illumiPrefab;
    public HealthPickUp healthPrefab;
    public int illumiCount = 20;
    public int healthCount = 5;

    /// <summary>
    /// Made at run time by InstatiatePools, so it is kept out of serialization.
    /// </summary>
    [System.NonSerialized]
    public GameObject dropablesPrefab;

    public DroppableItemsPool<IllumiPickUp> IllumiPool { get; private set; }
    public DroppableItemsPool<HealthPickUp> HealthPool { get; private set; }

    public void InstatiatePools(Transform parent)
    {
        dropablesPrefab = new GameObject("Dropables");
        dropablesPrefab.transform.SetParent(parent);

        // Pool sizes come from illumiCount and healthCount, 20 and 5 by default.
        IllumiPool = new DroppableItemsPool<IllumiPickUp>(illumiPrefab, illumiCount);
        HealthPool = new DroppableItemsPool<HealthPickUp>(healthPrefab, healthCount);

        foreach (IllumiPickUp illumi in IllumiPool.Queue)
        {
            illumi.transform.SetParent(dropablesPrefab.transform);
        }

        foreach (HealthPickUp health in HealthPool.Queue)
        {
            health.transform.SetParent(dropablesPrefab.transform);
        }
    }
}
