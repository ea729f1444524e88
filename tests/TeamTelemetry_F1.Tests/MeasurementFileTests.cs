using System.Globalization;
using TeamTelemetry_F1;
using Xunit;

namespace TeamTelemetry_F1.Tests;

// Measurement recording: the lap end writes the file, compresses it to .csv.gz, and
// TabWindow.LoadMeasurement unpacks it (TabWindowCalc.Decompress) and reads it line by line at
// fixed positions: 0 format, 1-14 header, 15-16 skipped, 17-40 setup, 41-42 skipped (V4.3+),
// 43 LapStart, 44 skipped (V4.3+), then rows to the end of the file, a row of 62 fields being V5.2.
public class MeasurementFileTests
{
    [Fact]
    public void A_recorded_lap_unpacks_to_the_layout_the_loader_reads()
    {
        string dir = Path.Combine(Path.GetTempPath(), "tt_" + Guid.NewGuid().ToString("N"));
        string path = Path.Combine(dir, MeasurementFile.FileName(new DateTime(2025, 3, 7, 14, 30, 5), 3, "Race", "Monza"));
        var header = new MeasurementFile.Header { Track = "Monza", LapNumber = 3, LapTime = "1:21.234", Sector1 = 26.5, Tyre = "Soft", TyreCompound = "C4", SessionType = 15, TrackId = 11 };
        var setup = new MeasurementFile.Setup { Name = "Low downforce", FrontWing = 3, FrontCamber = -2.5, BrakeBias = 56, RearLeftTyrePressure = 22.8, FuelLoad = 12, Comment = "test" };
        var rows = new[] { Enumerable.Range(0, 62).Select(i => i + 0.5).ToArray(), new double[62] };
        try
        {
            string gz = MeasurementFile.Compress(MeasurementFile.WriteFile(path, header, setup, rows));
            Assert.Equal(path + ".gz", gz);
            Assert.False(File.Exists(path));

            TabWindowCalc.Decompress(new FileInfo(gz));
            string[] lines = File.ReadAllLines(path);

            Assert.Equal("Measurement Format;V5.2", lines[0]);
            Assert.Equal("Track;Monza", lines[1]);
            Assert.Equal("LapTime;1:21.234", lines[8]);
            Assert.Equal("S1;26.500", lines[10]);
            Assert.Equal("TyreCompound;C4", lines[14]);
            Assert.Equal("Front Wing Aero;3", lines[17]);
            Assert.Equal("Front Camber;-2.50", lines[22]);
            Assert.Equal("Front Brake Bias;56", lines[33]);
            Assert.Equal("Rear Left Tyre Pressure;22.8", lines[37]);
            Assert.Equal("Fuel Load;12", lines[39]);
            Assert.Equal("Setup Comment;test", lines[40]);
            Assert.Equal("LapStart;3;15", lines[43]);
            Assert.Equal(62, lines[45].Split(';').Length);
            Assert.Equal(61.5, double.Parse(lines[45].Split(';')[61], CultureInfo.InvariantCulture));
            Assert.Equal(string.Join(";", Enumerable.Repeat("0", 62)), lines[46]);
            Assert.Equal(47, lines.Length); // the loader takes every line up to the end as a sample
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void Text_and_numbers_cannot_break_the_semicolon_layout()
    {
        var w = new StringWriter();
        var header = new MeasurementFile.Header { Track = "Spa;Francorchamps\r\nBelgium", Car = null };
        var rows = new[] { new[] { double.NaN, double.PositiveInfinity, 1e-7, 1234567.25 } };
        CultureInfo before = CultureInfo.CurrentCulture;
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            MeasurementFile.Write(w, header, new MeasurementFile.Setup { FrontToe = 0.05 }, rows);
        }
        finally
        {
            CultureInfo.CurrentCulture = before;
        }
        string[] lines = w.ToString().Split(Environment.NewLine);

        Assert.Equal("Track;Spa,Francorchamps  Belgium", lines[1]);
        Assert.Equal("Car;", lines[6]);
        Assert.Equal("Front Toe;0.05", lines[24]);
        Assert.Equal("0;0;0;1234567.25;" + string.Join(";", Enumerable.Repeat("0", 58)), lines[45]);
    }

    [Fact]
    public void The_file_name_ends_with_a_track_name_free_of_dots_and_path_characters()
    {
        // the loader takes the track name from its position up to the last '.' of the file name
        string name = MeasurementFile.FileName(new DateTime(2025, 3, 7, 14, 30, 5), 12, "Q1", "St. Petersburg/Short");

        Assert.Equal("20250307_143005_Lap12_Q1_St- Petersburg-Short.csv", name);
    }
}
