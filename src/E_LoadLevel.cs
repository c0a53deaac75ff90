/// <summary>
/// Event naming a level and optionally a round; with the one-argument constructor Round stays null.
/// </summary>
public class E_LoadLevel : BaseEvent
{
    public E_LoadLevel(string selectedLevel)
    {
        Level = selectedLevel;
    }

    public E_LoadLevel(string selectedLevel, string selectedRound)
    {
        Level = selectedLevel;
        Round = selectedRound;
    }

    public string Level { get; private set; }
    public string Round { get; private set; }
}
