/*
 * Places the frost-phase barrels. DropBarrels inits each child barrel in turn, barrelDropDelay
 * apart, marking one random barrel true. Every switchTime seconds after that, the true flag moves
 * to a new random barrel, until DisableBarrels turns all barrels off and stops the timer.
 */
using System;
using System.Collections;
using UnityEngine;

public class WizardBarrelManager : MonoBehaviour, EventListener
{
    public WizardBarrel[] barrels;
    public float barrelDropDelay = 0.1f;
	public float switchTime = 3.0f;

	private float timer;
	private bool timerIsActive;
	private CaptainWizard wizard;

	private void Awake()
	{
        // Passing true includes inactive children, so hidden barrels are found too.
        barrels = GetComponentsInChildren<WizardBarrel>(true);
	}

	private void Update()
	{
		if (timerIsActive)
		{
			timer += Time.deltaTime;
			if (timer > switchTime)
			{
				SwitchBarrels();
				timer = 0;
			}
		}
	}

	public void Init(CaptainWizard Wizard)
	{
		wizard = Wizard;
	}

	public void DropBarrels()
	{
		StartCoroutine(DropBarrelsWithDelay(barrelDropDelay));
		timerIsActive = true;
	}

	public void DisableBarrels()
	{
		for (int i = 0; i < barrels.Length; i++)
		{
			barrels[i].Disable();
		}

		timerIsActive = false;
		timer = 0;
	}

	private void SwitchBarrels()
	{
		// The same barrel can be chosen twice in a row.
		var random = UnityEngine.Random.Range(0, barrels.Length);
		for (int i = 0; i < barrels.Length; i++)
		{
			if (barrels[i] != null)
			{
				if (i == random)
				{
					barrels[i].SwitchState(true);
				}
				else
				{
					barrels[i].SwitchState(false);
				}
			}
		}
	}

    private IEnumerator DropBarrelsWithDelay(float delay)
    {
		var index = UnityEngine.Random.Range(0, barrels.Length);
        for (int i = 0; i < barrels.Length; i++)
        {
			if (barrels[i] != null)
			{
				if (i == index)
				{
					barrels[i].Init(true, wizard);
				}
				else
				{
					barrels[i].Init(false, wizard);
				}
				// The wait follows only non-null barrels, so a missing entry adds no delay.
				yield return new WaitForSeconds(delay);
			}
        }
    }
}
