// The start: the "Challenges" scene, where today's picked challenge is fought. Laid out like a
// story round, with the challenge scene manager, which makes the challenge, its timer and its
// enemies, and the challenge controller, which opens the challenge panel before the fight. The
// controller's gameplay panel (the controls) comes before the manager, as a challenge may set the
// controls when it is made (Can't Dodge This hides the action button).
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Builds the root objects of the "Challenges" scene, in the order their Awakes look for each other.</summary>
    public static void Challenges()
    {
        Place("Prefabs/Game/Main Camera");
        Place("Prefabs/Game/Area");
        Place("Prefabs/Game/Spawn Points");
        Place("Prefabs/UI/UIChallengeController");
        Place("Prefabs/Game/ChallengeSceneManager");
        Root("Player Forms", typeof(TransformationController));
        Root("Beast Manager", typeof(BeastManager));
    }
}
