/// <summary>
/// The list a unit is configured in; Unknown for none.
/// </summary>
public enum AdType
{
    Unknown,
    Banner,
    Interstitial,
    Reward,
}
