using GoogleMobileAds.Api;
using System;

/// <summary>
/// Full-screen ad; each load can be shown once.
/// </summary>
public class AdMobInterstitial : AdElement
{
    private InterstitialAd interstitial;

    protected override void OnReq()
    {
        // Clean up the old ad before loading a new one.
        if (interstitial != null)
        {
            interstitial.Destroy();
            interstitial = null;
        }

        RequestInterstitial(id);
    }

    protected override void OnShow()
    {
        // A loaded interstitial cannot be hidden; false only leaves it unshown.
        if (isVisible)
        {
            interstitial.Show();
        }
    }

    private void RequestInterstitial(string adUnitId)
    {
        // Create an interstitial.
        interstitial = new InterstitialAd(adUnitId);
        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += this.HandleOnAdLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;
        // Called when an ad is shown.
        interstitial.OnAdOpening += this.HandleOnAdOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += this.HandleOnAdClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += this.HandleOnAdLeavingApplication;

        // Load an interstitial ad
        AdRequest request = AdMobFactory.GetAdRequest();
        interstitial.LoadAd(request);
    }

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        OnLoaded();
    }

    /// <summary>
    /// A failed load is left to GameAd's 10 s timeout to retry.
    /// </summary>
    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
    }

    /// <summary>
    /// Closing marks the unit End; GameAd requests a replacement 1 s later.
    /// </summary>
    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        OnClose();
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
    }
}
