/*
 * Checks how DataTable<T> turns CSV text into rows. Each header names a field of the row type, and
 * each cell is parsed by that field's type. A cell that fails to parse drops only its own row and
 * logs one error, which Load pulls out of the captured error stream. Row carries one field of each
 * supported kind, plus a static PostProcess that the table runs once every row is in. The last
 * test builds three item tables one after another, because BaseItemRow's static lookups and the
 * ship upgrade links span all of them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class DataTableTests
{
    public enum Hull { Wood, Iron, [Fallback] Unknown }
    public enum Rig { Square, Lateen, FALLBACK }
    public enum Flag { Red, Black }

    /// <summary>
    /// The field names are the headers the tests use. A header with no matching field, such as
    /// Unknown, is skipped and logs no error.
    /// </summary>
    public class Row : BaseRow
    {
        public int Id;
        public uint Crew;
        public float Speed;
        public string Name;
        public int? Max;
        public bool Armed;
        public string[] Tags;
        public int[] Range;
        public List<float> Weights;
        public Vector2 Size;
        public Color Tint;
        public Hull Hull;
        public Rig Rig;
        public Flag Flag;
        public Flag? Pennant;
        public int RowsAtPostProcess;

        /// <summary>
        /// The table runs this after loading: in the first test every row sees Data.Count as 2, so
        /// it runs after the last row is added, not once per row.
        /// </summary>
        public static void PostProcess(DataTable<Row> table)
        {
            foreach (var row in table)
            {
                row.RowsAtPostProcess = table.Data.Count;
            }
        }
    }

    // the table logs a row's format error through Debug.LogError, which the engine stand-in writes to stderr
    static List<Row> Load(string csv, List<string> errors)
    {
        // The previous writer is restored in finally, so a table that throws doesn't leave the
        // error stream captured for later tests, and errors logged before the throw are still
        // collected.
        var stderr = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        try
        {
            return new DataTable<Row>(csv).Data;
        }
        finally
        {
            Console.SetError(stderr);
            foreach (var line in log.ToString().Split('\n'))
            {
                // Each message is cut from "Parsing Row " onward, which drops any prefix on the
                // log line, and a trailing \r from a Windows line end is trimmed.
                int at = line.IndexOf("Parsing Row ");
                if (at >= 0) errors.Add(line.Substring(at).TrimEnd('\r'));
            }
        }
    }

    [Fact]
    public void ColumnsFillFieldsByHeaderNameThenPostProcessSeesAllRows()
    {
        var errors = new List<string>();
        // The Sloop row shows the cell forms: an empty Max leaves the nullable null, -1 reads as
        // true, lists split on ';', a Vector2 takes two values, and FF8000 is RGB hex with alpha 1
        // (0x80 = 128 gives g = 128/255). The Brig row is one cell short of Tint; its empty list
        // and vector cells give empty collections and Vector2.zero, not null.
        var rows = Load(
            "Name,Unknown,Id,Crew,Speed,Max,Armed,Tags,Range,Weights,Size,Tint\n" +
            "Sloop,zzz,3,12,1.5,,-1,a;b,1;2;3,0.5;2,4;5,FF8000\n" +
            "Brig,,4,0,2,7,FALSE,,,,\n", errors);
        Assert.Empty(errors);
        Assert.Equal(2, rows.Count);
        var a = rows[0];
        Assert.Equal(("Sloop", 3, 12u, 1.5f, (int?)null, true), (a.Name, a.Id, a.Crew, a.Speed, a.Max, a.Armed));
        Assert.Equal(new[] { "a", "b" }, a.Tags);
        Assert.Equal(new[] { 1, 2, 3 }, a.Range);
        Assert.Equal(new List<float> { 0.5f, 2f }, a.Weights);
        Assert.Equal(new Vector2(4, 5), a.Size);
        Assert.Equal((1f, 128 / 255f, 0f, 1f), (a.Tint.r, a.Tint.g, a.Tint.b, a.Tint.a));
        var b = rows[1];
        Assert.Equal((7, false), (b.Max, b.Armed));
        Assert.Empty(b.Tags);
        Assert.Empty(b.Range);
        Assert.Empty(b.Weights);
        Assert.Equal(Vector2.zero, b.Size);
        Assert.All(rows, r => Assert.Equal(2, r.RowsAtPostProcess));
    }

    [Fact]
    public void CellThatDoesNotParseDropsOnlyItsRow()
    {
        var errors = new List<string>();
        // The header is row 1, so data lines count from row 2: "x" is on row 3 and "1" on row 4.
        // Only the Id error is reported for row 3. "1" fails as a bool, while "-1" on row 5
        // passes.
        var rows = Load("Id,Armed\n1,TRUE\nx,0\n3,1\n4,-1\n", errors);
        Assert.Equal(new[] { 1, 4 }, rows.ConvertAll(r => r.Id));
        Assert.Equal(new[]
        {
            "Parsing Row column \"Id\" failed on row 3 because \"x\" can not be parsed as \"Int32\"",
            "Parsing Row column \"Armed\" failed on row 4 because \"1\" can not be parsed as \"Boolean\"",
        }, errors);

        // a cell past the last header is left out; a vector of one value is a format error
        errors.Clear();
        // Row 2's third cell is never read, and row 3's single 7 drops that row.
        rows = Load("Id,Size\n1,1;2,extra\n2,7\n", errors);
        Assert.Equal(new[] { 1 }, rows.ConvertAll(r => r.Id));
        Assert.Equal(new[] { "Parsing Row column \"Size\" failed on row 3 because \"7\" can not be parsed as \"Vector2\"" }, errors);
    }

    [Fact]
    public void DecimalPointsReadTheSameUnderADecimalCommaCulture()
    {
        var culture = CultureInfo.CurrentCulture;
        // de-DE uses ',' as its decimal separator, yet the '.' cells below must read the same. The
        // old culture is restored in finally because CurrentCulture applies to the whole thread.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var rows = Load("Speed,Weights,Size\n1.5,0.5;2,4.5;5\n", new List<string>());
            Assert.Equal(1.5f, rows[0].Speed);
            Assert.Equal(new List<float> { 0.5f, 2f }, rows[0].Weights);
            Assert.Equal(new Vector2(4.5f, 5), rows[0].Size);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void UnknownEnumNameTakesTheFallbackOrDropsTheRow()
    {
        var errors = new List<string>();
        // Rows count from 2. Row 3 has an unknown Hull and Rig and an empty Pennant. Row 4 has
        // lower-case "wood" and an unknown Pennant. Row 5 has an unknown Flag, and Flag has no
        // fallback, so only row 5 is dropped, leaving 3 rows.
        var rows = Load(
            "Hull,Rig,Flag,Pennant\n" +
            "Iron,Lateen,Black,Black\n" +
            "Steel,Junk,Red,\n" +
            "wood,Square,Red,Purple\n" +
            "Iron,Square,Green,Red\n", errors);
        Assert.Equal(3, rows.Count);
        Assert.Equal((Hull.Iron, Rig.Lateen, Flag.Black, (Flag?)Flag.Black), (rows[0].Hull, rows[0].Rig, rows[0].Flag, rows[0].Pennant));
        // a [Fallback] member, then a member named FALLBACK; names are case-sensitive
        Assert.Equal((Hull.Unknown, Rig.FALLBACK), (rows[1].Hull, rows[1].Rig));
        Assert.Equal((Hull.Unknown, Rig.Square), (rows[2].Hull, rows[2].Rig));
        // a nullable enum stays null on empty or unknown text, with no error
        Assert.Null(rows[1].Pennant);
        Assert.Null(rows[2].Pennant);
        Assert.Equal(new[] { "Parsing Row column \"Flag\" failed on row 5 because \"Green\" can not be parsed as \"Flag\" and not Fallback was defined" }, errors);
    }

    [Fact]
    public void ItemTablesKeepIdRangesApartAndLinkShipUpgrades()
    {
        // These two tables are kept only through what they register in BaseItemRow's static
        // lookups.
        new DataTable<ItemRow>("ID,IDText\n97001,T1_ITEM\n");
        new DataTable<PerkItemRow>("ID,IDText\n97002,T1_PERK\n");
        // The ship IDs 97001 and 97002 come back as 197001 and 197002, apart from the item and
        // perk rows with the same raw IDs. GetType maps 97001 to Item and 497002 to Perk, and a
        // typed GetRow returns null for a row of another type. UpgradeTo names a ship by IDText
        // and is resolved in both directions; T1_SHIP_2's empty cell leaves it unlinked.
        var ships = new DataTable<ShipRow>("ID,IDText,UpgradeTo\n97001,T1_SHIP_1,T1_SHIP_2\n97002,T1_SHIP_2,\n").Data;
        Assert.Equal(new uint[] { 197001, 197002 }, ships.ConvertAll(s => s.ID));
        Assert.Equal(BaseItemRow.ItemCategory.Item, BaseItemRow.GetType(97001));
        Assert.Equal(BaseItemRow.ItemCategory.Perk, BaseItemRow.GetType(497002));
        Assert.Equal(BaseItemRow.ItemCategory.Ship, BaseItemRow.GetType("T1_SHIP_1"));
        Assert.Same(ships[1], BaseItemRow.GetRow<ShipRow>(197002));
        Assert.Null(BaseItemRow.GetRow<ItemRow>(197002));
        Assert.Same(ships[1], ships[0].UpgradeToResolved);
        Assert.Same(ships[0], ships[1].UpgradeFromResolved);
        Assert.Null(ships[1].UpgradeToResolved);
        Assert.Null(ships[0].UpgradeFromResolved);
    }
}
