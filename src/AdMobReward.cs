using GoogleMobileAds.Api;
using System;

/// <summary>
/// Rewarded video; the reward and close events are reported separately.
/// </summary>
public class AdMobReward : AdElement
{
    private RewardedAd rewardedAd;

    protected override void OnReq()
    {
        // Each request replaces rewardedAd with a new instance.
        ReqestReward(id);
    }

    protected override void OnShow()
    {
        // Showing cannot be undone, so false only leaves the video unshown.
        if (isVisible)
        {
            rewardedAd.Show();
        }
    }

    public void ReqestReward(string adUnitId)
    {
        // Create a rewarded ad.
        this.rewardedAd = new RewardedAd(adUnitId);

        // Called when an ad request has successfully loaded.
        this.rewardedAd.OnAdLoaded += this.HandleRewardedAdLoaded;
        // Called when an ad request failed to load.
        this.rewardedAd.OnAdFailedToLoad += this.HandleRewardedAdFailedToLoad;
        // Called when an ad is shown.
        this.rewardedAd.OnAdOpening += this.HandleRewardedAdOpening;
        // Called when an ad request failed to show.
        this.rewardedAd.OnAdFailedToShow += this.HandleRewardedAdFailedToShow;
        // Called when the user should be rewarded for interacting with the ad.
        this.rewardedAd.OnUserEarnedReward += this.HandleUserEarnedReward;
        // Called when the ad is closed.
        this.rewardedAd.OnAdClosed += this.HandleRewardedAdClosed;

        // Create an empty ad request.
        AdRequest request = AdMobFactory.GetAdRequest();
        // Load the rewarded ad with the request.
        this.rewardedAd.LoadAd(request);
    }

    public void HandleRewardedAdLoaded(object sender, EventArgs args)
    {
        OnLoaded();
    }

    /// <summary>
    /// A failed load is left to GameAd's 10 s timeout to retry.
    /// </summary>
    public void HandleRewardedAdFailedToLoad(object sender, AdErrorEventArgs args)
    {
    }

    public void HandleRewardedAdOpening(object sender, EventArgs args)
    {
    }

    /// <summary>
    /// A failed show is treated as a close, so the unit is requested again.
    /// </summary>
    public void HandleRewardedAdFailedToShow(object sender, AdErrorEventArgs args)
    {
        OnClose();
    }

    public void HandleRewardedAdClosed(object sender, EventArgs args)
    {
        OnClose();
    }

    /// <summary>
    /// Reward arrives separately from close; the SDK decides their order.
    /// </summary>
    public void HandleUserEarnedReward(object sender, Reward args)
    {
        OnRewardSucess(args.Type, (float)args.Amount);
    }
}
