/// <summary>
/// Illumi dropped by a beaten enemy or a broken item: picking it up adds its value to the saved
/// currency.
/// </summary>
public class IllumiPickUp : PickUpBase
{
    public int value = 1;

    protected override void PickedUp(Player player)
    {
        GameDataLoader.IllumiTopUp(value);
        Eve.TriggerEvent(new E_PlayerCollectedIllumi(value));
        MonoSingleton<GameSceneManager>.Instance.pickUpItems.IllumiPool.Enqueue(this);
    }
}
