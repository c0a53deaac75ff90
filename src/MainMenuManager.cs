using UnityEngine;

/// <summary>
/// Keeps the round chosen in the menu until the fight starts.
/// </summary>
public class MainMenuManager : MonoSingleton<MainMenuManager>
{
    public string SceneToLoad { get; private set; }

    public void SetSceneToLoad(string sceneName)
    {
        SceneToLoad = sceneName;
    }
}
