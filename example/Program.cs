using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: builds the splash (0) and game (1) scenes, runs frames and passes on a
/// player's commands, one a line on standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Register();
        Player.LoadScene(0);
        string line;
        // At the end of input the loop ends and Main still calls Player.Quit below, just as the
        // quit command does.
        while (null != (line = Console.ReadLine()))
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A blank line gives an empty command, which no case matches, so it is skipped like
            // any unknown word.
            switch (0 == words.Length ? "" : words[0])
            {
                case "wait":
                    // For example, "wait 0.5" becomes Player.Run(0.5), which steps round(0.5 × 60)
                    // = 30 frames of 1/60 s.
                    Player.Run(Number(words[1]));
                    break;
                case "click":
                    Click(words[1]);
                    break;
                case "tap":
                    Player.Tap(Number(words[1]), Number(words[2]));
                    break;
                case "key":
                    Player.Key(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "pause":
                    Player.Pause(true);
                    break;
                case "resume":
                    Player.Pause(false);
                    break;
                case "quit":
                    Player.Quit();
                    return;
            }
        }
        Player.Quit();
    }

    static float Number(string word)
    {
        // The invariant culture reads "0.5" with a point as the decimal mark, whatever the
        // machine's locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Clicks the active Button on the GameObject of that name.
    /// </summary>
    public static void Click(string name)
    {
        GameObject target = GameObject.Find(name);
        // GameObject.Find sees only objects active in the hierarchy, so a button under an inactive
        // parent is reported as missing too.
        Button button = null == target ? null : target.GetComponent<Button>();
        if (null == button)
        {
            Console.WriteLine("No active button " + name);
            return;
        }
        button.onClick.Invoke();
    }

    public static void Register()
    {
        Player.scenes[0] = BuildSplash;
        Player.scenes[1] = BuildGame;
    }

    /// <summary>
    /// A new object under parent (a root for null), active or not.
    /// </summary>
    static GameObject Make(string name, GameObject parent, bool active)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        go.transform.parent = null == parent ? null : parent.transform;
        return go;
    }

    static UITimeout MakeTimeout(string name, GameObject parent)
    {
        GameObject go = Make(name, parent, true);
        UITimeout timeout = go.AddComponent<UITimeout>();
        timeout.imageProgess = go.AddComponent<Image>();
        return timeout;
    }

    /// <summary>
    /// Fields are wired while the canvas is inactive, then it is activated, as Unity loads a scene.
    /// </summary>
    static void BuildSplash()
    {
        Make("Camera", null, true).AddComponent<Camera>();
        Make("EventSystem", null, true).AddComponent<EventSystem>();
        // The canvas starts inactive, so no behaviour below it wakes while its fields are still
        // empty.
        GameObject canvas = Make("Canvas", null, false);
        // With the default 1080 × 1920 screen this puts the canvas at (540, 960), and its
        // children's positions are offsets from there.
        canvas.AddComponent<RectTransform>().localPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        canvas.AddComponent<GraphicRaycaster>();

        GameSplashAd splash = Make("GameSplashAd", canvas, true).AddComponent<GameSplashAd>();
        splash.timeoutLoad = MakeTimeout("timeoutLoad", splash.gameObject);
        splash.timeoutLoad.textPercent = Make("textPercent", splash.timeoutLoad.gameObject, true).AddComponent<Text>();
        splash.admob = Make("admob", splash.gameObject, true).AddComponent<AdMobNativeView>();

        // goContent starts inactive, so the headline, close button and timeout under it cannot be
        // found or raycast until something activates it.
        GameObject content = Make("goContent", splash.admob.gameObject, false);
        content.AddComponent<RectTransform>().sizeDelta = new Vector2(900, 1200);
        content.AddComponent<Image>();
        content.AddComponent<UIBoxCollider>();
        splash.admob.goContent = content;
        splash.admob.textHeadline = Make("textHeadline", content, true).AddComponent<Text>();
        splash.buttonClose = Make("buttonClose", content, true).AddComponent<Button>();
        splash.timeoutClose = MakeTimeout("timeoutClose", content);
        canvas.SetActive(true);
    }

    /// <summary>
    /// GameNet's children GameAd and GameAn stay inactive until GameNet turns them on.
    /// </summary>
    static void BuildGame()
    {
        Make("Camera", null, true).AddComponent<Camera>();
        Make("EventSystem", null, true).AddComponent<EventSystem>();
        // GameNet stays inactive until gameAd and gameAn are set, so its Awake and OnEnable see
        // both.
        GameObject net = Make("GameNet", null, false);
        GameNet gameNet = net.AddComponent<GameNet>();
        gameNet.gameAd = Make("GameAd", net, false).AddComponent<GameAd>();
        gameNet.gameAn = Make("GameAn", net, false).AddComponent<GameAn>();
        net.SetActive(true);

        Make("UmengManager", null, true).AddComponent<UmengManager>();
        GameObject test = Make("GameAdTest", null, false);
        GameAdTest gameAdTest = test.AddComponent<GameAdTest>();
        // Each public instance field that GameAdTest declares itself gets a child Button named
        // after the field, so "click <field name>" presses that button.
        foreach (FieldInfo field in typeof(GameAdTest).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            field.SetValue(gameAdTest, Make(field.Name, test, true).AddComponent<Button>());
        }
        test.SetActive(true);
        Make("ScreenCut", null, true).AddComponent<ScreenCut>();
    }
}
