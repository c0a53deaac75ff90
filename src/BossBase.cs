/*
 * Base class for bosses that maps remaining life onto four phases, spawns the boss health bar from
 * Resources, and ends the round after a delay. Subclasses call ChangePhaseCheck with current and
 * starting health, then compare the previous and new phase fields to detect a transition.
 */
using UnityEngine;
using System.Collections;

public class BossBase : CharacterEntity 
{
	#region C S H A R P - E V E N T S
	
	public delegate void BossDelegate(string id);
	/// <summary>
	/// Static and shared by every boss; invoking it with no subscribers throws, so callers must
	/// check for null.
	/// </summary>
	public static BossDelegate Event_BossDied;
	
	#endregion

	public enum BossPhases
	{
		PHASE_1,
		PHASE_2,
		PHASE_3,
		PHASE_4
	}

	/// <summary>
	/// Holds the phase from before the latest ChangePhaseCheck call, while phaseChanged holds the
	/// one just computed.
	/// </summary>
	protected BossPhases currentPhase;
	protected BossPhases phaseChanged;
	public bool HasSkippedIntro = false;

	protected UIBossHealthBar bosshealthBar;

	public BossPhases CurrentPhase { get { return phaseChanged; } }
	public BossPhases ChangedPhase { get { return phaseChanged; } }

	protected virtual void ChangePhaseCheck(float life, float initialHealth)
	{
		// The old value is saved before recomputing so that a difference between the two fields
		// marks a phase change.
		this.currentPhase = phaseChanged;

		// Thresholds are strict: with initialHealth 100, life 76 gives PHASE_1, life exactly 75
		// gives PHASE_2, and life 25 or less gives PHASE_4.
		if (life > initialHealth * .75f)
		{
			this.phaseChanged = BossPhases.PHASE_1;
		}
		else if (life > initialHealth * .50f)
		{
			this.phaseChanged = BossPhases.PHASE_2;
		}
		else if (life > initialHealth * .25f)
		{
			this.phaseChanged = BossPhases.PHASE_3;
		}
		else
		{
			this.phaseChanged = BossPhases.PHASE_4;
		}
	}

	protected void SpawnHealthBar()
	{
		// The prefab must live under a Resources folder at this path, or Load returns null.
		UIBossHealthBar prefab = Resources.Load<UIBossHealthBar>("Prefabs/Boss Health");

		this.bosshealthBar = (UIBossHealthBar)Instantiate(prefab);
	}

	protected virtual IEnumerator RoundEnded(float time)
	{
		yield return new WaitForSeconds(time);
		// Every listener to E_RoundState, including each CharacterEntity, then receives
		// GAME_COMPLETED.
		Eve.TriggerEvent(new E_RoundState(RoundState.GAME_COMPLETED));
	}
}
