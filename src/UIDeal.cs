/*
 * Base for deal tiles: Init binds a tile to a deal and Action triggers it.
 */
using UnityEngine;

public abstract class UIDeal : MonoBehaviour
{
    public UIMegaDealsManager.MegaDealsID dealID;

    public abstract void Init(UIMegaDealsManager.MegaDealsID id);
    public abstract void Action();
}
