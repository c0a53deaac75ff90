/// <summary>
/// Health dropped by a broken item: picking it up heals the player by its amount.
/// </summary>
public class HealthPickUp : PickUpBase
{
    public float amount = 25f;

    protected override void PickedUp(Player player)
    {
        player.HealthPickedUP(amount);
        MonoSingleton<GameSceneManager>.Instance.pickUpItems.HealthPool.Enqueue(this);
    }
}
