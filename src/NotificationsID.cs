/// <summary>
/// Here we define the notifications id.
/// </summary>
public enum NotificationsID {

    /// <summary>
    /// Counting starts at 1: CUSTOM1 is 2 and TEST is 5.
    /// </summary>
    ENERGY = 1,
    CUSTOM1,
    CUSTOM2,
    CUSTOM3,
    TEST,
}
