/*
 * Static helpers for player names: a settable name, a guess from the platform user or device
 * model, guild formatting as "name [guild]", and length limiting.
 */
using UnityEngine;
using System.Xml.Serialization;

public class PlayerName
{
	public static string Name { get; set; }

	public static string GuessPlayerName()
    {
        if (Social.localUser != null && Social.localUser.authenticated)
        {
            return Social.localUser.userName;
        }

        return SystemInfo.deviceModel;
    }

    public static string Format(string name, string guild)
    {
        if (string.IsNullOrEmpty(guild))
            return name;
        return string.Format("{0} [{1}]", name, guild);
    }

    public static string LimitLength(string name, int length)
    {
        if (name.Length <= length)
            return name;
        // Keeps length - 1 characters then adds "...", e.g. "Sailor" with 4 gives "Sai...".
        return name.Substring(0, length - 1) + "...";
    }
}
