/*
 * Tests check TrackOutline.Read, which fills caller-owned arrays of distance, x, z and sector from
 * a track file. It returns the number of points and puts the two sector-start values in out
 * parameters.
 */
using TeamTelemetry_F1;
using Xunit;

namespace TeamTelemetry_F1.Tests;

// Track files: LoadTrack reads <exe dir>/Tracks/Track_<id>.csv (the build copies the shipped ones
// there) into the map arrays, with the distances where sectors 2 and 3 begin.
public class TrackOutlineTests
{
    [Fact]
    public void The_shipped_outline_of_track_5_loads_with_its_sector_starts()
    {
        // The shipped track files are copied next to the test binaries, so the path is built from
        // the base directory.
        string file = Path.Combine(AppContext.BaseDirectory, "Tracks", "Track_5.csv");
        double[] dist = new double[10000], x = new double[10000], z = new double[10000], sector = new double[10000];

        long n = TrackOutline.Read(file, dist, x, z, sector, out long s1, out long s2);

        Assert.Equal(334, n);
        Assert.Equal((1120L, 2230L), (s1, s2));
        Assert.Equal((0.0, 531.1, 0.0), (dist[0], x[0], z[0]));
        Assert.Equal((3330.0, 531.05, -7.0, 2.0), (dist[333], x[333], z[333], sector[333]));
    }

    [Fact]
    public void Comma_decimals_are_read_lines_that_are_no_point_skipped_and_the_arrays_never_overrun()
    {
        string file = Path.GetTempFileName();
        try
        {
            // The header, the empty line and the three-field line "50;1;2" yield no point. The
            // four valid lines compete for three slots.
            File.WriteAllLines(file, new[] { "dist;x;z;sector", "0;100,5;-200;0", "", "50;1;2", "150;3;4;1", "250;5;6;1", "350;7;8;2" });
            double[] dist = new double[3], x = new double[3], z = new double[3], sector = new double[3];

            long n = TrackOutline.Read(file, dist, x, z, sector, out long s1, out long s2);

            Assert.Equal(3, n);
            // Values come out as a hundredth of those in the file: 150 becomes 1.5 and 250 becomes
            // 2.5.
            Assert.Equal(new[] { 0, 1.5, 2.5 }, dist);
            Assert.Equal(1.005, x[0]);
            // s2 stays 0 because the line at 350 that starts sector 2 is not taken once the three
            // slots are full.
            Assert.Equal((1L, 0L), (s1, s2));
        }
        finally
        {
            // The temporary file is deleted even when an assertion fails.
            File.Delete(file);
        }
    }
}
