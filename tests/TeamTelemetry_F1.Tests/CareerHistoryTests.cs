using TeamTelemetry_F1;
using Xunit;

namespace TeamTelemetry_F1.Tests;

// Career view: the career tab sums the sessions of table Career into its figures and shows each
// session's Date key as a readable date.
public class CareerHistoryTests
{
    private static CareerHistory Row(int sessionType, int position, int status = 3, bool fastest = false) =>
        new CareerHistory { SessionType = sessionType, Position = position, ResultStatus = status, FastestLap = fastest, Points = 1, NumLaps = 10 };

    [Fact]
    public void Career_figures_count_qualifying_and_races_by_session_type_and_result()
    {
        var rows = new[]
        {
            Row(1, 1),                                  // practice: only points and laps count
            Row(7, 1),                                  // Q3 won: pole
            Row(5, 4),                                  // Q1
            Row(14, 0),                                 // qualifying without a position
            Row(15, 1, fastest: true),
            Row(16, 3),
            Row(17, 5),
            Row(15, 0, status: 4),                      // disqualified
            Row(15, 0, status: 5),                      // not classified: did not finish
            Row(15, 0, status: 5),
            Row(15, 0, status: 6),                      // retired
            Row(15, 0, status: 7),                      // retired
            Row(18, 1),                                 // not a race (time trial)
            new CareerHistory { SessionType = 15, Position = 2, LeadershipLaps = 4, TrackLength = 5793, Overtakes = 6, PenaltiesTime = 5 },
        };

        CareerStatistics st = CareerStatistics.From(rows);

        Assert.Equal((1, 1), (st.Poles, st.Q3Achieved));
        Assert.Equal(2.5, st.AvgQualPos);
        Assert.Equal((9, 1, 3, 1, 1), (st.Starts, st.Wins, st.Podiums, st.BestResult, st.FastestLaps));
        Assert.Equal(11.0 / 4, st.AvgRacePos);
        Assert.Equal((2, 1, 2), (st.DnF, st.Disqualifications, st.Retirements));
        Assert.Equal((13, 130, 6, 5, 4), (st.Points, st.LapsDriven, st.Overtakes, st.PenaltySum, st.LeadershipLaps));
        Assert.Equal(23.172, st.LeadershipDistanceKm, 9);
    }

    [Fact]
    public void No_sessions_give_zero_averages_not_NaN()
    {
        CareerStatistics st = CareerStatistics.From(Array.Empty<CareerHistory>());

        Assert.Equal((0.0, 0.0, 0), (st.AvgQualPos, st.AvgRacePos, st.BestResult));
    }

    [Theory]
    [InlineData("20250307143005", "2025-03-07 14:30")]
    [InlineData("20251307143005", "20251307143005")]
    [InlineData("2025", "2025")]
    [InlineData(null, "")]
    public void The_date_key_is_shown_as_a_date_when_it_is_one(string stamp, string shown)
    {
        Assert.Equal(shown, CareerHistory.FormatDate(stamp));
    }
}
