/// <summary>
/// Exposes an enemy's current State through a read-only property.
/// </summary>
public interface IEnemyState {

    State CurrentState { get; }
}
