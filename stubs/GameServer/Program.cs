// Stand-in for the game's server: the program that starts it (see README, "Start").
using System;
using System.Threading;

namespace GameServer
{
public static class Program
{
    // Usage: GameServer [port]; the port also comes from OCEAN_SERVER_PORT (default 5080), the address from
    // OCEAN_SERVER_HOST (default 127.0.0.1). HTTP (login, assets) and the realtime UDP use the same port number.
    public static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : int.Parse(Environment.GetEnvironmentVariable("OCEAN_SERVER_PORT") ?? "5080");
        string host = Environment.GetEnvironmentVariable("OCEAN_SERVER_HOST") ?? "127.0.0.1";
        // A stand-in stays on this machine.
        if (!System.Net.IPAddress.IsLoopback(System.Net.IPAddress.Parse(host))) { Console.Error.WriteLine("OCEAN_SERVER_HOST must be a loopback address"); return 2; }
        using (var server = new Server(host, port))
        {
            server.Start();
            Console.WriteLine("Game server stand-in at " + server.URL);
            var quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            quit.WaitOne();
        }
        return 0;
    }
}
}
