using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The hazards and props a round holds, each in a round that holds it, with the round's
/// enemies cleared: the floor trap and the firenado, the electric puddle and its switch, the
/// football cannon, the round's breakable items and barrels.
/// </summary>
public class HazardTests : RoundTest
{
    private static readonly Vector3 Middle = new Vector3(0f, -2f);

    /// <summary>Into the round, and its enemies cleared.</summary>
    private static void EnterCleared(string stage, string round)
    {
        EnterRound(stage, round);
        EngineLoop.Run(0.5f);
        Swarm.ClearScene();
    }

    private static EnemyBase Thug(Vector3 at)
    {
        EnemyBase thug = GameSceneManager.Instance.SpawnEnemies(new List<EnemyBase> { Resources.Load<EnemyBase>("Prefabs/Enemies/Blue Thug") })[0];
        thug.isActive = true;
        RunUntil(() => thug.StateMachine != null && !(thug.CurrentState is FallState), 2f);
        thug.transform.position = at;
        return thug;
    }

    [Fact]
    public void TheFirenadoAndTheFloorTrapHurtOnlyAPlayerWhoStaysOnThemTheirDelay()
    {
        EnterCleared("LABS", "Lab_Round_7");
        Firenado firenado = Object.FindObjectOfType<Firenado>();
        FloorTrap trap = Object.FindObjectOfType<FloorTrap>();
        foreach (Component hazard in new Component[] { trap, firenado })
        {
            Vector3 on = hazard.transform.position;
            Player.transform.position = on;
            float life = Player.LifeValue;
            EngineLoop.Run(2.9f);
            Assert.Equal(life, Player.LifeValue);
            EngineLoop.Run(0.2f);
            Assert.Equal(life - 5f, Player.LifeValue);

            // Off it and back: the wait starts again.
            Player.transform.position = Middle;
            EngineLoop.Run(0.5f);
            Player.transform.position = on;
            EngineLoop.Run(2.7f);
            Assert.Equal(life - 5f, Player.LifeValue);
            EngineLoop.Run(0.4f);
            Assert.Equal(life - 10f, Player.LifeValue);
            Player.transform.position = Middle;
        }

        Assert.True(trap != null && firenado != null);
    }

    [Fact]
    public void ThePuddlesSwitchElectrifiesItForItsCooldownZappingAnEnemyAsItStepsInAndThePlayerEachSecondHeStays()
    {
        EnterCleared("SEWERS", "Sewers_Round_3");
        ElectricPuddle puddle = Object.FindObjectOfType<ElectricPuddle>();
        ElectricPoolSwitch lever = Object.FindObjectOfType<ElectricPoolSwitch>();
        Sprite on = lever.spriteRenderer.sprite;
        Player.transform.position = lever.transform.position;
        EngineLoop.Run(0.2f);
        Assert.False(puddle.IsTrapActive);
        Press("Action");
        Assert.True(puddle.IsTrapActive && puddle.effect.activeSelf);
        Assert.Same(lever.switchOff, lever.spriteRenderer.sprite);

        // A thug is zapped as it steps in, and electrified.
        EnemyBase thug = Thug(new Vector3(-20f, -2f));
        float full = thug.life;
        thug.transform.position = puddle.transform.position;
        EngineLoop.Step(EngineLoop.FrameTime);
        Assert.Equal(full - puddle.damageToEnemies, thug.life);
        Assert.IsType<EnemyElectrifiedState>(thug.CurrentState);
        Swarm.ClearScene();

        // The player standing in it, each second; working the switch again does not restart it.
        Player.transform.position = puddle.transform.position;
        float life = Player.LifeValue;
        EngineLoop.Run(2.1f);
        Assert.Equal(life - 2 * puddle.damageToPlayer, Player.LifeValue);
        Player.transform.position = lever.transform.position;
        EngineLoop.Run(0.2f);
        Press("Action");
        RunUntil(() => !puddle.IsTrapActive, 2f);
        Assert.False(puddle.effect.activeSelf);
        Assert.Same(on, lever.spriteRenderer.sprite);
    }

    [Fact]
    public void AFootballCannonShootsFromTheRoundStartWhileThePlayerIsUnderItEachBallHurtingOnceAndFallingPastTheView()
    {
        // From the main menu the fight starts at once, and the cannon with it.
        EnterCleared("GAMES CONVENTION", "GamesCon_Round_4");
        FootBallCannon cannon = Object.FindObjectOfType<FootBallCannon>();
        FootBallCannonBall[] balls = cannon.balls;
        Vector3 muzzle = balls[0].transform.position;
        Player.transform.position = cannon.transform.position;
        float life = Player.LifeValue;
        RunUntil(() => balls[1].gameObject.activeSelf, 2f);
        Assert.Equal(life - balls[0]._damageValue, Player.LifeValue);
        Player.transform.position = Middle;

        // Paused, the balls hang where they are.
        Tap("Pause");
        Vector3 hanging = balls[1].transform.position;
        EngineLoop.Run(0.5f);
        Assert.Equal(hanging, balls[1].transform.position);
        Tap("Resume");
        RunUntil(() => !balls[0].gameObject.activeSelf && !balls[1].gameObject.activeSelf, 3f);
        Assert.Equal(muzzle, balls[1].transform.position);
        EngineLoop.Run(2f);
        Assert.DoesNotContain(balls, b => b.gameObject.activeSelf);
        Assert.Equal(life - balls[0]._damageValue, Player.LifeValue);

        // From the loadout of a restarted round: its trigger is off until the fight starts.
        Tap("Pause");
        Tap("Restart");
        EngineLoop.Run(1f);
        BoxCollider2D reach = Object.FindObjectOfType<FootBallCannon>().GetComponent<BoxCollider2D>();
        Assert.False(reach.enabled);
        Tap("Fight");
        EngineLoop.Run(0.5f);
        Assert.True(reach.enabled);
    }

    [Fact]
    public void TheRoundsItemsLieApartAndACratePunchedBreaksWithADropWhileABarrelBurnsThenBlowsUpWhatIsAround()
    {
        EnterCleared("LABS", "Lab_Round_2");
        Bounds area = GameSceneManager.Instance.ActiveArea.PlayerBounds;
        // Two or three, each in the area and five apart from the one placed before it.
        LevelItem[] items = GameSceneManager.Instance.transform.Find("Items").GetComponentsInChildren<LevelItem>();
        Assert.InRange(items.Length, 2, 3);
        Assert.All(items, i => Assert.True(Swarm.ActiveEntities.Contains(i) && area.min.x <= i.transform.position.x && i.transform.position.x <= area.max.x));
        Assert.All(items.Skip(1), (i, n) => Assert.True(Vector2.Distance(i.transform.position, items[n].transform.position) >= 5f));
        foreach (LevelItem item in items)
        {
            Swarm.ActiveEntities.Remove(item);
            Object.Destroy(item.gameObject);
        }

        LevelItem crate = Scenes.Place("Prefabs/Game/Crate").GetComponent<LevelItem>();
        crate.transform.position = new Vector3(3f, -2f);
        ExplodingBarrel barrel = Scenes.Place("Prefabs/Game/Barrel").GetComponent<ExplodingBarrel>();
        barrel.transform.position = new Vector3(-4f, -2f);
        ExplodingBarrel next = Scenes.Place("Prefabs/Game/Barrel").GetComponent<ExplodingBarrel>();
        next.transform.position = new Vector3(-7.5f, -2f);
        Player.transform.position = new Vector3(-1f, -2f);
        List<LevelItem> broke = new List<LevelItem>();
        LevelItem.ItemDelegate heard = broke.Add;
        LevelItem.Event_Item_Broke += heard;
        EngineLoop.Step(EngineLoop.FrameTime);

        // One punch breaks the crate; something drops where it stood, and it is gone soon after.
        Stick(0.05f, 0f);
        EngineLoop.Step(EngineLoop.FrameTime);
        Stick(0f, 0f);
        Press("Attack");
        EngineLoop.Run(0.4f);
        Assert.Equal(new[] { crate }, broke);
        Assert.DoesNotContain(crate, Swarm.ActiveEntities);
        Assert.Single(Object.FindObjectsOfType<PickUpBase>(), p => p.gameObject.activeSelf && Vector2.Distance(p.transform.position, crate.transform.position) < 0.1f);
        EngineLoop.Run(1f);

        // A punched barrel burns two seconds, then blows up: the thug beside it is hurt and the
        // barrel beyond catches fire in turn.
        Stick(-0.05f, 0f);
        EngineLoop.Step(EngineLoop.FrameTime);
        Stick(0f, 0f);
        Press("Attack");
        EnemyBase thug = Thug(new Vector3(-4.5f, 0.7f));
        float full = thug.life;
        EngineLoop.Run(0.4f);
        Assert.Equal(new[] { crate }, broke);
        EngineLoop.Run(1f);
        Assert.Equal(full, thug.life);
        RunUntil(() => broke.Count == 2, 1f);
        Assert.Equal(new[] { crate, barrel }, broke);
        RunUntil(() => thug.life < full, 0.5f);
        Assert.Equal(full - barrel.damage, thug.life);
        RunUntil(() => broke.Contains(next), 2.5f);
        EngineLoop.Run(2f);
        Assert.True(crate == null && barrel == null);
        LevelItem.Event_Item_Broke -= heard;
    }
}
