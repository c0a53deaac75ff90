using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The save through the game's own loaders, what the jobs' tests that restart the game leave out:
/// the loadout read back in the next run, encrypted at rest under persistentDataPath/Data, and a
/// damaged save read as none.
/// </summary>
public class SaveTests : GameTest
{
    private static string SaveFile(string key)
    {
        return Path.Combine(Application.persistentDataPath, "Data", key + ".obrotra");
    }

    [Fact]
    public void TheLoadoutWrittenInOneRunIsReadBackInTheNextAndKeptEncrypted()
    {
        GameDataLoader.EquipedWeapon("KATANA", 1);

        Restart();

        Assert.Equal(new[] { null, "KATANA", null }, GameDataLoader.EquipedWeapons);
        byte[] file = File.ReadAllBytes(SaveFile(FileNames.GameData));
        Assert.DoesNotContain("KATANA", System.Text.Encoding.UTF8.GetString(file));
    }

    [Fact]
    public void ADamagedSaveIsReadAsNoSave()
    {
        GameDataLoader.IllumiTopUp(10);
        File.WriteAllBytes(SaveFile(FileNames.GameData), new byte[64]);
        File.WriteAllText(SaveFile(FileNames.TutorialData), "<TutorialData />");

        Restart();

        Assert.Equal(0, GameDataLoader.GameData.currentIllumi);
        Assert.False(TutorialDataLoader.TutorialData.tutorialPartOneCompleted);
    }
}
