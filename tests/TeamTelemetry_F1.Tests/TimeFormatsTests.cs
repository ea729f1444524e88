/*
 * Tests tie the lap-time formatter to TimeFormats.ParseTime in both directions and pin down the
 * text of sector, delta and race times. They also check that SafeDivide never returns infinity or
 * NaN.
 */
using TeamTelemetry_F1;
using TeamTelemetry_F1.Helpers;
using Xunit;

namespace TeamTelemetry_F1.Tests;

// Formatters: MainWindow.timeFormat writes lap times with StringOptimizations.FormatLapTime and
// ConvertTime (hall of fame, friends' lap times) reads them back with TimeFormats.ParseTime.
public class TimeFormatsTests
{
    [Theory]
    [InlineData(90.5, "1:30.500")]
    [InlineData(59.25, "59.250")]
    [InlineData(605.125, "10:05.125")]
    public void A_lap_time_as_timeFormat_writes_it_reads_back_to_the_same_seconds(double seconds, string shown)
    {
        string text = StringOptimizations.FormatLapTime(seconds);

        Assert.Equal(shown, text);
        // Round trip, for example 605.125 → "10:05.125" → 605.125, with exact equality.
        Assert.Equal(seconds, TimeFormats.ParseTime(text));
    }

    [Fact]
    public void ParseTime_takes_hours_signs_and_a_decimal_comma()
    {
        // 1·3600 + 2·60 + 3.456 = 3723.456.
        Assert.Equal(3723.456, TimeFormats.ParseTime("1:02:03.456"), 9);
        Assert.Equal(-62.5, TimeFormats.ParseTime("-1:02.500"));
        // Surrounding spaces and a leading plus are accepted, and a comma works as the decimal
        // separator.
        Assert.Equal(0.5, TimeFormats.ParseTime(" +0,5 "));
    }

    [Theory]
    [InlineData("")]
    [InlineData("-:--.---")]
    [InlineData("1:2:3:4")]
    [InlineData("1.5:00")]
    public void Text_that_is_no_time_reads_as_no_time(string text)
    {
        // Placeholder dashes, four fields and a fraction in the minutes field all read as 0, the
        // same value as no time.
        Assert.Equal(0, TimeFormats.ParseTime(text));
    }

    [Fact]
    public void Lap_time_without_a_valid_time_is_empty()
    {
        Assert.Equal("", StringOptimizations.FormatLapTime(0));
        // 800.5 seconds is treated like 0, as no valid lap time.
        Assert.Equal("", StringOptimizations.FormatLapTime(800.5));
    }

    [Fact]
    public void Sector_time_switches_to_minutes_where_it_rounds_to_60_and_marks_missing_times()
    {
        Assert.Equal("23.457", TimeFormats.SectorTime(23.4567));
        // 59.9996 rounds to 60.000 at three decimals, so it is shown as 1:00.000 rather than
        // 60.000.
        Assert.Equal("1:00.000", TimeFormats.SectorTime(59.9996));
        Assert.Equal("1:15.500", TimeFormats.SectorTime(75.5));
        Assert.Equal("--.---", TimeFormats.SectorTime(0));
        Assert.Equal("--.---", TimeFormats.SectorTime(999.9));
        // Where SectorTime shows dashes for a missing time, SectorTimeShort gives an empty string.
        Assert.Equal("", TimeFormats.SectorTimeShort(-1));
    }

    [Fact]
    public void Compact_delta_keeps_fewer_decimals_as_it_grows_and_is_empty_without_a_time()
    {
        // Fewer decimals as the value grows: 0.1234 keeps three, -12.3456 two (-12.35), and 123.46
        // one (+123.5).
        Assert.Equal("+0.123", TimeFormats.DeltaCompact(0.1234));
        Assert.Equal("-12.35", TimeFormats.DeltaCompact(-12.3456));
        Assert.Equal("+123.5", TimeFormats.DeltaCompact(123.46));
        Assert.Equal("", TimeFormats.DeltaCompact(-999.9));
        Assert.Equal("", TimeFormats.DeltaCompact(double.NaN));
    }

    [Fact]
    public void Race_time_always_shows_hours()
    {
        Assert.Equal("0:45:00.000", TimeFormats.RaceTime(2700));
        Assert.Equal("1:32:15.123", TimeFormats.RaceTime(5535.123));
        // Zero gives the dashed placeholder, which includes the hours field.
        Assert.Equal("-:--:--.---", TimeFormats.RaceTime(0));
    }

    [Fact]
    public void SafeDivide_gives_the_fallback_instead_of_infinity_or_NaN()
    {
        // The fallback replaces the result when the divisor is zero or NaN, or when the quotient
        // is infinite.
        Assert.Equal(2, TimeFormats.SafeDivide(6, 3, -1));
        Assert.Equal(-1, TimeFormats.SafeDivide(1, 0, -1));
        Assert.Equal(-1, TimeFormats.SafeDivide(1, double.NaN, -1));
        Assert.Equal(-1, TimeFormats.SafeDivide(double.PositiveInfinity, 1, -1));
    }
}
