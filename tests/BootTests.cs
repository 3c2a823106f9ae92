/*
 * Drives the client's boot against the harness's game server and small HTTP listeners that answer
 * login requests. Each test polls Bootstrap.Instance.Status frame by frame through RunUntil. The
 * tests check the order of boot states and the asset files cached under their SHA-1. They cover a
 * tap during the splashes and a reused data folder that needs no download. They also cover login
 * answers that retry, redirect, stop the client, fail, or wait out a maintenance downtime.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Ocean.Proto.Serialize;
using Xunit;

public class BootTests
{
    /// <summary>
    /// Gives the lower-case hex SHA-1 of a file's bytes, the same form as the hash the asset index
    /// uses to name cached files.
    /// </summary>
    static string Sha1(string path)
    {
        return string.Concat(SHA1.HashData(File.ReadAllBytes(path)).Select(b => b.ToString("x2")));
    }

    [Fact]
    public void BootsFromSplashesToTheHubThroughEveryStep()
    {
        using (var game = new GameHarness())
        {
            var seen = new List<Bootstrap.State>();
            var hub = StaticData.Maps.Data.First(m => m.Type == Ocean.Data.MapType.Type.Hub).FileName;
            Program.Start(game.Server.URL);
            Assert.True(game.RunUntil(() =>
            {
                // Records a state only when it differs from the last one, so seen holds
                // transitions rather than one entry per frame.
                if (Bootstrap.Instance != null && (seen.Count == 0 || seen[seen.Count - 1] != Bootstrap.Instance.Status))
                    seen.Add(Bootstrap.Instance.Status);
                // The boot counts as finished when the active scene is the hub map's file and its
                // load progress has reached 1.
                return SceneManager.GetActiveScene().name == hub && AppController.Instance.SceneLoadProgress() >= 1f;
            }, 60), "stopped at " + string.Join(",", seen));
            // in order, each once; loading the tables may start and end within one frame
            var steps = seen.SkipWhile(s => s != Bootstrap.State.LOGGING_GAME).Where(s => s != Bootstrap.State.LOADING_ASSETS);
            Assert.Equal(new[] { Bootstrap.State.LOGGING_GAME, Bootstrap.State.DOWNLOADING_ASSETS,
                Bootstrap.State.CONNECTING_REALTIME, Bootstrap.State.DONE }, steps);
            Assert.True(RealtimeConnection.Instance.IsConnected);
            // every table is cached under its hash, and the texts are loaded
            Assert.Equal(Directory.GetFiles(Path.Combine(System.AppContext.BaseDirectory, "Data")).Length, game.Server.AssetsIndex.Length);
            foreach (var entry in game.Server.AssetsIndex)
                Assert.Equal(entry.Hash, Sha1(Path.Combine(game.DataPath, entry.Hash)));
            // A key that comes back unchanged would mean no localized text was loaded.
            Assert.NotEqual("SPLASH_STATUS_DONE", Localization.Instance.Get("SPLASH_STATUS_DONE"));
        }
    }

    [Fact]
    public void ATapOnTheSplashBeforeBootstrapIsLoadedStillLetsTheHubLoad()
    {
        using (var game = new GameHarness())
        {
            var hub = StaticData.Maps.Data.First(m => m.Type == Ocean.Data.MapType.Type.Hub).FileName;
            Program.Start(game.Server.URL);
            // One frame shows the splash while Bootstrap.Instance is still null, so OnClick runs
            // before any Bootstrap exists.
            game.Frames(1);
            // the logo shows while the Bootstrap prefab loads
            var splashes = UnityEngine.Object.FindObjectOfType<Splashes>();
            Assert.True(splashes.m_splashCytavik.activeSelf);
            Assert.Null(Bootstrap.Instance);
            splashes.OnClick();
            Assert.True(game.RunUntil(() => SceneManager.GetActiveScene().name == hub && AppController.Instance.SceneLoadProgress() >= 1f, 60));
        }
    }

    [Fact]
    public void ClientWithTheAssetsAlreadyCachedLogsInWithoutDownloading()
    {
        // A fresh temporary folder shared by both harnesses; the second run should find the files
        // the first cached here.
        var path = Path.Combine(Path.GetTempPath(), "ocean-test-" + System.Guid.NewGuid().ToString("N"));
        int port;
        using (var game = new GameHarness(path))
        {
            game.Boot();
            // The port is kept so that the second harness serves at the same address as the first.
            port = game.Server.Port;
        }
        using (var game = new GameHarness(path, port))
        {
            bool downloaded = false;
            Program.Start(game.Server.URL);
            Assert.True(game.RunUntil(() =>
            {
                // The |= latches the flag, so a single frame in DOWNLOADING_ASSETS is enough to
                // fail the test.
                downloaded |= Bootstrap.Instance != null && Bootstrap.Instance.Status == Bootstrap.State.DOWNLOADING_ASSETS;
                return Bootstrap.Instance != null && Bootstrap.Instance.Status == Bootstrap.State.DONE;
            }, 60));
            Assert.False(downloaded);
        }
        Directory.Delete(path, true);
    }

    // A login server that answers each request with the next of the given bodies.
    static HttpListener FakeLogin(string url, params string[] bodies)
    {
        var http = new HttpListener();
        http.Prefixes.Add(url + "/");
        http.Start();
        // Runs on a background thread so the game loop keeps running on the test thread. Each
        // request gets the next body in turn, and the thread ends after the last one.
        new Thread(() =>
        {
            foreach (var body in bodies)
            {
                HttpListenerContext ctx;
                // If GetContext throws HttpListenerException, the thread ends quietly instead of
                // serving the remaining bodies.
                try { ctx = http.GetContext(); } catch (HttpListenerException) { return; }
                var bytes = Encoding.UTF8.GetBytes(body);
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return http;
    }

    [Fact]
    public void LoginFailuresRetryAndARedirectLeadsToTheServer()
    {
        using (var game = new GameHarness())
        {
            // Nothing answers at the address: a maintenance error, retried after a wait.
            var url = "http://127.0.0.1:" + GameHarness.FreePort();
            Program.Start(url);
            Assert.True(game.RunUntil(() => Bootstrap.Instance != null && Bootstrap.Instance.Status == Bootstrap.State.ERROR_MAINTENANCE));

            // Then a body that isn't JSON, retried at once, and a redirect to the stand-in, where the boot ends.
            using (FakeLogin(url, "not json", "{\"Status\": " + (int)LoginStatus.Redirect + ", \"RedirectedURI\": \"" + game.Server.URL + "\"}"))
                Assert.True(game.RunUntil(() => Bootstrap.Instance.Status == Bootstrap.State.DONE, 90));
        }
    }

    [Fact]
    public void TooOldClientStopsAndAnUnknownStatusFailsAfterTheRebootOnFocus()
    {
        using (var game = new GameHarness())
        {
            var url = "http://127.0.0.1:" + GameHarness.FreePort();
            // The first request gets ClientTooOld; the second, made by the boot that follows the
            // regained focus, gets 99.
            using (FakeLogin(url, "{\"Status\": " + (int)LoginStatus.ClientTooOld + "}", "{\"Status\": 99}"))
            {
                Program.Start(url);
                Assert.True(game.RunUntil(() => Bootstrap.Instance != null && Bootstrap.Instance.Status == Bootstrap.State.ERROR_TOO_OLD, 60));
                // Regaining focus in an error state boots again; the next answer's status is unknown.
                EngineHost.Focus(true);
                Assert.True(game.RunUntil(() => Bootstrap.Instance != null && Bootstrap.Instance.Status == Bootstrap.State.ERROR, 60));
            }
        }
    }

    [Fact]
    public void LoginDuringAMaintenanceDowntimeWaitsUntilItIsOver()
    {
        // Set before the harness is built so that login meets a downtime, and cleared in finally
        // so later tests don't inherit it.
        Environment.SetEnvironmentVariable("OCEAN_MAINTENANCE", "0,3");
        try
        {
            using (var game = new GameHarness())
            {
                Program.Start(game.Server.URL);
                Assert.True(game.RunUntil(() => Bootstrap.Instance != null && Bootstrap.Instance.Status == Bootstrap.State.ERROR_MAINTENANCE));
                Assert.True(game.RunUntil(() => Bootstrap.Instance.Status == Bootstrap.State.DONE, 60));
                // The predicate never holds, so this simply runs until its limit of 1. That checks
                // the session isn't ended and the connection isn't lost once the downtime is over.
                game.RunUntil(() => false, 1);
                Assert.Null(AppController.Instance.SessionEnded);
                Assert.True(RealtimeConnection.Instance.IsConnected);
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("OCEAN_MAINTENANCE", null);
        }
    }
}
