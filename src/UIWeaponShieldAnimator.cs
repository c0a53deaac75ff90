/*
 * Drives a shield animation with Animator triggers and a points counter. UpdatePoints takes the
 * start value from the available weapon points and adds the extra points as the target.
 * StartCounterAnimation then lets Update ease the shown number toward that target.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIWeaponShieldAnimator : MonoBehaviour
{
    const string start = "Start";

    const string finish = "Finish";

    public Text counter;

	private bool giveWeaponPoints = false;

	private Animator animator;

	private float points;

	private float totalPoints;

	private void Awake()
	{
		animator = GetComponent<Animator>();
	}

    private void Update()
	{
		if (giveWeaponPoints)
		{
			// Each frame closes about deltaTime of the remaining gap: going from 100 toward 200
			// with deltaTime 0.02, points becomes 102.
			points = Mathf.Lerp(points, totalPoints, Time.deltaTime);
			// Lerp only approaches the target, so counting stops once within one point of it
			// and the counter shows the total.
			if (Mathf.Abs(totalPoints - points) < 1f)
			{
				points = totalPoints;
				giveWeaponPoints = false;
			}
			counter.text = Mathf.FloorToInt(points).ToString();
		}
	}

	public void BringShield()
	{
		animator.SetTrigger(start);
	}

    public void RemoveShield()
    {
        animator.SetTrigger(finish);
    }

	public void StartCounterAnimation()
	{
		giveWeaponPoints = true;
	}

	public void UpdatePoints(int extraPoints)
	{
		points = WeaponPointsSystem.AvailablePoints;
		totalPoints = points + extraPoints;
		counter.text = Mathf.FloorToInt(points).ToString();
	}
}
