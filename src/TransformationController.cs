/*
 * Owns the player's alternate forms and switches between them on E_TransformToBeastMode events,
 * publishing the last state and whether a transformation is active as static properties. Awake
 * creates the base player and beast forms as children of this object. The other two forms are
 * created only when E_InitWeapons lists their names. Each switch swaps which form is shown, moves
 * the camera and changes controls through events. Some steps are delayed by coroutines that raise
 * further events.
 */
using System.Collections;
using UnityEngine;

public class TransformationController : MonoBehaviour, ICanDamage, EventListener
{
	/// <summary>
	/// Prefab paths under Resources, such as "Prefabs/Playerforms/OBROTRA".
	/// </summary>
	private const string playerFormsPath = "Prefabs/Playerforms/";
	
	/// <summary>
	/// Set true on BEAST, ENABLE_COCK and ENABLE_ASMUND and false on ENABLE_OBROTRA, DISABLE_COCK
	/// and DISABLE_ASMUND.
	/// </summary>
	public static bool IsTransformationOn { get; private set; }
	/// <summary>
	/// Holds the last state received, including transitional ENABLE_ and DISABLE_ values, not only
	/// the form in use.
	/// </summary>
	public static OBROTRAState StateOfOBROTRA { get; private set; }

	public float damage;
	
	private Player obrotra;
	private Beast beast;
	private Asmund asmund;
	private GiantCock cock; 
	
	/// <summary>
	/// These members make the controller an ICanDamage source; _ownerId and _damageType are also
	/// carried by the hits sent on DISABLE_COCK.
	/// </summary>
	public CanDamageID.ID _ownerId = CanDamageID.ID.Enemy;
	public DamageType _damageType = DamageType.CHARGE_ATTACK;
	
	public DamageType DamageType
	{
		get
		{
			return _damageType;
		}
	}

	public float DamageValue
	{
		get
		{
			return damage;
		}
	}
	
	public CanDamageID.ID ownerId
	{
		get
		{
			return _ownerId;
		}
	}
	
	protected void Awake()
	{
		Eve.Listen<E_TransformToBeastMode>(Change, this);
		
		Eve.Listen<E_RoundState>(Round, this);
		Eve.Listen<E_InitWeapons>(CheckForExtraPlayerForms, this);
		// Every form is parented here, so their localPosition values share one frame, which
		// ENABLE_ASMUND and SummonCock rely on when copying positions.
		obrotra = LoadFormsFromResources("OBROTRA") as Player;
		obrotra.transform.SetParent(transform);

		beast = LoadFormsFromResources("BEAST") as Beast;
		beast.transform.SetParent(transform);
	}

	private void Start()
	{
		if(beast != null)
		{
			beast.gameObject.SetActive(false);
		}
		
		if(obrotra != null)
		{
			obrotra.gameObject.SetActive(true);
			
			if(GameSceneManager.LevelInfo != null)
			{
				// Level data sets the spawn point and may hide the player off screen; without
				// level data the player starts at the origin.
				obrotra.transform.position = GameSceneManager.LevelInfo.playerStartingPosition;
				
				if(GameSceneManager.LevelInfo.hidePlayerOnStart)
				{
					obrotra.PlaceOffscreen();
				}
			}
			else
			{
				obrotra.transform.position = Vector3.zero;
			}
		}
	}
	
	private PlayerBase LoadFormsFromResources(string form)
	{
		// Each call creates a new instance, so a repeated E_InitWeapons naming the same form
		// replaces the stored reference with another copy.
		var original = Resources.Load<PlayerBase>(playerFormsPath + form);
		
		return GameObject.Instantiate(original);
	}

	private void CheckForExtraPlayerForms(BaseEvent bEvent)
	{
		E_InitWeapons test = bEvent as E_InitWeapons;
		
		foreach(string x in test.Weapons)
		{
			// Weapon names double as prefab names under playerFormsPath; a form not listed stays
			// null, which the handlers below check.
			if(x == "COCK SOCK")
			{
				cock = LoadFormsFromResources(x) as GiantCock;
				
				if(cock != null)
				{
					cock.gameObject.SetActive(false);
					cock.transform.SetParent(transform);
				}
			}
			
			if(x == "ASMUND")
			{
				asmund = LoadFormsFromResources(x) as Asmund;
				
				if(asmund != null)
				{
					asmund.gameObject.SetActive(false);
					asmund.transform.SetParent(transform);
				}
			}
		}
	}
	
	private void Change(BaseEvent bEvent)
	{
		E_TransformToBeastMode evt = (E_TransformToBeastMode)bEvent;
		
		StateOfOBROTRA = evt.State;
		
		switch (evt.State)
		{
		// ENABLE_BEAST begins a two-step change: it pauses the game, turns controls off, shows the
		// overlay and unequips weapons. PlayerToBeastAnimation then raises BEAST after 1.4 s to
		// finish it.
		case OBROTRAState.ENABLE_BEAST:
			
			obrotra.TransformTo(OBROTRAState.BEAST);
			
			obrotra.PlayerAnimator.BeastMode(OBROTRAState.BEAST);
			
			if(!TutorialDataLoader.TutorialData.hasShowedBeastButtonInfo)
			{
				PopUpManager.Instance.ClosePopUp();
				StartCoroutine(ShowBeastButtonInfo());
			}
			
			Eve.TriggerEvent(new E_GameIsPaused(true, false));
			
			Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_OFF));
			
           	Eve.TriggerEvent(new E_CameraOverlays(CameraOverlays.BEAST_HYPER));
			
			
			Eve.TriggerEvent(new E_UnEquipWeapons());
			
			StartCoroutine(PlayerToBeastAnimation(1.4f));
			break;
		// The beast takes the player's position and is flipped only when the player faces left.
		case OBROTRAState.BEAST:
			
			if(beast != null)
			{
				beast.gameObject.SetActive(true);
				
				if(obrotra.Direction == Vector3.left)
				{
					beast.Flip();
				}
				
				beast.transform.position = obrotra.transform.position;
				
				GameSceneManager.Instance.SetCameraToFollow(beast);
				
				beast.combat.CausePanic();
			}
			
			IsTransformationOn = true;
			
			// The game resumes here; the player is moved off screen now but only deactivated by
			// Reset 0.5 s later.
			Eve.TriggerEvent(new E_GameIsPaused(false, true));
			
			obrotra.PlaceOffscreen();
			
			Eve.TriggerEvent(new E_ChangeControls(Controls.BEAST_ON));

			StartCoroutine(Reset(0.5f));
			
			break;
		case OBROTRAState.ENABLE_OBROTRA:
			
			// The player is brought back at the beast's position only when the beast is active;
			// otherwise only the flag and the follow-up event change.
			if(beast != null)
			{
				if( beast.isActiveAndEnabled)
				{
					beast.DisableBeast();
						
					obrotra.TransformToPlayer(beast.transform.position);
				}
			}

			IsTransformationOn = false;

			// Re-raises the event so listeners, including this one, see the final OBROTRA state.
			Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.OBROTRA));
			break;
		case OBROTRAState.OBROTRA:

			obrotra.TransformTo(OBROTRAState.ENABLE_OBROTRA);
			
			Eve.TriggerEvent(new E_ChangeControls(Controls.OTHER_FORMS_OFF));
			
			GameSceneManager.Instance.SetCameraToFollow(obrotra);
			break;
		// The form appears only after SummonCock's 0.5 s delay; until then the game stays paused
		// and the player invisible.
		case OBROTRAState.ENABLE_COCK:
			Eve.TriggerEvent(new E_GameIsPaused(true, false));
			
			Eve.TriggerEvent(new E_ChangeControls(Controls.COCK_ON));
			
			obrotra.PlayerIsInvisible(true);
			
			IsTransformationOn = true;

			StartCoroutine(SummonCock(0.5f));

			break;
		case OBROTRAState.DISABLE_COCK:
			
			if(cock != null)
			{
				cock.gameObject.SetActive(false);
				cock.isActive = false;
			}
			
			obrotra.gameObject.SetActive(true);
			obrotra.isActive = true;
			
			IsTransformationOn = false;
			
			if(obrotra.weaponManager.SpecialWeaponBehaviour != null)
			{
				obrotra.weaponManager.rightHand.sprite =  obrotra.weaponManager.SpecialWeaponBehaviour.rightHand;
			}
			
			obrotra.PlayerAnimator.SetTrigger("ReturnCock");
			obrotra.PlayerIsInvisible(false);
			
			Eve.TriggerEvent(new E_ChangeControls(Controls.OTHER_FORMS_OFF));
			
			// Sends every active enemy that has an IDamageable component an OnHit with 0 in both
			// numeric arguments, plus this controller's _ownerId and _damageType.
			for(int i = 0; i < MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.Count; i++)
			{
				EnemyBase temp = MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities[i] as EnemyBase;
				
				if(temp != null)
				{
					IDamageable temp2 = temp.GetComponent(typeof(IDamageable)) as IDamageable;
					
					if(temp2 != null)
					{
						temp2.OnHit(_ownerId, 0, _damageType, 0, null);
					}
				}
			}
			
			Eve.TriggerEvent(new E_ChangeControls(Controls.OTHER_FORMS_OFF));
			
			GameSceneManager.Instance.SetCameraToFollow(obrotra);
			break;
		case OBROTRAState.ENABLE_ASMUND:
			
			if(asmund != null)
			{
				asmund.transform.localPosition = obrotra.transform.localPosition;
				asmund.gameObject.SetActive(true);
				asmund.isActive = true;
				
				GameSceneManager.Instance.SetCameraToFollow(asmund);
			}
			
			obrotra.isActive = false;
			
			IsTransformationOn = true;
			
			obrotra.PlayerIsInvisible(true);
			break;
		case OBROTRAState.DISABLE_ASMUND:
			
			if(asmund != null)
			{
				asmund.gameObject.SetActive(false);
				asmund.isActive = false;
			}
			
			obrotra.gameObject.SetActive(true);
			obrotra.isActive = true;
			
			IsTransformationOn = false;
			
			Eve.TriggerEvent(new E_ChangeControls(Controls.OTHER_FORMS_OFF));
			
			GameSceneManager.Instance.SetCameraToFollow(obrotra);
			
			obrotra.ActivateFakeDeath(false);
			
			obrotra.PlayerIsInvisible(false);
			break;
		}
	}

	private void Round(BaseEvent bEvent)
	{
		E_RoundState evt = bEvent as E_RoundState;
		
		switch (evt.State)
		{
		case RoundState.GAME_STARTED:
			
			break;
		case RoundState.ALL_ENEMIES_DIED:
			
			// Round end returns to the player via the normal ENABLE_OBROTRA path.
			Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.ENABLE_OBROTRA));
			break;
		case RoundState.GAME_COMPLETED:
		case RoundState.GAME_LOST:
			
			// Forms are only hidden; IsTransformationOn and obrotra state are not reset here.
			if(beast != null)
			{
				if(beast.gameObject.activeSelf)
				{
					beast.gameObject.SetActive(false);
				}
			}
			
			if(asmund != null)
			{
				if(asmund.gameObject.activeSelf)
				{
					asmund.gameObject.SetActive(false);
				}
			}
			
			if(cock != null)
			{
				if(cock.gameObject.activeSelf)
				{
					cock.gameObject.SetActive(false);
				}
			}
			
			Eve.TriggerEvent(new E_ChangeControls(Controls.OTHER_FORMS_OFF));
			
			GameSceneManager.Instance.SetCameraToFollow(obrotra);
			break;
		}
	}

	private IEnumerator SummonCock(float time)
	{
		yield return new WaitForSeconds(time);
		
		// The position is copied and then offset by +10 x and -2 y, so a player at (3, 1) puts the
		// form at (13, -1); the two-argument Vector3 constructor sets z to 0.
		cock.transform.localPosition = obrotra.transform.localPosition;

		cock.transform.localPosition = new Vector3(cock.transform.localPosition.x + 10, cock.transform.localPosition.y-2);
		
		obrotra.isActive = false;
		cock.gameObject.SetActive(true);
		cock.isActive = true;
		
		GameSceneManager.Instance.SetCameraToFollow(cock);
	}
	
	private IEnumerator Reset(float time)
	{
		yield return new WaitForSeconds(time);
		obrotra.gameObject.SetActive(false);
	}
	
	private IEnumerator ShowBeastButtonInfo()
	{
		yield return new WaitForSeconds(1);
		
		TutorialDataLoader.BeastButtonInfoShowed();
	}

	private IEnumerator PlayerToBeastAnimation(float duration)
	{
		yield return new WaitForSeconds(duration);
		
		Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.BEAST));
	}
}
