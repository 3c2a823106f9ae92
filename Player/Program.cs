// The program's start: plays the engine host's part for the first scene (Splashes) and runs the frame loop.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    // Usage: Player [server URL]; the URL also comes from OCEAN_SERVER_URL (default http://127.0.0.1:5080).
    public static int Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("OCEAN_SERVER_URL") ?? "http://127.0.0.1:5080");
        Bootstrap.State? status = null;
        string scene = SceneManager.GetActiveScene().name;
        var clock = Stopwatch.StartNew();
        for (long frame = 1; !EngineHost.QuitRequested; frame++)
        {
            Frame();
            if (Bootstrap.Instance != null && Bootstrap.Instance.Status != status)
                Console.WriteLine("Bootstrap: " + (status = Bootstrap.Instance.Status));
            if (SceneManager.GetActiveScene().name != scene)
                Console.WriteLine("Scene loaded: " + (scene = SceneManager.GetActiveScene().name));
            long ahead = frame * 1000 / 30 - clock.ElapsedMilliseconds;
            if (ahead > 0) Thread.Sleep((int)ahead);
        }
        EngineHost.Quit();
        return 0;
    }

    // Sets the server and builds the first scene, scene 0.
    public static void Start(string serverURL)
    {
        ServerEnvironment.ServerURL = serverURL;
        EngineHost.BuildScenes.Add("Splashes");
        EngineHost.SceneBuilders["Splashes"] = () => BuildSplashScene();
        BuildSplashScene();
    }

    // One frame at 30 frames a second, with the splash animation's end event, which the engine fires when the
    // logo animation has played.
    public static void Frame()
    {
        EngineHost.Frame(1f / 30f);
        if (s_splashes && s_splashes.m_splashCytavik.activeSelf && Time.timeSinceLevelLoad > 2f)
            s_splashes.GoToTitleSplash();
    }

    static Splashes s_splashes;

    // The first scene's objects: Splashes with the objects its fields name.
    static void BuildSplashScene()
    {
        GameObject Child(string name, GameObject parent)
        {
            var go = new GameObject(name);
            go.AddComponent<RectTransform>();
            if (parent) go.transform.SetParent(parent.transform, false);
            return go;
        }
        var root = Child("Splashes", null);
        root.tag = "Splash";
        root.SetActive(false);
        var splashes = root.AddComponent<Splashes>();
        splashes.m_splashCytavik = Child("Cytavik", root);
        splashes.m_splashTitle = Child("Title", root);
        splashes.m_splashTitleImage = splashes.m_splashTitle.AddComponent<RawImage>();
        var bar = Child("Progressbar", root);
        splashes.m_progressBar = bar.AddComponent<Progressbar>();
        splashes.m_progressBar.m_mask = (RectTransform)Child("Mask", bar).transform;
        Child("Fill", splashes.m_progressBar.m_mask.gameObject);
        splashes.m_progressBar.m_text = Child("Status", bar).AddComponent<Text>();
        splashes.m_dialog = Child("Dialog", root);
        Child("Title", splashes.m_dialog).AddComponent<Text>();
        splashes.m_dialogTitle = splashes.m_dialog.transform.GetChild(0).gameObject.AddComponent<TextLocalizer>();
        Child("Text", splashes.m_dialog).AddComponent<Text>();
        splashes.m_dialogText = splashes.m_dialog.transform.GetChild(1).gameObject.AddComponent<TextLocalizer>();
        root.SetActive(true);
        s_splashes = splashes;
    }
}
