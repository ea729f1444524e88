/*
 * Turns a session classification into semicolon-separated text and back. Write emits the header
 * pairs, then the Columns line, then one 30-field line per FinalClass row. Read walks the lines in
 * that order, collecting header pairs until the column line and then building one FinalClass per
 * long enough line. WriteFile and ReadFile add only the file, its folder and the UTF-8 encoding
 * around them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Result file of a session (Results\AutoSave\*.csv): "key;value" lines with the captions of
    /// the Finish window, then the column line starting with "Pos" and one line per FinalClass
    /// row. Finish.exportResults writes it, MainWindow.importFinish reads it back. No WPF and no
    /// MainWindow field is touched here.
    /// </summary>
    public static class FinishResultsCsv
    {
        /// <summary>
        /// Write's field list and Read's indexes 0..29 follow this order one to one, and Read uses
        /// its length 30 to find the column line and reject short rows.
        /// </summary>
        public static readonly string[] Columns =
        {
            "Pos", "Name", "Team", "Nation", "RaceNumber", "Gap", "Points", "BestLapTime", "PenaltyTime", "NumPenalty",
            "NumPitStops", "GridPos",
            "Tyres1", "TyresHist1", "Tyres2", "TyresHist2", "Tyres3", "TyresHist3", "Tyres4", "TyresHist4",
            "Tyres5", "TyresHist5", "Tyres6", "TyresHist6", "Tyres7", "TyresHist7", "Tyres8", "TyresHist8",
            "Status", "FastestLap",
        };

        /// <summary>
        /// Keeps a text inside one field: ';' becomes ',' and CR or LF become spaces, so a name
        /// "A;B" is written as "A,B" and read back that way; null becomes "".
        /// </summary>
        private static string T(string s) => s == null ? "" : s.Replace(";", ",").Replace("\r", " ").Replace("\n", " ");
        /// <summary>
        /// Image paths are stored as the text the Uri was created from.
        /// </summary>
        private static string U(Uri u) => u == null ? "" : T(u.OriginalString);
        private static string I(int v) => v.ToString(CultureInfo.InvariantCulture);

        private static Uri ToUri(string s)
        {
            // An empty field, or text Uri can't parse as relative or absolute, gives null instead
            // of an exception.
            if (string.IsNullOrEmpty(s)) return null;
            return Uri.TryCreate(s, UriKind.RelativeOrAbsolute, out Uri u) ? u : null;
        }

        /// <summary>
        /// Any field that isn't an invariant integer, including an empty one, reads as 0.
        /// </summary>
        private static int ToInt(string s) =>
            int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0;

        public static void Write(TextWriter w, IEnumerable<KeyValuePair<string, string>> header, IEnumerable<FinalClass> rows)
        {
            if (header != null)
            {
                foreach (var kv in header)
                {
                    w.WriteLine(T(kv.Key) + ";" + T(kv.Value));
                }
            }
            // Written even when there are no rows, so Read still finds where the table starts.
            w.WriteLine(string.Join(";", Columns));
            foreach (FinalClass r in rows)
            {
                var f = new List<string>
                {
                    I(r.DriverPos), T(r.DriverName), T(r.DriverTeam), U(r.DriverNation), I(r.DriverRaceNumber), T(r.DriverGap),
                    I(r.DriverPoints), T(r.DriverBestLapTime), I(r.DriverPenaltyTime), I(r.DriverNumPenalty),
                    I(r.DriverNumPitStops), I(r.DriverGridPos),
                    U(r.DriverTyres1), T(r.DriverTyresHist1), U(r.DriverTyres2), T(r.DriverTyresHist2),
                    U(r.DriverTyres3), T(r.DriverTyresHist3), U(r.DriverTyres4), T(r.DriverTyresHist4),
                    U(r.DriverTyres5), T(r.DriverTyresHist5), U(r.DriverTyres6), T(r.DriverTyresHist6),
                    U(r.DriverTyres7), T(r.DriverTyresHist7), U(r.DriverTyres8), T(r.DriverTyresHist8),
                    T(r.DriverStatus), r.IsFastestLap ? "1" : "0",
                };
                w.WriteLine(string.Join(";", f));
            }
        }

        /// <summary>Reads a result file; header receives the "key;value" lines before the column line.</summary>
        public static List<FinalClass> Read(TextReader reader, List<KeyValuePair<string, string>> header)
        {
            var rows = new List<FinalClass>();
            // Stays false while header lines are read; the first column line sets it for the rest
            // of the file.
            bool table = false;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.Length == 0) continue;
                string[] v = line.Split(';');
                if (!table)
                {
                    // A line counts as the column line only if its first field is exactly "Pos"
                    // and it has at least 30 fields; a shorter "Pos" line becomes a header pair.
                    if (v[0] == Columns[0] && v.Length >= Columns.Length)
                    {
                        table = true;
                    }
                    else if (header != null)
                    {
                        // Only the first two fields are kept; a line without ';' gives an empty
                        // value.
                        header.Add(new KeyValuePair<string, string>(v[0], v.Length > 1 ? v[1] : ""));
                    }
                    continue;
                }
                // Rows with fewer than 30 fields are dropped; fields beyond the 30th are ignored.
                if (v.Length < Columns.Length) continue;
                // Bad numbers become 0 and bad paths null, so one odd field doesn't fail the whole
                // read.
                rows.Add(new FinalClass
                {
                    DriverPos = ToInt(v[0]),
                    DriverName = v[1],
                    DriverTeam = v[2],
                    DriverNation = ToUri(v[3]),
                    DriverRaceNumber = ToInt(v[4]),
                    DriverGap = v[5],
                    DriverPoints = ToInt(v[6]),
                    DriverBestLapTime = v[7],
                    DriverPenaltyTime = ToInt(v[8]),
                    DriverNumPenalty = ToInt(v[9]),
                    DriverNumPitStops = ToInt(v[10]),
                    DriverGridPos = ToInt(v[11]),
                    DriverTyres1 = ToUri(v[12]), DriverTyresHist1 = v[13],
                    DriverTyres2 = ToUri(v[14]), DriverTyresHist2 = v[15],
                    DriverTyres3 = ToUri(v[16]), DriverTyresHist3 = v[17],
                    DriverTyres4 = ToUri(v[18]), DriverTyresHist4 = v[19],
                    DriverTyres5 = ToUri(v[20]), DriverTyresHist5 = v[21],
                    DriverTyres6 = ToUri(v[22]), DriverTyresHist6 = v[23],
                    DriverTyres7 = ToUri(v[24]), DriverTyresHist7 = v[25],
                    DriverTyres8 = ToUri(v[26]), DriverTyresHist8 = v[27],
                    DriverStatus = v[28],
                    IsFastestLap = v[29] == "1",
                });
            }
            return rows;
        }

        public static void WriteFile(string path, IEnumerable<KeyValuePair<string, string>> header, IEnumerable<FinalClass> rows)
        {
            string dir = Path.GetDirectoryName(path);
            // A bare file name gives an empty folder and nothing is created; otherwise a missing
            // folder is created first.
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            // false overwrites an earlier file; UTF8Encoding(true) writes a byte order mark.
            using (var w = new StreamWriter(path, false, new UTF8Encoding(true)))
            {
                Write(w, header, rows);
            }
        }

        public static List<FinalClass> ReadFile(string path, List<KeyValuePair<string, string>> header)
        {
            // true lets a byte order mark, such as the one WriteFile writes, choose the encoding;
            // without one the text is read as UTF-8.
            using (var r = new StreamReader(path, Encoding.UTF8, true))
            {
                return Read(r, header);
            }
        }
    }
}
