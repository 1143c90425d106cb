// Stand-in for Unity's UI (UnityEngine.UI): buttons, images, texts and the graphic raycaster.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

public class Button : MonoBehaviour
{
    public UnityEvent onClick = new UnityEvent();
}

/// <summary>
/// Hit where its RectTransform's rect, placed at its position, holds the point.
/// </summary>
public class Graphic : MonoBehaviour
{
    internal bool Contains(Vector2 point)
    {
        RectTransform rectTransform = transform as RectTransform;
        return null != rectTransform && rectTransform.rect.Contains(point - rectTransform.position);
    }
}

public class Image : Graphic
{
    public float fillAmount = 1;
}

public class Text : Graphic
{
    public string text;
}

public class GraphicRaycaster : MonoBehaviour
{
    /// <summary>
    /// Each active Image or Text under it that holds the point; depth grows in drawing
    /// (hierarchy) order.
    /// </summary>
    public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
    {
        int depth = 0;
        Collect(gameObject, eventData.position, resultAppendList, ref depth);
    }

    static void Collect(GameObject go, Vector2 point, List<RaycastResult> results, ref int depth)
    {
        if (!go.activeSelf)
        {
            return;
        }
        Graphic graphic = go.GetComponent<Graphic>();
        if (null != graphic)
        {
            if (graphic.Contains(point))
            {
                results.Add(new RaycastResult { gameObject = go, depth = depth });
            }
            depth++;
        }
        foreach (GameObject child in go.children)
        {
            Collect(child, point, results, ref depth);
        }
    }
}
