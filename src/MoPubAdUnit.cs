/// <summary>
/// Static configuration of app ids and per-kind ad unit ids, with lookups over them. GetInitUnitAd
/// returns the first banner unit, or else the first interstitial unit, or else the first rewarded
/// unit, or else an empty string. GetAdType checks the banner, interstitial and rewarded lists in
/// that order by exact string match. An id present in several lists resolves to the first list that
/// holds it, and an id found in none gives Unknown. Neither lookup uses the native unit list.
/// </summary>
public class MoPubAdUnit
{
    public static readonly string AppName = "ThrowKnives";

    public static readonly string AppBundleId = "com.example.paperplane";

    public static readonly string AdMobAppId = "ADMOB_APP_ID";

    public static readonly string NativeTemplateId = "NATIVE_TEMPLATE_ID";

    public static readonly string FacebookAppId = "FACEBOOK_APP_ID";

    public static readonly string UmengAppKey = "UMENG_APP_KEY";

    public static readonly string[] BannerAdUnits = { "BANNER_AD_UNIT_ID", };

    public static readonly string[] InterstitialAdUnits = { "INTERSTITIAL_AD_UNIT_ID" };

    public static readonly string[] RewardedVideoAdUnits = { "REWARDED_VIDEO_AD_UNIT_ID" };

    public static readonly string[] NativeAdUnits = { "NATIVE_AD_UNIT_ID" };

    public static string GetInitUnitAd()
    {
        if (0 < BannerAdUnits.Length)
        {
            return BannerAdUnits[0];
        }
        else if (0 < InterstitialAdUnits.Length)
        {
            return InterstitialAdUnits[0];
        }
        else if (0 < RewardedVideoAdUnits.Length)
        {
            return RewardedVideoAdUnits[0];
        }
        return "";
    }

    private static bool IsHasItem(string[] array, string item)
    {
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i].Equals(item))
            {
                return true;
            }
        }
        return false;
    }

    public static AdType GetAdType(string adUnit)
    {
        if (IsHasItem(BannerAdUnits, adUnit))
        {
            return AdType.Banner;
        }

        if (IsHasItem(InterstitialAdUnits, adUnit))
        {
            return AdType.Interstitial;
        }

        if (IsHasItem(RewardedVideoAdUnits, adUnit))
        {
            return AdType.Reward;
        }

        return AdType.Unknown;
    }
}
