/*
 * Splash screen that preloads scene 1 with activation held back while a native ad loads. The game
 * starts when the load timer expires, the ad fails, the close timer expires or the close button is
 * pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class GameSplashAd : MonoBehaviour
{
    public UITimeout timeoutLoad;
    public Button buttonClose;
    public UITimeout timeoutClose;
    public AdMobNativeView admob;
    AsyncOperation gameScene;

    public IEnumerator Start()
    {
        timeoutClose.EventTimeout += TimeoutClose_EventTimeout;
        buttonClose.onClick.AddListener(ButtonClose_OnClick);
        timeoutLoad.EventTimeout += TimeoutLoad_EventTimeout;
        admob.EventLoadEnd += Admob_EventLoadEnd;

        // Scene loading and the ad request begin 0.2 seconds after start.
        yield return new WaitForSeconds(0.2f);
        LoadGameScene();
        admob.LoadAd();
    }

    void TimeoutLoad_EventTimeout()
    {
        BeginGame();
    }

    void Admob_EventLoadEnd(bool isSucess)
    {
        // The coroutine starts only while this object is active, because StartCoroutine needs an
        // active object.
        if (gameObject.activeSelf)
        {
            StartCoroutine(AdmobLoadEnd(isSucess));
        }
    }

    IEnumerator AdmobLoadEnd(bool isSucess)
    {
        timeoutLoad.End();
        Vector3 posAd= admob.transform.localPosition;
        if (isSucess)
        {
            // On success the ad sits off screen at x 9999 while its content activates, then moves
            // back to x 0 after 0.2 seconds.
            posAd.x = 9999;
            admob.transform.localPosition = posAd;
            admob.goContent.SetActive(true);
        }

        yield return new WaitForSeconds(0.2f);
        timeoutLoad.gameObject.SetActive(false);

        if (isSucess)
        {
            posAd.x = 0;
            admob.transform.localPosition = posAd;
        }
        else
        {
            BeginGame();
        }
    }

    void TimeoutClose_EventTimeout()
    {
        BeginGame();
    }

    void ButtonClose_OnClick()
    {
        BeginGame();
    }

    void LoadGameScene()
    {
        gameScene = SceneManager.LoadSceneAsync(1, LoadSceneMode.Single);
        gameScene.priority = 0;
        gameScene.allowSceneActivation = false;
    }

    void BeginGame()
    {
        // The scene was loaded with activation disabled, so setting this switches to it once
        // loading has finished.
        gameScene.allowSceneActivation = true;
    }
}
