using UnityEngine;

/// <summary>
/// A switch the player works (B) to open the cloner's door; the cloner makes it not interactable
/// once its enemy is out.
/// </summary>
public class BossSwitch : InteractableArea
{
    public Cloner cloner;

    private Collider2D switchCollider;

    private void Awake()
    {
        switchCollider = GetComponent<Collider2D>();
    }

    public void DeactivateSwitch()
    {
        switchCollider.enabled = false;
    }

    protected override void OnStayAction()
    {
        cloner.ActivateTrap();
    }

    protected override void OnExitAction()
    {
    }
}
