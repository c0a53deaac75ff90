/*
 * At start, moves the player to the InteractableArea that matches the scene it came from. Exact
 * scene names are checked before substring matches, so "Battlelab" is handled before the "Lab"
 * test. A null or unrecognised previous scene falls back to CHICKEN_SHOP.
 */
using UnityEngine;

public class PlayerAfterScenePlacement : MonoBehaviour
{
    public InteractableArea[] interactableAreas; 

    void Start()
    {
        PositionThePlayer(MonoSingleton<GameSceneManager>.Instance.Player.transform);
    }

    public void PositionThePlayer(Transform playerPosition)
    {
        InteractableAreas sceneToBeloadAreaIndex = InteractableAreas.CHICKEN_SHOP;

        if (LoadingManager.PreviousScene == "SlaughterHouse")
            sceneToBeloadAreaIndex = InteractableAreas.SLAUGHTERHOUSE;
        else if (LoadingManager.PreviousScene == "Battlelab")
            sceneToBeloadAreaIndex = InteractableAreas.BATTLELAB;
        else if (LoadingManager.PreviousScene == "Weapons Room")
            sceneToBeloadAreaIndex = InteractableAreas.WEAPONS_ROOM;
        else if (LoadingManager.PreviousScene == "Weapon Shop")
            sceneToBeloadAreaIndex = InteractableAreas.CHICKEN_SHOP;
        else if (LoadingManager.PreviousScene != null && LoadingManager.PreviousScene.Contains("Lab"))
            sceneToBeloadAreaIndex = InteractableAreas.LABS;
        else if (LoadingManager.PreviousScene != null && LoadingManager.PreviousScene.Contains("Sewers"))
            sceneToBeloadAreaIndex = InteractableAreas.SEWERS;
        else if (LoadingManager.PreviousScene != null && LoadingManager.PreviousScene.Contains("GameCon"))
            sceneToBeloadAreaIndex = InteractableAreas.GAMECONVENTION;

        // If several areas share the chosen value, the last one in the array wins. If none match,
        // the player is not moved.
        foreach (InteractableArea iArea in interactableAreas)
        {
            if (iArea.area == sceneToBeloadAreaIndex)
            {
                playerPosition.position = iArea.transform.position;
            }
        }
    }
}
