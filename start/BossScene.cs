// The start: the boss round scenes ("Lab_Round_10", "GamesCon_Round_10"). A boss round is laid
// out as a story round, with its boss standing in it from the start and the boss intro's themes.
// In Lab_Round_10 the intro manager starts the round when the boss's dialog ends; the scene's intro
// opens on that dialog when the game plays it. The Games Convention finale holds the three
// captains, the boss manager that wins the round once all three are down, and its own intro
// (GamesConIntro: the camera from Capt.Anime to the player, the intro's lines, the round's start).
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Builds the root objects of a boss round scene.</summary>
    public static void Boss(string scene)
    {
        Round(scene);
        BossObjects(scene);
    }

    /// <summary>The boss round's own objects, beside the story round's.</summary>
    public static void BossObjects(string scene)
    {
        switch (scene)
        {
            case "Lab_Round_10":
                Place("Prefabs/Game/Boss/Prof. Probe");
                BossIntro(DialogIDs.LabsBoss);
                break;
            case "GamesCon_Round_10":
                Root("Boss Manager", typeof(BossManager)).GetComponent<BossManager>().bosses = new BossBase[]
                {
                    Place("Prefabs/Game/Boss/Capt.Anime").GetComponent<BossBase>(),
                    Place("Prefabs/Game/Boss/Capt.Football").GetComponent<BossBase>(),
                    Place("Prefabs/Game/Boss/Capt.Wizard").GetComponent<BossBase>()
                };
                // Only its themes: GamesConIntro starts the round.
                Place("Prefabs/Game/Boss Intro");
                Place("Prefabs/Game/GamesCon Intro").GetComponent<GamesConIntro>().boss = BossManager.Instance.bosses[0].transform;
                break;
        }
    }

    /// <summary>
    /// The intro manager starts the round when the boss's lines end, and its themes turn from the
    /// intro's to the boss's. The scene's intro opens on those lines as the game plays it with the
    /// main enemies coming in (SkipIntroManager skips it in a round won before).
    /// </summary>
    private static void BossIntro(string dialog)
    {
        Place("Prefabs/Game/Boss Intro").GetComponent<BossIntroManager>().finalId = dialog;
        Eve.Listen<E_RoundState>(e =>
        {
            if (((E_RoundState)e).State == RoundState.SPAWNING_MAIN_ENEMIES)
            {
                PrefabMonoSingleton<UIDialogs>.Instance.StartDialog(dialog);
            }
        }, null);
    }
}
