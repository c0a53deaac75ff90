/*
 * Tracks a pooled object's state: Init and Kill deactivate it, Revive activates it, and IsAlive
 * mirrors the last of these calls.
 */
using UnityEngine;

public class PoolInstance : MonoBehaviour
{
	bool _isAlive = false;

	public bool IsAlive
	{
		get
		{
			return _isAlive;
		}
	}

	public void Init()
	{
		Kill();
	}

	public void Kill()
	{
		_isAlive = false;
		gameObject.SetActive(false);
	}

	public void Revive()
	{
		_isAlive = true;
		gameObject.SetActive(true);
	}
}
