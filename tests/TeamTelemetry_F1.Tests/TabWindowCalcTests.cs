using TeamTelemetry_F1;
using Xunit;

namespace TeamTelemetry_F1.Tests;

// Tab window: the race preparation checks the stint plan and the lap times typed into its boxes,
// the benchmark tab reads performance logs, and the live timing names a driver's weakest sector.
public class TabWindowCalcTests
{
    [Fact]
    public void A_stint_plan_is_brought_into_the_race()
    {
        Assert.Equal((19, 20, 20), TabWindowCalc.CheckStintEnds(2, 20, 25, 32));
    }

    [Theory]
    [InlineData(3, 20, 25, 32, 18, 19, 20)]  // every stint keeps a lap
    [InlineData(3, 20, 8, 5, 8, 9, 20)]       // stint 2 cannot end before stint 1
    [InlineData(3, 20, 0, 12, 1, 12, 20)]     // stint 1 lasts at least one lap
    [InlineData(1, 20, 5, 6, 20, 20, 20)]     // one stint runs the whole race
    [InlineData(3, 2, 5, 5, 1, 2, 2)]         // a race too short for three stints
    [InlineData(0, 0, -3, -3, 1, 1, 1)]      // nonsense input is clamped, never thrown
    public void Stint_ends_follow_the_rules(int stints, int laps, int e1, int e2, int x1, int x2, int x3)
    {
        Assert.Equal((x1, x2, x3), TabWindowCalc.CheckStintEnds(stints, laps, e1, e2));
    }

    [Fact]
    public void Lap_times_are_read_as_shown_or_as_typed_and_junk_is_refused()
    {
        Assert.True(TabWindowCalc.TryParseLapTime("1:32.456", out double shown));
        Assert.True(TabWindowCalc.TryParseLapTime(" 92.456 ", out double typed));
        Assert.Equal(92.456, shown, 9);
        Assert.Equal(92.456, typed, 9);
        Assert.False(TabWindowCalc.TryParseLapTime("", out _));
        Assert.False(TabWindowCalc.TryParseLapTime("1:-5", out _));
        Assert.False(TabWindowCalc.TryParseLapTime("1:3x", out _));
    }

    // The tab window's benchmark arrays hold 120000 rows.
    private static double[][] Arrays() => Enumerable.Range(0, 6).Select(_ => Enumerable.Repeat(-1.0, 120000).ToArray()).ToArray();

    [Fact]
    public void A_benchmark_log_fills_its_columns_and_leaves_the_fps_slot_alone_for_NA()
    {
        var log = "TIME,GPU UTIL,GPU PWR,CPU UTIL,FPS,GPU TEMP,GPU HOTSPOT TEMP\n"
                + "0,97.5,310,40,144,70,85\n"
                + "1,98,312,41,N/A,71,86\n"
                + "2,99,313,42,140,72,87\n";
        double[][] a = Arrays();

        long rows = TabWindowCalc.ReadBenchmarkLog(new StringReader(log), a[0], a[1], a[2], a[3], a[4], a[5]);

        Assert.Equal(3, rows);
        Assert.Equal(new[] { 97.5, 98, 99 }, a[0][..3]);
        Assert.Equal(new[] { 310.0, 312, 313 }, a[1][..3]);
        Assert.Equal(new[] { 40.0, 41, 42 }, a[2][..3]);
        Assert.Equal(new[] { 144.0, -1, 140 }, a[3][..3]);
        Assert.Equal(new[] { 70.0, 71, 72 }, a[4][..3]);
        Assert.Equal(new[] { 85.0, 86, 87 }, a[5][..3]);
    }

    [Fact]
    public void A_german_log_is_read_and_a_missing_column_stays_untouched()
    {
        var log = "ZEIT,GPU-AUSLASTUNG,CPU-AUSLASTUNG,FPS,GPU-TEMP.\n1,50,20,60,65\n";
        double[][] a = Arrays();

        long rows = TabWindowCalc.ReadBenchmarkLog(new StringReader(log), a[0], a[1], a[2], a[3], a[4], a[5]);

        Assert.Equal(1, rows);
        Assert.Equal(new[] { 50.0, 20, 60, 65 }, new[] { a[0][0], a[2][0], a[3][0], a[4][0] });
        Assert.Equal(-1.0, a[1][0]);
    }

    [Fact]
    public void The_weakest_sector_is_the_one_with_the_largest_loss()
    {
        Assert.Equal(2, TabWindowCalc.WeakestSector(30.1, 31.5, 25.2, 30.0, 31.0, 25.0, out double gap));
        Assert.Equal(0.5, gap, 9);
        Assert.Equal(1, TabWindowCalc.WeakestSector(30, 31, 25, 30, 31, 25, out gap));
        Assert.Equal(0, gap);
        Assert.Equal(0, TabWindowCalc.WeakestSector(30.1, 0, 25.2, 30.0, 31.0, 25.0, out gap));
        Assert.Equal(0, gap);
    }
}
