// The program's start: plays the engine host's part for the first scene (not written yet, see README).
public static class Program
{
    public static int Main(string[] args)
    {
        System.Console.Error.WriteLine("The Player is not written yet.");
        return 1;
    }
}
