using TeamTelemetry_F1.Helpers;
using Xunit;

namespace TeamTelemetry_F1.Tests;

// Online racing profile: the league queries turn the points columns into arrays with
// PointsJsonParser, the profile shows them with Format, and a team membership by its level name.
public class PointsJsonParserTests
{
    [Theory]
    [InlineData("[25, 18, 15]", new[] { 25, 18, 15 })]
    [InlineData("[25,x]", new[] { 25, 0 })]
    public void A_points_list_becomes_one_entry_per_position(string text, int[] points)
    {
        Assert.Equal(points, PointsJsonParser.Parse(text));
    }

    [Fact]
    public void An_empty_points_column_gives_the_24_zeros_of_the_default_table()
    {
        Assert.Equal(new int[24], PointsJsonParser.Parse(""));
    }

    [Fact]
    public void The_label_lists_the_points_up_to_the_first_zero_and_names_an_empty_table_default()
    {
        Assert.Equal("25-18-15", PointsJsonParser.Format(new[] { 25, 18, 15, 0, 8 }));
        Assert.Equal("default", PointsJsonParser.Format(new int[24]));
        Assert.Equal("default", PointsJsonParser.Format(null));
    }

    [Theory]
    [InlineData(1, "Team Principal")]
    [InlineData(3, "Engineer")]
    [InlineData(2, "Driver")]
    public void A_team_level_has_its_name(int level, string name)
    {
        Assert.Equal(name, new TeamEntry { TeamLevel = level }.LevelName);
    }
}
