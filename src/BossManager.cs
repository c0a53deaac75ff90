using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stands in a round with several bosses. A boss that dies here only reports it (BossBase's
/// Event_BossDied, by its name); the round is won, after the level's delay, once every boss of
/// the list has died, and the controls go off then. Each name counts once.
/// </summary>
public class BossManager : MonoBehaviour
{
    public static BossManager Instance { get; private set; }

    public BossBase[] bosses;

    private readonly List<string> deadBosses = new List<string>();

    private void Awake()
    {
        Instance = this;
        BossBase.Event_BossDied += BossDied;
    }

    private void OnDestroy()
    {
        BossBase.Event_BossDied -= BossDied;
        Instance = null;
    }

    private void BossDied(string id)
    {
        if (deadBosses.Contains(id))
        {
            return;
        }

        deadBosses.Add(id);

        if (deadBosses.Count == bosses.Length)
        {
            Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_OFF));
            StartCoroutine(RoundEnded(GameSceneManager.LevelInfo.roundEndDelay));
        }
    }

    private IEnumerator RoundEnded(float time)
    {
        yield return new WaitForSeconds(time);

        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_COMPLETED));
    }
}
