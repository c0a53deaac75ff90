/*
 * Runs a scripted intro through the Animator's "Play" trigger and animation events. When
 * SPAWNING_MAIN_ENEMIES arrives, it hides the player, points the camera at the boss and starts the
 * animation. Animation events then open the first dialog and move the camera to the fake player.
 * The last event hands control to the real player, starts areMoveToPoint and raises GAME_STARTED.
 * The finish of any dialog fires "Play" again, whatever its id.
 */
using UnityEngine;

public class GamesConIntro : MonoBehaviour, EventListener
{
    Animator animator;

    public Transform boss;
    public Transform fakePlayer;
    public MoveToPoint areMoveToPoint;
    public float cameraMoveSpeed = 5;

    const string play = "Play";

    void Awake()
    {
        animator = GetComponent<Animator>();

        // The round-state listener is registered once in Awake, while the dialog handler is only
        // attached while the component is enabled.
        Eve.Listen<E_RoundState>(Round, this);
    }

    void Start()
    {
    }

    void OnEnable()
    {
        UIDialogs.Event_DialogWithIdCompleted += UIDialogs_Event_DialogWithIdCompleted;
    }

    void OnDisable()
    {
        UIDialogs.Event_DialogWithIdCompleted -= UIDialogs_Event_DialogWithIdCompleted;
    }


    /// <summary>
    /// The methods named Animation_Event_ are called from events on the animation clips.
    /// </summary>
    void Animation_Event_Part_1_Completed()
    {
        PrefabMonoSingleton<UIDialogs>.Instance.StartDialog("GAMESCON_INTRO_PART_1");
    }

    void Animation_Event_SetCameraToFakePlayer()
    {
        MonoSingleton<GameSceneManager>.Instance.CamFollow.Target = fakePlayer;
    }

    void Animation_Event_ChangeToPlayer()
    {
        MonoSingleton<GameSceneManager>.Instance.CamFollow.Target = MonoSingleton<GameSceneManager>.Instance.Player.transform;
        CameraFollow.cameraFollowsThePlayer = true;
        // The player is moved to a fixed point in this scene.
        MonoSingleton<GameSceneManager>.Instance.Player.transform.position = new Vector3(10.8f, -9f, 0);
        areMoveToPoint.move = true;
        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
    }

    void UIDialogs_Event_DialogWithIdCompleted(string id)
    {
        // The dialog id is ignored, so any dialog that completes while this component is enabled
        // advances the animation.
        animator.SetTrigger(play);
    }

    void setup()
    {
        MonoSingleton<GameSceneManager>.Instance.Player.PlaceOffscreen();
        MonoSingleton<GameSceneManager>.Instance.CamFollow.Target = boss;
    }

    void Round(BaseEvent bEvent)
    {
        E_RoundState roundStateEvent = bEvent as E_RoundState;

        switch (roundStateEvent.State)
        {
            case RoundState.SPAWNING_MAIN_ENEMIES:
                setup();
                CameraFollow.cameraFollowsThePlayer = true;
                animator.SetTrigger(play);
                break;
        }
    }
}
