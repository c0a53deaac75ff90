using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The core classes (Eve, State, StateMachine, DecisionState, AnimatorBase, MonoSingleton) through
/// the game's own files, run by the engine loop.
/// </summary>
public class CoreTests : GameTest
{
    /// <summary>A fighter as the brains build one: a state machine made in Awake.</summary>
    private class Fighter : CharacterEntity
    {
        public readonly Walk walk = new Walk();
        public readonly Strike strike = new Strike();

        protected override void Awake()
        {
            base.Awake();
            stateMachine = new StateMachine();
            walk.Init(stateMachine, "Strike");
            strike.Init(stateMachine);
            stateMachine.AddState<Walk>(walk);
            stateMachine.AddState<Strike>(strike);
            stateMachine.SetState<Walk>();
        }
    }

    private class Walk : State
    {
        public float walked;

        public override void UpdateState(float deltaTime)
        {
            walked += deltaTime;
            if (walked >= 0.5f)
            {
                ChangeState(ToState);
            }
        }
    }

    private class Strike : State
    {
        public readonly List<AnimationEvents> heard = new List<AnimationEvents>();
        public AnimatorBase animatorBase;

        public override void DoBefore()
        {
            animatorBase.PlayAnimation("Attack");
        }

        public override void OnAnimationTrigger(AnimationEvents aEvent)
        {
            heard.Add(aEvent);
        }
    }

    private static Fighter MakeFighter()
    {
        GameObject go = new GameObject("Fighter");
        go.SetActive(false);
        var controller = new RuntimeAnimatorController();
        controller.states["Attack"] = new AnimatorStateData
        {
            length = 0.5f,
            events = { new AnimationEventData { time = 0.2f, function = "OnAnimationEvent", arg = "ATTACK" } }
        };
        go.AddComponent<Animator>().runtimeAnimatorController = controller;
        AnimatorBase animatorBase = go.AddComponent<AnimatorBase>();
        Fighter fighter = go.AddComponent<Fighter>();
        fighter.strike.animatorBase = animatorBase;
        go.SetActive(true);
        return fighter;
    }

    [Fact]
    public void FighterWaitsForTheRoundThenChangesStateByNameAndHearsItsAnimationEvents()
    {
        Fighter fighter = MakeFighter();

        EngineLoop.Run(1f);
        Assert.Equal(0f, fighter.walk.walked);

        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
        EngineLoop.Run(0.4f);
        Assert.IsType<Walk>(fighter.CurrentState);

        EngineLoop.Run(0.2f);
        Assert.IsType<Strike>(fighter.CurrentState);
        EngineLoop.Run(0.3f);
        Assert.Equal(new[] { AnimationEvents.ATTACK }, fighter.strike.heard);
    }

    [Fact]
    public void PausedFighterStopsAndDestroyedFighterNoLongerListens()
    {
        Fighter fighter = MakeFighter();
        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
        EngineLoop.Run(0.2f);

        Eve.TriggerEvent(new E_GameIsPaused(true, true));
        float walked = fighter.walk.walked;
        EngineLoop.Run(1f);
        Assert.Equal(walked, fighter.walk.walked);

        Eve.TriggerEvent(new E_GameIsPaused(false, false));
        EngineLoop.Run(0.1f);
        Assert.True(fighter.walk.walked > walked);

        Object.Destroy(fighter.gameObject);
        EngineLoop.Step(0.1f);
        Assert.True(fighter == null);
        Eve.TriggerEvent(new E_GameIsPaused(true, true));
        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_LOST));
    }

    [Fact]
    public void DecisionStatePicksStatesByTheirWeights()
    {
        var machine = new StateMachine();
        var decision = new DecisionState();
        var counts = new Dictionary<string, int> { { "Idle", 0 }, { "Charge", 0 }, { "Never", 0 } };
        decision.Init(machine, new Dictionary<string, int> { { "Idle", 80 }, { "Charge", 20 }, { "Never", 0 } });
        machine.AddState<DecisionState>(decision);
        var idle = new Idle(counts);
        var charge = new Charge(counts);
        var never = new Never(counts);
        idle.Init(machine, TransitionTo.DecisionState);
        charge.Init(machine, TransitionTo.DecisionState);
        never.Init(machine, TransitionTo.DecisionState);
        machine.AddState<Idle>(idle);
        machine.AddState<Charge>(charge);
        machine.AddState<Never>(never);
        machine.SetState<DecisionState>();

        for (int i = 0; i < 2000; i++)
        {
            machine.UpdateStateMachine(0.1f);
        }

        Assert.Equal(1000, counts["Idle"] + counts["Charge"]);
        Assert.InRange(counts["Idle"], 750, 850);
        Assert.Equal(0, counts["Never"]);
    }

    /// <summary>Counts its entries and goes back to the decision, by the name TransitionTo gives.</summary>
    private abstract class Counted : State
    {
        private readonly Dictionary<string, int> counts;

        protected Counted(Dictionary<string, int> counts)
        {
            this.counts = counts;
        }

        public override void DoBefore()
        {
            counts[GetType().Name]++;
        }

        public override void UpdateState(float deltaTime)
        {
            ChangeState(ToState);
        }
    }

    private class Idle : Counted { public Idle(Dictionary<string, int> c) : base(c) { } }
    private class Charge : Counted { public Charge(Dictionary<string, int> c) : base(c) { } }
    private class Never : Counted { public Never(Dictionary<string, int> c) : base(c) { } }

    [Fact]
    public void CameraShakesOnItsEventUntilTheShakeRunsOut()
    {
        GameObject cameraObject = new GameObject("Main Camera");
        CameraShakeEffect shake = cameraObject.AddComponent<CameraShakeEffect>();
        shake.isRound = false;

        Eve.TriggerEvent(new E_CameraShake(1f, 1f, 0.5f));
        EngineLoop.Step(0.1f);
        Assert.NotEqual(0f, cameraObject.transform.position.x);
        Assert.Equal(-10f, cameraObject.transform.position.z);

        EngineLoop.Run(1.2f);
        Vector3 settled = cameraObject.transform.position;
        EngineLoop.Run(0.5f);
        Assert.Equal(settled, cameraObject.transform.position);
    }

    [Fact]
    public void MonoSingletonFindsTheSceneObjectOrMakesOne()
    {
        CameraShakeEffect placed = new GameObject("Camera").AddComponent<CameraShakeEffect>();
        Assert.Same(placed, MonoSingleton<CameraShakeEffect>.Instance);

        Object.Destroy(placed.gameObject);
        EngineLoop.Step(0.1f);
        CameraShakeEffect made = MonoSingleton<CameraShakeEffect>.Instance;
        Assert.NotNull(made);
        Assert.NotSame(placed, made);
        Assert.Equal("CameraShakeEffect", made.name);
    }
}
