/*
 * Event reporting a combo phase; only the longer constructor sets hit count and player damage,
 * otherwise both stay zero.
 */
using UnityEngine;

public class E_ComboHit : BaseEvent
{
	public Combo.ComboPhase Combo;
	public int Count;
	public float Damage;

	public E_ComboHit(Combo.ComboPhase combo)
	{
		Combo = combo;
	}

	public E_ComboHit(Combo.ComboPhase combo, int count, float playerDamage)
	{
		Count = count;
		Combo = combo;
		Damage = playerDamage;
	}
}
