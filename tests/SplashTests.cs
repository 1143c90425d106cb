/*
 * Tests for the splash scene and its helpers. GameSplashAd loads a native AdMob ad behind a
 * UITimeout progress bar, preloads scene 1 without activating it, then shows the ad. It starts the
 * game on the close button, the close timeout, a failed load or the load timeout. Further tests
 * cover UITimeout's fill and event, UIBoxCollider's sizing and the screenshot taken on key P.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SplashTests : SceneTest
{
    [Fact]
    public void SplashShowsTheLoadedAdAndItsCloseButtonStartsTheGame()
    {
        Player.LoadScene(0);
        GameSplashAd splash = GameObject.Find("GameSplashAd").GetComponent<GameSplashAd>();
        Player.Run(0.15f);
        // Scene 1's preload has not begun at 0.15 seconds; by 0.25 it is running but held back
        // from activating.
        Assert.Null(Player.loading);
        Player.Run(0.1f);
        Assert.False(Player.loading.allowSceneActivation);
        Assert.Contains("AdMob: native NATIVE_AD_UNIT_ID loaded", Output);
        Assert.Equal("Test ad Headline", splash.admob.textHeadline.text);
        Assert.True(splash.admob.goContent.activeSelf);
        // The loaded ad is parked off screen at x 9999 until it is shown.
        Assert.Equal(9999, splash.admob.transform.localPosition.x);
        float fill = splash.timeoutLoad.imageProgess.fillAmount;
        Player.Run(0.1f);
        // After the load, the progress bar no longer advances.
        Assert.Equal(fill, splash.timeoutLoad.imageProgess.fillAmount);
        Player.Run(0.1f);
        // By 0.45 seconds the ad is moved to x 0 and the progress bar is hidden.
        Assert.Equal(0, splash.admob.transform.localPosition.x);
        Assert.False(splash.timeoutLoad.gameObject.activeSelf);
        Assert.DoesNotContain("Scene 1", Output);

        Program.Click("buttonClose");
        // One frame after the close, the held scene 1 activates.
        Player.Step(Player.Frame);
        Assert.Contains("Scene 1 loaded", Output);
    }

    [Fact]
    public void SplashStartsTheGameOnTheCloseTimeoutAFailedLoadOrTheLoadTimeout()
    {
        Player.LoadScene(0);
        // Without a click, the close timeout starts the game between 5.1 and 5.3 seconds.
        Player.Run(5.1f);
        Assert.DoesNotContain("Scene 1", Output);
        Player.Run(0.2f);
        Assert.Contains("Scene 1 loaded", Take());

        Player.Reset();
        MobileAds.noFill = true;
        Player.LoadScene(0);
        // A failed load starts the game between 0.35 and 0.45 seconds.
        Player.Run(0.35f);
        Assert.DoesNotContain("Scene 1", Output);
        Player.Run(0.1f);
        Assert.Contains("Scene 1 loaded", Take());

        // A load whose answer never reaches the splash.
        Player.Reset();
        Player.LoadScene(0);
        GameSplashAd splash = GameObject.Find("GameSplashAd").GetComponent<GameSplashAd>();
        Player.Step(Player.Frame);
        // The new view replaces the one the load reports to, so only the load timeout, between 4.9
        // and 5.1 seconds, starts the game.
        splash.admob = new GameObject("unheard").AddComponent<AdMobNativeView>();
        Player.Run(4.9f);
        Assert.DoesNotContain("Scene 1", Output);
        Player.Run(0.2f);
        Assert.Contains("Scene 1 loaded", Output);
    }

    [Fact]
    public void UITimeoutFillsTruncatesRaisesOnceAndEndsQuietly()
    {
        GameObject go = new GameObject("timeout");
        go.SetActive(false);
        UITimeout timeout = go.AddComponent<UITimeout>();
        timeout.imageProgess = go.AddComponent<Image>();
        timeout.textPercent = go.AddComponent<Text>();
        int fired = 0;
        timeout.EventTimeout += () => fired++;
        // The timer starts when the object is activated.
        go.SetActive(true);
        Player.Run(2.49f);
        // The timer runs five seconds: 2.49 / 5 is 0.498, and the truncated percentage shows 49%.
        Assert.Equal("49%", timeout.textPercent.text);
        Player.Run(3);
        // At 5.49 seconds the event has fired once, with the bar full, and it does not fire again.
        Assert.Equal(1, fired);
        Assert.Equal(1, timeout.imageProgess.fillAmount);
        Player.Run(1);
        Assert.Equal(1, fired);

        go.SetActive(false);
        // Reactivating restarts the timer from zero.
        go.SetActive(true);
        Player.Run(1);
        // End stops it after one second, so the event stays silent and the fill stays at 1 / 5 =
        // 0.2.
        timeout.End();
        Player.Run(5);
        Assert.Equal(1, fired);
        Assert.Equal(0.2f, timeout.imageProgess.fillAmount, 0.01f);
    }

    [Fact]
    public void UIBoxColliderMatchesTheRectTransformWithDepthOne()
    {
        Player.LoadScene(0);
        Player.Run(0.25f);
        GameObject content = GameObject.Find("goContent");
        // The collider copies the RectTransform's 900 by 1200 size and adds a depth of 1.
        Assert.Equal(new Vector3(900, 1200, 1), content.GetComponent<BoxCollider>().size);
        content.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 300);
        // After one frame the collider follows the new 600 by 300 size.
        Player.Step(Player.Frame);
        Assert.Equal(new Vector3(600, 300, 1), content.GetComponent<BoxCollider>().size);
    }

    [Fact]
    public void ScreenCutWritesAPngIntoScreenShotOnKeyP()
    {
        Player.LoadScene(1);
        Player.Key(KeyCode.P);
        // The key press prints the saved path after "ScreenImage=".
        string path = Regex.Match(Output, "ScreenImage=(.*)").Groups[1].Value;
        Assert.Equal(Path.Combine(Directory.GetCurrentDirectory(), "ScreenShot"), Path.GetDirectoryName(path));
        // The file begins with the PNG signature bytes.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(path).Take(4));
        File.Delete(path);
    }
}
