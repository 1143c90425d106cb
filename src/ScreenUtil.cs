using System.Linq;
using UnityEngine;

/// <summary>
/// Screen-space helpers for ImpressionTracker.
/// </summary>
internal static class ScreenUtil
{
    internal static Camera GetCamera()
    {
        return Camera.main;
    }

    /// <summary>
    /// The screen-space minimum over the bounds' corners.
    /// </summary>
    internal static Vector3 GetScreenMin(GameObject target, Camera camera, Bounds bounds)
    {
        return GetScreenCorners(target, camera, bounds).Aggregate(Vector3.Min);
    }

    /// <summary>
    /// The screen-space maximum over the bounds' corners.
    /// </summary>
    internal static Vector3 GetScreenMax(GameObject target, Camera camera, Bounds bounds)
    {
        return GetScreenCorners(target, camera, bounds).Aggregate(Vector3.Max);
    }

    internal static bool IsUiElement(GameObject target)
    {
        return null != target.GetComponent<RectTransform>();
    }

    /// <summary>
    /// A UI element is already in screen space; anything else goes through the camera.
    /// </summary>
    static Vector3[] GetScreenCorners(GameObject target, Camera camera, Bounds bounds)
    {
        Vector3[] corners = new Vector3[8];
        for (int i = 0; i < corners.Length; i++)
        {
            Vector3 corner = new Vector3(
                0 == (i & 1) ? bounds.min.x : bounds.max.x,
                0 == (i & 2) ? bounds.min.y : bounds.max.y,
                0 == (i & 4) ? bounds.min.z : bounds.max.z);
            corners[i] = IsUiElement(target) ? corner : camera.WorldToScreenPoint(corner);
        }
        return corners;
    }
}
