using UnityEngine;

/// <summary>
/// An item dropped on the floor that the player picks up by walking over it (or all at once on
/// E_AutopickUp); it then goes back to its pool, inactive.
/// </summary>
public abstract class PickUpBase : MonoBehaviour, EventListener
{
    protected virtual void Awake()
    {
        Eve.Listen<E_AutopickUp>(AutoPickUp, this);
    }

    protected virtual void OnDestroy()
    {
        Eve.CancelListener(this, "PickUpBase");
    }

    public void Init(Vector3 position)
    {
        transform.position = position;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        Player player = other.GetComponent<Player>();

        if (player != null && other.CompareTag("Player"))
        {
            PickUp(player);
        }
    }

    private void AutoPickUp(BaseEvent bEvent)
    {
        Player player = MonoSingleton<GameSceneManager>.Instance.Player as Player;

        if (gameObject.activeSelf && player != null)
        {
            PickUp(player);
        }
    }

    private void PickUp(Player player)
    {
        gameObject.SetActive(false);
        PickedUp(player);
    }

    /// <summary>
    /// Gives the item to the player and returns it to its pool.
    /// </summary>
    protected abstract void PickedUp(Player player);
}
