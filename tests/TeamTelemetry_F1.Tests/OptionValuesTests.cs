/*
 * Tests check how the update check takes a version from changelog text and compares it with the
 * deployed version, and how a season name is written into the lines of the season table. One test
 * reads the changelog served by the repository's stub homepage.
 */
using TeamTelemetry_F1;
using Xunit;

namespace TeamTelemetry_F1.Tests;

// Update check: the splash downloads <homepage>/Team_2025/changelog.txt, the options window takes
// the version from its first line and enables the update button when it is newer than versionDeploy.
// Season names: FinishSeasonDialog rewrites the season table with SetSeasonIdLine.
public class OptionValuesTests
{
    /// <summary>
    /// Walks up from the test output folder to the first folder that holds both src and stubs, and
    /// treats it as the repository root. If none is found, it throws.
    /// </summary>
    private static string RepoFile(params string[] parts)
    {
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            if (Directory.Exists(Path.Combine(dir.FullName, "src")) && Directory.Exists(Path.Combine(dir.FullName, "stubs")))
                return Path.Combine(new[] { dir.FullName }.Concat(parts).ToArray());
        }
        throw new DirectoryNotFoundException("repository root above " + AppContext.BaseDirectory);
    }

    [Fact]
    public void The_served_changelog_names_the_deployed_version_so_no_update_is_offered()
    {
        string changelog = File.ReadAllText(RepoFile("stubs", "homepage", "Team_2025", "changelog.txt"));

        string web = OptionValues.VersionFromChangelog(changelog);

        Assert.Equal("0.8.0.76", web);
        // The splash screen reads eight characters from a fixed position, which matches the parsed
        // version only while the version is exactly eight characters long.
        Assert.Equal(changelog.Substring(8, 8), web); // what the splash screen reads
        Assert.False(OptionValues.IsNewerVersion(web, "0.8.0.76"));
        Assert.True(OptionValues.IsNewerVersion(web, "0.8.0.75"));
    }

    [Fact]
    public void Versions_compare_by_number_and_an_unreadable_web_version_never_offers_an_update()
    {
        // Parts are compared as numbers: 100 beats 99, although "100" sorts before "99" as text.
        Assert.True(OptionValues.IsNewerVersion("0.8.0.100", "0.8.0.99"));
        // An empty web version is never newer, while a missing deployed version counts as older
        // than any real one.
        Assert.False(OptionValues.IsNewerVersion("", "0.8.0.76"));
        Assert.True(OptionValues.IsNewerVersion("0.8.0.77", null));
    }

    [Theory]
    [InlineData("Version 0.8.1 - fixes", "0.8.1")]
    [InlineData("Version 0.8.0.77.\nnext line", "0.8.0.77")]
    [InlineData("<!DOCTYPE html><html>", "")]
    [InlineData("Version beta", "")]
    [InlineData("Version ", "")]
    public void Only_a_version_number_after_Version_is_taken(string changelog, string version)
    {
        Assert.Equal(version, OptionValues.VersionFromChangelog(changelog));
    }

    [Fact]
    public void A_season_name_replaces_the_first_line_of_its_id_or_is_appended()
    {
        var lines = new[] { "1;Season A", "2;Season B", "2;old copy", "3" };

        // The first line with id 2 is replaced and the later "2;old copy" is dropped. The
        // semicolon in the name becomes a comma so it cannot split the field.
        Assert.Equal(new[] { "1;Season A", "2;New, name", "3" }, OptionValues.SetSeasonIdLine(lines, "2", "New; name"));
        // An id that is not present is appended as a new last line.
        Assert.Equal(lines.Append("4;D"), OptionValues.SetSeasonIdLine(lines, "4", "D"));
    }
}
