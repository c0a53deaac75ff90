// The start: the story round scenes ("Lab_Round_1", ...). Every round is laid out alike: the
// camera, the area with its spawn points, the scene manager, the player's forms (the player and
// the forms it turns into), the equipped beast's manager and the round's UI. The round's own
// enemies and items come from the level resources asset, which the swarm manager reads; a few
// rounds hold a hazard of their own.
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
        switch (scene)
        {
            case "Lab_Round_7":
                Place("Prefabs/Game/Firenado");
                Place("Prefabs/Game/Floor Trap");
                break;
            case "Sewers_Round_3":
                Place("Prefabs/Game/Electric Puddle");
                break;
            case "Sewers_Round_6":
                Place("Prefabs/Game/Trains");
                break;
            case "GamesCon_Round_4":
                Place("Prefabs/Game/FootBall Cannons");
                break;
        }
        // The round's UI last: its Start may start the round, and the hazards' own Starts come first.
        Place("Prefabs/UI/UILevelController");
    }
}
