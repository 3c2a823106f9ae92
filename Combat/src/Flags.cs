using UnityEngine;

/// <summary>
/// Country flags shown next to player names.
/// </summary>
public static class Flags
{
    /// <summary>
    /// The flag sprite of a country code (flags/&lt;code&gt;), or null when there is none.
    /// </summary>
    public static Sprite Load(string country)
    {
        return string.IsNullOrEmpty(country) ? null : ResourcesCache.Load<Sprite>(AssetPaths.Flags + country);
    }
}
