/// <summary>
/// Lists round phases from intro start through enemies dead, completion, loss and main-enemy
/// spawning.
/// </summary>
public enum RoundState
{
    INTRO_STARTED,
    GAME_STARTED,
    ALL_ENEMIES_DIED,
    GAME_COMPLETED,
    GAME_LOST,
    SPAWNING_MAIN_ENEMIES
}
