// The start: the story round scenes ("Lab_Round_1", ...). Every round is laid out alike: the
// camera, the area with its spawn points, the scene manager, the player's forms (the player and
// the forms it turns into), the equipped beast's manager and the round's UI. The round's own
// enemies come from the level resources asset, which the swarm manager reads.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Builds the root objects of a story round scene, in the order their Awakes look for each other.</summary>
    public static void Round(string scene)
    {
        Place("Prefabs/Game/Main Camera");
        Place("Prefabs/Game/Area");
        Place("Prefabs/Game/Spawn Points");
        Place("Prefabs/Game/GameSceneManager");
        Root("Player Forms", typeof(TransformationController));
        Root("Beast Manager", typeof(BeastManager));
        Place("Prefabs/UI/UILevelController");
    }
}
