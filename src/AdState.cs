/// <summary>
/// An ad unit's cycle: Loading, Loaded, End, and Loading again.
/// </summary>
public enum AdState
{
    None,
    Loading,
    Loaded,
    End,
}
