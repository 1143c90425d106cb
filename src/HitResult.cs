/// <summary>
/// What a raycast at a screen point found of the tracked ad.
/// </summary>
internal enum HitResult
{
    Miss,
    ObstructedHit,
    UnobstructedHit,
}
