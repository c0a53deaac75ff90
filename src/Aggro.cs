/// <summary>
/// Lists two values, GET and LEAVE, for gaining or dropping aggro.
/// </summary>
public enum Aggro
{
    GET,
    LEAVE
}
