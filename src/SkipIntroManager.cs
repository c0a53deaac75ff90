/// <summary>
/// Starts a round that has an intro. A round won before skips its intro and starts at once;
/// otherwise the intro plays: the HUD hides (INTRO_STARTED), the scene's intro begins as the main
/// enemies come in (SPAWNING_MAIN_ENEMIES) and starts the round itself when it ends.
/// </summary>
public class SkipIntroManager
{
    public void HandleSkipIntro(string scene)
    {
        LevelData level = LevelDataLoader.GetLevelDetailsbySceneName(scene);

        if (level != null && level.completed)
        {
            Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
        }
        else
        {
            Eve.TriggerEvent(new E_RoundState(RoundState.INTRO_STARTED));
            Eve.TriggerEvent(new E_RoundState(RoundState.SPAWNING_MAIN_ENEMIES));
        }
    }
}
