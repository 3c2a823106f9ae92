/*
 * Exercises client scripts either on GameObjects the test builds by hand or on a harness after
 * HubScene.Enter, checking the effects through animator bools, recorded calls and the server's
 * replies. It covers the tutorial's look and shoot steps, audio volumes kept across an
 * EngineHost.Reset, and the debug console, cheat panel, debug lines and map list. It also covers
 * analytics and install tracking, the social controller and forum link, and the maintenance
 * lockdown window. Engine callbacks that no scene raises here are invoked by reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using com.flurry.android;
using Fabric;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Vector3 = UnityEngine.Vector3;

// Tutorial, options, debug features, analytics, social and maintenance through their own scripts, as the scenes and the Bootstrap prefab hold them.
public class ClientJobsTests
{
    // A message the engine sends a script from parts the stand-in has no scene for (physics triggers, renderers).
    static void EngineMessage(MonoBehaviour target, string name, params object[] args)
    {
        // Also searches non-public instance methods, because engine messages such as
        // OnTriggerEnter are often private. An unknown name makes GetMethod return null, and the
        // Invoke then throws.
        target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
    }

    static T Target<T>(string name) where T : MonoBehaviour
    {
        var go = new GameObject(name);
        var target = go.AddComponent<T>();
        // Each target type is expected to have a public m_icon field, filled by reflection with an
        // Image on the same object.
        typeof(T).GetField("m_icon").SetValue(target, go.AddComponent<Image>());
        return target;
    }

    /// <summary>
    /// Loads the prefab from Resources on every access; the tests only read its prefab references
    /// and instantiate them.
    /// </summary>
    static Bootstrap BootstrapPrefab { get { return Resources.Load<GameObject>("prefabs/Bootstrap").GetComponent<Bootstrap>(); } }

    [Fact]
    public void TutorialFlowTakesItsNextStepOnTheTriggersItsCodeNames()
    {
        // Clears engine state left by earlier tests before the scene is built by hand.
        EngineHost.Reset();
        new GameObject("CombatSkills").AddComponent<CombatSkills>();
        var look = new[] { Target<TutorialLookTarget>("Look1"), Target<TutorialLookTarget>("Look2") };
        var shoot = new[] { Target<TutorialShootTarget>("Shoot1"), Target<TutorialShootTarget>("Shoot2"), Target<TutorialShootTarget>("Shoot3") };
        var tutorial = new GameObject("Tutorial");
        // The object stays inactive while TutorialFlow is added, so m_lookTargets is assigned
        // before activation runs its start-up code.
        tutorial.SetActive(false);
        var animator = tutorial.AddComponent<Animator>();
        tutorial.AddComponent<TutorialFlow>().m_lookTargets = look;
        tutorial.SetActive(true);
        EngineHost.Frame(0.1f);
        Assert.False(CombatSkills.Instance.gameObject.activeSelf);

        // the look step ends once every look target has been on screen
        EngineMessage(look[0], "OnBecameVisible");
        Assert.True(look[0].HasBeenVisible);
        // After one of the two look targets has been seen, EnterLookDone is still false; it turns
        // on only after the second.
        Assert.False(animator.GetBool("EnterLookDone"));
        EngineMessage(look[1], "OnBecameVisible");
        Assert.True(animator.GetBool("EnterLookDone"));

        // the shoot step ends on the third hit; a hit target goes
        var shot = new GameObject("Shot").AddComponent<SphereCollider>();
        EngineMessage(shoot[0], "OnTriggerEnter", shot);
        EngineMessage(shoot[1], "OnTriggerEnter", shot);
        Assert.False(animator.GetBool("EnterShootDone"));
        EngineMessage(shoot[2], "OnTriggerEnter", shot);
        Assert.True(animator.GetBool("EnterShootDone"));
        Assert.False(shoot[2].gameObject.activeSelf);

        // the debug menu's "Complete tutorial" jumps to the name entry
        var menu = new GameObject("Menu");
        menu.SetActive(false);
        // When activated, the menu builds buttons from this prefab as children named by their
        // labels, which is how Find locates "Complete tutorial".
        menu.AddComponent<DebugMenu>().m_buttonPrefab = Resources.Load<GameObject>("prefabs/DebugButton");
        menu.SetActive(true);
        menu.transform.Find("Complete tutorial").GetComponent<Button>().onClick.Invoke();
        Assert.True(animator.GetBool("EnterInputName"));
    }

    // The audio parts of the Bootstrap object (the audio stand-in and the settings).
    static void Audio()
    {
        var go = new GameObject("Audio");
        go.AddComponent<FabricManager>();
        go.AddComponent<Fabric.EventManager>();
        // The frame lets the audio components run their start-up, where saved volumes reach the
        // buses.
        go.AddComponent<AudioSettings>();
        EngineHost.Frame(0.1f);
    }

    // The options dialog as the hub holds it: its sliders call the dialog when moved.
    static OptionsDialog Options(out Slider music, out Slider effects)
    {
        var go = new GameObject("Options");
        go.SetActive(false);
        // The object is inactive while both sliders are assigned and wired, so the dialog's
        // activation sees them set and shows the saved volumes.
        var dialog = go.AddComponent<OptionsDialog>();
        dialog.m_musicSlider = music = new GameObject("Music").AddComponent<Slider>();
        dialog.m_effectsSlider = effects = new GameObject("Effects").AddComponent<Slider>();
        music.onValueChanged.AddListener(dialog.MusicValueChanged);
        effects.onValueChanged.AddListener(dialog.EffectsValueChanged);
        go.SetActive(true);
        return dialog;
    }

    [Fact]
    public void OptionsKeepTheVolumesWhichAudioSettingsApplyAfterARestart()
    {
        var data = Path.Combine(Path.GetTempPath(), "ocean-test-" + Guid.NewGuid().ToString("N"));
        // Points saved settings at a fresh folder, so the restart reads back only what this test
        // wrote.
        Environment.SetEnvironmentVariable("OCEAN_DATA_PATH", data);
        try
        {
            EngineHost.Reset();
            Audio();
            var musicBus = FabricManager.Instance.GetComponentByName("Audio_Music");
            var sfxBus = FabricManager.Instance.GetComponentByName("Audio_SFX");
            // Before anything is saved, the music bus starts at full volume.
            Assert.Equal(1f, musicBus.Volume);
            Slider music, effects;
            var dialog = Options(out music, out effects);
            Assert.Equal(1f, music.value);
            music.value = 0.25f;
            // An effects value of 0 mutes the effects bus, and the music bus stays unmuted.
            effects.value = 0f;
            Assert.Equal(0.25f, musicBus.Volume);
            Assert.True(sfxBus.Mute);
            // Deactivated before the restart, as closing the dialog would do.
            dialog.gameObject.SetActive(false);

            // a restart: the saved volumes come back to the buses and the dialog
            EngineHost.Reset();
            Audio();
            Assert.Equal(0.25f, FabricManager.Instance.GetComponentByName("Audio_Music").Volume);
            Assert.False(FabricManager.Instance.GetComponentByName("Audio_Music").Mute);
            Assert.True(FabricManager.Instance.GetComponentByName("Audio_SFX").Mute);
            Options(out music, out effects);
            Assert.Equal(0.25f, music.value);
            Assert.Equal(0f, effects.value);

            // quality: Splashes applies it; only mobile platforms lower the texture size
            QualityOptions.Apply();
            // On this host the limit stays 0, which means full-size textures.
            Assert.Equal(0, QualitySettings.masterTextureLimit);
        }
        finally
        {
            EngineHost.Reset();
            // A failed delete is ignored so that cleanup can't replace the test's own result.
            try { Directory.Delete(data, true); } catch (IOException) { }
        }
    }

    [Fact]
    public void DebugConsoleMenuCheatsServerDrawingAndMapTravel()
    {
        using (var game = new GameHarness())
        {
            HubScene.Enter(game);
            var features = DebugFeatures.Instance;
            Assert.False(features.m_debugConsole.activeSelf);
            Assert.NotNull(features.m_debugConsole.GetComponent<DebugConsole>());
            // Two frames let the console's menu build its buttons before one is looked up by name.
            DebugFeatures.ShowDebugConsole(true);
            game.Frames(2);
            features.m_debugConsole.GetComponentInChildren<DebugMenu>().transform.Find("Connection stats").GetComponent<Button>().onClick.Invoke();
            Assert.True(features.m_debugStats.activeSelf);
            var version = features.m_debugConsole.GetComponentInChildren<DebugVersionText>();
            // The version panel shows four lines in order: the client build, the server version,
            // the player ID and the realtime session ID.
            Assert.Equal(new[] { "1.0.7610", game.Server.ServerVersion, InstanceController.PlayerID.ToString(), RealtimeConnection.Instance.SessionID.ToString() },
                version.m_values.text.Split('\n'));
            var fps = features.m_debugConsole.GetComponentInChildren<FPSCounter>().GetComponent<Text>();
            // The counter's text ends in "ms)" once it has timed frames.
            HubScene.Until(game, () => fps.text.EndsWith("ms)"), "frames counted");

            // the hub's item cheat panel: rarity 1, first evolution
            var panel = new GameObject("ItemCheats").AddComponent<ItemCheatPanel>();
            // Toggles are built bare because the panel only reads their isOn values.
            Func<string, Toggle> toggle = name => new GameObject(name).AddComponent<Toggle>();
            panel.items = toggle("Items");
            panel.perks = toggle("Perks");
            panel.boxes = toggle("Boxes");
            panel.rarities = Enumerable.Range(1, 5).Select(i => toggle("Rarity" + i)).ToList();
            panel.evos = Enumerable.Range(1, 3).Select(i => toggle("Evo" + i)).ToList();
            // Items, the first rarity and the first evolution are on and everything else is off,
            // so every cheat item should have rarity 1.
            panel.items.isOn = panel.rarities[0].isOn = panel.evos[0].isOn = true;
            var items = InventoryController.Instance.Items;
            // The keys from before the cheat, compared with each item's TemporaryID, so that only
            // new items are checked.
            var before = items.Keys.ToList();
            panel.OnGiveClicked();
            HubScene.Until(game, () => items.Count > before.Count, "cheat items");
            Assert.All(items.Values.Where(i => !before.Contains(i.TemporaryID)), i => Assert.Equal(1, i.BaseData.Rarity));
            panel.OnClearClicked();
            HubScene.Until(game, () => !items.Values.Any(i => i.Context == -1), "bag cleared");

            // the server's debug lines are drawn where it says
            var line = new Ocean.Proto.Line3 { a = new Ocean.Proto.Vector3 { x = 1, y = 2, z = 3 }, b = new Ocean.Proto.Vector3 { x = 4, y = 5, z = 6 } };
            // The lambda runs against the server session and replies with one DebugLines message
            // holding the single line.
            HubScene.Server(game, s => { var m = new Ocean.Proto.DebugLines(); m.values.Add(line); s.Reply(m); return 0; });
            HubScene.Until(game, () => Debug.Lines.Any(l => l.Start == new Vector3(1, 2, 3) && l.End == new Vector3(4, 5, 6)), "line drawn");
            int drawn = Debug.Lines.Count;
            DebugDraw.DrawArrow(Vector3.zero, Vector3.forward, Color.red, 1, true);
            // DrawArrow adds exactly three lines to Debug.Lines.
            Assert.Equal(drawn + 3, Debug.Lines.Count);

            // the hub's map list travels to a PVP map
            var template = new GameObject("MapButton");
            template.SetActive(false);
            template.AddComponent<DebugMapButton>().m_text = new GameObject("Label").AddComponent<Text>();
            // The label is parented under the template, so each copy the list makes carries its
            // own Text.
            template.GetComponent<DebugMapButton>().m_text.transform.SetParent(template.transform, false);
            var list = new GameObject("Maps").AddComponent<DebugMapList>();
            list.m_buttonPrefab = template;
            game.Frames(2);
            var buttons = list.GetComponentsInChildren<DebugMapButton>();
            // One button per PVP map in table order, each labelled with the map's file name.
            Assert.Equal(StaticData.Maps.Data.Where(m => m.Type == Ocean.Data.MapType.Type.PVP).Select(m => m.FileName), buttons.Select(b => b.m_text.text));
            Ocean.Proto.LoadMap travel = null;
            // Records the LoadMap message the client receives; travel has happened when its map_id
            // matches the clicked button's map.
            AppController.Instance.OnLoadMapReceived += m => travel = m;
            buttons.Last().OnClick();
            HubScene.Until(game, () => travel != null && travel.map_id == buttons.Last().Map.ID, "map travel");
        }
    }

    [Fact]
    public void AnalyticsAndTrackingReachTheirStandIns()
    {
        using (var game = new GameHarness())
        {
            // Recorded calls from earlier tests are cleared so the exact lists below can match.
            FlurryAgent.Calls.Clear();
            Rcs.ServiceAppTrack.Tracked.Clear();
            Rcs.Analytics.Logged.Clear();

            // Bootstrap's Flurry manager starts a session through the Java bridge
            Object.Instantiate(BootstrapPrefab.FlurryManagerPrefab);
            // Instantiating the manager alone makes these three calls, in this order.
            Assert.Equal(new[] { "setLogEnabled", "init", "onStartSession" }, FlurryAgent.Calls);
            game.Boot();
            FlurryManager.Instance.EndSession();
            Assert.Equal("onEndSession", FlurryAgent.Calls.Last());

            // install tracking, added once the boot is done, tracks every fifth captain level
            HubScene.Server(game, s => { s.Reply(new Ocean.Proto.CaptainLevelUp { level = 4 }); s.Reply(new Ocean.Proto.CaptainLevelUp { level = 5 }); return 0; });
            HubScene.Until(game, () => Rcs.ServiceAppTrack.Tracked.Count > 0, "level tracked");
            // The extra frames check that nothing more is tracked after the first event.
            game.Frames(5);
            Assert.Equal(new[] { ("Adjust", Rcs.AppTrack.Event.PlayerProgress1) }, Rcs.ServiceAppTrack.Tracked);

            // a tutorial state's analytics report its stage when the animator leaves it
            InstanceController.PlayerID = 7;
            var stage = new TutorialAnalytics { m_name = "Move" };
            var animator = new GameObject("Tutorial").AddComponent<Animator>();
            // Entering and leaving the state in the same frame gives a duration of "0".
            stage.OnStateEnter(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
            stage.OnStateExit(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
            var logged = Rcs.Analytics.Logged.Single();
            Assert.Equal("tutorial_step_complete", logged.Name);
            Assert.Equal("Move", logged.Info["tutorial_stage"]);
            // tutorial_id is the loaded level's name followed by "_v1".
            Assert.Equal(Application.loadedLevelName + "_v1", logged.Info["tutorial_id"]);
            Assert.Equal("7", logged.Info["ocean_id"]);
            Assert.Equal("0", logged.Info["duration"]);
        }
    }

    [Fact]
    public void GameCentreServiceAndTheForumLink()
    {
        using (var game = new GameHarness())
        {
            // Bootstrap's social controller (tagged so the boot leaves it running) signs in with the null service
            var social = Object.Instantiate(BootstrapPrefab.SocialControllerPrefab);
            game.Boot();
            Assert.True(social.activeInHierarchy);
            Assert.Same(social.GetComponent<SocialController>(), SocialController.Instance);

            // the forum link posts the sign-in data to the registration address (the server stand-in's, from the
            // config) and opens the page it answers
            var log = new StringWriter();
            var console = Console.Out;
            // Console output goes to a synchronized writer, since the open may be logged from
            // another thread while the test reads the log.
            Console.SetOut(TextWriter.Synchronized(log));
            try
            {
                new GameObject("ForumButton").AddComponent<OpenURL>().GoToForums();
                // The wait ends when the log shows the opened URL, the server's /forum page.
                HubScene.Until(game, () => log.ToString().Contains("Application.OpenURL: " + game.Server.URL + "/forum"), "forum page opened");
            }
            finally
            {
                // The real console is restored even if the wait fails.
                Console.SetOut(console);
            }
        }
    }

    [Fact]
    public void AMaintenanceNoticeLocksDownUntilItsWindowGoes()
    {
        using (var game = new GameHarness())
        {
            HubScene.Enter(game);
            var canvas = new GameObject("TopmostCanvas");
            // The notice window is looked for under this tagged object, so the object must exist
            // before the message arrives.
            canvas.tag = "TopmostCanvas";
            Assert.False(ServerMaintenance.IsLockdown());
            HubScene.Server(game, s =>
            {
                s.Reply(new Ocean.Proto.ServerMaintenance { message_id = "SERVER_MAINTENANCE_SOON", lockdown_frame_id = s.Frame,
                    shutdown_frame_id = s.Frame + 600 * GameServer.Session.FRAMES_PER_SECOND, estimated_downtime = 1800 });
                return 0;
            });
            HubScene.Until(game, () => canvas.GetComponentInChildren<ServerMaintenance>() != null && ServerMaintenance.IsLockdown(), "notice");
            var window = canvas.GetComponentInChildren<ServerMaintenance>();
            var texts = window.GetComponentsInChildren<Text>();
            Assert.Matches(@"^Server maintenance starts in (9m \d+s|10m)\.$", texts[0].text);
            Assert.Equal("Expected downtime: 30m", texts[1].text);
            game.Frames(30);
            // Lockdown holds while the window exists; once it is destroyed, it ends within a
            // frame.
            Assert.True(ServerMaintenance.IsLockdown());
            Object.Destroy(window.gameObject);
            game.Frames(1);
            Assert.False(ServerMaintenance.IsLockdown());
        }
    }
}
