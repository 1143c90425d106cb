/// <summary>
/// The ad's share of the screen and the share of its sampled points that nothing covers.
/// </summary>
internal struct VisibilityInfo
{
    public float ScreenCoverage;
    public float VisibleRatio;
}
