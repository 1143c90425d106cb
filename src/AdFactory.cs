/// <summary>
/// The base returns null for every type, so a usable factory overrides Create.
/// </summary>
public abstract class AdFactory
{
    /// <summary>
    /// 初始化
    /// </summary>
    public virtual void Init()
    {
    }

    /// <summary>
    /// 产品
    /// </summary>
    public virtual AdElement Create(AdType adType)
    {
        return null;
    }
}
