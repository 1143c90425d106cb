// Stand-in for Google's AdMob SDK for Unity (GoogleMobileAds.Api): every load is answered at once and fills,
// unless ADMOB_NO_FILL=1 or a test sets MobileAds.noFill; each call prints a line "AdMob: ..." with the unit.
using System;

namespace GoogleMobileAds.Api;

public static class MobileAds
{
    /// <summary>
    /// When true, every load fails with "No fill".
    /// </summary>
    public static bool noFill = "1" == Environment.GetEnvironmentVariable("ADMOB_NO_FILL");

    public static void Initialize(string appId)
    {
        Console.WriteLine("AdMob: initialised " + appId);
    }
}

public class AdRequest
{
    public class Builder
    {
        public Builder AddTestDevice(string deviceId)
        {
            // The device id is ignored here. In the SDK it marks that device as a test device for
            // the request.
            return this;
        }

        public AdRequest Build()
        {
            return new AdRequest();
        }
    }
}

public class AdSize
{
    public static readonly AdSize Banner = new AdSize();
}

public enum AdPosition
{
    Bottom,
}

public class AdFailedToLoadEventArgs : EventArgs
{
    public string Message;
}

public class AdErrorEventArgs : EventArgs
{
    public string Message;
}

public class Reward : EventArgs
{
    public string Type;
    public double Amount;
}

/// <summary>
/// What the stand-in's banner, interstitial and rewarded ads share: the unit, a load answered at
/// once, and a line a call.
/// </summary>
public abstract class AdBase
{
    readonly string format;
    readonly string adUnitId;
    protected bool loaded;
    public event EventHandler<EventArgs> OnAdLoaded;
    public event EventHandler<EventArgs> OnAdOpening;
    public event EventHandler<EventArgs> OnAdClosed;

    protected AdBase(string format, string adUnitId)
    {
        this.format = format;
        this.adUnitId = adUnitId;
    }

    protected void Log(string what)
    {
        Console.WriteLine("AdMob: " + format + " " + adUnitId + " " + what);
    }

    public void LoadAd(AdRequest request)
    {
        // The answer comes within this call, unlike the SDK, which loads in the background.
        // OnAdLoaded or the failure event therefore fires before LoadAd returns.
        loaded = !MobileAds.noFill;
        if (loaded)
        {
            Log("loaded");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }
        else
        {
            Log("failed to load: No fill");
            FailedToLoad("No fill");
        }
    }

    protected abstract void FailedToLoad(string message);

    /// <summary>
    /// A loaded full-screen ad opens; the viewer closes it, and it is used up.
    /// </summary>
    protected void OpenAndClose(Action whileOpen)
    {
        Log("shown");
        OnAdOpening?.Invoke(this, EventArgs.Empty);
        whileOpen();
        loaded = false;
        Log("closed");
        OnAdClosed?.Invoke(this, EventArgs.Empty);
    }

    public void Destroy()
    {
        loaded = false;
        Log("destroyed");
    }
}

public class BannerView : AdBase
{
    public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
    public event EventHandler<EventArgs> OnAdLeavingApplication;

    public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("banner", adUnitId)
    {
    }

    protected override void FailedToLoad(string message)
    {
        OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = message });
    }

    public void Show()
    {
        Log("shown");
    }

    public void Hide()
    {
        Log("hidden");
    }
}

public class InterstitialAd : AdBase
{
    public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
    public event EventHandler<EventArgs> OnAdLeavingApplication;

    public InterstitialAd(string adUnitId) : base("interstitial", adUnitId)
    {
    }

    protected override void FailedToLoad(string message)
    {
        OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = message });
    }

    public void Show()
    {
        if (loaded)
        {
            // The ad opens and closes inside Show, so OnAdOpening and OnAdClosed both fire before
            // Show returns. In the SDK, the ad closes only when the viewer dismisses it.
            OpenAndClose(() => { });
        }
    }
}

public class RewardedAd : AdBase
{
    public event EventHandler<AdErrorEventArgs> OnAdFailedToLoad;
    public event EventHandler<AdErrorEventArgs> OnAdFailedToShow;
    public event EventHandler<Reward> OnUserEarnedReward;

    public RewardedAd(string adUnitId) : base("rewarded", adUnitId)
    {
    }

    protected override void FailedToLoad(string message)
    {
        OnAdFailedToLoad?.Invoke(this, new AdErrorEventArgs { Message = message });
    }

    /// <summary>
    /// The viewer watches to the end and earns the reward; nothing loaded fails to show.
    /// </summary>
    public void Show()
    {
        if (!loaded)
        {
            Log("failed to show");
            OnAdFailedToShow?.Invoke(this, new AdErrorEventArgs { Message = "Not loaded" });
            return;
        }
        OpenAndClose(() =>
        {
            Reward reward = new Reward { Type = "Reward", Amount = 1 };
            Log("reward " + reward.Amount + " " + reward.Type);
            OnUserEarnedReward?.Invoke(this, reward);
        });
    }
}

public class CustomNativeEventArgs : EventArgs
{
    public CustomNativeTemplateAd nativeAd;
}

/// <summary>
/// A loaded custom native ad; its texts are the stand-in's test texts.
/// </summary>
public class CustomNativeTemplateAd
{
    readonly string adUnitId;

    internal CustomNativeTemplateAd(string adUnitId)
    {
        this.adUnitId = adUnitId;
    }

    void Log(string what)
    {
        Console.WriteLine("AdMob: native " + adUnitId + " " + what);
    }

    public string GetText(string assetName)
    {
        Log("text " + assetName);
        return "Test ad " + assetName;
    }

    public void RecordImpression()
    {
        Log("impression");
    }

    public void PerformClick(string assetName)
    {
        Log("click " + assetName);
    }
}

public class AdLoader
{
    readonly string adUnitId;
    public event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
    public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

    AdLoader(string adUnitId)
    {
        this.adUnitId = adUnitId;
    }

    public void LoadAd(AdRequest request)
    {
        if (MobileAds.noFill)
        {
            Console.WriteLine("AdMob: native " + adUnitId + " failed to load: No fill");
            OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
            return;
        }
        Console.WriteLine("AdMob: native " + adUnitId + " loaded");
        CustomNativeEventArgs args = new CustomNativeEventArgs { nativeAd = new CustomNativeTemplateAd(adUnitId) };
        OnCustomNativeTemplateAdLoaded?.Invoke(this, args);
    }

    public class Builder
    {
        readonly string adUnitId;

        public Builder(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public Builder ForCustomNativeAd(string templateId)
        {
            // The template id is ignored, so any id loads the same ad. The SDK loads only ads of
            // the given template.
            return this;
        }

        public AdLoader Build()
        {
            return new AdLoader(adUnitId);
        }
    }
}
