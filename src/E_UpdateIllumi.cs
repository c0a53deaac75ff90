/// <summary>
/// event that  Updates the current Illumi amount after a level has finished
/// </summary>
public class E_UpdateIllumi : BaseEvent
{
    public E_UpdateIllumi(int amount)
    {
        IllumiAmount = amount;
    }

    public int IllumiAmount { get; private set; }
}
