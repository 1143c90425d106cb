// Stand-in for Unity's engine (UnityEngine): objects, behaviours and their messages, frames, game time,
// coroutines, invokes, an orthographic camera, box colliders and input, driven by the host through Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class DisallowMultipleComponentAttribute : Attribute
{
}

public class AddComponentMenuAttribute : Attribute
{
    public AddComponentMenuAttribute(string menuName)
    {
    }
}

public class HideInInspector : Attribute
{
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

/// <summary>
/// A destroyed object compares equal to null, as in Unity.
/// </summary>
public class Object
{
    public string name;
    internal bool destroyed;

    public static bool operator ==(Object a, Object b)
    {
        bool aNull = ReferenceEquals(a, null) || a.destroyed;
        bool bNull = ReferenceEquals(b, null) || b.destroyed;
        return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b)
    {
        return !(a == b);
    }

    public override bool Equals(object other)
    {
        return this == other as Object;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    /// <summary>
    /// Removes the object and its children at the end of the frame.
    /// </summary>
    public static void Destroy(GameObject obj)
    {
        // Only a GameObject can be destroyed here; Unity's Destroy also removes a single component
        // from its object.
        Player.doomed.Add(obj);
    }

    /// <summary>
    /// Keeps the object's root through scene loads.
    /// </summary>
    public static void DontDestroyOnLoad(GameObject target)
    {
        while (null != target.parent)
        {
            target = target.parent;
        }
        target.kept = true;
    }
}

public sealed class GameObject : Object
{
    public Transform transform;
    internal GameObject parent;
    internal readonly List<GameObject> children = new List<GameObject>();
    internal readonly List<Component> components = new List<Component>();
    internal bool kept;
    bool active = true;

    public GameObject(string name)
    {
        this.name = name;
        Player.objects.Add(this);
        AddComponent<Transform>();
    }

    public bool activeSelf
    {
        get { return active; }
    }

    public bool activeInHierarchy
    {
        get { return active && (null == parent || parent.activeInHierarchy); }
    }

    /// <summary>
    /// The first object of that name that is active in the hierarchy.
    /// </summary>
    public static GameObject Find(string name)
    {
        // The name is compared as a whole. Unity reads a name containing '/' as a path through the
        // hierarchy.
        return Player.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    /// <summary>
    /// A behaviour wakes at once on an object that is active in the hierarchy; a Transform
    /// added (a RectTransform) becomes the object's transform.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        component.gameObject = this;
        Transform newTransform = component as Transform;
        if (null != newTransform)
        {
            if (null != transform)
            {
                newTransform.localPosition = transform.localPosition;
                components.Remove(transform);
            }
            transform = newTransform;
        }
        components.Add(component);
        MonoBehaviour behaviour = component as MonoBehaviour;
        if (null != behaviour)
        {
            Player.behaviours.Add(behaviour);
            if (activeInHierarchy)
            {
                behaviour.Wake();
            }
        }
        return component;
    }

    public T GetComponent<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }

    public void SetActive(bool value)
    {
        bool was = activeInHierarchy;
        active = value;
        if (was != activeInHierarchy)
        {
            Propagate(this, value);
        }
    }

    static void Propagate(GameObject go, bool value)
    {
        foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
        {
            if (value)
            {
                behaviour.Wake();
            }
            else
            {
                // Unlike Unity, no OnDisable is sent when the object goes inactive; the behaviour
                // just stops being live and loses its coroutines and invokes.
                behaviour.live = false;
                Player.Stop(behaviour);
            }
        }
        foreach (GameObject child in go.children.ToArray())
        {
            if (child.active)
            {
                Propagate(child, value);
            }
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform
    {
        get { return gameObject.transform; }
    }

    public T GetComponent<T>()
    {
        return gameObject.GetComponent<T>();
    }

    public T GetComponentInParent<T>()
    {
        for (GameObject go = gameObject; null != go; go = go.parent)
        {
            T found = go.GetComponent<T>();
            if (null != found)
            {
                return found;
            }
        }
        return default(T);
    }
}

/// <summary>
/// Unity's messages are found by name, private or public.
/// </summary>
public class MonoBehaviour : Component
{
    const BindingFlags Messages = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    internal bool awoken;
    internal bool live;
    internal bool started;

    internal MethodInfo FindMethod(string methodName)
    {
        return null == methodName ? null : GetType().GetMethod(methodName, Messages);
    }

    internal object Send(string message, params object[] args)
    {
        MethodInfo method = FindMethod(message);
        // An exception thrown in a message reaches the caller here and ends the frame early. Unity
        // logs the exception and goes on with the other behaviours.
        return null == method ? null : method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    /// <summary>
    /// Awake once, then OnEnable on each activation.
    /// </summary>
    internal void Wake()
    {
        if (live)
        {
            return;
        }
        live = true;
        if (!awoken)
        {
            awoken = true;
            Send("Awake");
        }
        Send("OnEnable");
    }

    /// <summary>
    /// Runs the routine at once to its first yield.
    /// </summary>
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        Coroutine coroutine = new Coroutine(this, routine);
        if (coroutine.MoveNext())
        {
            Player.coroutines.Add(coroutine);
        }
        return coroutine;
    }

    /// <summary>
    /// A name that matches no method is logged and skipped.
    /// </summary>
    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        MethodInfo method = FindMethod(methodName);
        if (null == method)
        {
            Debug.Log("Invoke: " + GetType().Name + " has no method '" + methodName + "'");
            return;
        }
        Player.invokes.Add(new Invocation(this, method, Time.time + time, repeatRate));
    }

    public void CancelInvoke()
    {
        Player.invokes.RemoveAll(i => ReferenceEquals(i.owner, this));
    }
}

public sealed class Coroutine
{
    internal readonly MonoBehaviour owner;
    readonly IEnumerator routine;
    int wakeFrame;
    float wakeTime;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
        this.owner = owner;
        this.routine = routine;
    }

    internal bool Due
    {
        get { return Player.frame >= wakeFrame && Time.time >= wakeTime; }
    }

    /// <summary>
    /// Runs to the next yield: WaitForSeconds waits in game time, anything else one frame.
    /// </summary>
    internal bool MoveNext()
    {
        if (!routine.MoveNext())
        {
            return false;
        }
        WaitForSeconds wait = routine.Current as WaitForSeconds;
        wakeFrame = Player.frame + 1;
        // Yielding a Coroutine, or anything other than WaitForSeconds, waits one frame here. Unity
        // waits for a yielded coroutine to finish.
        wakeTime = null == wait ? 0 : Time.time + wait.seconds;
        return true;
    }
}

internal sealed class Invocation
{
    internal readonly MonoBehaviour owner;
    internal readonly MethodInfo method;
    internal readonly float rate;
    internal float next;

    internal Invocation(MonoBehaviour owner, MethodInfo method, float next, float rate)
    {
        this.owner = owner;
        this.method = method;
        this.next = next;
        this.rate = rate;
    }
}

public sealed class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public sealed class AsyncOperation
{
    public bool allowSceneActivation = true;
    public int priority;
    internal int sceneBuildIndex;
}

public class Transform : Component
{
    public Vector3 localPosition;

    public Transform parent
    {
        get { return null == gameObject.parent ? null : gameObject.parent.transform; }
        set
        {
            if (null != gameObject.parent)
            {
                gameObject.parent.children.Remove(gameObject);
            }
            gameObject.parent = null == value ? null : value.gameObject;
            if (null != value)
            {
                value.gameObject.children.Add(gameObject);
            }
        }
    }

    public Vector3 position
    {
        // Parents' positions are simply added here, with no rotation or scale; Unity composes the
        // full transform of every parent.
        get { return null == parent ? localPosition : parent.position + localPosition; }
    }
}

public class RectTransform : Transform
{
    public Vector2 sizeDelta;
    public Vector2 anchoredPosition;

    /// <summary>
    /// Centred on the pivot.
    /// </summary>
    public Rect rect
    {
        get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
    }

    public Vector3 lossyScale
    {
        // Always (1, 1, 1) here; Unity multiplies the scales of the object and all its parents.
        get { return new Vector3(1, 1, 1); }
    }
}

/// <summary>
/// Orthographic: screen point (x, y) is world (x, y); it looks along +z from z = -10.
/// </summary>
public class Camera : Component
{
    public static Camera main
    {
        get { return Player.Live<Camera>().FirstOrDefault(); }
    }

    public Ray ScreenPointToRay(Vector3 pos)
    {
        return new Ray(new Vector3(pos.x, pos.y, -10), new Vector3(0, 0, 1));
    }

    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        return new Vector3(position.x, position.y, position.z + 10);
    }
}

public class Renderer : Component
{
    bool visible;

    /// <summary>
    /// A change sends OnBecameVisible or OnBecameInvisible to the object's behaviours.
    /// </summary>
    public bool isVisible
    {
        get { return visible; }
        set
        {
            if (visible != value)
            {
                visible = value;
                foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
                {
                    behaviour.Send(value ? "OnBecameVisible" : "OnBecameInvisible");
                }
            }
        }
    }
}

public abstract class Collider : Component
{
    public abstract Bounds bounds { get; }

    public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = new RaycastHit();
        float distance;
        if (!bounds.IntersectRay(ray, out distance) || distance > maxDistance)
        {
            return false;
        }
        hitInfo.collider = this;
        hitInfo.distance = distance;
        return true;
    }
}

/// <summary>
/// A box of size centred on the object.
/// </summary>
public class BoxCollider : Collider
{
    public Vector3 size;

    public override Bounds bounds
    {
        // Unity also offsets the box by the collider's center and scales it with the transform;
        // this stub has neither.
        get { return new Bounds(transform.position, size); }
    }
}

public abstract class Collider2D : Component
{
    public abstract Bounds bounds { get; }
}

/// <summary>
/// A rectangle of size in the plane of the object's z.
/// </summary>
public class BoxCollider2D : Collider2D
{
    public Vector2 size;

    public override Bounds bounds
    {
        get { return new Bounds(transform.position, new Vector3(size.x, size.y, 0)); }
    }
}

public struct RaycastHit
{
    public Collider collider;
    public float distance;
}

public struct RaycastHit2D
{
    public Collider2D collider;
    public float distance;
}

public static class Physics
{
    /// <summary>
    /// The nearest 3D hit.
    /// </summary>
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = new RaycastHit();
        bool found = false;
        foreach (Collider collider in Player.Live<Collider>())
        {
            RaycastHit hit;
            if (collider.Raycast(ray, out hit, maxDistance) && (!found || hit.distance < hitInfo.distance))
            {
                hitInfo = hit;
                found = true;
            }
        }
        return found;
    }
}

public static class Physics2D
{
    /// <summary>
    /// The nearest 2D hit; its collider is null when there is none.
    /// </summary>
    public static RaycastHit2D GetRayIntersection(Ray ray)
    {
        return GetRayIntersectionAll(ray).FirstOrDefault();
    }

    /// <summary>
    /// All 2D hits, nearest first.
    /// </summary>
    public static RaycastHit2D[] GetRayIntersectionAll(Ray ray)
    {
        List<RaycastHit2D> hits = new List<RaycastHit2D>();
        foreach (Collider2D collider in Player.Live<Collider2D>())
        {
            float distance;
            if (collider.bounds.IntersectRay(ray, out distance))
            {
                hits.Add(new RaycastHit2D { collider = collider, distance = distance });
            }
        }
        return hits.OrderBy(h => h.distance).ToArray();
    }
}

public struct Plane
{
    public Vector3 normal;
    public float distance;

    public Plane(Vector3 inNormal, float d)
    {
        normal = inNormal;
        distance = d;
    }
}

public static class GeometryUtility
{
    /// <summary>
    /// The screen's sides: x in 0..width, y in 0..height, normals inward.
    /// </summary>
    public static Plane[] CalculateFrustumPlanes(Camera camera)
    {
        // Only four screen-edge planes, with no near or far plane; Unity returns six planes of the
        // camera's frustum in world space.
        return new Plane[]
        {
            new Plane(new Vector3(1, 0, 0), 0), new Plane(new Vector3(-1, 0, 0), Screen.width),
            new Plane(new Vector3(0, 1, 0), 0), new Plane(new Vector3(0, -1, 0), Screen.height),
        };
    }

    /// <summary>
    /// False when the box lies wholly outside one plane.
    /// </summary>
    public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
    {
        foreach (Plane plane in planes)
        {
            Vector3 n = plane.normal;
            Vector3 e = bounds.extents;
            float reach = Math.Abs(n.x) * e.x + Math.Abs(n.y) * e.y + Math.Abs(n.z) * e.z;
            if (Vector3.Dot(n, bounds.center) + plane.distance + reach < 0)
            {
                return false;
            }
        }
        return true;
    }
}

public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static Vector3 operator -(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public static Vector3 operator *(Vector3 a, float d)
    {
        return new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public static bool operator ==(Vector3 a, Vector3 b)
    {
        // Exact per component here; Unity's == also counts two vectors as equal when they lie
        // within a tiny distance of each other.
        return a.x == b.x && a.y == b.y && a.z == b.z;
    }

    public static bool operator !=(Vector3 a, Vector3 b)
    {
        return !(a == b);
    }

    public static implicit operator Vector2(Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }

    public static implicit operator Vector3(Vector2 v)
    {
        return new Vector3(v.x, v.y, 0);
    }

    public override bool Equals(object other)
    {
        return other is Vector3 && this == (Vector3)other;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(x, y, z);
    }

    public static float Dot(Vector3 a, Vector3 b)
    {
        return a.x * b.x + a.y * b.y + a.z * b.z;
    }

    public static Vector3 Min(Vector3 a, Vector3 b)
    {
        return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
    }

    public static Vector3 Max(Vector3 a, Vector3 b)
    {
        return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
    }
}

public struct Vector2
{
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 Scale(Vector2 a, Vector2 b)
    {
        return new Vector2(a.x * b.x, a.y * b.y);
    }
}

public struct Rect
{
    public float x;
    public float y;
    public float width;
    public float height;

    public Rect(float x, float y, float width, float height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }

    public Vector2 size
    {
        get { return new Vector2(width, height); }
    }

    public bool Contains(Vector2 point)
    {
        return point.x >= x && point.x <= x + width && point.y >= y && point.y <= y + height;
    }

    public bool Overlaps(Rect other, bool allowInverse)
    {
        // allowInverse is ignored, so a rect with negative width or height is not normalised
        // first, as Unity does when it is true.
        return other.x < x + width && x < other.x + other.width && other.y < y + height && y < other.y + other.height;
    }
}

public struct Ray
{
    public Vector3 origin;
    public Vector3 direction;

    public Ray(Vector3 origin, Vector3 direction)
    {
        this.origin = origin;
        this.direction = direction;
    }
}

public struct Bounds
{
    public Vector3 center;
    public Vector3 size;

    public Bounds(Vector3 center, Vector3 size)
    {
        this.center = center;
        this.size = size;
    }

    public Vector3 extents
    {
        get { return size * 0.5f; }
    }

    public Vector3 min
    {
        get { return center - extents; }
    }

    public Vector3 max
    {
        get { return center + extents; }
    }

    /// <summary>
    /// Where a ray along +z, as the camera casts them, enters the box, edges included.
    /// </summary>
    public bool IntersectRay(Ray ray, out float distance)
    {
        Vector3 o = ray.origin;
        distance = min.z - o.z;
        return o.x >= min.x && o.x <= max.x && o.y >= min.y && o.y <= max.y && distance >= 0;
    }
}

public static class Time
{
    public static float deltaTime;
    public static float time;
    public static float timeScale = 1;
}

public enum KeyCode
{
    None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
}

/// <summary>
/// Set by the host for one frame.
/// </summary>
public static class Input
{
    internal static bool mouseDown;
    internal static bool mouseUp;
    internal static KeyCode keyDown;

    public static Vector3 mousePosition { get; internal set; }

    public static bool GetMouseButtonDown(int button)
    {
        return 0 == button && mouseDown;
    }

    public static bool GetMouseButtonUp(int button)
    {
        return 0 == button && mouseUp;
    }

    public static bool GetKeyDown(KeyCode key)
    {
        return KeyCode.None != key && keyDown == key;
    }
}

public static class Screen
{
    public static int width = 1080;
    public static int height = 1920;
}

public enum RuntimePlatform
{
    LinuxEditor, Android, IPhonePlayer,
}

public static class Application
{
    public static RuntimePlatform platform = RuntimePlatform.LinuxEditor;

    /// <summary>
    /// The working folder's Assets, as in the editor.
    /// </summary>
    public static string dataPath
    {
        get { return Path.Combine(Directory.GetCurrentDirectory(), "Assets"); }
    }
}

public static class Debug
{
    public static void Log(object message)
    {
        Console.WriteLine(message);
    }
}

/// <summary>
/// Stands for the renderer: the screenshot is a blank PNG.
/// </summary>
public static class ScreenCapture
{
    public static void CaptureScreenshot(string filename)
    {
        File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGP4DwABAQEAsTj2FAAAAABJRU5ErkJggg=="));
    }
}

/// <summary>
/// The host's side, for the example and tests: scene builders by build index, frames and a
/// player's input.
/// </summary>
public static class Player
{
    public const float Frame = 1 / 60f;
    public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal static readonly List<Invocation> invokes = new List<Invocation>();
    internal static readonly List<GameObject> doomed = new List<GameObject>();
    internal static AsyncOperation loading;
    internal static int frame;

    internal static IEnumerable<T> Live<T>()
    {
        return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    internal static void Stop(MonoBehaviour behaviour)
    {
        coroutines.RemoveAll(c => ReferenceEquals(c.owner, behaviour));
        behaviour.CancelInvoke();
    }

    /// <summary>
    /// Destroys all that isn't kept, then builds the scene.
    /// </summary>
    public static void LoadScene(int index)
    {
        foreach (GameObject go in objects.ToArray())
        {
            if (null == go.parent && !go.kept)
            {
                Remove(go);
            }
        }
        // Unity prints no such line when a scene loads.
        Console.WriteLine("Scene " + index + " loaded");
        scenes[index]();
    }

    internal static AsyncOperation LoadSceneAsync(int index)
    {
        loading = new AsyncOperation();
        loading.sceneBuildIndex = index;
        return loading;
    }

    static void Remove(GameObject go)
    {
        if (go.destroyed)
        {
            return;
        }
        foreach (GameObject child in go.children.ToArray())
        {
            Remove(child);
        }
        foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>())
        {
            if (behaviour.awoken)
            {
                behaviour.Send("OnDestroy");
            }
            Stop(behaviour);
            behaviours.Remove(behaviour);
        }
        foreach (Component component in go.components)
        {
            component.destroyed = true;
        }
        go.transform.parent = null;
        go.destroyed = true;
        objects.Remove(go);
    }

    /// <summary>
    /// One frame: Start then Update for each active behaviour, then coroutines, invokes, an
    /// allowed scene and destroyed objects.
    /// </summary>
    public static void Step(float seconds)
    {
        frame++;
        Time.deltaTime = seconds * Time.timeScale;
        Time.time += Time.deltaTime;
        foreach (MonoBehaviour behaviour in behaviours.ToArray())
        {
            if (!behaviour.started && behaviour.live && !behaviour.destroyed)
            {
                behaviour.started = true;
                IEnumerator routine = behaviour.Send("Start") as IEnumerator;
                if (null != routine)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
            if (behaviour.live && !behaviour.destroyed)
            {
                behaviour.Send("Update");
            }
        }
        foreach (Coroutine coroutine in coroutines.ToArray())
        {
            if (coroutines.Contains(coroutine) && coroutine.Due && !coroutine.MoveNext())
            {
                coroutines.Remove(coroutine);
            }
        }
        foreach (Invocation invocation in invokes.ToArray())
        {
            if (invokes.Contains(invocation) && Time.time >= invocation.next)
            {
                invocation.next += invocation.rate;
                invocation.method.Invoke(invocation.owner, null);
            }
        }
        if (null != loading && loading.allowSceneActivation)
        {
            int index = loading.sceneBuildIndex;
            loading = null;
            // The scene loads whole within this frame; Unity loads it over several frames before
            // activating it.
            LoadScene(index);
        }
        foreach (GameObject go in doomed.ToArray())
        {
            Remove(go);
        }
        doomed.Clear();
        Input.mouseDown = false;
        Input.mouseUp = false;
        Input.keyDown = KeyCode.None;
    }

    /// <summary>
    /// Frames of 1/60 s.
    /// </summary>
    public static void Run(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Frame); i > 0; i--)
        {
            Step(Frame);
        }
    }

    /// <summary>
    /// Presses (down) or releases the mouse button at a screen point for one frame.
    /// </summary>
    public static void Mouse(float x, float y, bool down)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mouseDown = down;
        Input.mouseUp = !down;
        Step(Frame);
    }

    public static void Tap(float x, float y)
    {
        Mouse(x, y, true);
        Mouse(x, y, false);
    }

    public static void Key(KeyCode key)
    {
        Input.keyDown = key;
        Step(Frame);
    }

    public static void Pause(bool paused)
    {
        SendAll("OnApplicationPause", paused);
    }

    public static void Quit()
    {
        // Only OnApplicationQuit is sent here. Unity goes on to send OnDisable and OnDestroy as it
        // tears the scene down.
        SendAll("OnApplicationQuit");
    }

    static void SendAll(string message, params object[] args)
    {
        foreach (MonoBehaviour behaviour in behaviours.ToArray())
        {
            if (behaviour.live)
            {
                behaviour.Send(message, args);
            }
        }
    }

    /// <summary>
    /// For tests: an empty world at time 0 with the default screen and platform.
    /// </summary>
    public static void Reset()
    {
        foreach (GameObject go in objects.ToArray())
        {
            Remove(go);
        }
        doomed.Clear();
        loading = null;
        Time.time = 0;
        Time.timeScale = 1;
        Screen.width = 1080;
        Screen.height = 1920;
        Application.platform = RuntimePlatform.LinuxEditor;
    }
}
