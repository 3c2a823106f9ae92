/*
 * Checks CSV.Parse on quoted cells holding commas, doubled quotes and newlines, on LF and CRLF
 * endings, and on blank lines, which give no row.
 */
using Xunit;

public class CsvTests
{
    [Fact]
    public void ParsesRowsWithQuotesCommasAndBothLineEndings()
    {
        var rows = CSV.Parse("id,name\n1,\"a, \"\"b\"\"\"\r\n\n2,c,\n3,");
        Assert.Equal(4, rows.Count);
        Assert.Equal(new[] { "id", "name" }, rows[0]);
        Assert.Equal(new[] { "1", "a, \"b\"" }, rows[1]);
        Assert.Equal(new[] { "2", "c", "" }, rows[2]);
        // A trailing comma keeps an empty last cell on row 2, but at the very end of the input it
        // adds none.
        Assert.Equal(new[] { "3" }, rows[3]);
    }

    [Fact]
    public void KeepsNewlinesInsideQuotedCells()
    {
        var rows = CSV.Parse("1,\"x\ny\"\n");
        Assert.Single(rows);
        Assert.Equal("x\ny", rows[0][1]);
    }
}
