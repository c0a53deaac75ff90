/// <summary>
/// Pairs a damage modifier value with the string targets it applies to.
/// </summary>
public interface IDamageModifier
{
    float DamageModifier { get; }
    string[] Targets { get; }   
}
