using GoogleMobileAds.Api;
using System;

/// <summary>
/// Banner at the bottom of the screen; only a successful load is reported.
/// </summary>
public class AdMobBanner : AdElement
{
    private BannerView bannerView;

    protected override void OnReq()
    {
        // Clean up banner ad before creating a new one.
        if (bannerView != null)
        {
            bannerView.Destroy();
            bannerView = null;
        }
        RequestBanner(id);
    }

    /// <summary>
    /// Unlike the full-screen ads, a banner can be hidden; GameAd keeps the banner's isVisible, so
    /// a reloaded banner takes the same visibility.
    /// </summary>
    protected override void OnShow()
    {
        if (isVisible)
        {
            bannerView.Show();
        }
        else
        {
            bannerView.Hide();
        }
    }

    private void RequestBanner(string adUnitId)
    {
        // 居下显示
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += this.HandleOnAdLoaded;
        // Called when an ad request failed to load.
        bannerView.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;
        // Called when an ad is clicked.
        bannerView.OnAdOpening += this.HandleOnAdOpened;
        // Called when the user returned from the app after an ad click.
        bannerView.OnAdClosed += this.HandleOnAdClosed;
        // Called when the ad click caused the user to leave the application.
        bannerView.OnAdLeavingApplication += this.HandleOnAdLeavingApplication;

        // Load a banner ad.
        AdRequest request = AdMobFactory.GetAdRequest();
        bannerView.LoadAd(request);
    }

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        OnLoaded();
    }

    /// <summary>
    /// A failed load leaves the unit Loading until GameAd's 10 s timeout requests again.
    /// </summary>
    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
    }

    /// <summary>
    /// Closing does not end a banner; its state stays Loaded.
    /// </summary>
    public void HandleOnAdClosed(object sender, EventArgs args)
    {
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
    }
}
