using System.Globalization;
using System.IO;
using System.Text;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Track outline file Tracks\Track_&lt;id&gt;.csv as RaceTrack and the setup tab draw it (also the
    /// format TabWindow.ConvertTrackData writes from a measurement). Touches no MainWindow field.
    /// </summary>
    public static class TrackOutline
    {
        /// <summary>
        /// Reads "dist*100;x*100;z*100;sector" lines (a ',' is taken as decimal point) into the
        /// arrays, in metres. s1 / s2 are the distances where sector 1 and sector 2 begin.
        /// Returns the number of points read.
        /// </summary>
        public static long Read(string file, double[] dist, double[] x, double[] z, double[] sector, out long s1, out long s2)
        {
            s1 = 0;
            s2 = 0;
            int j = 0;
            int oldSector = 0;
            using (var sr = new StreamReader(file, Encoding.UTF8))
            {
                string line;
                while ((line = sr.ReadLine()) != null && j < dist.Length)
                {
                    string[] v = line.Replace(',', '.').Split(';');
                    if (v.Length < 4
                        || !double.TryParse(v[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double d)
                        || !double.TryParse(v[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double px)
                        || !double.TryParse(v[2], NumberStyles.Float, CultureInfo.InvariantCulture, out double pz)
                        || !double.TryParse(v[3], NumberStyles.Float, CultureInfo.InvariantCulture, out double sec))
                    {
                        continue;
                    }
                    dist[j] = d / 100.0;
                    x[j] = px / 100.0;
                    z[j] = pz / 100.0;
                    sector[j] = sec;
                    int s = (int)sec;
                    if (s != oldSector && s == 1) s1 = (long)dist[j];
                    if (s != oldSector && s == 2) s2 = (long)dist[j];
                    oldSector = s;
                    j++;
                }
            }
            return j;
        }

    }
}
