/// <summary>
/// Base ad slot holding an ad unit's id, load state, visibility, timing and type, and relaying
/// load, close and reward results from its subclasses to subscribers through events.
/// </summary>
[System.Serializable]
public class AdElement
{
    public string id;
    public AdState state;
    public bool isVisible;
    public event System.Action<AdElement> EventLoaded;
    public event System.Action<AdElement> EventClose;
    public event System.Action<AdElement, string, float> EventRewardSucess;
    public float startTime;
    public float endTime;
    public float timeout;
    public AdType adType;

    /// <summary>
    /// Init, Req and Show are the public entry points, and each one only calls the matching virtual
    /// hook that a subclass overrides.
    /// </summary>
    public void Init()
    {
        OnInit();
    }

    public void Req()
    {
        OnReq();
    }

    public void Show()
    {
        OnShow();
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnReq()
    {
    }

    protected virtual void OnShow()
    {
    }

    /// <summary>
    /// Subclasses call these helpers from their SDK callbacks, and each raises its event only when
    /// a handler is subscribed.
    /// </summary>
    protected void OnLoaded()
    {
        if (null != EventLoaded)
        {
            EventLoaded(this);
        }
    }

    protected void OnClose()
    {
        if (null != EventClose)
        {
            EventClose(this);
        }
    }

    protected void OnRewardSucess(string label, float amount)
    {
        if (null != EventRewardSucess)
        {
            EventRewardSucess(this, label, amount);
        }
    }
}
