using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The splash's native ad: loads a custom native ad, shows its headline, and reports impressions and
/// clicks through an ImpressionTracker on goContent.
/// </summary>
public class AdMobNativeView : MonoBehaviour
{
    public GameObject goContent;
    public Text textHeadline;
    public event System.Action<bool> EventLoadEnd;
    private CustomNativeTemplateAd nativeAd;

    public void LoadAd()
    {
        AdLoader adLoader = new AdLoader.Builder(MoPubAdUnit.NativeAdUnits[0])
            .ForCustomNativeAd(MoPubAdUnit.NativeTemplateId)
            .Build();
        adLoader.OnCustomNativeTemplateAdLoaded += this.HandleCustomNativeAdLoaded;
        adLoader.OnAdFailedToLoad += this.HandleNativeAdFailedToLoad;
        adLoader.LoadAd(AdMobFactory.GetAdRequest());
    }

    /// <summary>
    /// The tracker goes on after EventLoadEnd, once the splash has shown goContent.
    /// </summary>
    public void HandleCustomNativeAdLoaded(object sender, CustomNativeEventArgs args)
    {
        nativeAd = args.nativeAd;
        textHeadline.text = nativeAd.GetText("Headline");
        OnLoadEnd(true);

        ImpressionTracker tracker = goContent.AddComponent<ImpressionTracker>();
        tracker.Impressed += Tracker_Impressed;
        tracker.Clicked += Tracker_Clicked;
        tracker.SetLabel("Headline");
    }

    public void HandleNativeAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        OnLoadEnd(false);
    }

    void Tracker_Impressed(object sender, System.EventArgs e)
    {
        nativeAd.RecordImpression();
        ((ImpressionTracker)sender).MarkImpressed();
    }

    void Tracker_Clicked(object sender, PointerEventArgs e)
    {
        nativeAd.PerformClick(((ImpressionTracker)sender).Label);
    }

    void OnLoadEnd(bool isSucess)
    {
        if (null != EventLoadEnd)
        {
            EventLoadEnd(isSucess);
        }
    }
}
