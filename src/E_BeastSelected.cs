/// <summary>
/// Event carrying the BeastsData passed to its constructor, stored as given.
/// </summary>
public class E_BeastSelected : BaseEvent
{
    public BeastsData BeastData;
    public E_BeastSelected(BeastsData beastData)
    {
        BeastData = beastData;
    }
}
