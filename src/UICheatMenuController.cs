/*
 * A debug menu that persists across scene loads; its buttons change saved progress, currency,
 * energy, weapon points and social services. Init creates at most one instance from a Resources
 * prefab, and only when that prefab's EnableCheatMenuButton flag is set. Start hides the menu
 * until ToggleVisible opens it. Actions that change level or weapon unlocks reload the active
 * scene so the new state is read again.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICheatMenuController : MonoBehaviour
{
	public bool	EnableCheatMenuButton;
	public GameObject MenuRoot;
	/// <summary>
	/// Static, so the prefab is loaded from Resources once and reused by later Init calls.
	/// </summary>
	static GameObject Prefab;
	
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	private void Start()
	{
		Close();
	}

	public static void Init()
	{
		// Any existing instance ends the call; since that instance is kept by DontDestroyOnLoad,
		// revisiting the title scene does not create a second menu.
		if (FindObjectOfType<UICheatMenuController>() != null)
			return;
		
		if (Prefab == null)
			Prefab = Resources.Load<GameObject>("Prefabs/CheatMenu");
		
		// The flag is read from the prefab asset itself, before anything is instantiated.
		if (!Prefab.GetComponent<UICheatMenuController>().EnableCheatMenuButton)
			return;
		
		Instantiate(Prefab);
	}
	
	public void ToggleVisible()
	{
		if (MenuRoot.activeSelf)
		{
			Close();
		}
		else
		{
			Open();
		}
	}

	#region Button Actions
	
	public void GiveCredit()
	{
		Debug.Log("Cheat Menu - Give Credit");
		GameDataLoader.IllumiTopUp(1000);
		Eve.TriggerEvent(new E_PlayerCollectedIllumi(1000));
	}

	public void UnlockAllLevels()
	{
		foreach (LevelData level in LevelDataLoader.LevelList)
		{
			level.unlocked = true;
		}
		LoadingManager.LoadScene(LoadingManager.ActiveScene);
	}

	public void UnlockAllItems()
	{
		List<string> items = WeaponDataLoader.GetUnLockedWeapons(true);
		WeaponDataLoader.SavePurchasedWeapons(items);
		LoadingManager.LoadScene(LoadingManager.ActiveScene);
	}

	public void ResetData()
	{
		// Writes an empty PurchasedWeapons into the save slot, then reloads the weapon database
		// from it before relocking every weapon and level.
		MobileSaveLoadManager.SaveData("data3", new PurchasedWeapons());
		WeaponDataLoader.LoadDatabase();
		foreach (WeaponItem weapon in WeaponDataLoader.WeaponList)
		{
			weapon.unlocked = false;
		}
		foreach (LevelData level in LevelDataLoader.LevelList)
		{
			level.unlocked = false;
		}
		// Re-unlocks only the first level; this index needs LevelList to hold at least one entry.
		LevelDataLoader.LevelList[0].unlocked = true;
		LoadingManager.LoadScene(LoadingManager.ActiveScene);
	}


	public void SkipTutorial()
	{
		LoadingManager.LoadScene ("Main Menu");
	}
	
	public void SpendEnergy()
	{
		EnergySystemManager.SpendOrWarn(allowSpend:false);
	}
	public void CreditEnergy()
	{
		EnergySystemManager.Instance.Credit(1);
	}

    public void KillAllEnemy()
    {
        // Raises a win directly, so whichever controller is listening runs its GAME_COMPLETED
        // handling with enemies still present.
        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_COMPLETED));
    }

	public void CreditWP()
	{
		WeaponPointsSystem.Credit(100);
		// The credit animation starts from the screen centre and shows the same 100 that was
		// credited.
		WeaponPointsSystem.AnimateCreditFrom(100, new Vector3(Screen.width/2,Screen.height/2,1f), 0f);
	}
	public void SpendWP()
	{
		WeaponPointsSystem.Spend();
		WeaponPointsSystem.AnimateCreditFrom(1, new Vector3(Screen.width/2,Screen.height/2,1f), 0f);
	}
	public void SocialLogin()
	{
		PlatformsSystem.Login(AdCategories.IS.NONE);
	}
	public void SocialLeaderboard()
	{
		PlatformsSystem.Show(PlatformLeaderboardsId.obrotra_leaderboard_1);
	}

	public void SocialIncreaseScore()
	{
		GameDataLoader.GameData.arenaScore += 1000;
		// The stored arena score rises by 1000; the new total is posted to the leaderboard and
		// then saved.
		PlatformsSystem.PostScore(GameDataLoader.GameData.arenaScore, PlatformLeaderboardsId.obrotra_leaderboard_1);
		GameDataLoader.GameDataSave();
	}
	public void SocialAwardAchievement()
	{
		PlatformsSystem.Award(PlatformAchievementId.obrotra_achievement_1);
	}
	public void AchievementsReset()
	{

	}

	public void CreditHC()
	{
		HCSystem.CreditHC(100);
		// HC credit shows the weapon-points animation with the amount 100.
		WeaponPointsSystem.AnimateCreditFrom(100, new Vector3(Screen.width/2,Screen.height/2,1f), 0f);
	}
	public void SpendHC()
	{
		// Spends 100 HC with an empty string and a success callback that only logs; no failure
		// callback is given.
		HCSystem.TrySpendHC(100, 
			string.Empty, 
			OnSpendHCSucess, 
			null);
	}

	public void ResetMegaDealsADCap()
	{
		// Sets watch_video_wait_time to the current UTC moment.
		GameDataLoader.GameData.watch_video_wait_time = System.DateTime.UtcNow;
	}

	#endregion

	private void Open()
	{
		MenuRoot.SetActive(true);
	}

	private void Close()
	{
		MenuRoot.SetActive(false);
	}

	void OnSpendHCSucess()
	{
		Debug.Log("OnSpendHCSucess");
	}
}
