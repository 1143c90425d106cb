// Stand-in for Unity's event system (UnityEngine.EventSystems): the current EventSystem and pointer data.
using System.Linq;

namespace UnityEngine.EventSystems;

public class EventSystem : MonoBehaviour
{
    /// <summary>
    /// The first active EventSystem.
    /// </summary>
    public static EventSystem current
    {
        get { return Player.Live<EventSystem>().FirstOrDefault(); }
    }
}

public class PointerEventData
{
    public Vector2 position;

    public PointerEventData(EventSystem eventSystem)
    {
    }
}

public struct RaycastResult
{
    public GameObject gameObject;
    public int depth;
}
