/*
 * Base for each scene's UI controller, shared as one instance through MonoSingleton. Awake builds
 * the gameplay HUD from gamePlayPrefab under canvas. Outside two tutorial scenes, Start calls
 * StartGame directly when arriving from the main menu or the fourth tutorial part; otherwise it
 * opens the weapon-equip panel first. Subclasses override StartGame, Retry and Home.
 */
using UnityEngine;

public abstract class UIController : MonoSingleton<UIController>
{
	public Transform canvas;
	
	public UIGamePlay gamePlayPrefab;
	private UIGamePlay gameplayPanel;
	public UIGamePlay GameplayPanel
	{
		get { return gameplayPanel; }
	}

	protected virtual void Awake()
	{
		gameplayPanel = UIGamePlay.Instantiate(gamePlayPrefab);
		(gameplayPanel as Component).transform.SetParent(canvas);
		(gameplayPanel as Component).transform.localScale = Vector3.one;
	}

	protected virtual void Start()
    {
        if (LoadingManager.ActiveScene != "Tutorial Part 1" && LoadingManager.ActiveScene != "Tutorial Part 3")
        {
            if (LoadingManager.PreviousScene == "Main Menu" || LoadingManager.PreviousScene == "Tutorial Part 4")
            {
                StartGame();
            }
            else
            {
                PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Weapon equip Panel", string.Empty);
            }
        }
	}

	/// <summary>
	/// Call from Game Over Screen "Retry" button.
	/// </summary>
	public virtual void Retry(bool isRepeat = false)
    {

    }

	/// <summary>
	/// Call from "Home" button.
	/// </summary>
	public virtual void Home()
    {

    }

	/// <summary>
	/// Call from StartAnimation
	/// </summary>
	public virtual void StartGame()
    {

    }
}
