/// <summary>
/// String keys for dialogue sequences: nine tutorial parts, three lab intro parts, single intro
/// keys for the games convention and sewers, and one boss key each for the games convention, labs
/// and sewers.
/// </summary>
public class DialogIDs
{
    // Dialogue ID
    public const string TutorialPart1 = "TUTORIAL_DIALOGUE_1";
    public const string TutorialPart2 = "TUTORIAL_DIALOGUE_2";
    public const string TutorialPart3 = "TUTORIAL_DIALOGUE_3";
    public const string TutorialPart4 = "TUTORIAL_DIALOGUE_4";
    public const string TutorialPart5 = "TUTORIAL_DIALOGUE_5";
    public const string TutorialPart6 = "TUTORIAL_DIALOGUE_6";
    public const string TutorialPart7 = "TUTORIAL_DIALOGUE_7";
    public const string TutorialPart8 = "TUTORIAL_DIALOGUE_8";
    public const string TutorialPart9 = "TUTORIAL_DIALOGUE_9";

    /// <summary>
    /// Lab intro keys run from part 1 to 3; the single intro and boss keys below still end in
    /// PART_1.
    /// </summary>
    public const string LabsIntroPart1 = "LABS_INTRO_PART_1";
    public const string LabsIntroPart2 = "LABS_INTRO_PART_2";
    public const string LabsIntroPart3 = "LABS_INTRO_PART_3";

    public const string GamesConIntro = "GAMESCON_INTRO_PART_1";

    public const string SewersIntro = "SEWERS_INTRO_PART_1";

    public const string GamesConBoss = "GAMESCON_BOSS_PART_1";

    public const string LabsBoss = "LABS_BOSS_PART_1";

    public const string SewersBoss = "SEWERS_BOSS_PART_1";
}
