using UnityEngine;

/// <summary>
/// This is a class definition for the possible views of a screen.
/// </summary>
public static class ArenaView {

    /// <summary>
    /// Callers compare against these as plain strings, so the text must match exactly.
    /// </summary>
    public const string SURVIVOR = "survivor";
    public const string CUSTOM = "custom";
    public const string CHALLENGE = "challenge";
}
