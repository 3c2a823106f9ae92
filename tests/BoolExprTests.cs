/*
 * Checks BoolExpr parsing and evaluation. It covers precedence, lookups in a name-to-bool map that
 * happen only when reached, and flag evaluation against a ulong through a map made from a [Flags]
 * enum. It also checks that malformed text parses to null.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class BoolExprTests
{
    /// <summary>
    /// ReadWrite is Read | Write (1 | 2), so one name can cover more than one bit.
    /// </summary>
    [Flags]
    public enum Perm { Read = 1, Write = 2, Exec = 4, ReadWrite = 3 }

    static readonly Dictionary<string, bool> Env = new Dictionary<string, bool> { { "t", true }, { "f", false } };

    [Fact]
    public void OrBindsTighterThanAndAndNotTighterThanBoth()
    {
        // Here & binds looser than |, so f & (f | t) is f & t, which is false; the usual C
        // grouping would give true.
        Assert.False(BoolExpr.Eval("f & f | t", Env));   // f & (f | t)
        Assert.False(BoolExpr.Eval("t | f & f", Env));   // (t | f) & f
        Assert.True(BoolExpr.Eval("(f & f) | t", Env));
        Assert.True(BoolExpr.Eval("t&t&t|f", Env));
        Assert.True(BoolExpr.Eval("~f | t", Env));       // (~f) | t
        Assert.True(BoolExpr.Eval("~(t & f)", Env));
        Assert.True(BoolExpr.Eval(" ~~t ", Env));
    }

    [Fact]
    public void MapEvaluationThrowsOnAMissingNameItReaches()
    {
        // Only names the evaluation reaches are looked up: t & needs the right side and throws,
        // while f & and t | settle early.
        var e = Assert.Throws<Exception>(() => BoolExpr.Eval("t & gone", Env));
        Assert.Equal("Variable \"gone\" not found in environment.", e.Message);
        Assert.False(BoolExpr.Eval("f & gone", Env));
        Assert.True(BoolExpr.Eval("t | gone", Env));
    }

    [Fact]
    public void FlagEvaluationTestsAnyBitOfTheName()
    {
        var map = BoolExpr.MakeFlagMap<Perm>();
        // Against Write (2), ReadWrite (3) shares a bit and Exec (4) doesn't, so this is true; 5
        // holds both Exec and Read.
        Assert.True(BoolExpr.Eval("ReadWrite & ~Exec", Perm.Write, map));
        Assert.False(BoolExpr.Eval("Read | Exec", Perm.Write, map));
        Assert.True(BoolExpr.Eval("Exec & Read", 5UL, map));
        // An unknown name fails at parse time when a flag map is given.
        Assert.Throws<KeyNotFoundException>(() => BoolExpr.Parse("Read | Delete", map));
        Assert.False(BoolExpr.Parse("Read").Evaluate(ulong.MaxValue));
    }

    [Fact]
    public void MalformedTextParsesToNull()
    {
        // Empty text, juxtaposed names, dangling operators, unbalanced brackets, a leading digit
        // and an unknown operator all give null rather than throwing.
        foreach (var text in new[] { "", "  ", "a b", "a &", "| a", "(a", "a)", "~", "1a", "a & (b | )", "a ^ b" })
        {
            Assert.Null(BoolExpr.Parse(text));
        }
        Assert.NotNull(BoolExpr.Parse("_a1 & (b_2)"));
    }
}
