/*
 * Checks DeltaWindow<T>, which stores the latest samples as newest-first entries plus Offset, a
 * count of repeats of the newest value not yet stored as entries. ReconstructFullWindow expands
 * these back to exactly size values. The last test compares it against a plain list of every
 * sample.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class DeltaWindowTests
{
    [Fact]
    public void RepeatsGrowTheOffsetAndBecomeEntriesOnAChange()
    {
        // Size 5, starting value 0: pushing 0 stores one entry. Three 1s give entry 1 with Offset
        // 2, so the expansion is 1 three times, then the oldest entry, 0, padding out to five.
        var w = new DeltaWindow<int>(5, 0);
        w.Push(0);
        Assert.Equal(new[] { 0 }, w.DataRange);
        Assert.Equal(0, w.Offset);
        w.Push(1);
        w.Push(1);
        w.Push(1);
        Assert.Equal(new[] { 1, 0 }, w.DataRange);
        Assert.Equal(2, w.Offset);
        Assert.Equal(new[] { 1, 1, 1, 0, 0 }, w.ReconstructFullWindow());
        w.Push(2);
        Assert.Equal(new[] { 2, 1, 1, 1, 0 }, w.DataRange);
        Assert.Equal(0, w.Offset);
    }

    [Fact]
    public void FullWindowDropsTheOldestAndItsTrailingRepeats()
    {
        // Size 4, start 5: pushing 7, 7, 7, 9 spells out as 9, 7, 7, 7, 5, one too many. The 5
        // goes, and the two trailing 7 entries go too, because padding with the last entry gives
        // them back.
        var w = new DeltaWindow<int>(4, 5);
        w.Push(7);
        w.Push(7);
        w.Push(7);
        w.Push(9);
        Assert.Equal(new[] { 9, 7 }, w.DataRange);
        Assert.Equal(0, w.Offset);
        Assert.Equal(new[] { 9, 7, 7, 7 }, w.ReconstructFullWindow());

        w = new DeltaWindow<int>(4, 1);
        w.Push(2);
        w.Push(2);
        w.Push(3);
        w.Push(4);
        Assert.Equal(new[] { 4, 3, 2 }, w.DataRange.ToArray());
        Assert.Equal(new[] { 4, 3, 2, 2 }, w.ReconstructFullWindow());
    }

    [Fact]
    public void ReconstructionIsTheLastWindowOfSamplesNewestFirst()
    {
        var random = new Random(7);
        for (int size = 2; size <= 6; ++size)
        {
            var samples = new List<int> { 0 };
            var w = new DeltaWindow<int>(size, 0);
            for (int n = 0; n < 300; ++n)
            {
                // One push in four draws a value from 0 to 2, which may equal the last sample; the
                // others repeat it, so runs build up Offset.
                int value = random.Next(4) == 0 ? random.Next(3) : samples[samples.Count - 1];
                samples.Add(value);
                w.Push(value);
                // The expected window is the last size samples, newest first, padded with the
                // start value 0 while fewer samples exist.
                var expected = Enumerable.Range(0, size).Select(i => samples[Math.Max(samples.Count - 1 - i, 0)]).ToArray();
                Assert.Equal(expected, w.ReconstructFullWindow());
                Assert.True(w.Offset + w.Data.Count <= size);
            }
        }
    }
}
