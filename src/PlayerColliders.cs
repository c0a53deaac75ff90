/*
 * Holds the player's pickup, interactive and block colliders and the owning player.
 * ToggleColliders switches all three together, while DodgeColliders switches only the interactive
 * one.
 */
using UnityEngine;

public class PlayerColliders : MonoBehaviour {

	public Collider2D pickUpCollider;
	public Collider2D interactiveCollider;
	public CircleCollider2D blockCollider;

    PlayerBase _player;

    public PlayerBase Player
    {
        get { return _player; }
    }

	public void Init(PlayerBase player)
	{
		_player = player;
	}

	public void DodgeColliders(bool active)
	{
        interactiveCollider.enabled = active;
	}

    public void ToggleColliders(bool active)
    {
        pickUpCollider.enabled = active;
        blockCollider.enabled = active;
        interactiveCollider.enabled = active;
    }
}
