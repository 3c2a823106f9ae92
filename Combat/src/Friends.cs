using System;
using System.Collections.Generic;

/// <summary>
/// Holds a map of addresses to resolved names of my friends.
/// </summary>
public static class Friends
{
    /// <summary>
    /// Maps address (as string) to resolved name (as maybe tagged player name).
    /// </summary>
    public static Dictionary<String, String> AllFriends = new Dictionary<String, String>();
}
