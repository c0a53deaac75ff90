/// <summary>
/// The interface sounds; SoundManager finds each by its name.
/// </summary>
public enum UIAudio
{
    General,
    Positive,
    Negative,
    Popup,
    Arrow,
    SwitchWeapon
}
