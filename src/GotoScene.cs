/*
 * Pressing the button loads the scene named in SceneName through LoadingManager.
 */
using UnityEngine;

public class GotoScene : MonoBehaviour {
    public string SceneName;

    public void OnPress()
    {
        LoadingManager.LoadScene(SceneName);

    }
}
