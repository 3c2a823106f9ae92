/*
 * Copies the table files from the Data folder next to the test binaries into a temporary assets
 * cache laid out as the client keeps it, and loads StaticData from it. While the load runs, stderr
 * is captured, and what it collects is returned as the load's error log; SkillTests also calls
 * LoadShipped. The tests check that every table has rows, that config lookups answer and fall back
 * to defaults, and that a cached file edited after indexing is dropped. Each cache lives in its
 * own directory and is deleted after use.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Xunit;

public class StaticDataTests
{
    // The shipped tables in an assets cache as the client keeps it: files named by their SHA-1 and an index of them.
    static string Cache()
    {
        // A GUID in the name gives each call its own directory, so tests running side by side do
        // not share files.
        var dir = Path.Combine(Path.GetTempPath(), "ocean-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        var index = new System.Collections.Generic.Dictionary<string, string>();
        foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Data")))
        {
            var data = File.ReadAllBytes(file);
            // Lowercase hex of the SHA-1, 40 characters, used as the cached file's name.
            var hash = string.Concat(SHA1.HashData(data).Select(b => b.ToString("x2")));
            File.WriteAllBytes(Path.Combine(dir, hash), data);
            // The index key is the file name without its extension, such as "config" or "items"
            // below.
            index[Path.GetFileNameWithoutExtension(file)] = hash;
        }
        // The index file maps each table name to its hash file.
        File.WriteAllText(Path.Combine(dir, "assets_index.json"), Newtonsoft.Json.JsonConvert.SerializeObject(index));
        return dir;
    }

    // Loads the shipped tables; returns what the load logged as errors.
    public static string LoadShipped()
    {
        var dir = Cache();
        var stderr = Console.Error;
        var log = new StringWriter();
        // Everything written to stderr during the load goes to the log that is returned.
        Console.SetError(log);
        try
        {
            StaticData.Load(new Assets(dir));
        }
        finally
        {
            // Restored in finally, so stderr comes back and the cache is deleted even when Load
            // throws; the exception still reaches the caller.
            Console.SetError(stderr);
            Directory.Delete(dir, true);
        }
        // An empty string means the load logged nothing.
        return log.ToString();
    }

    [Fact]
    public void LoadFillsEveryTableWithEveryRowOfTheCachedFiles()
    {
        Assert.Equal("", LoadShipped());
        // Every public static field of StaticData is taken as a table. The cast fails for a field
        // that is not enumerable, and MoveNext demands at least one row.
        foreach (var field in typeof(StaticData).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            var table = (System.Collections.IEnumerable)field.GetValue(null);
            Assert.True(table != null && table.GetEnumerator().MoveNext(), field.Name);
        }
    }

    [Fact]
    public void ConfigAnswersForTheKeysTheCodeReads()
    {
        LoadShipped();
        foreach (var key in new[] { "DEFAULT_INVENTORY_SLOTS", "INVENTORY_ROW_SIZE", "PLAYER_NAME_MINLEN", "PLAYER_NAME_MAXLEN", "GUILD_FOUNDING_FEE",
            "GUILD_JOINING_FEE", "GUILD_NAME_MINLEN", "GUILD_NAME_MAXLEN", "GUILD_TAG_MINLEN", "GUILD_TAG_MAXLEN", "GUILD_DESC_MINLEN", "GUILD_DESC_MAXLEN" })
            Assert.True(StaticData.GetConfigInt(key) >= 0, key);
        Assert.True(StaticData.GetConfigBool("ENABLE_GUILDS"));
        Assert.True(StaticData.GetConfigUInt("CAPTURE_POINT_REQUIREMENT") > 0);
        Assert.True(StaticData.GetConfigFloat("SHOP_HURRY_MULTIPLIER") > 0);
        // The tag pattern read from config must accept "ABC1".
        Assert.Matches(new Regex(StaticData.GetConfigString("GUILD_TAG_VALIDATOR")), "ABC1");
        Assert.NotEqual(-1, StaticData.GetConfigIntOrDefault("UDP_FAILURE_POPUP_THRESHOLD", -1));
        Assert.NotEmpty(StaticData.GetConfigStringOrDefault("FORUM_REGISTRATION_URI", ""));
        // a key the table lacks, or a row without a number, takes the caller's default
        Assert.Equal(9, StaticData.GetConfigIntOrDefault("NO_SUCH_KEY", 9));
        // A key whose value is not a number falls back to the default, as a missing key does.
        Assert.Equal(9, StaticData.GetConfigIntOrDefault("GUILD_TAG_VALIDATOR", 9));
        Assert.True(StaticData.GetConfigBoolOrDefault("NO_SUCH_KEY", true));
        Assert.Equal("x", StaticData.GetConfigStringOrDefault("NO_SUCH_KEY", "x"));
    }

    [Fact]
    public void CachedFileThatNoLongerMatchesItsHashLeavesTheIndex()
    {
        var dir = Cache();
        try
        {
            // The hash is read from the index before the file is touched.
            var hash = new Assets(dir).GetIndex()["config"];
            // Appending a line changes the file's bytes, so it no longer matches its name.
            File.AppendAllText(Path.Combine(dir, hash), "X,,1,\n");
            var assets = new Assets(dir);
            // A fresh Assets drops just the mismatched entry and keeps the rest of the index.
            Assert.False(assets.GetIndex().ContainsKey("config"));
            Assert.True(assets.GetIndex().ContainsKey("items"));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }
}
