/*
 * Checks that Localization loads a CSV of ID, GROUP, NOTE and one column per language, and that
 * TextLocalizer follows a language change.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LocalizationTests
{
    const string TwoLanguages = "ID,GROUP,NOTE,en,de\nHELLO,UI,,Hello,Hallo\n";

    [Fact]
    public void ShippedTextsLoadThroughTheAssetsFallbackInTheirFirstLanguage()
    {
        EngineHost.Reset();
        var texts = new Localization();
        // before login the cache is empty: Bootstrap reads the texts from the resources
        var data = new Assets(Path.Combine(Path.GetTempPath(), "ocean-test-" + Guid.NewGuid().ToString("N"))).GetData("localization", true);
        texts.Load(data);
        var rows = CSV.Parse(data);
        // Column 3 is the first language, and its header becomes Locale. Each row's text in that
        // column and its GROUP membership are then checked.
        Assert.Equal(rows[0][3], texts.Locale);
        foreach (var row in rows.Skip(1))
        {
            Assert.Equal(row[3], texts.Get(row[0]));
            Assert.Contains(row[0], texts.GetGroup(row[1]));
        }
        // an id without a text shows as itself
        Assert.False(texts.Has("NO_SUCH_TEXT"));
        Assert.Equal("NO_SUCH_TEXT", texts.Get("NO_SUCH_TEXT"));
    }

    [Fact]
    public void ChangingTheLanguageRetextsTheLocalizers()
    {
        EngineHost.Reset();
        var texts = Localization.Instance;
        // Instance is shared, so it is reset before loading and again at the end, which keeps "de"
        // from carrying into other tests.
        texts.Reset();
        texts.Load(TwoLanguages);
        var label = new GameObject("Label");
        label.AddComponent<UnityEngine.UI.Text>();
        var localizer = label.AddComponent<TextLocalizer>();
        localizer.TextID = "HELLO";
        Assert.Equal("Hello", localizer.Text.text);
        // Setting Locale retexts the label that already shows Hello, with no call on the
        // localizer.
        texts.Locale = "de";
        Assert.Equal("Hallo", localizer.Text.text);
        texts.Reset();
    }
}
