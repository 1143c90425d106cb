/*
 * Test harness that wires six UI buttons to show or hide the first configured banner, interstitial
 * and rewarded ad through the GameAd singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameAdTest : MonoBehaviour
{
    public Button buttonShowBanner;
    public Button buttonHideBanner;
    public Button buttonShowInterstitial;
    public Button buttonHideInterstitial;
    public Button buttonShowRewarded;
    public Button buttonHideRewarded;

    void Start()
    {
        buttonShowBanner.onClick.AddListener(ButtonShowBanner_OnClick);
        buttonHideBanner.onClick.AddListener(ButtonHideBanner_OnClick);
        buttonShowInterstitial.onClick.AddListener(ButtonShowInterstitial_OnClick);
        buttonHideInterstitial.onClick.AddListener(ButtonHideInterstitial_OnClick);
        buttonShowRewarded.onClick.AddListener(ButtonShowRewarded_OnClick);
        buttonHideRewarded.onClick.AddListener(ButtonHideRewarded_OnClick);
    }

    void ButtonShowBanner_OnClick()
    {
        // GameAd.ins is assigned in GameAd.Awake, so that object must have awoken before any
        // button is clicked.
        GameAd.ins.ShowAd(MoPubAdUnit.BannerAdUnits[0], true);
    }

    void ButtonHideBanner_OnClick()
    {
        GameAd.ins.ShowAd(MoPubAdUnit.BannerAdUnits[0], false);
    }

    void ButtonShowInterstitial_OnClick()
    {
        GameAd.ins.ShowAd(MoPubAdUnit.InterstitialAdUnits[0], true);
    }

    void ButtonHideInterstitial_OnClick()
    {
        // For interstitial and rewarded ads, false only clears the pending visibility flag,
        // because their show step does nothing when isVisible is false and they have no hide step.
        GameAd.ins.ShowAd(MoPubAdUnit.InterstitialAdUnits[0], false);
    }

    void ButtonShowRewarded_OnClick()
    {
        GameAd.ins.ShowAd(MoPubAdUnit.RewardedVideoAdUnits[0], true);
    }

    void ButtonHideRewarded_OnClick()
    {
        GameAd.ins.ShowAd(MoPubAdUnit.RewardedVideoAdUnits[0], false);
    }
}
