/*
 * Event carrying a beast energy value, fixed when the event is constructed.
 */
using UnityEngine;

public class E_BeastBarIncreased : BaseEvent
{
	public float BeastEnergy{get; private set;}

	public E_BeastBarIncreased(float energy)
	{
		this.BeastEnergy = energy;
	}
}
