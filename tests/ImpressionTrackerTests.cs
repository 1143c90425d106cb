/*
 * Tests for ImpressionTracker, which turns a tap on the splash's native ad into an AdMob headline
 * click and measures how much of its collider is on screen and uncovered. The tests load scene 0
 * or build objects by hand. Covers are placed in front at z -5 as 2D or 3D colliders or UI images,
 * and the tests then read Output or the tracker's results.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ImpressionTrackerTests : SceneTest
{
    [Fact]
    public void ATapOnTheSplashAdPerformsTheHeadlineClick()
    {
        Player.LoadScene(0);
        // Half a second lets the native ad load and move on screen before the tap.
        Player.Run(0.5f);
        Player.Tap(540, 960);
        Assert.EndsWith("AdMob: native NATIVE_AD_UNIT_ID click Headline\n", Output);
    }

    [Fact]
    public void NoClickForAReleaseWithoutAPressOrOnACoveredAdAndNoLabelWithoutACollider()
    {
        Player.LoadScene(0);
        Player.Run(0.5f);
        // A press at 10,10 with a release over the ad makes no click, because the click needs both
        // on the ad.
        Player.Mouse(10, 10, true);
        Player.Mouse(540, 960, false);
        GameObject cover = new GameObject("cover");
        // A z of -5 puts the cover in front of the ad, so a tap at its centre hits the cover
        // first.
        cover.transform.localPosition = new Vector3(540, 960, -5);
        cover.AddComponent<BoxCollider2D>().size = new Vector2(100, 100);
        Player.Tap(540, 960);
        GameObject box = new GameObject("box");
        box.transform.localPosition = new Vector3(300, 600, -5);
        box.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
        Player.Tap(300, 600);
        Assert.DoesNotContain("click", Output);

        GameObject content = GameObject.Find("goContent");
        ImpressionTracker tracker = content.GetComponent<ImpressionTracker>();
        // The content sits at 540,960; a child image at local 260,440 lands on 800,1400, which
        // turns the same point from unobstructed to obstructed.
        Assert.Equal(HitResult.UnobstructedHit, tracker.RaycastScreenPoint(new Vector3(800, 1400, 0)));
        GameObject image = new GameObject("image");
        image.transform.parent = content.transform;
        image.AddComponent<RectTransform>().localPosition = new Vector3(260, 440, 0);
        image.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
        image.AddComponent<Image>();
        Assert.Equal(HitResult.ObstructedHit, tracker.RaycastScreenPoint(new Vector3(800, 1400, 0)));
        ImpressionTracker bare = new GameObject("bare").AddComponent<ImpressionTracker>();
        // SetLabel requires a collider on the object and throws without one.
        Assert.Throws<InvalidOperationException>(() => bare.SetLabel("Headline"));
    }

    [Fact]
    public void ComputeVisibilityGivesCoverageAndTheUncoveredShareAndFpsFollowsTheFrames()
    {
        Screen.width = 1000;
        Screen.height = 500;
        new GameObject("Camera").AddComponent<Camera>();
        GameObject ad = new GameObject("ad");
        ad.transform.localPosition = new Vector3(500, 250, 0);
        BoxCollider box = ad.AddComponent<BoxCollider>();
        box.size = new Vector3(200, 100, 1);
        ImpressionTracker tracker = ad.AddComponent<ImpressionTracker>();
        tracker.SetLabel("ad");
        VisibilityInfo info = tracker.ComputeVisibility();
        // The screen is 1000 by 500, or 500000 pixels, and the box is 200 by 100, or 20000 pixels;
        // 20000 / 500000 gives 0.04.
        Assert.Equal(0.04f, info.ScreenCoverage, 0.0001f);
        Assert.Equal(1, info.VisibleRatio);

        GameObject cover = new GameObject("cover");
        cover.transform.localPosition = new Vector3(440, 250, -5);
        // The cover lies in front over the left part of the ad across its full height.
        cover.AddComponent<BoxCollider2D>().size = new Vector2(100, 120);
        Assert.Equal(0.5f, tracker.ComputeVisibility().VisibleRatio, 0.01f);

        box.size = new Vector3(4, 4, 1);
        info = tracker.ComputeVisibility();
        // A 4 by 4 box reports zero coverage and zero visible share, so an ad that small counts as
        // not seen.
        Assert.Equal(0, info.ScreenCoverage);
        Assert.Equal(0, info.VisibleRatio);

        Player.Run(2);
        // Two seconds of Player frames give 60 frames a second.
        Assert.Equal(60, tracker.Fps, 0.1f);
    }
}
