using UnityEngine;

/// <summary>
/// Runs a three-step cycle, only while a round is active and the game is not paused. NONE waits
/// trainTime, then picks a track and side and shows the matching warning. WARNING waits
/// trainWarningDuration. SEND_TRAIN plays the sound, launches the chosen train and draws the next
/// wait from timeRange. Round events switch the cycle on at GAME_STARTED and off at GAME_COMPLETED
/// or GAME_LOST. OnDestroy drops the event listener.
/// </summary>
public class TrainController : MonoBehaviour, EventListener
{
	public float speed = 70;
	public Vector2 timeRange;
	public Train upperTrain;
	public Train lowerTrain;
	public TrainWarning trainWarningSign;
	public AudioPrefab trainSound;
	
	private enum TrainProcedure {
		NONE = 0,
		WARNING = 1,
		SEND_TRAIN = 2
	}
	
	private bool isActive;
	private float trainWarningDuration = 3f;
	private float timer = 0;
	/// <summary>
	/// This starts at 0, so the first warning appears on the first active frame.
	/// </summary>
	private float trainTime;	
	private TrainProcedure procedure;
	private int UpOrDownTrain;
	private int whichSide;
	private WarningSignPosition warningSign;
	
	private void Awake()
	{	
		procedure = TrainProcedure.NONE;
		Eve.Listen<E_RoundState>(Round, this);
	}
	
	private void Update() 
	{
		if (!GameSceneManager.GameIsPaused && isActive)
		{
			switch (procedure)
			{
			case TrainProcedure.NONE:
				timer += Time.deltaTime;
				if (timer > trainTime)
				{
					// The timer is zeroed here so WARNING measures its own duration from zero.
					// SEND_TRAIN zeroes it again for the next wait.
					timer = 0;
					ChooseTrain();
					procedure = TrainProcedure.WARNING;				
					// The sign gets the same duration that WARNING waits, so it runs out as the
					// train is sent.
					trainWarningSign.ActivateWarning (warningSign, trainWarningDuration);
				}				
				break;
			case TrainProcedure.WARNING:
				timer += Time.deltaTime;
				if (timer > trainWarningDuration)
				{
					procedure = TrainProcedure.SEND_TRAIN;
				}
				break;
			case TrainProcedure.SEND_TRAIN:
				SendTrain ();
				procedure = TrainProcedure.NONE;
				// The float Range includes both ends: timeRange (5, 10) gives a wait anywhere from
				// 5 to 10 seconds.
				trainTime = Random.Range (timeRange.x , timeRange.y);
				timer = 0;
				break;
			}			
		}		
	}

	private void OnDestroy()
	{
		Eve.CancelListener(this, "TrainController");
	}
		
	private void SendTrain()
	{
		MonoSingleton<SoundManager>.Instance.PlayFXSound(trainSound, false);
		if (UpOrDownTrain == 0)
		{
			upperTrain.SendTrain(whichSide, speed);
		} else {
			lowerTrain.SendTrain(whichSide, speed);
		}
	}
	
	private void ChooseTrain()
	{
		// The integer Range excludes its maximum, so both values are 0 or 1. UpOrDownTrain 0 means
		// the upper train, and whichSide 0 maps to a right-hand sign.
		UpOrDownTrain = Random.Range (0, 2);
		whichSide = Random.Range(0, 2);
		
		if (UpOrDownTrain == 0 && whichSide == 0)
		{
			warningSign = WarningSignPosition.TOP_RIGHT;
		} else if (UpOrDownTrain == 1 && whichSide == 1) {
			warningSign = WarningSignPosition.BOTTOM_LEFT;
		} else if (UpOrDownTrain == 0 && whichSide == 1) {
			warningSign = WarningSignPosition.TOP_LEFT;
		} else if (UpOrDownTrain == 1 && whichSide == 0) {
			warningSign = WarningSignPosition.BOTTOM_RIGHT;
		}
	}
	
	private void Round(BaseEvent bEvent)
	{	
		var roundState = bEvent as E_RoundState;
		switch (roundState.State) {
		case RoundState.GAME_STARTED:
			{
				isActive = true;
				break;
			}
		case RoundState.GAME_COMPLETED:
		case RoundState.GAME_LOST:
			{
				isActive = false;
				break;
			}
		}
	}
}
