/*
 * Tracks whether this object's collider is seen on screen and clicked, and reports both through
 * events. SetLabel must run first: it picks 3D or 2D collider mode, which every later raycast and
 * bounds lookup depends on, and it starts a repeating call every SampleInterval seconds.
 * Visibility is judged from the collider bounds projected to screen space, then refined by casting
 * rays over a grid and counting the points that no other 3D, 2D or UI hit covers. Update keeps a
 * smoothed frame rate and pairs a mouse press and release on the object into a Clicked event that
 * carries both samples.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[DisallowMultipleComponent]
[AddComponentMenu("")]
[HideInInspector]
internal sealed class ImpressionTracker : MonoBehaviour
{
    /// <summary>
    /// Serves both as the repeat period, in seconds, for InvokeRepeating and as the smoothing
    /// weight for the frame-time average in Update.
    /// </summary>
    private const float SampleInterval = 0.100f;
    /// <summary>
    /// How many grid cells each axis is split into, not a size in pixels.
    /// </summary>
    private const int GridDivisions = 5;
    private float _fps;
    private float _smoothedDeltaTime;
    /// <summary>
    /// Once true, OnBecameVisible no longer restarts the repeating call and CheckForImpression does
    /// nothing; MarkImpressed is what sets it.
    /// </summary>
    private bool _impressed;
    private PointerSample _pressSample;
    private string _label;
    /// <summary>
    /// Set by SetLabel only when there is no 3D Collider but there is a Collider2D; it decides
    /// which raycast and which bounds every later check uses.
    /// </summary>
    private bool _usesCollider2D;
    /// <summary>
    /// True between a press that hit the object unobstructed and the next mouse release.
    /// </summary>
    private bool _pressed;
    internal event EventHandler<EventArgs> Impressed;
    internal event EventHandler<PointerEventArgs> Clicked;
    internal float Fps
    {
        get
        {
            return _fps;
        }
    }
    internal string Label
    {
        get
        {
            return _label;
        }
    }
    public void Start()
    {
        _smoothedDeltaTime = 0f;
        _impressed = false;
    }
    public void SetLabel(string label)
    {
        // A 3D Collider takes precedence, and with neither kind of collider the object cannot be
        // tracked, so the call throws.
        if (null == GetComponent<Collider>())
        {
            if (GetComponent<Collider2D>() != null)
            {
                _usesCollider2D = true;
            }
            else
            {
                throw new InvalidOperationException(Module.r<string>(3822401680u));
            }
        }
        _label = label;
        // With a renderer, the repeating call starts now only if the renderer is already visible,
        // and otherwise OnBecameVisible starts it; without a renderer it starts at once, with
        // delay 0.
        Renderer targetRenderer = GetComponent<Renderer>();
        if (null != targetRenderer)
        {
            if (targetRenderer.isVisible)
            {
                InvokeRepeating(Module.s<string>(2229637041u), 0f,
                    SampleInterval);
            }
        }
        else
        {
            InvokeRepeating(Module.r<string>(2415361234u), 0f,
                SampleInterval);
        }
    }
    public void Update()
    {
        // Calculating frame speed
        _smoothedDeltaTime += (Time.deltaTime -
            _smoothedDeltaTime) * SampleInterval;
        // The frame time is an exponential average with weight 0.1: from 0.016 s, a 0.026 s frame
        // moves it to 0.017 s, so _fps becomes about 58.8 rather than dropping to 38.
        _fps = 1.0f / _smoothedDeltaTime;
        if (Input.GetMouseButtonDown(0))
        {
            // A press counts only when the ray reaches this object's collider with nothing in
            // front of it; the position and the time in milliseconds are kept for the click.
            HitResult pressHit = _usesCollider2D
                ? RaycastScreenPoint(Input.mousePosition)
                : RaycastOwnCollider(Input.mousePosition);
            if (pressHit == HitResult.UnobstructedHit)
            {
                _pressed = true;
                PointerSample press = new PointerSample();
                press.Position = Input.mousePosition;
                press.TimeMs = Time.time * 1000f;
                _pressSample = press;
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            HitResult releaseHit = _usesCollider2D
                ? RaycastScreenPoint(Input.mousePosition)
                : RaycastOwnCollider(Input.mousePosition);
            // A click needs both the press and the release to land unobstructed on the object;
            // _pressed is cleared on every release, so a release elsewhere cancels the pair.
            if (_pressed && releaseHit == HitResult.UnobstructedHit)
            {
                PointerSample release = new PointerSample();
                release.Position = Input.mousePosition;
                release.TimeMs = Time.time * 1000f;
                RaiseClicked(_pressSample, release);
            }
            _pressed = false;
        }
    }
    public void OnDestroy()
    {
        // Stops every pending repeating call on this component.
        CancelInvoke();
    }
    public void OnBecameVisible()
    {
        // Restarts the repeating call each time the object comes into view until it has been
        // marked impressed; OnBecameInvisible cancels it again.
        if (!_impressed)
        {
            InvokeRepeating(Module.u<string>(2562384716u), 0f,
                SampleInterval);
        }
    }
    public void OnBecameInvisible()
    {
        CancelInvoke();
    }
    public void MarkImpressed()
    {
        CancelInvoke();
        _impressed = true;
    }
    /// <summary>
    /// Returns zero coverage and zero ratio when the object is gone or when its clipped screen box
    /// is smaller than GridDivisions pixels on either axis. Example on a 1920x1080 screen: a box
    /// clipped to x 100..600 and y 200..450 gives steps of 100 and 50, a 6 by 6 grid of 36 sampled
    /// points, and ScreenCoverage of 125000 / 2073600, about 0.06.
    /// </summary>
    internal VisibilityInfo ComputeVisibility()
    {
        Camera camera = ScreenUtil.GetCamera();
        GameObject target = gameObject;
        Bounds bounds;
        VisibilityInfo info = new VisibilityInfo();
        info.ScreenCoverage = 0.0f;
        info.VisibleRatio = 0.0f;
        if (target == null)
        {
            return
                info;
        }
        if (_usesCollider2D)
        {
            bounds = target.GetComponent<Collider2D>().bounds;
        }
        else
        {
            bounds = target.GetComponent<Collider>().bounds;
        }
        Vector3 min = ScreenUtil.GetScreenMin(target, camera, bounds);
        Vector3 max = ScreenUtil.GetScreenMax(target, camera, bounds);
        // The projected box is clipped to the screen, so only the on-screen part is sampled and
        // counted in the area.
        float left = Math.Max(0f, min.x);
        float bottom = Math.Max(0f, min.y);
        float right = Math.Min(Screen.width, max.x);
        float top = Math.Min(Screen.height, max.y);
        int stepX = (int)((right - left) / GridDivisions);
        int stepY = (int)((top - bottom) / GridDivisions);
        if (stepX <= 0 || stepY <= 0)
        {
            return
                info;
        }
        float width = right - left;
        float height = top - bottom;
        if (width < 0 || height < 0)
        {
            return
                info;
        }
        float area = width * height;
        // VisibleRatio is the share of grid points that hit this object unobstructed, out of those
        // that hit it at all.
        info.VisibleRatio = !_usesCollider2D
            ? SampleColliderGrid(left, right, bottom, top, stepX, stepY) :
            SampleScreenGrid(left, right, bottom, top, stepX, stepY);
        info.ScreenCoverage = area / (Screen.width * Screen.height);
        return
            info;
    }
    /// <summary>
    /// Returns UnobstructedHit when this object's Collider2D is the nearest 2D hit and no 3D hit
    /// lies closer or at equal distance. It returns ObstructedHit when such a 3D hit exists, or
    /// when the Collider2D lies further along the ray behind another 2D collider. Rays that miss
    /// the Collider2D fall through to the UI check.
    /// </summary>
    public HitResult RaycastScreenPoint(Vector3 screenPoint)
    {
        Ray ray = ScreenUtil.GetCamera()
            .ScreenPointToRay(screenPoint);
        RaycastHit hit;
        RaycastHit2D hit2D = Physics2D.GetRayIntersection(ray);
        // The nearest 2D hit is this object
        if (hit2D.collider != null && hit2D.collider == GetComponent<Collider2D>())
        {
            bool behind = Physics.Raycast(ray, out hit, float.PositiveInfinity) &&
                hit2D.distance >= hit.distance;
            if (behind)
            {
                return
                    HitResult.ObstructedHit;
            }
            return
                HitResult.UnobstructedHit;
        }
        RaycastHit2D[] hits = Physics2D.GetRayIntersectionAll(ray);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider == GetComponent<Collider2D>())
            {
                return
                    HitResult.ObstructedHit;
            }
        }
        return
            RaycastUi(screenPoint);
    }
    /// <summary>
    /// Uses the GraphicRaycaster on this object or on a parent; without one, or without a current
    /// EventSystem, the result is Miss.
    /// </summary>
    private HitResult RaycastUi(Vector3 screenPoint)
    {
        GraphicRaycaster raycaster = GetComponentInParent<GraphicRaycaster>();
        if (raycaster == null)
        {
            return
                HitResult.Miss;
        }
        EventSystem eventSystem = EventSystem.current;
        if (eventSystem == null)
        {
            return
                HitResult.Miss;
        }
        PointerEventData pointerData = new PointerEventData(eventSystem);
        pointerData.position = screenPoint;
        List<RaycastResult> results = new List<RaycastResult>();
        raycaster.Raycast(pointerData, results);
        bool ownHit = false;
        int topDepth = int.MinValue;
        // ownHit is set only when our object is the one that raises the largest depth seen; a higher
        // depth is drawn on top.
        foreach (RaycastResult result in results)
        {
            if (result.depth > topDepth)
            {
                topDepth = result.depth;
                if (result.gameObject == gameObject)
                {
                    ownHit = true;
                }
            }
        }
        // For results with depth 3 (this object) followed by depth 5 (another object), ownHit is
        // set at 3, topDepth ends at 5, and the second pass returns ObstructedHit.
        if (ownHit)
        {
            // Among results with the largest depth, the first in list order decides the outcome.
            foreach (var result in results)
            {
                if (result.depth == topDepth)
                {
                    if (result.gameObject == gameObject)
                    {
                        return
                            HitResult.UnobstructedHit;
                    }
                    return
                        HitResult.ObstructedHit;
                }
            }
        }
        return
            HitResult.Miss;
    }
    /// <summary>
    /// Walks left to right and bottom to top, both inclusive, in whole-pixel steps, so the edges
    /// are sampled. Points that miss the object entirely count in neither total, and zero hits give
    /// 0.
    /// </summary>
    private float SampleScreenGrid(float left, float right, float bottom,
        float top, int stepX, int stepY)
    {
        float visible = 0.0f;
        float total = 0.0f;
        float px = left;
        while (px <= right)
        {
            float py = bottom;
            while (py <= top)
            {
                HitResult hit = RaycastScreenPoint(new Vector3(px, py, 0));
                if (hit == HitResult.ObstructedHit)
                {
                    total++;
                }
                else if (hit == HitResult.UnobstructedHit)
                {
                    total++;
                    visible++;
                }
                py += stepY;
            }
            px += stepX;
        }
        return
            total > 0 ? visible / total : 0f;
    }
    /// <summary>
    /// The 3D counterpart of RaycastScreenPoint: UnobstructedHit needs this object's Collider to be
    /// the nearest 3D hit, with no 2D hit at the same or a smaller distance.
    /// </summary>
    public HitResult RaycastOwnCollider(Vector3 screenPoint)
    {
        Ray ray = ScreenUtil.GetCamera()
            .ScreenPointToRay(screenPoint);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, float.PositiveInfinity) &&
            hit.collider == GetComponent<Collider>())
        {
            RaycastHit2D hit2D = Physics2D.GetRayIntersection(ray);
            bool covered = hit2D.collider != null && hit2D.distance <= hit.distance;
            if (covered)
            {
                return
                    HitResult.ObstructedHit;
            }
            return
                HitResult.UnobstructedHit;
        }
        // If ours is hit but is not nearest, another collider lies in front.
        if (gameObject.GetComponent<Collider>()
            .Raycast(ray, out hit, float.PositiveInfinity))
        {
            return
                HitResult.ObstructedHit;
        }
        return
            RaycastUi(screenPoint);
    }
    /// <summary>
    /// Same grid walk as SampleScreenGrid, but each point is tested with the 3D-collider raycast.
    /// </summary>
    private float SampleColliderGrid(float left, float right, float bottom,
        float top, int stepX, int stepY)
    {
        float visible = 0.0f;
        float total = 0.0f;
        float px = left;
        while (px <= right)
        {
            float py = bottom;
            while (py <= top)
            {
                HitResult hit = RaycastOwnCollider(new Vector3(px, py, 0));
                if (hit == HitResult.ObstructedHit)
                {
                    total++;
                }
                else if (hit == HitResult.UnobstructedHit)
                {
                    total++;
                    visible++;
                }
                py += stepY;
            }
            px += stepX;
        }
        return
            total > 0 ? visible / total : 0f;
    }
    /// <summary>
    /// Builds a screen rectangle from the world position plus the anchored position, with y flipped
    /// so it is measured from the screen top and the size taken as rect size times lossy scale,
    /// then tests it against the full screen.
    /// </summary>
    private bool RectOverlapsScreen()
    {
        RectTransform rectTransform = GetComponent<RectTransform>();
        Rect screenRect = new Rect(0, 0, Screen.width, Screen.height), localRect = rectTransform.rect;
        Vector2 size = Vector2.Scale(localRect.size, rectTransform.lossyScale);
        float left = rectTransform.position.x + rectTransform.anchoredPosition.x;
        float top = Screen.height - rectTransform.position.y - rectTransform.anchoredPosition.y;
        Rect ownRect = new Rect(left, top, size.x, size.y);
        return
            screenRect.Overlaps(ownRect, false);
    }
    /// <summary>
    /// The clipped screen box must exceed 1% of the screen on each axis, for example more than 19.2
    /// pixels of width on a 1920-wide screen. UI elements then use the rect test, and other objects
    /// use the camera frustum test on the collider bounds.
    /// </summary>
    private bool IsVisibleOnScreen()
    {
        Camera camera = ScreenUtil.GetCamera();
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
        Bounds bounds;
        if (_usesCollider2D)
        {
            bounds = GetComponent<Collider2D>().bounds;
        }
        else
        {
            bounds = GetComponent<Collider>().bounds;
        }
        Vector3 min = ScreenUtil.GetScreenMin(gameObject, camera, bounds),
            max = ScreenUtil.GetScreenMax(gameObject, camera, bounds);
        float width = Math.Min(Screen.width, max.x) - Math.Max(0f, min.x);
        float height = Math.Min(Screen.height, max.y) - Math.Max(0f, min.y);
        if (!(width > 0.01f * Screen.width))
        {
            return
                false;
        }
        if (height <= 0.01f * Screen.height)
        {
            return
                false;
        }
        if (ScreenUtil.IsUiElement(gameObject))
        {
            return
                RectOverlapsScreen();
        }
        if (GeometryUtility.TestPlanesAABB(planes, bounds))
        {
            return
                true;
        }
        return
            false;
    }
    /// <summary>
    /// Does not set _impressed itself, so the event can be raised again on each later call until
    /// MarkImpressed runs.
    /// </summary>
    private void CheckForImpression()
    {
        if (_impressed)
        {
            return;
        }
        if (!IsVisibleOnScreen())
        {
            return;
        }
        Impressed(this,
            EventArgs.Empty);
    }
    /// <summary>
    /// Packs the stored press and the new release into one PointerEventArgs for Clicked
    /// subscribers.
    /// </summary>
    private void RaiseClicked(PointerSample press, PointerSample release)
    {
        PointerEventArgs args = new PointerEventArgs();
        args.Release = release;
        args.Press = press;
        Clicked(this, args);
    }
}
