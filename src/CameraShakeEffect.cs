using UnityEngine;
using System.Collections;

/// <summary>
/// Responds to E_CameraShake events by jittering this object around its position, keeping z pinned
/// at zAxisPosition.
/// </summary>
public class CameraShakeEffect: MonoBehaviour, EventListener
{
	private const int zAxisPosition = -10;

	//Time it should shake
	public float duration = 3.0f;

	//How much the shake should decrease in (could also increase depending on the number)
	public float decreaseFactor = 1.0f;

	//How much the camera should shake
	[Range(0.0f,1.0f)]
	public float magnitude = 0.7f;

	public bool isRound = true;

	private void Awake()
	{
		Eve.Listen<E_CameraShake>(ShakeCamera, this);
	}

	private void OnDestroy()
	{
		// Drops the listener registered in Awake so no shake is started on a destroyed object.
		Eve.CancelListener(this, "CameraShakeEffect");
	}

	/// <summary>
	/// Method from the Event System, triggers a shake camera effect.
	/// </summary>
	/// <param name="bEvent">Event.</param>
	private void ShakeCamera(BaseEvent bEvent)
	{
		E_CameraShake e = (E_CameraShake)bEvent;
		// When DefaultValues is set, the event's own duration, decrease and magnitude are used;
		// otherwise only the inspector duration is.
		if(e.DefaultValues)
		{
			StartCoroutine(Shake(e.Duration,e.DecreaseFactor,e.Magnitude));
		}
		else 
		{
			//default
			StartCoroutine(Shake(duration));
		}
	}

	/// <summary>
	/// Shakes the camera randomly around its current position.
	/// </summary>
	/// <returns>The shake.</returns>
	/// <param name="duration">Duration.</param>
	private IEnumerator Shake(float duration)
	{
		// Each frame picks a fresh offset. With decreaseFactor 1 a duration of 3 lasts about 3 s,
		// with 2 about 1.5 s. Zero or negative never ends.
		Vector3 origin = transform.localPosition;
		while(duration > 0.0f)
		{
			Vector3 shakeVector = Random.insideUnitSphere * magnitude + origin;
			transform.localPosition = new Vector3(shakeVector.x,shakeVector.y,zAxisPosition);
			duration -= Time.deltaTime*decreaseFactor;
			yield return 0;
		}
		transform.localPosition = new Vector3(origin.x,origin.y,zAxisPosition);
		duration = 0.0f;
	}


	private IEnumerator Shake(float duration, float decrease, float shakeMagnitude)
	{
		//if round, reduce duration in half since it applies double the time for a round effect;
		//also causes a better effect
		if(isRound)
		{
			// Round shakes halve the duration and always use magnitude 0.1, whatever the event
			// sent.
			duration *= 0.5f;
			shakeMagnitude = 0.1f;
		}

		Vector3 origin = transform.localPosition;
		while(duration > 0.0f)
		{
			Vector3 spherePosition = Random.insideUnitSphere * shakeMagnitude;
			Vector3 shakeVector = spherePosition + origin;
			transform.localPosition = new Vector3(shakeVector.x,shakeVector.y,zAxisPosition);
			duration -= Time.deltaTime*decrease;
			yield return 0;
		}
		transform.localPosition = new Vector3(origin.x,origin.y,zAxisPosition);
		duration = 0.0f;
	}
}
