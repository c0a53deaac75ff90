using System.Linq;
using Xunit;

/// <summary>
/// The core state machine through a story round's own thug: its decision, reached by name as its
/// states hand over to it, picks the next state by the thug's weights (approach 80, idle 20).
/// </summary>
public class CoreTests : RoundTest
{
    [Fact]
    public void AThugsDecisionPicksItsNextStateByItsWeights()
    {
        EnterRound();
        ThugBrain thug = Swarm.ActiveEntities.OfType<ThugBrain>().First();
        int idle = 0;
        for (int i = 0; i < 1000; i++)
        {
            thug.StateMachine.ChangeState(TransitionTo.DecisionState);
            thug.StateMachine.UpdateStateMachine(0f);
            Assert.True(thug.CurrentState is EnemyIdleState || thug.CurrentState is EnemyGoToMeleeAttackPosition);
            idle += thug.CurrentState is EnemyIdleState ? 1 : 0;
        }
        Assert.InRange(idle, 150, 250);
    }
}
