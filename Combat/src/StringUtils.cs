/*
 * Formats with the invariant culture, so the separator is always a comma in groups of three
 * whatever the device locale; zero prints as "0".
 */
using System.Globalization;

/// <summary>
/// Number formatting for the UI: 1234567 becomes "1,234,567".
/// </summary>
public static class StringUtils
{
    public static string ToStringWithThousandSeparators(this int value)
    {
        return value.ToString("#,0", CultureInfo.InvariantCulture);
    }

    public static string ToStringWithThousandSeparators(this ulong value)
    {
        return value.ToString("#,0", CultureInfo.InvariantCulture);
    }
}
