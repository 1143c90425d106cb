using System;
using System.IO;
using Facebook.Unity;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world with the example's scenes, and reads what the stand-ins print.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Player.Reset();
        Program.Register();
        MobileAds.noFill = false;
        FB.IsInitialized = false;
        Console.SetOut(output);
    }

    protected string Output
    {
        get { return output.ToString(); }
    }

    /// <summary>
    /// What was printed since the last call.
    /// </summary>
    protected string Take()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    protected static string Lines(params string[] lines)
    {
        return string.Join("\n", lines) + "\n";
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }
}
