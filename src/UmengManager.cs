/*
 * Stays alive across scene loads and forwards application pause, resume and quit notifications to
 * Umeng analytics.
 */
using UnityEngine;
using Umeng;
public class UmengManager : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    protected void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            Analytics.onPause();
        }
        else
        {
            Analytics.onResume();
        }
    }

    protected void OnApplicationQuit()
    {
       Analytics.onKillProcess ();
    }
}
