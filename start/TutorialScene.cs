// The start: the tutorial scenes ("Tutorial Part 1" to "Tutorial Part 4"). Parts 1 and 3 are fights
// laid out like a story round, with the part's own scene manager and the tutorial's UI; parts 2 and
// 4 are the main menu under the tutorial's overlay.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Builds the root objects of a tutorial scene, in the order their Awakes look for each other.</summary>
    public static void Tutorial(string scene)
    {
        switch (scene)
        {
            case "Tutorial Part 1":
                TutorialFight("Prefabs/Game/Tutorial/Tutorial Part 1");
                // The scene opens on OBROTRA's first lines, as its intro ends.
                PrefabMonoSingleton<UIDialogs>.Instance.StartDialog(DialogIDs.TutorialPart2);
                break;
            case "Tutorial Part 3":
                TutorialFight("Prefabs/Game/Tutorial/Tutorial Part 3");
                break;
            case "Tutorial Part 2":
            case "Tutorial Part 4":
                MainMenu();
                GameObject tutorial = Place("Prefabs/Game/Tutorial/" + scene);
                TutorialManagerPart2 part2 = tutorial.GetComponent<TutorialManagerPart2>();
                if (part2 != null)
                {
                    part2.mainMenu = GameObject.Find("Main Menu");
                }
                tutorial.SetActive(true);
                break;
        }
    }

    private static void TutorialFight(string manager)
    {
        Place("Prefabs/Game/Main Camera");
        Place("Prefabs/Game/Area");
        Place("Prefabs/Game/Spawn Points");
        Place(manager);
        Place("Prefabs/Playerforms/OBROTRA");
        Place("Prefabs/UI/UITutorialController");
    }
}
