/// <summary>
/// NONE is 9999, outside the run counting from ROOT = 0, so an unset field defaults to ROOT, not
/// NONE.
/// </summary>
public enum BeastType
{
    /// <summary>
    /// No beast selected
    /// </summary>
    NONE = 9999,
    /// <summary>
    /// Normal beast
    /// </summary>
    ROOT = 0,
    /// <summary>
    /// Rage Beast
    /// </summary>
    RAGE,
    /// <summary>
    /// Doctor Beast
    /// </summary> 
    DOCTOR,
    /// <summary>
    /// Defense Beast
    /// </summary> 
    DEFENSE,
    /// <summary>
    /// Speed Beast - Hyper Sprint
    /// </summary> 
    SPEED,
    /// <summary>
    /// Damage Beast - Venom Beast
    /// </summary> 
    DAMAGE,
    DOT,
    /// <summary>
    /// Resusrect = phantom beast
    /// </summary> 
    RESURRECTION,
    /// <summary>
    /// Vampire = Blood Lust
    /// </summary> 
    VAMPIRE,
    TIMESTOP,
    TUTORIAL
}
