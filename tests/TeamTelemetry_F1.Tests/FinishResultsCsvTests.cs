/*
 * Round-trips a results classification through the semicolon file. WriteFile stores the caption
 * pairs and the rows, ReadFile fills the caption list it is given and returns the rows, and Read
 * parses the same text from any TextReader. The tests pin three rules: a ';' inside text comes
 * back as ',', pack URIs and empty tyre slots survive the round trip, and the reader drops the
 * lines that cannot be rows.
 */
using TeamTelemetry_F1;
using Xunit;

namespace TeamTelemetry_F1.Tests;

// Results autosave: Finish.exportResults writes the classification with FinishResultsCsv.WriteFile
// and MainWindow.importFinish reads it back with ReadFile. Flags and tyres are pack URIs.
public class FinishResultsCsvTests
{
    /// <summary>
    /// Reading this property runs PackUriHelper's static setup, which registers the pack scheme.
    /// Without it, the Uri constructor in Pack cannot parse these strings in a test process that
    /// has no WPF Application.
    /// </summary>
    static FinishResultsCsvTests()
    {
        // as MainWindow.ResourceImage does before it builds a pack URI
        _ = System.IO.Packaging.PackUriHelper.UriSchemePack;
    }

    private static Uri Pack(string path) => new Uri("pack://application:,,,/" + path, UriKind.Absolute);

    [Fact]
    public void A_saved_classification_reads_back_with_its_captions()
    {
        // Both this caption value and the first driver name hold ';', which is the field
        // separator, so both must come back with ',' in its place.
        var header = new List<KeyValuePair<string, string>> { new("Track", "Monza"), new("FastestLap", "1:21.234 Max; Team") };
        var rows = new[]
        {
            new FinalClass
            {
                // Only tyre slots 1 and 8 are set, so slots 2 to 7 must read back as null. Every
                // URI of the sparse second row must read back as null too.
                DriverPos = 1, DriverName = "Max;Power", DriverTeam = "Red Bull", DriverNation = Pack("Images/Flags/NL.png"),
                DriverRaceNumber = 33, DriverGap = "+0.000", DriverPoints = 26, DriverBestLapTime = "1:21.234", DriverPenaltyTime = 5,
                DriverNumPenalty = 1, DriverNumPitStops = 2, DriverGridPos = 3,
                DriverTyres1 = Pack("Images/Tyres/tyre_16.png"), DriverTyresHist1 = "1-18", DriverTyres8 = Pack("Images/Tyres/tyre_17.png"),
                DriverTyresHist8 = "19-53", DriverStatus = "Finished", IsFastestLap = true,
            },
            new FinalClass { DriverPos = 2, DriverName = "Pérez", DriverStatus = "DNF" },
        };
        // The AutoSave folder does not exist yet, so WriteFile has to create it. The finally block
        // deletes the random folder above it, with everything inside.
        string path = Path.Combine(Path.GetTempPath(), "tt_" + Guid.NewGuid().ToString("N"), "AutoSave", "result.csv");
        try
        {
            FinishResultsCsv.WriteFile(path, header, rows);
            var readHeader = new List<KeyValuePair<string, string>>();
            List<FinalClass> read = FinishResultsCsv.ReadFile(path, readHeader);

            Assert.Equal(new[] { "Track=Monza", "FastestLap=1:21.234 Max, Team" }, readHeader.Select(kv => kv.Key + "=" + kv.Value));
            Assert.Equal(2, read.Count);
            FinalClass a = read[0];
            Assert.Equal("Max,Power", a.DriverName);
            Assert.Equal(new[] { 1, 33, 26, 5, 1, 2, 3 }, new[] { a.DriverPos, a.DriverRaceNumber, a.DriverPoints, a.DriverPenaltyTime, a.DriverNumPenalty, a.DriverNumPitStops, a.DriverGridPos });
            Assert.Equal(new[] { "Red Bull", "+0.000", "1:21.234", "1-18", "19-53", "Finished" }, new[] { a.DriverTeam, a.DriverGap, a.DriverBestLapTime, a.DriverTyresHist1, a.DriverTyresHist8, a.DriverStatus });
            Assert.Equal(rows[0].DriverNation, a.DriverNation);
            Assert.Equal(rows[0].DriverTyres1, a.DriverTyres1);
            Assert.Equal(rows[0].DriverTyres8, a.DriverTyres8);
            Assert.Null(a.DriverTyres2);
            Assert.True(a.IsFastestLap);
            Assert.Equal(("Pérez", "DNF", false), (read[1].DriverName, read[1].DriverStatus, read[1].IsFastestLap));
            Assert.Null(read[1].DriverNation);
        }
        finally
        {
            Directory.Delete(Path.GetDirectoryName(Path.GetDirectoryName(path)), true);
        }
    }

    [Fact]
    public void Short_rows_and_blank_lines_are_skipped_and_bad_numbers_read_as_zero()
    {
        string cols = string.Join(";", FinishResultsCsv.Columns);
        // This row has 30 fields: a position that is not a number, a name, blanks, and a final 0.
        // It must load with position 0, while the two-field row before it is dropped.
        string good = string.Join(";", new[] { "x", "Max" }.Concat(Enumerable.Repeat("", 27)).Append("0"));
        var text = "Track;Monza\n\n" + cols + "\n1;too short\n\n" + good + "\n";

        // A null caption list is accepted. The caption line and the column-name line ahead of the
        // rows add no rows.
        List<FinalClass> read = FinishResultsCsv.Read(new StringReader(text), null);

        Assert.Single(read);
        Assert.Equal((0, "Max"), (read[0].DriverPos, read[0].DriverName));
    }
}
