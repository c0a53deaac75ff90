/*
 * Starts a cached-or-downloaded asset bundle load when the scene begins and shows its progress on
 * a slider every frame. When the load finishes it logs the scene paths in the bundle and then
 * loads the "Title Screen" scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AssetBundleManager : MonoBehaviour
{
    public Text output;
    public Slider slider;
    private WWW www;
    private string url = "http://www.bundles.example/clients/studio/menus";
    private int version = 2;

    void Start()
    {
        StartCoroutine(LoadBundle());
    }

    void Update()
    {
        // Until the coroutine has created the request there is nothing to report, so the slider is
        // left unchanged.
        if (www == null) return;

        slider.value = www.progress;
    }

    public IEnumerator LoadBundle()
    {
        www = WWW.LoadFromCacheOrDownload(url, version);
        yield return www;
        Debug.Log("Ending Download");
        // On a download error the bundle stays null and an empty path list is iterated. The title
        // scene is still loaded afterwards.
        AssetBundle bundle = string.IsNullOrEmpty(www.error) ? www.assetBundle : null;

        foreach (string path in bundle != null ? bundle.GetAllScenePaths() : new string[0])
        {
            Debug.Log(path);
        }

        SceneManager.LoadScene("Title Screen");
    }


}
