/// <summary>
/// Event carrying a string ID that is set once at construction.
/// </summary>
public class E_ChatSystem : BaseEvent
{
    public string ID { get; private set; }

    public E_ChatSystem(string id)
	{
        this.ID = id;
	}
}
