// Stand-in for Facebook's SDK for Unity (Facebook.Unity): init answers at once; each call prints a line
// "Facebook: ...".
using System;
using System.Collections.Generic;

namespace Facebook.Unity;

public static class FB
{
    /// <summary>
    /// Set by Init; a test may set it to start as already initialised.
    /// </summary>
    public static bool IsInitialized;

    /// <summary>
    /// The stand-in has no Facebook UI over the game, so onHideUnity is never called.
    /// </summary>
    public static void Init(Action onInitComplete, Action<bool> onHideUnity)
    {
        IsInitialized = true;
        Console.WriteLine("Facebook: initialised");
        onInitComplete();
    }

    public static void ActivateApp()
    {
        Console.WriteLine("Facebook: app activated");
    }

    public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters)
    {
        Console.WriteLine("Facebook: event " + logEvent + " " + valueToSum);
    }
}

public static class AppEventName
{
    public const string ActivatedApp = "fb_mobile_activate_app";
}
