using UnityEngine;

/// <summary>
/// Falls from above the camera's view onto its drop point and, as it lands, hurts the player and
/// the enemies within radius of it; then it is gone until it is dropped again.
/// </summary>
public class Envelope : MonoBehaviour, ICanDamage
{
    public float speed = 15;
    public float height = 2;
    public float radius = 1;
    public float _damageValue = 5;
    public CanDamageID.ID _ownerId = CanDamageID.ID.Trap;
    public DamageType _damageType = DamageType.NORMAL;

    private Vector3 dropPosition;
    private bool falling;

    public DamageType DamageType { get { return _damageType; } }
    public CanDamageID.ID ownerId { get { return _ownerId; } }
    public float DamageValue { get { return _damageValue; } }

    private void Update()
    {
        if (falling && !GameSceneManager.GameIsPaused)
        {
            if (AIHelper.GetDistance(transform.position, dropPosition) > 0.1f)
            {
                AIHelper.MoveTowards(transform, dropPosition, Time.deltaTime, speed);
            }
            else
            {
                Land();
            }
        }
    }

    /// <summary>
    /// Starts the fall height units above the top of the camera's view, straight over the point.
    /// </summary>
    public void InitEnvelope(Vector3 position)
    {
        dropPosition = position;
        falling = true;
        transform.position = new Vector3(position.x, MonoSingleton<GameSceneManager>.Instance.CamFollow.Max.y + height, position.z);
        gameObject.SetActive(true);
    }

    private void Land()
    {
        falling = false;
        foreach (Collider2D hit in Physics2D.OverlapCircleAll(dropPosition, radius))
        {
            if (hit.tag == "Player" || hit.tag == "Enemy")
            {
                IDamageable damageable = hit.GetComponent(typeof(IDamageable)) as IDamageable;
                if (damageable != null)
                {
                    damageable.OnHit(_ownerId, _damageValue, _damageType, 0.0f, null);
                }
            }
        }

        gameObject.SetActive(false);
    }
}
