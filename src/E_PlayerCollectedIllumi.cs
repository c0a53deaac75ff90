/// <summary>
/// event that occurs upon Player collecting Illumi
/// </summary>
public class E_PlayerCollectedIllumi : BaseEvent
{
    public E_PlayerCollectedIllumi(int amount)
    {
        IllumiAmount = amount;
    }

    public int IllumiAmount { get; private set; }
}
