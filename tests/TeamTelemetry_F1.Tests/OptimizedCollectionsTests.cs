/*
 * Tests pin down the batch and suspension behaviour of OptimizedObservableCollection by recording
 * the action of each CollectionChanged event that follows a subscription. They also fix the text
 * formats of StringOptimizations for lap times, deltas, dates and track lengths.
 */
using System.Collections.Specialized;
using System.Globalization;
using TeamTelemetry_F1.Helpers;
using Xunit;

namespace TeamTelemetry_F1.Tests;

// The timing lists of the tab window and the result table are filled in batches through this collection.
public class OptimizedObservableCollectionTests
{
    /// <summary>
    /// The list is live: events raised after this call are appended to it. Only the action kind is
    /// kept, so tests can check how many events arrive and of which kind, but not which items they
    /// carry.
    /// </summary>
    private static List<NotifyCollectionChangedAction> Watch(OptimizedObservableCollection<int> c)
    {
        var seen = new List<NotifyCollectionChangedAction>();
        c.CollectionChanged += (s, e) => seen.Add(e.Action);
        return seen;
    }

    [Fact]
    public void AddRange_raises_one_reset_for_the_whole_batch()
    {
        var c = new OptimizedObservableCollection<int>();
        var seen = Watch(c);

        c.AddRange(new[] { 1, 2, 3 });

        // Three items give one Reset instead of three Add events, while Count still shows every
        // item.
        Assert.Equal(new[] { NotifyCollectionChangedAction.Reset }, seen);
        Assert.Equal(3, c.Count);
    }

    [Fact]
    public void An_empty_batch_raises_nothing_but_ReplaceAll_always_resets()
    {
        var c = new OptimizedObservableCollection<int>();
        var seen = Watch(c);

        // An empty AddRange raises no event at all, but an empty ReplaceAll still raises a Reset,
        // so bound views refresh even when the list is cleared.
        c.AddRange(Array.Empty<int>());
        Assert.Empty(seen);

        c.ReplaceAll(Array.Empty<int>());
        Assert.Equal(new[] { NotifyCollectionChangedAction.Reset }, seen);
    }

    [Fact]
    public void RemoveWhere_keeps_the_items_that_do_not_match()
    {
        var c = new OptimizedObservableCollection<int> { 1, 2, 3, 4 };

        // The predicate removes 2 and 4, and the survivors keep their order as 1, 3.
        c.RemoveWhere(i => i % 2 == 0);

        Assert.Equal(new[] { 1, 3 }, c);
    }

    [Fact]
    public void The_first_dispose_ends_every_open_suspension()
    {
        var c = new OptimizedObservableCollection<int>();
        var seen = Watch(c);

        var outer = c.SuspendNotifications();
        var inner = c.SuspendNotifications();
        c.Add(1);
        // Disposing inner, the newer handle, ends suspension although outer is still open, so
        // Add(2) is no longer held back.
        inner.Dispose();
        c.Add(2);
        outer.Dispose();
        outer.Dispose();

        // The count of two covers the whole sequence, including both Dispose calls on outer; a
        // repeated Dispose must not push the total past this.
        Assert.Equal(2, seen.Count);
    }
}

public class StringOptimizationsTests
{
    /// <summary>
    /// Times of a minute or more show as m:ss.fff, shorter ones as s.fff, and 900 seconds gives an
    /// empty string.
    /// </summary>
    [Theory]
    [InlineData(92.1, "1:32.100")]
    [InlineData(8.25, "8.250")]
    [InlineData(900, "")]
    public void FormatLapTime(double time, string expected) =>
        Assert.Equal(expected, StringOptimizations.FormatLapTime(time));

    /// <summary>
    /// -2.567 becomes -2.56 and not -2.57, so the hundredths are cut off rather than rounded.
    /// </summary>
    [Theory]
    [InlineData(-2.567, "-2.56")]
    [InlineData(900, "")]
    public void FormatDeltaTime_truncates_hundredths(double time, string expected) =>
        Assert.Equal(expected, StringOptimizations.FormatDeltaTime(time));

    /// <summary>
    /// The sign is always written, + included, and a magnitude of 75.5 seconds moves into minutes.
    /// </summary>
    [Theory]
    [InlineData(-75.5, "-1:15.500")]
    [InlineData(8.25, "+8.250")]
    public void FormatDeltaTimeMillis(double time, string expected) =>
        Assert.Equal(expected, StringOptimizations.FormatDeltaTimeMillis(time));

    /// <summary>
    /// "20240307" gets dashes inserted, and the trailing "1530" is ignored.
    /// </summary>
    [Fact]
    public void ConvertDateString_takes_the_first_eight_characters() =>
        Assert.Equal("2024-03-07", StringOptimizations.ConvertDateString("202403071530"));

    [Fact]
    public void FormatTrackLength_gives_metres_and_miles()
    {
        var culture = CultureInfo.CurrentCulture;
        // The invariant culture fixes the decimal point in the expected text; the finally block
        // puts the culture back so later tests on this thread are not affected.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        try
        {
            // 800 m is about 0.497 miles, written without a leading zero.
            Assert.Equal("Monza Length 800 m / .497 miles", StringOptimizations.FormatTrackLength("Monza", "Length", 800));
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }
}
