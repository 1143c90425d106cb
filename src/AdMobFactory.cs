/*
 * Builds AdMob ad elements and starts the Google Mobile Ads SDK once per process, and each ad
 * element builds its load request through GetAdRequest.
 */
using GoogleMobileAds.Api;

public class AdMobFactory : AdFactory
{
    //初始化
    private static bool isInit = false;

    /// <summary>
    /// Because the flag is static, repeated Init calls from any factory instance start the SDK only
    /// once.
    /// </summary>
    public static void InitSdk()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;

        MobileAds.Initialize(MoPubAdUnit.AdMobAppId);
    }

    public static AdRequest GetAdRequest()
    {
        // Request an interstitial ad from the Google Mobile Ads SDK.
        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("TEST_DEVICE_ID")
            .Build();
        return request;
    }

    public override void Init()
    {
        InitSdk();
    }

    /// <summary>
    /// Returns null for an AdType with no matching branch, such as Unknown.
    /// </summary>
    public override AdElement Create(AdType adType)
    {
        AdElement elment = null;
        if (AdType.Banner == adType)
        {
            elment = new AdMobBanner();
        }
        if (AdType.Interstitial == adType)
        {
            elment = new AdMobInterstitial();
        }
        if (AdType.Reward == adType)
        {
            elment = new AdMobReward();
        }
        return elment;
    }
}
