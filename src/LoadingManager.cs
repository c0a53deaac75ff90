using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Routes every scene change through the "Loading" scene, which hosts this component and performs
/// the real load.
/// </summary>
public class LoadingManager : MonoBehaviour
{

    #region Delegates

    public delegate void SceneChangedDelegate();

    #endregion

    #region Events

    public static event SceneChangedDelegate Event_Scene_Changed;

    #endregion

    #region Properties


    /// <summary>
    /// Raw AsyncOperation progress, which normally stops near 0.9 until the scene activates.
    /// </summary>
    public static float LoadProgress
    {
        get;
        private set;
    }

    public static float UnLoadProgress
    {
        get;
        private set;
    }

    public static string PreviousScene
    {
        get;
        private set;
    }

    public static int PreviousSceneIndex
    {
        get;
        private set;
    }

    /// <summary>
    /// Set from outside, but Start reads the private sceneToLoadByIndex instead.
    /// </summary>
    public static int NextSceneToLoadIndex
    {
        get;
        set;
    }

    // Return the name of the current scene.
    public static string ActiveScene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    // Return the index of the current scene.
    public static int ActiveSceneIndex
    {
        get { return SceneManager.GetActiveScene().buildIndex; }
    }

    #endregion

    #region Fields

    /// <summary>
    /// -1 means no index request is pending, so build index 0 can still be loaded by index.
    /// </summary>
    private static int sceneToLoadByIndex = -1;
    private static string sceneToLoadByName = string.Empty;

    #endregion

    #region Unity LifeCycle

    /// <summary>
    /// Runs when the "Loading" scene starts: it notifies listeners, clears Eve listeners, unloads
    /// the previous scene and unused assets, then loads the target.
    /// </summary>
    IEnumerator Start()
    {
        if (Event_Scene_Changed != null)
        {
            Event_Scene_Changed();
        }

        // Clearing here drops listeners registered by the scene being left, before the next scene
        // registers its own.
        Eve.ClearAll();

        SceneManager.UnloadScene(PreviousScene);

        //Set all unused assets in the Resource folder to be unloaded and wait for that task
        AsyncOperation operation = Resources.UnloadUnusedAssets();
        while (!operation.isDone)
        {
            UnLoadProgress = operation.progress;
            // Yielding a bool only waits one frame, so this loop polls once per frame.
            yield return operation.isDone;

            HandleAnalyticsHelperEventListener();
        }

        // An index request wins over a name request when both are set.
        if (sceneToLoadByIndex != -1)
        {
            StartCoroutine(LoadLevelAsyncCoroutine(sceneToLoadByIndex));
        }
        else
        {
            StartCoroutine(LoadLevelAsyncCoroutine(sceneToLoadByName));
        }
    }

    #endregion

    #region Utility Methods

    //This is how you load a new scene.
    public static void LoadScene(string levelName)
    {
        // The stored name is read later by the Loading scene's Start, so it must be set before
        // switching scenes.
        sceneToLoadByName = levelName;

        PreviousScene = SceneManager.GetActiveScene().name;
        PreviousSceneIndex = SceneManager.GetActiveScene().buildIndex;

        SceneManager.LoadScene("Loading");
    }

    //This is how you load a new scene.
    public static void LoadScene(int levelIndex)
    {
        sceneToLoadByIndex = levelIndex;

        PreviousScene = SceneManager.GetActiveScene().name;
        PreviousSceneIndex = SceneManager.GetActiveScene().buildIndex;

        SceneManager.LoadScene("Loading");
    }

    // Load the scene asynchronously in the background.
    static IEnumerator LoadLevelAsyncCoroutine(string levelName)
    {

        // Start an asynchronous operation to load the target scene
        AsyncOperation operation = SceneManager.LoadSceneAsync(levelName);
        // The request is cleared right after starting, so a later LoadScene call starts fresh.
        sceneToLoadByName = string.Empty;

        while (!operation.isDone)
        {
            // 1.0 means the operation is already complete, default 0.9

            LoadProgress = operation.progress;

            // Wait for completion.

            yield return operation.isDone;
        }

        if (Event_Scene_Changed != null)
        {
            Event_Scene_Changed();
        }

    }

    // Load the scene asynchronously in the background.
    static IEnumerator LoadLevelAsyncCoroutine(int levelIndex)
    {
        // Start an asynchronous operation to load the target scene
        AsyncOperation operation = SceneManager.LoadSceneAsync(levelIndex);
        // Reset to -1, the "no index request" marker.
        sceneToLoadByIndex = -1;

        while (!operation.isDone)
        {
            // 1.0 means the operation is already complete, default 0.9

            LoadProgress = operation.progress;

            // Wait for completion.

            yield return operation.isDone;
        }

        if (Event_Scene_Changed != null)
        {
            Event_Scene_Changed();
        }
    }

    /// <summary>
    /// This looks the object up by name each call, so renaming "Persistant Data" silently skips the
    /// listener.
    /// </summary>
    private void HandleAnalyticsHelperEventListener()
    {
        string persistantDataString = "Persistant Data";

        GameObject persistantData = GameObject.Find(persistantDataString);
        if (persistantData != null)
        {
            AnalyticsHelper analyticsHelper = persistantData.GetComponentInChildren<AnalyticsHelper>();
            if (analyticsHelper != null)
            {
                analyticsHelper.ListenForIllumiCollection();
            }
        }
    }

    #endregion

}
