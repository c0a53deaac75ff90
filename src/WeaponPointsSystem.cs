/*
 * Keeps the player's weapon points in the saved game data and gives access to the shared points
 * display and its animations. Every change to the total is written to storage at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponPointsSystem :  PrefabMonoSingleton<WeaponPointsSystem>  {	
	
	public static int AvailablePoints { 		
		get{
			return GameDataLoader.GameData.currentWeaponsPoints;
		}
		set {			
			GameDataLoader.GameData.currentWeaponsPoints = value;
			GameDataLoader.GameDataSave();
		} 
	}

	/// <summary>
	/// Each listed rarity maps to a configured award amount; any other value awards nothing.
	/// </summary>
	public static int GetPointsFromRarety(Rarety rarity){
		switch (rarity) {
			case Rarety.COMMON: 
				return ConfigurationLoader.Configuration.weapons_points_award_tier_1;
			case Rarety.RARE: 
				return ConfigurationLoader.Configuration.weapons_points_award_tier_2;
			case Rarety.LEGENDARY: 
				return ConfigurationLoader.Configuration.weapons_points_award_tier_3;
			default:
				return 0; 
		}
	}

	public static void Init(){
		// Keeps the singleton alive across scene loads.
		DontDestroyOnLoad(Instance.gameObject);
	}

	/// <summary>
	/// Changes only the stored total; the displayed count moves separately as the credit animations
	/// finish.
	/// </summary>
	public static int Credit (int points) {	
		AvailablePoints += points;		
		return points;		
	}

	public static void AnimateCreditFrom(int points, Vector3 pos, float delay = 0){
		Instance.GetComponent<WeaponPointsAwardAnimation>().AnimateCreditFrom(points, pos, delay);
	}

	public static void AnimateAwardTo(int points, Vector3 pos){
		Instance.GetComponent<WeaponPointsAwardAnimation>().AnimateAwardTo(points, pos);
	}
	
	public static void Spend () {
		// With no points left, nothing is spent and the beast points notification is updated
		// instead.
		if (AvailablePoints < 1) {
            MonoSingleton<NotificationManager>.Instance.UpdateNotifications(NotificationManager.NotificationsID.BEASTS_POINTS);
			return;
        }
        
        AvailablePoints--;
      
	}
	
	public static bool HasPoints{ 

        get {
            return AvailablePoints > 0;
        }
		
	}
	
	public static void Show(){
		Instance.GetComponent<WeaponPointsSystemRenderer>().Show();
		FindObjectOfType<WeaponPointsDisplayPanelController>().Show();
	}
	
	public static void Hide(){
		Instance.GetComponent<WeaponPointsSystemRenderer>().Hide();
	}
}
