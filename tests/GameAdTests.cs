/*
 * Tests for GameAd, the MoPubAdUnit id table, GameAn startup and UmengManager, judged by the lines
 * those layers print. Each test starts from the empty world and captured console that SceneTest
 * sets up. It loads scene 1 and drives GameAd through ShowAd, ReqAllAd, the test buttons or
 * simulated time with Player.Run. It then compares Take(), the output since the previous Take,
 * with the expected lines.
 */
using System;
using System.Linq;
using Facebook.Unity;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>
/// SceneTest's constructor runs before each test, so every test begins with fill turned on and
/// Facebook not initialised.
/// </summary>
public class GameAdTests : SceneTest
{
    /// <summary>
    /// The banner shown and hidden, then the interstitial and the rewarded video shown.
    /// </summary>
    static readonly string ShowsEach = Lines(
        "AdMob: banner BANNER_AD_UNIT_ID shown",
        "AdMob: banner BANNER_AD_UNIT_ID hidden",
        "AdMob: interstitial INTERSTITIAL_AD_UNIT_ID shown",
        "AdMob: interstitial INTERSTITIAL_AD_UNIT_ID closed",
        "AdMob: rewarded REWARDED_VIDEO_AD_UNIT_ID shown",
        "AdMob: rewarded REWARDED_VIDEO_AD_UNIT_ID reward 1 Reward",
        "AdMob: rewarded REWARDED_VIDEO_AD_UNIT_ID closed");

    /// <summary>
    /// Scene 1 and its first frame, in which GameAd requests its units.
    /// </summary>
    static void StartGame()
    {
        Player.LoadScene(1);
        // One frame runs the scene's first updates; without it adList would still be empty when
        // the tests inspect it.
        Player.Step(Player.Frame);
    }

    [Fact]
    public void GameAdRequestsEachUnitShowsThemAndRequestsAClosedOneAgain()
    {
        StartGame();
        // The list order is banner, interstitial, rewarded, the same order as the load lines
        // below.
        Assert.Equal(new[] { AdType.Banner, AdType.Interstitial, AdType.Reward }, GameAd.ins.adList.Select(ad => ad.adType));
        Assert.All(GameAd.ins.adList, ad => Assert.Equal(AdState.Loaded, ad.state));
        // EndsWith skips the analytics lines printed earlier; a freshly loaded banner is hidden
        // until a show asks for it.
        Assert.EndsWith(Lines(
            "AdMob: banner BANNER_AD_UNIT_ID loaded",
            "AdMob: banner BANNER_AD_UNIT_ID hidden",
            "AdMob: interstitial INTERSTITIAL_AD_UNIT_ID loaded",
            "AdMob: rewarded REWARDED_VIDEO_AD_UNIT_ID loaded"), Take());

        GameAd.ins.ShowAd("BANNER_AD_UNIT_ID", true);
        GameAd.ins.ShowAd("BANNER_AD_UNIT_ID", false);
        // One show call of the interstitial prints both its shown and closed lines, as ShowsEach
        // expects.
        GameAd.ins.ShowAd("INTERSTITIAL_AD_UNIT_ID", true);
        string reward = null;
        // A float amount of 1 formats as "1", so the handler builds "REWARDED_VIDEO_AD_UNIT_ID
        // Reward 1".
        Action<string, string, float> handler = (id, name, amount) => reward = id + " " + name + " " + amount;
        GameAd.EventRewardedVideoReceivedReward += handler;
        GameAd.ins.ShowAd("REWARDED_VIDEO_AD_UNIT_ID", true);
        // The event is static, so the handler is removed to keep it from firing in later tests.
        GameAd.EventRewardedVideoReceivedReward -= handler;
        Assert.Equal(ShowsEach, Take());
        Assert.Equal("REWARDED_VIDEO_AD_UNIT_ID Reward 1", reward);

        AdElement interstitial = GameAd.ins.GetAdElement("INTERSTITIAL_AD_UNIT_ID");
        Assert.Equal(AdState.End, interstitial.state);
        // The closed interstitial is requested again between 0.9 and 1.1 seconds after closing:
        // still End at 0.9, Loaded by 1.1.
        Player.Run(0.9f);
        Assert.Equal(AdState.End, interstitial.state);
        Player.Run(0.2f);
        Assert.Equal(AdState.Loaded, interstitial.state);
        Assert.Contains("AdMob: interstitial INTERSTITIAL_AD_UNIT_ID loaded", Take());
    }

    [Fact]
    public void GameAdRequestsNoUnitTwiceKeepsAShowForTheLoadAndRetriesAfterTenSecondsWithNoFill()
    {
        // With no fill every request fails, so the units stay in Loading.
        MobileAds.noFill = true;
        StartGame();
        AdElement banner = GameAd.ins.GetAdElement("BANNER_AD_UNIT_ID");
        AdElement interstitial = GameAd.ins.GetAdElement("INTERSTITIAL_AD_UNIT_ID");
        // Drops the startup lines so that the next checks see only what follows.
        Take();
        GameAd.ins.ReqAllAd();
        GameAd.ins.ShowAd(banner.id, true);
        GameAd.ins.ShowAd(interstitial.id, true);
        // A second ReqAllAd while the units are loading prints nothing, and shows asked for during
        // loading wait without printing.
        Assert.Equal("", Take());
        // The no-fill timeout falls between 9.9 and 10.1 seconds: Loading before it, End after it.
        Player.Run(9.9f);
        Assert.Equal(AdState.Loading, interstitial.state);
        Player.Run(0.2f);
        Assert.Equal(AdState.End, interstitial.state);
        Assert.Equal("", Take());

        MobileAds.noFill = false;
        // With fill restored, the retry loads within one second and the waiting shows go out.
        Player.Run(1);
        Assert.Contains("AdMob: banner BANNER_AD_UNIT_ID shown", Output);
        Assert.Contains("AdMob: interstitial INTERSTITIAL_AD_UNIT_ID shown", Output);
        Assert.True(banner.isVisible);
        // The banner stays on screen after its show, while the interstitial closes again at once.
        Assert.False(interstitial.isVisible);
        Take();
        GameAd.ins.ReqAllAd();
        // A loaded, visible banner is not requested again by ReqAllAd.
        Assert.DoesNotContain("banner", Take());
    }

    [Fact]
    public void MoPubAdUnitPicksTheBannerFirstAndTypesNoOtherIdAsAnAd()
    {
        Assert.Equal("BANNER_AD_UNIT_ID", MoPubAdUnit.GetInitUnitAd());
        // Only the banner, interstitial and rewarded ids map to ad types; the native id used by
        // the splash maps to Unknown.
        Assert.Equal(AdType.Unknown, MoPubAdUnit.GetAdType("NATIVE_AD_UNIT_ID"));
    }

    [Fact]
    public void GameNetTurnsGameAdAndGameAnOnOnceAndALaterCopyDestroysItself()
    {
        StartGame();
        GameAd first = GameAd.ins;
        Assert.True(first.gameObject.activeSelf);
        // Loading scene 1 again creates a second GameNet, which destroys itself, so ins stays the
        // first instance.
        StartGame();
        Assert.Same(first, GameAd.ins);
        // Umeng starts only once across both loads, and only one GameNet object remains.
        Assert.Single(Output.Split('\n'), line => line.StartsWith("Umeng: started"));
        Assert.Single(Player.objects, o => "GameNet" == o.name);
    }

    [Fact]
    public void GameAdTestButtonsDriveGameAd()
    {
        StartGame();
        Take();
        foreach (string button in new[] { "buttonShowBanner", "buttonHideBanner", "buttonShowInterstitial", "buttonShowRewarded" })
        {
            Program.Click(button);
        }
        // The four buttons produce the same lines as the direct ShowAd calls in the first test.
        Assert.Equal(ShowsEach, Take());

        // While the used units wait to be requested again, a hide takes back the show.
        foreach (string button in new[] { "buttonShowInterstitial", "buttonHideInterstitial", "buttonShowRewarded", "buttonHideRewarded" })
        {
            Program.Click(button);
        }
        // 1.1 seconds passes the one-second delay before a new request, so the rewarded unit loads
        // again without a show.
        Player.Run(1.1f);
        Assert.Contains("AdMob: rewarded REWARDED_VIDEO_AD_UNIT_ID loaded", Output);
        Assert.DoesNotContain("shown", Take());
    }

    [Fact]
    public void GameAnStartsUmengAndFacebook()
    {
        // No frame step is needed here, because these lines are printed while the scene loads.
        Player.LoadScene(1);
        // Channel is Unknown because the reset platform is neither Android nor iPhone; Facebook is
        // initialised here before it is activated.
        Assert.Contains(Lines(
            "Umeng: started UMENG_APP_KEY channel Unknown",
            "Umeng: log off",
            "Umeng: profile sign-in 1111",
            "Facebook: initialised",
            "Facebook: app activated",
            "Facebook: event fb_mobile_activate_app 1",
            "Facebook: event ON_GAME_START 1"), Output);
    }

    [Fact]
    public void GameAnNamesThePlatformsChannelAndOnlyActivatesAnInitialisedFacebook()
    {
        // Set once before the loop; Player.Reset inside the loop leaves it set.
        FB.IsInitialized = true;
        foreach ((RuntimePlatform platform, string channel) in new[] { (RuntimePlatform.Android, "Android"), (RuntimePlatform.IPhonePlayer, "IOS") })
        {
            Player.Reset();
            Application.platform = platform;
            Player.LoadScene(1);
            string text = Take();
            Assert.Contains("Umeng: started UMENG_APP_KEY channel " + channel, text);
            Assert.Contains(Lines("Facebook: app activated", "Facebook: event fb_mobile_activate_app 1"), text);
            // An already initialised Facebook is only activated, so neither the initialised line
            // nor ON_GAME_START appears.
            Assert.DoesNotContain("Facebook: initialised", text);
            Assert.DoesNotContain("ON_GAME_START", text);
        }
    }

    [Fact]
    public void UmengManagerPassesPauseResumeAndQuitOn()
    {
        Player.LoadScene(1);
        Take();
        Player.Pause(true);
        Player.Pause(false);
        Player.Quit();
        // Pausing, resuming and quitting reach Umeng as onPause, onResume and onKillProcess, in
        // that order.
        Assert.Equal(Lines("Umeng: onPause", "Umeng: onResume", "Umeng: onKillProcess"), Take());
    }
}
