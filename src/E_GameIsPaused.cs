/// <summary>
/// event that queues either freezes the game, or only the player
/// </summary>
public class E_GameIsPaused : BaseEvent
{
    public bool PauseGame;
    public bool PausePlayer;
    public E_GameIsPaused(bool pauseGame, bool pausePlayer)
    {
        PauseGame = pauseGame;
        PausePlayer = pausePlayer;
    }
}
