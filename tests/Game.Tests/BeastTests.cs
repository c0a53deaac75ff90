/*
 * Exercises the player's other forms inside a story round: the beast from a full beast bar, the
 * giant cock from the cock sock, Asmund's ghost from his axe, and the beast perks. FormsTest gives
 * the tests the current controls' beast button, a lookup of the one form of a type under the
 * TransformationController, a stick-driven walk that stops within reach and in lane, and a held
 * Attack. Each test equips through GameDataLoader before entering the round, then steps the engine
 * and asserts which form GameSceneManager holds as Player, the pause state, colliders, music and
 * enemy life.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A story round fought with the player's forms: finding a form, walking it up to an enemy.
/// </summary>
public abstract class FormsTest : RoundTest
{
    protected static GameObject BeastButton
    {
        get { return UIControlsManager.Instance.CurrentControls.BeastButton.gameObject; }
    }

    protected static T Form<T>() where T : PlayerBase
    {
        // The true argument includes inactive children, so a form that is switched off is still
        // found; Single fails the test if the controller holds none or more than one.
        return Object.FindObjectOfType<TransformationController>().GetComponentsInChildren<T>(true).Single();
    }

    /// <summary>Walks the form up to the enemy, within reach in its lane, and faces it.</summary>
    protected static void Approach(PlayerBase form, EnemyBase enemy, float reach = 3f)
    {
        // Each frame steers by the offset to the enemy: at (5, 0.5) the stick is (1, 0.5); at
        // (0.4, 0), too close, it is (-1, 0) to back off; at (2, 0.2) it is close, so the stick is
        // (0.05, 0), a small push that faces the enemy.
        RunUntil(() =>
        {
            Vector3 to = enemy.transform.position - form.transform.position;
            bool close = Mathf.Abs(to.x) < reach && Mathf.Abs(to.x) > 1f && Mathf.Abs(to.y) < 1f;
            float x = Mathf.Abs(to.x) < 1f ? -Mathf.Sign(to.x) : Mathf.Clamp(to.x, -1f, 1f);
            Stick(close ? Mathf.Sign(to.x) * 0.05f : x, close ? 0f : Mathf.Clamp(to.y, -1f, 1f));
            return close;
        }, 5f);
        // One more frame with the facing push applied, then the stick is let go so later frames do
        // not keep walking the form.
        EngineLoop.Step(EngineLoop.FrameTime);
        Stick(0f, 0f);
    }

    protected static void StrikeWith(PlayerBase form, EnemyBase enemy)
    {
        Approach(form, enemy);
        Press("Attack");
    }

    /// <summary>Holds Attack long enough to unleash a legendary weapon.</summary>
    protected static void HoldAttack()
    {
        UnityEngine.Input.SetButton("Attack", true);
        EngineLoop.Run(0.4f);
        // Released after the run so later steps do not see Attack still held.
        UnityEngine.Input.SetButton("Attack", false);
    }
}

/// <summary>
/// Beast mode and the other forms in Lab_Round_1, and an equipped beast's perk.
/// </summary>
public class BeastTests : FormsTest
{
    [Fact]
    public void AFullBeastBarTurnsThePlayerIntoTheBeastWhichFightsUntilThePlayerComesBackToItsOwnMusic()
    {
        AudioSource music = MonoSingleton<SoundManager>.Instance.musicSource;
        Assert.Equal("Main Menu", music.clip.name);
        GameDataLoader.EquipedWeapon("BRASS KNUCKLES", 0);
        EnterRound();
        Press("Swap");
        Assert.False(BeastButton.activeSelf);
        Assert.Equal("Round Fight", music.clip.name);

        // Fighting stops as soon as the beast button shows; Single then asserts exactly one enemy
        // is still alive at that moment.
        Fight(() => BeastButton.activeSelf, 40f);
        EnemyBase last = Swarm.ActiveEntities.OfType<EnemyBase>().Single(e => e.life > 0);
        Tap("Beast Button");
        // The transformation pauses the game and takes the weapon away; two seconds let it finish.
        Assert.True(GameSceneManager.GameIsPaused);
        Assert.Null(Player.weaponManager.CurrentWeapon);
        EngineLoop.Run(2f);

        Beast beast = Form<Beast>();
        Assert.True(beast.gameObject.activeSelf);
        Assert.Same(beast, GameSceneManager.Instance.Player);
        Assert.False(GameSceneManager.GameIsPaused);
        Assert.False(Form<Player>().gameObject.activeSelf);
        Assert.False(BeastButton.activeSelf);
        Assert.Equal("Beast", music.clip.name);

        StrikeWith(beast, last);
        EngineLoop.Step(EngineLoop.FrameTime);
        Assert.Equal(0f, last.life);
        // Killing the last enemy ends the beast's turn: by ALL_ENEMIES_DIED the player form is
        // back at the beast's position, with its hand, collider and fight music restored.
        RunUntil(() => GameSceneManager.GameState == RoundState.ALL_ENEMIES_DIED, 5f);
        Player player = Form<Player>();
        Assert.True(player.gameObject.activeSelf);
        Assert.False(beast.gameObject.activeSelf);
        Assert.Same(player, GameSceneManager.Instance.Player);
        Assert.Equal(beast.transform.position, player.transform.position);
        Assert.True(player.weaponManager.leftHand.enabled);
        Assert.True(player.GetComponent<Collider2D>().enabled);
        Assert.Equal("Round Fight", music.clip.name);
    }

    [Fact]
    public void TheCockSockHatchesTheGiantCockWhichFightsForItsTimeThenWalksOffAndGivesThePlayerBack()
    {
        GameDataLoader.EquipedWeapon(SpecialWeaponsStats.COCK_SOCK, 0);
        EnterRound();
        Vector3 stood = Player.transform.position;
        Press("Swap");
        HoldAttack();
        GiantCock cock = Form<GiantCock>();
        RunUntil(() => cock.gameObject.activeSelf, 2f);
        // The cock appears 10 ahead of and 2 below where the player stood, so a player at (0, 0)
        // gives (10, -2).
        Assert.Equal(stood + new Vector3(10f, -2f), cock.transform.position);
        Assert.True(GameSceneManager.GameIsPaused);
        Assert.False(Form<Player>().GetComponent<Collider2D>().enabled);

        // The pause covers only the hatching; play resumes before the cock fights.
        RunUntil(() => !GameSceneManager.GameIsPaused, 2f);
        EnemyBase thug = Swarm.ActiveEntities.OfType<EnemyBase>().First(e => e.isActive);
        float life = thug.life;
        StrikeWith(cock, thug);
        EngineLoop.Run(0.2f);
        // One strike takes exactly the cock's combat damage off the thug's life.
        Assert.Equal(life - cock.combat.damage, thug.life);

        RunUntil(() => !cock.gameObject.activeSelf, 20f);
        Bounds area = GameSceneManager.Instance.ActiveArea.PlayerBounds;
        // The cock leaves by walking past either side of the player's bounds, after which the
        // player form is back and the transformation is off.
        Assert.True(cock.transform.position.x > area.max.x || cock.transform.position.x < area.min.x, "walked off the screen");
        Assert.Same(Player, Form<Player>());
        Assert.True(Player.isActive && Player.GetComponent<Collider2D>().enabled);
        Assert.False(TransformationController.IsTransformationOn);
    }

    [Fact]
    public void AsmundsAxeLaysThePlayerDownWhileItsGhostFightsThenThePlayerGetsUp()
    {
        GameDataLoader.EquipedWeapon(PlayerForms.ASMUND, 0);
        EnterRound();
        Press("Swap");
        HoldAttack();
        Asmund ghost = Form<Asmund>();
        RunUntil(() => ghost.gameObject.activeSelf, 1f);
        Player body = Form<Player>();
        // The body lies in a fake-death state at the ghost's spot while the ghost is the round's
        // player.
        Assert.IsType<PlayerFakeDeathState>(body.CurrentState);
        Assert.Equal(body.transform.position, ghost.transform.position);
        Assert.Same(ghost, GameSceneManager.Instance.Player);

        EnemyBase thug = Swarm.ActiveEntities.OfType<EnemyBase>().First(e => e.isActive);
        float life = thug.life;
        StrikeWith(ghost, thug);
        EngineLoop.Run(0.3f);
        Assert.Equal(life - ghost.combat.damage, thug.life);

        RunUntil(() => !ghost.gameObject.activeSelf, SpecialWeaponsStats.ASMUND_DURATION);
        Assert.Same(body, GameSceneManager.Instance.Player);
        // After the ghost ends, 0.6 seconds let the body get up into its move state.
        EngineLoop.Run(0.6f);
        Assert.IsType<PlayerMoveState>(body.CurrentState);
        Assert.True(body.isActive && body.GetComponent<Collider2D>().enabled);

        // The axe charges again: a second hold brings the ghost back, walking.
        HoldAttack();
        EngineLoop.Run(2f);
        Assert.True(ghost.gameObject.activeSelf, "the axe's next charge summons the ghost again");
        Assert.IsType<AsmundMoveState>(ghost.CurrentState);
    }

    [Fact]
    public void TheEquippedArmorBeastHalvesTheBlowsThePlayerTakes()
    {
        GameDataLoader.EquipedBeast("Armor Beast");
        EnterRound();
        Assert.NotNull(Object.FindObjectOfType<ArmorBeast>());
        RunUntil(() => Player.LifeValue < Player.initialHealth, 30f);
        // The expected life assumes a first blow of 10 halved to 5, so an initialHealth of 100
        // would leave 95.
        Assert.Equal(Player.initialHealth - 10f / 2f, Player.LifeValue);
    }

    /// <summary>Fills the beast bar as hits would and taps the beast button.</summary>
    private static Beast TurnIntoTheBeast()
    {
        // A value of 100 fills the bar so the beast button can be tapped; two seconds cover the
        // transformation.
        UIGamePlay.Instance.healthAndBeast.UpdateBeastBar(100f);
        Tap("Beast Button");
        EngineLoop.Run(2f);
        return Form<Beast>();
    }

    [Fact]
    public void WhenTheBeastsTimeRunsOutThePlayerComesBackArmedWhereTheBeastStoodAndTheBeastCanComeAgain()
    {
        GameDataLoader.EquipedWeapon("KATANA", 0);
        EnterRound();
        Player player = Player;
        Beast beast = TurnIntoTheBeast();
        // Walking left for the whole beast duration moves the beast off its start, so the player's
        // return spot shows it follows the beast.
        Stick(-1f, 0f);
        RunUntil(() => !beast.gameObject.activeSelf, UIGamePlay.Instance.healthAndBeast.beastModeDuration);
        Stick(0f, 0f);

        Assert.Same(player, GameSceneManager.Instance.Player);
        Assert.Equal(beast.transform.position, player.transform.position);
        Assert.True(player.isActive && player.GetComponent<Collider2D>().enabled && player.weaponManager.leftHand.enabled);
        Assert.True(UIControlsManager.Instance.CurrentControls.weaponSwap.enabled);
        Assert.False(TransformationController.IsTransformationOn);
        // Swap still works and draws the katana equipped before the beast.
        Press("Swap");
        Assert.Equal("KATANA", player.weaponManager.CurrentWeapon.weaponName);

        // The same Beast object is reused for the second transformation, and it moves right under
        // the stick.
        Assert.Same(beast, TurnIntoTheBeast());
        Vector3 from = beast.transform.position;
        Stick(1f, 0f);
        EngineLoop.Run(0.2f);
        Assert.True(beast.transform.position.x > from.x);
    }

    [Fact]
    public void PerksGiveTheirShareWhileEnabledAndTakeItBackWhenDisabledAndTheResurrectionBeastRevivesOnce()
    {
        EnterRound();
        PlayerCombat combat = Player.combat;
        UIHealthAndBeastBar bar = UIGamePlay.Instance.healthAndBeast;
        float[] before = { combat.beastBarIncreaseFists, combat.beastBarIncreaseWeapon, bar.beastModeDuration, Player.moveState.moveSpeed };
        System.Func<float[]> now = () => new[] { combat.beastBarIncreaseFists, combat.beastBarIncreaseWeapon, bar.beastModeDuration, Player.moveState.moveSpeed };
        GameObject rage = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Beasts/Rage Beast"));
        GameObject speed = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Beasts/Speed Beast"));
        // Each of the four values is raised by a quarter while the rage and speed beasts are
        // active, e.g. a move speed of 4 becomes 5; deactivating both restores the exact
        // originals.
        Assert.Equal(before.Select(v => v * 1.25f), now());
        rage.SetActive(false);
        speed.SetActive(false);
        Assert.Equal(before, now());

        Object.Instantiate(Resources.Load<GameObject>("Prefabs/Beasts/Resurrection Beast"));
        // One frame lets the resurrection beast take hold before the damage.
        EngineLoop.Step(EngineLoop.FrameTime);
        Player.TakeDamage(120f, DamageType.ELECTRICITY);
        // The 120 damage leaves life at -20 and the revive adds 50, giving 30, with the player
        // still active.
        Assert.Equal(-20f + 50f, Player.LifeValue);
        Assert.True(Player.isActive);
        // 40 more takes 30 below zero, and with no second revive the player goes inactive.
        Player.TakeDamage(40f, DamageType.ELECTRICITY);
        Assert.False(Player.isActive);
    }

    [Fact]
    public void TheBeastButtonComesBackAfterAsmundOnlyOnAFullBar()
    {
        GameDataLoader.EquipedWeapon(PlayerForms.ASMUND, 0);
        EnterRound();
        Press("Swap");
        // The thugs stand by.
        Swarm.ActiveEntities.OfType<EnemyBase>().ToList().ForEach(e => e.isActive = false);
        // First charge: the ghost ends on a bar that is not full, so no beast button; the bar is
        // then filled by hand, so after the second charge the button shows, though it stays hidden
        // while the ghost is out.
        for (int full = 0; full < 2; full++)
        {
            HoldAttack();
            Asmund ghost = Form<Asmund>();
            RunUntil(() => ghost.gameObject.activeSelf, 3f);
            Assert.False(BeastButton.activeSelf);
            RunUntil(() => !ghost.gameObject.activeSelf, SpecialWeaponsStats.ASMUND_DURATION + 2f);
            Assert.Equal(full == 1, BeastButton.activeSelf);
            EngineLoop.Run(2f);
            UIGamePlay.Instance.healthAndBeast.UpdateBeastBar(100f);
        }
    }

    [Fact]
    public void EachKillOfTheBeastCountsForItsMissionTheOneThatEndsTheRoundToo()
    {
        EnterRound();
        // Mission A8 becomes the first active mission, and its progress must count every beast
        // kill.
        SetActiveMission(0, "A8");
        int kills = 0;
        RunUntil(() =>
        {
            // Each living thug is killed outright with a hit of its full life, turning into the
            // beast first if needed, so every kill, the last one that ends the round included,
            // lands while the beast is out.
            foreach (EnemyBase thug in Swarm.ActiveEntities.OfType<EnemyBase>().Where(e => e.isActive && e.life > 0).ToArray())
            {
                if (!TransformationController.IsTransformationOn)
                {
                    TurnIntoTheBeast();
                }
                thug.OnHit(CanDamageID.ID.Weapon, thug.life, DamageType.NORMAL, 0f, null);
                kills++;
            }
            return GameSceneManager.GameState == RoundState.ALL_ENEMIES_DIED;
        }, 20f);
        // Three thugs in the round give three kills and a mission progress of 3.
        Assert.Equal((3, 3), (kills, MissionDataLoader.ActiveMissions[0].Progress));
    }

    [Fact]
    public void TheTimeBeastMendsTheLastEquippedWeaponWhenItBreaksWithTheSlotEmptiedInTheLoadoutLeftOut()
    {
        GameDataLoader.EquipedBeast("Time Beast");
        GameDataLoader.EquipedWeapon("PIPE", 0);
        GameDataLoader.EquipedWeapon("KATANA", 1);
        Tap("LABS");
        EngineLoop.Run(1f);
        Tap(Round);
        // Tapping Weapon 2 in the loadout empties the katana's slot, so only the pipe goes into
        // the round.
        Tap("Weapon 2");
        EngineLoop.Run(0.5f);
        Tap("Fight");
        EngineLoop.Run(1f);
        Press("Swap");
        // Eight landed weapon hits break the pipe, leaving no current weapon.
        for (int i = 0; i < 8; i++)
        {
            Player.combat.HitLanded(true);
        }
        Assert.Null(Player.weaponManager.CurrentWeapon);
        // The pipe's wheel slot is the only one holding a weapon; it stays a Weapon slot with its
        // durability bar full again.
        UIWheelSlot pipe = UIGamePlay.Instance.uiWheel.spawnedSlots.Single(slot => slot.Weapon != null);
        Assert.Equal((UIWheelSlot.SlotState.Weapon, 1f), (pipe.slotState, pipe.durabilityImage.fillAmount));
        Press("Swap");
        // Swap draws the mended pipe back at a durability of 8.
        Assert.Equal(("PIPE", 8), (Player.weaponManager.CurrentWeapon.weaponName, Player.weaponManager.CurrentWeapon.CurrentWeaponDurability));
    }
}
