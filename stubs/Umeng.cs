// Stand-in for Umeng's analytics SDK for Unity (Umeng): each call prints a line "Umeng: ...".
using System;

namespace Umeng;

public class Analytics
{
    /// <summary>
    /// Prints only; unlike Umeng's SDK, no session is started and nothing is sent.
    /// </summary>
    public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
    {
        Console.WriteLine("Umeng: started " + appKey + " channel " + channelId);
    }

    public static void SetLogEnabled(bool value)
    {
        Console.WriteLine("Umeng: log " + (value ? "on" : "off"));
    }

    public static void onPause()
    {
        Console.WriteLine("Umeng: onPause");
    }

    public static void onResume()
    {
        Console.WriteLine("Umeng: onResume");
    }

    public static void onKillProcess()
    {
        Console.WriteLine("Umeng: onKillProcess");
    }
}

public class GA : Analytics
{
    public static void ProfileSignIn(string userId)
    {
        Console.WriteLine("Umeng: profile sign-in " + userId);
    }
}
