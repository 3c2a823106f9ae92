using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide world: tests that drive it run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as the Player starts it, against the game server stand-in started in-process on a free loopback port,
// with its own data folder (PlayerPrefs, the assets cache, the sign-in session).
public sealed class GameHarness : IDisposable
{
    public readonly GameServer.Server Server;
    public readonly string DataPath;
    readonly bool m_ownsData;

    public GameHarness(string dataPath = null, int port = 0)
    {
        EngineHost.Reset();
        m_ownsData = dataPath == null;
        DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "ocean-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        Environment.SetEnvironmentVariable("OCEAN_DATA_PATH", DataPath);
        Server = new GameServer.Server("127.0.0.1", port != 0 ? port : FreePort());
        Server.Start();
    }

    public static int FreePort()
    {
        for (;;)
        {
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            try { using (var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port))) return port; }
            catch (SocketException) { }
        }
    }

    // From the Splashes scene to Bootstrap's DONE and the hub scene.
    public void Boot(float seconds = 60)
    {
        Program.Start(Server.URL);
        Assert.True(RunUntil(() => Bootstrap.Instance != null && Bootstrap.Instance.Status == Bootstrap.State.DONE
            && AppController.Instance.SceneLoadProgress() >= 1f, seconds), "boot stopped at " + (Bootstrap.Instance ? Bootstrap.Instance.Status.ToString() : "no Bootstrap"));
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++) Program.Frame();
    }

    // Runs frames until the condition holds or the time (real seconds) runs out; the server answers in between.
    public bool RunUntil(Func<bool> condition, float seconds = 20)
    {
        var clock = Stopwatch.StartNew();
        while (!condition())
        {
            if (clock.Elapsed.TotalSeconds > seconds) return false;
            Program.Frame();
            System.Threading.Thread.Sleep(2);
        }
        return true;
    }

    public void Dispose()
    {
        EngineHost.Reset();
        Server.Dispose();
        if (m_ownsData) try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }
}
