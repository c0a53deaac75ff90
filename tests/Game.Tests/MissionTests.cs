/*
 * Drives the mission system from the main menu's fight tab, where the UIMission cards are read in
 * screen order and pressed, and from live rounds, where a kill or a scripted fight moves a
 * mission's progress. Each test starts at the main menu that RoundTest's constructor reaches. The
 * round tests first put the mission under test into an active slot with SetActiveMission and then
 * play. Results are read from MissionDataLoader.ActiveMissions, and a Restart checks that the
 * slots survive into the next run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// In the main menu: the three active missions on the fight tab, claimed or skipped by an ad;
/// and those checked in play: the kill missions by an ordinary kill, the Sewer Mutants' grabs of B41.
/// </summary>
public class MissionTests : RoundTest
{
    /// <summary>
    /// Sorts the cards by anchored y, highest first, so index 0 is the top card: with the positions
    /// 300, 0 and -300 asserted below, Cards[0], Cards[1] and Cards[2] are top, middle and bottom.
    /// </summary>
    private static UIMission[] Cards
    {
        get { return Object.FindObjectsOfType<UIMission>().OrderByDescending(c => c.rectTrans.anchoredPosition.y).ToArray(); }
    }

    [Fact]
    public void TheFightTabSlidesInThreeMissionsASkipByAdReplacesOneAndCompletesTheVideoMissionForItsClaim()
    {
        // One second of frames lets the cards finish sliding in before their positions are
        // compared.
        EngineLoop.Run(1f);
        Assert.Equal(new[] { "A1", "A2", "A3" }, Cards.Select(c => c.Mission.reference));
        Assert.Equal(new[] { new Vector2(0f, 300f), new Vector2(0f, 0f), new Vector2(0f, -300f) }, Cards.Select(c => c.rectTrans.anchoredPosition));
        Assert.Equal("Watch a video", Cards[0].description.text);
        Assert.True(Cards.All(c => c.watchVideo.activeSelf && !c.claimVideo.activeSelf));
        int illumi = GameDataLoader.GameData.currentIllumi;

        // Skipping the middle card by ad swaps in another mission at that slot and costs no
        // illumi; as the asserts below show, it also counts as A1's watched video, which then
        // reads 1 / 1 and shows its claim.
        Cards[1].watchVideo.GetComponent<Button>().Press();
        EngineLoop.Run(1f);
        Assert.Equal(new[] { "A1", "A4", "A3" }, Cards.Select(c => c.Mission.reference));
        Assert.Equal("0 / 10", Cards[1].remaining.text);
        Assert.Equal(illumi, GameDataLoader.GameData.currentIllumi);
        Assert.True(Cards.All(c => !c.watchVideo.activeSelf), "one skip a day");
        Assert.Equal("1 / 1", Cards[0].remaining.text);
        Assert.True(Cards[0].claimVideo.activeSelf);
        // Claiming pays 50 illumi and frees the top slot, which A2, the mission skipped before,
        // fills again.
        Cards[0].claimVideo.GetComponent<Button>().Press();
        Assert.Equal(illumi + 50, GameDataLoader.GameData.currentIllumi);
        Assert.Equal(new[] { "A2", "A4", "A3" }, Cards.Select(c => c.Mission.reference));

        // The next run reads the slots from the save, in the same order.
        Restart();
        Assert.Equal(new[] { "A2", "A4", "A3" }, MissionDataLoader.ActiveMissions.Select(m => m.reference));
    }

    [Fact]
    public void AnOrdinaryKillWithAWeaponOnLowHealthCountsOnceForTheWeaponsAndTheLowHealthMissions()
    {
        GameDataLoader.EquipedWeapon("KATANA", 0);
        EnterRound();
        SetActiveMission(0, "B2");
        SetActiveMission(1, "B3");
        Press("Swap");
        // Takes 80% of the player's life, leaving 20% so that the kill happens on low health.
        Player.TakeDamage(Player.LifeValue * 0.8f, DamageType.ELECTRICITY);
        EnemyBase thug = null;
        // Waits up to five seconds for the first active enemy, which the assignment inside the
        // condition keeps in thug.
        RunUntil(() => (thug = Swarm.ActiveEntities.OfType<EnemyBase>().FirstOrDefault(e => e.isActive)) != null, 5f);

        // One weapon hit for the enemy's whole remaining life is the ordinary kill, and the half
        // second after it lets the missions count it.
        thug.OnHit(CanDamageID.ID.Weapon, thug.life, DamageType.NORMAL, 0f, null);
        EngineLoop.Run(0.5f);
        // Each of the two missions must count the single kill exactly once.
        Assert.Equal((1, 1), (MissionDataLoader.ActiveMissions[0].Progress, MissionDataLoader.ActiveMissions[1].Progress));
    }

    [Fact]
    public void ThreeTentacleGrabsEscapedInAWonSewersRoundCompleteB41()
    {
        // The round is entered as a player who has beaten every earlier round, and it is expected
        // to start with exactly two mutants.
        EnterRound("SEWERS", "Sewers_Round_9");
        SetActiveMission(0, "B41");
        SewerMutantBrain[] mutants = Swarm.ActiveEntities.OfType<SewerMutantBrain>().ToArray();
        Assert.Equal(2, mutants.Length);

        // A mutant's tentacle takes the player off the floor; he gets up in front of it.
        Fight(() => mutants.Any(m => m.GetComponent<Animator>().CurrentStateName == "Tentacle Slam"), 20f);
        // Single also asserts that only one mutant is in the slam.
        SewerMutantBrain grabber = mutants.Single(m => m.GetComponent<Animator>().CurrentStateName == "Tentacle Slam");
        // An absolute x of 30 or more puts the player outside the floor area.
        Assert.False(Mathf.Abs(Player.transform.position.x) < 30f, "off the floor");
        RunUntil(() => SewerMutantTentacleGrab.ChargeAttacks == 1, 2f);
        // After the first escaped charge the player stands 9 units from the grabber along x,
        // checked to two decimal places.
        Assert.Equal(9f, Mathf.Abs(Player.transform.position.x - grabber.transform.position.x), 2);

        Fight(() => GameSceneManager.GameState == RoundState.ALL_ENEMIES_DIED, 60f);
        Assert.Equal(RoundState.ALL_ENEMIES_DIED, GameSceneManager.GameState);
        // The win must come with exactly three grabs counted; four more seconds let the round end
        // and mark B41 completed.
        Assert.Equal(3, SewerMutantTentacleGrab.ChargeAttacks);
        EngineLoop.Run(4f);
        Assert.True(MissionDataLoader.ActiveMissions[0].completed);
    }
}
