/*
 * Singleton that creates one ad element per configured ad unit and keeps each one loaded. Awake
 * builds the factory and the list, and Start requests every ad. Each element moves from None or
 * End to Loading and then to Loaded. A close, or a load lasting more than 10 seconds, marks it End
 * and queues a new request one second later. Reward results go out through a static event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameAd : MonoBehaviour
{
    /// <summary>
    /// 视频广告成功回调 广告ID、奖励名称、奖励的虚拟货币数量
    /// </summary>
    public static event System.Action<string, string, float> EventRewardedVideoReceivedReward;

    public static GameAd ins;

    public bool splashAd;
    public List<AdElement> adList;
    AdFactory adFactory;

    public void Awake()
    {
        ins = this;

        adFactory = new AdMobFactory();
        adFactory.Init();

        CreateAllAd();
    }

    void Start()
    {
        ReqAllAd();
    }

    AdElement CreateAdElement(string adUnit)
    {
        // The type comes from whichever configured list holds the unit id, so the factory builds
        // the matching subclass.
        AdType type = MoPubAdUnit.GetAdType(adUnit);
        AdElement element = adFactory.Create(type);
        element.id = adUnit;
        element.adType = type;
        element.isVisible = false;
        element.state = AdState.None;
        element.EventLoaded += Ad_EventLoaded;
        element.EventClose += Ad_EventClose;
        element.EventRewardSucess += Ad_EventRewardSucess;
        element.Init();

        return element;
    }

    List<AdElement> CreateAdList(string[] adIds)
    {
        List<AdElement> list = new List<AdElement>();
        for (int i = 0; i < adIds.Length; i++)
        {
            AdElement ad = CreateAdElement(adIds[i]);
            list.Add(ad);
        }
        return list;
    }

    void CreateAllAd()
    {
        adList = new List<AdElement>();
        adList.AddRange(CreateAdList(MoPubAdUnit.BannerAdUnits));
        adList.AddRange(CreateAdList(MoPubAdUnit.InterstitialAdUnits));
        adList.AddRange(CreateAdList(MoPubAdUnit.RewardedVideoAdUnits));
    }

    public AdElement GetAdElement(string adUnit)
    {
        for (int i = 0; i < adList.Count; i++)
        {
            AdElement ad = adList[i];
            // Searches linearly by exact id and returns null when no element matches.
            if (ad.id.Equals(adUnit))
            {
                return ad;
            }
        }

        return null;
    }

    void Ad_EventRewardSucess(AdElement ad, string label, float amount)
    {
        if (null != EventRewardedVideoReceivedReward)
        {
            EventRewardedVideoReceivedReward(ad.id, label, amount);
        }
    }

    void Ad_EventClose(AdElement ad)
    {
        MarkAdEnd(ad);
    }

    void Ad_EventLoaded(AdElement ad)
    {
        MarkAdLoaded(ad);
    }

    void ReqAd(AdElement ad)
    {
        // Only idle or finished ads are requested, so calls made while an ad is Loading or Loaded
        // do nothing and start no duplicate load.
        if (AdState.None == ad.state || AdState.End == ad.state)
        {
            ad.state = AdState.Loading;
            ad.startTime = Time.time;
            ad.Req();
        }
    }

    IEnumerator WaitReqAd(AdElement ad, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        ReqAd(ad);
    }

    public void ReqAllAd()
    {
        for (int i = 0; i < adList.Count; i++)
        {
            AdElement ad = adList[i];
            ReqAd(ad);
        }
    }

    void MarkAdEnd(AdElement ad)
    {
        ad.state = AdState.End;
        ad.endTime = Time.time;

        // Example: an interstitial closed at time 30 is requested again at about 31.
        StartCoroutine(WaitReqAd(ad, 1));
    }

    void MarkAdLoaded(AdElement ad)
    {
        ad.state = AdState.Loaded;
        // Applies a show request that was stored in isVisible while the ad was still loading.
        ShowAd(ad, ad.isVisible);
    }

    void CheckTimeout(AdElement ad)
    {
        // Example: an ad requested at 5.0 and still Loading at 15.1 gives 10.1 > 10, so it is
        // ended and retried.
        if (AdState.Loading == ad.state && Time.time - ad.startTime > 10)
        {
            MarkAdEnd(ad);
        }
    }

    void Update()
    {
        for (int i = 0; i < adList.Count; i++)
        {
            AdElement ad = adList[i];
            CheckTimeout(ad);
        }
    }

    public void ShowAd(string adUnit, bool isVisible)
    {
        AdElement ad = GetAdElement(adUnit);
        ShowAd(ad, isVisible);
    }

    void ShowAd(AdElement ad, bool isVisible)
    {

        ad.isVisible = isVisible;
        if (AdState.Loaded == ad.state)
        {
            ad.Show();
            // Interstitial and reward ads are shown once, so their flag is cleared and a later
            // load won't display them again; a banner keeps its show or hide state.
            if (AdType.Banner != ad.adType)
            {
                ad.isVisible = false;
            }
        }
    }
}
