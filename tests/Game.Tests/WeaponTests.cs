/*
 * Weapon behaviour in a fight is tested through FormsTest helpers (EnterRound, Press, Tap,
 * HoldAttack, RunUntil, EngineLoop.Run) that drive the game and read back its state. Most tests
 * equip weapons through GameDataLoader, enter a round, and compare the weapon manager's current
 * weapon with the wheel's centre slot. Swap turns each press of the swap control into a name, so a
 * whole rotation can be checked as one array. The tests cover durability, legendary charges,
 * unlocking the third slot, and the effects of the special weapons, each read back from the
 * player, enemies or HUD.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The weapons in the fight: the wheel, durability, the special legendary weapons.
/// </summary>
public class WeaponTests : FormsTest
{
    /// <summary>
    /// Returns "fists" when the manager holds no weapon, so the empty step of the rotation still
    /// appears as a string in the compared arrays.
    /// </summary>
    private static string Swap()
    {
        Press("Swap");
        return Player.weaponManager.CurrentWeapon == null ? "fists" : Player.weaponManager.CurrentWeapon.weaponName;
    }

    /// <summary>
    /// Index 2 of spawnedSlots is read as the slot showing the held weapon; its durability fill,
    /// charge counter and state are asserted throughout.
    /// </summary>
    private static UIWheelSlot Centre
    {
        get { return UIGamePlay.Instance.uiWheel.spawnedSlots[2]; }
    }

    [Fact]
    public void TheWheelSwapsWeaponsInTurnAndAWornOutWeaponBreaksAndIsSkipped()
    {
        GameDataLoader.EquipedWeapon("KATANA", 0);
        GameDataLoader.EquipedWeapon("PIPE", 1);
        EnterRound();
        // With slot 0 and slot 1 filled, the rotation cycles slot 1, slot 0, fists and then back
        // to slot 1.
        Assert.Equal(new[] { "PIPE", "KATANA", "fists", "PIPE" }, new[] { Swap(), Swap(), Swap(), Swap() });

        var broke = new List<string>();
        // The handler is kept in a variable so that finally removes the same delegate, leaving no
        // subscription on the static event even when an assertion fails.
        UIWheel.WeaponDelegate onBroke = broke.Add;
        UIWheel.Event_WeaponBroke += onBroke;
        try
        {
            EnemyBase first = Swarm.ActiveEntities.OfType<EnemyBase>().First();
            StrikeWith(Player, first);
            RunUntil(() => first.life < 30f, 2f);
            // The wait ends once life drops below 30, and one PIPE hit must leave exactly 20; a
            // fill of 7/8 means one of eight uses is spent.
            Assert.Equal(20f, first.life);
            Assert.Equal(7f / 8f, Centre.durabilityImage.fillAmount, 3);

            Fight(() => broke.Count > 0, 40f);
        }
        finally
        {
            UIWheel.Event_WeaponBroke -= onBroke;
        }
        Assert.Equal(new[] { "PIPE" }, broke);
        Assert.Null(Player.weaponManager.CurrentWeapon);
        Assert.Equal(UIWheelSlot.SlotState.Fist, Centre.slotState);
        // Once PIPE has broken, the rotation holds only KATANA and fists.
        Assert.Equal(new[] { "KATANA", "fists", "KATANA" }, new[] { Swap(), Swap(), Swap() });
    }

    [Fact]
    public void AWeaponKeepsItsWearAcrossSwapsAndWearingItOutCountsForItsMission()
    {
        GameDataLoader.EquipedWeapon("KATANA", 0);
        GameDataLoader.EquipedWeapon("PIPE", 1);
        EnterRound();
        SetActiveMission(0, "A15");
        Assert.Equal("PIPE", Swap());
        for (int i = 0; i < 4; i++)
        {
            // Calling HitLanded(true) directly wears the held weapon without needing a target;
            // this spends four uses of PIPE.
            Player.combat.HitLanded(true);
        }
        Assert.Equal(new[] { "KATANA", "fists", "PIPE" }, new[] { Swap(), Swap(), Swap() });
        // Four of eight uses are left after swapping away and back (fill 0.5), so wear stays with
        // the weapon across swaps.
        Assert.Equal((4, 0.5f), (Player.weaponManager.CurrentWeapon.CurrentWeaponDurability, Centre.durabilityImage.fillAmount));
        for (int i = 0; i < 4; i++)
        {
            Player.combat.HitLanded(true);
        }
        // The remaining four hits empty PIPE, which drops the weapon and adds 1 to the progress of
        // the "A15" mission set in slot 0.
        Assert.Null(Player.weaponManager.CurrentWeapon);
        Assert.Equal(1, MissionDataLoader.ActiveMissions[0].Progress);
    }

    [Fact]
    public void EachLegendarySpendsItsOwnChargesAcrossSwapsAndIsUsedUpAfterTheLast()
    {
        GameDataLoader.EquipedWeapon("SONIC SCREWER", 0);
        GameDataLoader.EquipedWeapon("THAW'S HAMMER", 1);
        EnterRound();
        // Deactivating every enemy keeps the specials from hitting anything, so only the spending
        // of charges is measured.
        Swarm.ActiveEntities.OfType<EnemyBase>().ToList().ForEach(e => e.isActive = false);
        var counters = new List<string>();
        for (int i = 0; i < 3; i++)
        {
            foreach (string name in new[] { "THAW'S HAMMER", "SONIC SCREWER" })
            {
                Assert.Equal(name, Swap());
                SpecialWeapons special = Player.weaponManager.SpecialWeaponBehaviour;
                Assert.False(special.IsUsed);
                HoldAttack();
                Assert.IsType<PlayerSpecialWeaponAttackState>(Player.CurrentState);
                counters.Add(Centre.chargedCounter.text + "/" + special.WeaponCharges);
                // The loop waits for the special to finish and the player to be back in the move
                // state, so the next Swap is not pressed in the middle of an attack.
                RunUntil(() => !special.isActive && Player.CurrentState is PlayerMoveState, 10f);
            }
            Assert.Equal("fists", Swap());
        }
        // Each weapon's counter falls 2, 1, 0 separately over the three rounds, which shows that
        // charges are kept per weapon.
        Assert.Equal(new[] { "2/2", "2/2", "1/1", "1/1", "0/0", "0/0" }, counters);
        Assert.Equal("THAW'S HAMMER", Swap());
        Assert.True(Player.weaponManager.SpecialWeaponBehaviour.IsUsed);

        // With no charges left, holding attack does not enter the special attack state, and the
        // counter stays at "0".
        HoldAttack();
        Assert.IsNotType<PlayerSpecialWeaponAttackState>(Player.CurrentState);
        Assert.Equal("0", Centre.chargedCounter.text);
    }

    [Fact]
    public void TheThirdSlotIsUnlockedForItsGemsFromTheLoadoutAndStaysOpen()
    {
        System.Func<string, bool> shown = name => GameObject.Find(name) != null && GameObject.Find(name).activeInHierarchy;
        Tap("LABS");
        EngineLoop.Run(1f);
        Tap(Round);
        EngineLoop.Run(0.5f);
        Assert.False(shown("Pick Weapon 3"));
        // The balance is read after crediting, so the assertion below checks that exactly
        // unlock_Slot_Cost gems were taken.
        HCSystem.CreditHC(100);
        int gems = HCSystem.AvailableHC;
        Tap("Unlock Slot");
        Tap("Unlock");
        Assert.Equal(gems - ConfigurationLoader.Configuration.unlock_Slot_Cost, HCSystem.AvailableHC);
        Assert.Null(Object.FindObjectOfType<UnlockSlotPopUp>());
        Assert.True(shown("Pick Weapon 3") && !shown("Unlock Slot"));

        // After a restart, the unlock must still be set in the saved GameData.
        Restart();
        Assert.True(GameDataLoader.GameData.slotIsUnlocked);
    }

    [Fact]
    public void ARewardedAdOpensTheThirdSlotForOneFightOnly()
    {
        // Lists the names of the slots that hold a weapon, sorted so that slot order does not
        // affect the comparison.
        System.Func<string[]> wheel = () => UIGamePlay.Instance.uiWheel.spawnedSlots.Where(s => s.Weapon != null).Select(s => s.Weapon.weaponName).OrderBy(w => w).ToArray();
        WeaponDataLoader.SavePurchasedWeapons(new List<string> { "KATANA", "PIPE", "GUITAR" });
        GameDataLoader.EquipedWeapon("KATANA", 0);
        GameDataLoader.EquipedWeapon("PIPE", 1);
        Tap("LABS");
        EngineLoop.Run(1f);
        Tap(Round);
        EngineLoop.Run(0.5f);
        Tap("Unlock Slot");
        Tap("Watch Ad");
        EngineLoop.Run(1f);
        Assert.Null(Object.FindObjectOfType<UnlockSlotPopUp>());
        Tap("Pick Weapon 3");
        Tap("WS GUITAR");
        Tap("Equip");
        // Unlocking through the ad does not set the saved slotIsUnlocked flag, unlike paying gems.
        Assert.False(GameDataLoader.GameData.slotIsUnlocked);
        Tap("Fight");
        EngineLoop.Run(1f);
        Assert.Equal(new[] { "GUITAR", "KATANA", "PIPE" }, wheel());

        Tap("Pause");
        Tap("Home");
        EngineLoop.Run(2f);
        Tap("LABS");
        EngineLoop.Run(1f);
        Tap(Round);
        EngineLoop.Run(0.5f);
        // Back from home, the slot is locked again and the third equipped entry is null, so the
        // next fight has two weapons.
        Assert.NotNull(GameObject.Find("Unlock Slot"));
        Assert.Null(GameDataLoader.EquipedWeapons[2]);
        Tap("Fight");
        EngineLoop.Run(1f);
        Assert.Equal(new[] { "KATANA", "PIPE" }, wheel());
    }

    [Fact]
    public void ThawsHammerUnleashedFreezesTheThugsInReachForAWhileThoughOneDiesOfTheHitAndSpendsACharge()
    {
        GameDataLoader.EquipedWeapon("THAW'S HAMMER", 0);
        EnterRound();
        Assert.Equal("THAW'S HAMMER", Swap());
        EnemyBase[] thugs = Swarm.ActiveEntities.OfType<EnemyBase>().Take(2).ToArray();
        Assert.Same(thugs[1], Swarm.ActiveEntities[Swarm.ActiveEntities.IndexOf(thugs[0]) + 1]);
        // Setting life to 1 makes the hammer's hit kill the first thug.
        thugs[0].life = 1f;
        RunUntil(() => thugs.All(t => t.isActive), 5f);
        // Both thugs are placed 2 units ahead along the player's facing, within the hammer's
        // reach.
        foreach (EnemyBase t in thugs) t.transform.position = Player.transform.position + Player.Direction * 2f;
        HoldAttack();
        EngineLoop.Run(0.2f);

        EnemyBase thug = thugs[1];
        Assert.Equal(0f, thugs[0].life);
        Assert.IsType<ThawedState>(thug.CurrentState);
        Assert.True(thug.specialFX.thawsIce.activeSelf);
        // The survivor loses exactly weaponDamage from 30, and the counter reading "2" means one
        // charge was spent.
        Assert.Equal(30f - Player.weaponManager.SpecialWeaponBehaviour.weaponDamage, thug.life);
        Assert.Equal("2", Centre.chargedCounter.text);
        Vector3 frozen = thug.transform.position;
        // An unchanged position after 2 seconds of engine time shows that the thug is frozen.
        EngineLoop.Run(2f);
        Assert.Equal(frozen, thug.transform.position);

        RunUntil(() => !(thug.CurrentState is ThawedState), 2f);
        Assert.False(thug.specialFX.thawsIce.activeSelf);
    }

    [Fact]
    public void TheJetFisterCarriesTheThugItHitsAwayAndKillsItWhereTheFistLands()
    {
        GameDataLoader.EquipedWeapon("JET FISTER", 0);
        EnterRound();
        Swap();
        SpecialWeapons fist = Player.weaponManager.SpecialWeaponBehaviour;
        EnemyBase thug = Swarm.ActiveEntities.OfType<EnemyBase>().First();
        // The player is moved to within 5 of the thug before attacking.
        Approach(Player, thug, 5f);
        HoldAttack();
        RunUntil(() => thug.CurrentState is FistedState, 2f);
        // While in FistedState, the thug is parented to the fist's transform, so it travels with
        // the fist.
        Assert.Same(fist.transform, thug.transform.parent);

        // The thug leaves ActiveEntities, the fist object is deactivated and no current weapon
        // remains.
        RunUntil(() => !Swarm.ActiveEntities.Contains(thug), 3f);
        Assert.False(fist.gameObject.activeSelf);
        Assert.Null(Player.weaponManager.CurrentWeapon);
    }
}
