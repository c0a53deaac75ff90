/*
 * Loading screen that picks a random image and title from a fixed list on wake. Each frame it
 * fills the bar from the scene unload and load progress, and it swaps the tip text every few
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Linq;

public class UILoadingPanel : MonoBehaviour
{
    public Text tipsText;
    public Text title;
    public Image loadingBar;
    public Image loadingImage;
    public int imagesToLoad = 3;
    /// <summary>
    /// Starts at 0.8 against a 4-second rate, so the first new tip comes about 3.2 seconds after
    /// the one set in Awake.
    /// </summary>
    float timer = 0.8f;
    float tipRate = 4f;

    string[] images = { "Asmund", "Cock Sock", "Hesus Toast", "Jet Fister", "Lightsaver", "Raging Rabbit", "Sonic Screwer", "Sparkle Stick", "Thaws Hammer" };
    
    protected void Awake()
    {
        GetTip();
        // Integer Random.Range excludes its maximum, so the index stays inside the array. The
        // chosen name serves both as the sprite path and as the title.
        var index = Random.Range(0, images.Length);
        var selection = images[index];

        loadingImage.sprite =  Resources.Load<Sprite>("Loading Images/" + selection);
        title.text = selection;
    }


    private void Update()
    {
        
        timer += Time.deltaTime;
        // Unload adds at most 0.2 and load at least 0.2. For example, unload 0.5 and load 0.6 give
        // 0.2 + 0.6 = 0.8.
        var loadingAmount = Mathf.Clamp(LoadingManager.LoadProgress, 0.2f, 1);
        var unloadingAmount = Mathf.Clamp(LoadingManager.UnLoadProgress, 0f, 0.2f);



        if (loadingBar != null)
        {
            loadingBar.fillAmount = unloadingAmount + loadingAmount;
        }

        if (timer > tipRate)
        {
            GetTip();
            timer = 0f;
        }

    }

    void GetTip()
    {
        // TipList must hold at least one tip for this indexing to succeed.
        var index = Random.Range(0, TipsDataLoader.TipList.Count);
        tipsText.text = TipsDataLoader.TipList[index];
    }
}
