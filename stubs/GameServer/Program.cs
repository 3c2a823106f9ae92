// Stand-in for the game's server: not written yet (see README, "Not yet working").
public static class Program
{
    public static int Main(string[] args)
    {
        System.Console.Error.WriteLine("The game server stand-in is not written yet.");
        return 1;
    }
}
