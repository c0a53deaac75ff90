// The start: the "WeaponPoints" scene, the beast unlock tree. Its camera and the tree, whose nodes
// take the player's weapon points and unlock the beasts; the points' display is the persistent
// weapon points system's, made at boot.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Builds the root objects of the "WeaponPoints" scene.</summary>
    public static void WeaponPoints()
    {
        Root("Main Camera", typeof(Camera)).tag = "MainCamera";
        Place("Prefabs/UI/Beast Tree");
    }
}
