/*
 * Requires each Evil Doctor to be killed within killInSeconds of teleporting. A teleport event
 * stores the time and a deadline per enemy. Update fails the challenge if a living doctor is past
 * its deadline, checking at most once per killInSeconds while the round runs unpaused, and a
 * doctor killed after its deadline fails it too. Resuming from a pause shifts the stored times by
 * the paused span, so pause time is not counted.
 */
using System.Collections.Generic;
using UnityEngine;

public class DocsAway : DailyChallenge
{
    #region Classes

    /// <summary>
    /// Teleport time and deadline for one doctor; the deadline is recomputed as teleportTime plus
    /// the given seconds.
    /// </summary>
    private class EvilDoctorTeleportData
    {
        public float teleportTime;
        public bool isDead;

        private float deadTime;

        public EvilDoctorTeleportData(float time, float seconds)
        {
            teleportTime = time;
            deadTime = time + seconds;
        }

        public float DeadTime
        {
            get
            {
                return deadTime;
            }
        }

        public void UpdateTime(float time, float seconds)
        {
            teleportTime = time;
            deadTime = time + seconds;
        }
    }

    #endregion

    #region Fields

    public int doctorsToKill = 5;
    public float seconds = 15f;
    private float startTime;
    private float pauseTime;
    private float checkTime;
    private bool startTimer;
    private ChallengeTimer timer;

    /// <summary>
    /// Window after a teleport before a doctor is late, and also the interval between Update's
    /// checks.
    /// </summary>
    public float killInSeconds = 2f;

    private Dictionary<EnemyBase, EvilDoctorTeleportData> doctorsData = new Dictionary<EnemyBase, EvilDoctorTeleportData>();

    #endregion

    #region Unity Life Cycle

    protected override void Awake()
    {
        base.Awake();
        Eve.Listen<E_GameIsPaused>(GameIsPaused, this);
    }

    protected override void Start()
    {
        base.Start();
        if (timer == null)
        {
            timer = FindObjectOfType<ChallengeTimer>();
        }
    }

    void Update()
    {
        if (!GameSceneManager.GameIsPaused && GameSceneManager.GameState == RoundState.GAME_STARTED)
        {
            // A late doctor can be caught up to a window after its deadline: with a window of 2, a
            // deadline at 5.1 and a check at 5.0, the next check comes after 7.0.
            if (Time.time - checkTime > killInSeconds)
            {
                foreach (var doc in doctorsData)
                {
                    if (!doc.Value.isDead)
                    {
                        if (Time.time > doc.Value.DeadTime)
                        {
                            ChallengeFailed();
                        }
                    }
                }

                checkTime = Time.time;
            }
        }
    }

    protected void OnEnable()
    {
        EvilDoctorTeleport.Event_DoctorTeleported += EvilDoctorTeleport_Event_DoctorTeleported;
        EnemyBase.Event_Enemy_Died_By_Damage_Type += EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    protected void OnDisable()
    {
        EvilDoctorTeleport.Event_DoctorTeleported -= EvilDoctorTeleport_Event_DoctorTeleported;
        EnemyBase.Event_Enemy_Died_By_Damage_Type -= EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    #endregion

    #region Virtuals

    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
    }

    #endregion

    #region Event Handlers

    private void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
        if (enemy.Name == "Evil Doctor")
        {
            foreach (var doc in doctorsData)
            {
                if (enemy == doc.Key)
                {
                    // The comparison is strict, so a kill at exactly DeadTime still counts as in
                    // time.
                    if (Time.time > doc.Value.DeadTime)
                    {
                        ChallengeFailed();
                    }
                    else
                    {
                        doc.Value.isDead = true;
                    }
                }
            }
        }
    }

    void EvilDoctorTeleport_Event_DoctorTeleported(EnemyBase enemy)
    {
        EvilDoctorTeleportData data = new EvilDoctorTeleportData(Time.time, killInSeconds);

        // Dictionary.Add throws if this enemy already has a record.
        doctorsData.Add(enemy, data);

        // checkTime starts at the first teleport, so the first check comes a window after it.
        if (!startTimer)
        {
            startTimer = true;
            checkTime = Time.time;
        }
    }

    void GameIsPaused(BaseEvent bEvent)
    {
        E_GameIsPaused pauseEvent = bEvent as E_GameIsPaused;

        if (pauseEvent.PauseGame)
        {
            pauseTime = Time.time;
        }
        else
        {
            startTime += Time.time - pauseTime;
            checkTime += Time.time - pauseTime;

            foreach (var doc in doctorsData)
            {
                // Shifts the teleport time by the paused span: teleport at 10, pause at 12 and
                // resume at 15 give 13, so with a window of 2 the deadline moves from 12 to 15.
                float dt = doc.Value.teleportTime + Time.time - pauseTime;
                doc.Value.UpdateTime(dt, killInSeconds);
            }
        }
    }

    #endregion
}
