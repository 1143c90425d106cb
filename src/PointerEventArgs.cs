using System;

/// <summary>
/// The press and the release of a click on the ad.
/// </summary>
internal class PointerEventArgs : EventArgs
{
    public PointerSample Press;
    public PointerSample Release;
}
