/*
 * Starts Umeng analytics and the Facebook SDK on Awake and provides a static helper that logs a
 * named Facebook app event with value 1. Activation and the game-start event are logged from the
 * init callback, and only when initialization succeeded.
 */
using Facebook.Unity;
using UnityEngine;
using Umeng;

public class GameAn : MonoBehaviour
{
    private static bool isReadyFaceBook = false;
    void Awake()
    {
        InitUmeng();
        InitFaceBook();
    }

    void InitUmeng()
    {
        string appKey = MoPubAdUnit.UmengAppKey;
        // The channel defaults to Unknown and is set to Android or IOS from the running platform.
        string chanel = "Unknown";
        if (RuntimePlatform.Android == Application.platform)
        {
            chanel = "Android";
        }
        if (RuntimePlatform.IPhonePlayer == Application.platform)
        {
            chanel = "IOS";
        }

        Analytics.StartWithAppKeyAndChannelId(appKey, chanel);
        Analytics.SetLogEnabled(false);
        GA.ProfileSignIn("1111");
    }

    void InitFaceBook()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            FB.ActivateApp();
            LogEvent(AppEventName.ActivatedApp);
        }
    }

    void InitCallback()
    {
        if (FB.IsInitialized)
        {
            isReadyFaceBook = true;
            FB.ActivateApp();
            LogEvent(AppEventName.ActivatedApp);
            LogEvent(AnEvent.GAME_START);
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// Facebook calls this when its UI covers or uncovers the game, and a timeScale of 0 pauses
    /// time-scaled gameplay until the game is shown again.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    public static void LogEvent(string eventID)
    {
        FB.LogAppEvent(eventID, 1f, null);
    }
}
