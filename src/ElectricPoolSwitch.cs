/*
 * Keeps the puddle trap off until the player triggers the switch. It then powers the puddle and
 * shows the off sprite. After cooldown seconds the coroutine restores the starting sprite, which
 * Awake records, and powers the puddle down again.
 */
using UnityEngine;
using System.Collections;

public class ElectricPoolSwitch : InteractableArea
{
	public float cooldown;
	public Sprite switchOff;
	public ElectricPuddle puddle;
	public SpriteRenderer spriteRenderer;
	private Sprite switchOn;
	
	private void Awake()
	{
		switchOn = spriteRenderer.sprite;
	}
	
	protected override void OnTriggerStay2D (Collider2D other)
	{
		// While the puddle is active the switch ignores contact, so a cooldown can't be restarted
		// or stacked.
		if(!puddle.IsTrapActive) {
			base.OnTriggerStay2D (other);		
		}
	}

	protected override void OnStayAction ()
	{
		puddle.ActivateTrap(true);
		StartCoroutine(EnableSwitch(cooldown));
		spriteRenderer.sprite = switchOff;
	}
	
	protected override void OnExitAction ()
	{
	}

	private IEnumerator EnableSwitch(float time)
	{
		yield return new WaitForSeconds (time);
		spriteRenderer.sprite = switchOn;
		puddle.ActivateTrap (false);
	}
}
