using UnityEngine;

/// <summary>
/// Where and when, in milliseconds of game time, the pointer was pressed or released.
/// </summary>
internal struct PointerSample
{
    public Vector3 Position;
    public float TimeMs;
}
