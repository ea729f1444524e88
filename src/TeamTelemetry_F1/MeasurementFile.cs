using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Lap measurement file, format "Measurement Format;V5.2", as the loaders read it
    /// (TabWindow.LoadMeasurement reads the header and setup lines in a fixed order and then one
    /// telemetry row per line with 62 fields; the CSV/XLSX export reads the same file by its
    /// keywords "Measurement Format", "Setup Name" and "LapStart"). Values are written
    /// with invariant culture. This class touches no MainWindow field.
    /// </summary>
    public static class MeasurementFile
    {
        public const string FormatVersion = "V5.2";

        /// <summary>Number of fields of one telemetry row (V5.2: V5.1 plus overtakeActive).</summary>
        public const int ChannelCount = 62;

        /// <summary>Names of the 62 channels, in row order (the loader's arr[0] … arr[61]).</summary>
        public static readonly string[] ChannelNames =
        {
            "LapDistance", "LapTime", "EngineRPM", "Gear", "Speed", "Throttle", "Brake", "WorldX", "WorldZ", "Sector",
            "SuspPosRL", "SuspPosRR", "SuspPosFL", "SuspPosFR", "SuspVelRL", "SuspVelRR", "SuspVelFL", "SuspVelFR",
            "gLat", "gLon", "gVert", "Yaw", "Pitch", "Roll",
            "TyreSurfaceTempRL", "TyreSurfaceTempRR", "TyreSurfaceTempFL", "TyreSurfaceTempFR",
            "TyreInnerTempRL", "TyreInnerTempRR", "TyreInnerTempFL", "TyreInnerTempFR",
            "BrakeTempRL", "BrakeTempRR", "BrakeTempFL", "BrakeTempFR",
            "WheelSlipRL", "WheelSlipRR", "WheelSlipFL", "WheelSlipFR", "Steer", "AirTemp",
            "WheelSpeedRL", "WheelSpeedRR", "WheelSpeedFL", "WheelSpeedFR",
            "TyrePressureRL", "TyrePressureRR", "TyrePressureFL", "TyrePressureFR", "ErsDeployed",
            "TyreWearRL", "TyreWearRR", "TyreWearFL", "TyreWearFR", "DRS",
            "EnginePowerICE", "EnginePowerMGUK", "ErsStoreEnergy", "ErsDeployMode", "ErsHarvestedThisLapMGUK", "OvertakeActive",
        };

        /// <summary>Header of one lap (lines 2-15 of the file).</summary>
        public class Header
        {
            public string Track = "";
            public string Date = "";
            public string Weather = "";
            public int AirTemp;
            public int TrackTemp;
            public string Car = "";
            public int LapNumber;
            public string LapTime = "";
            public bool LapValid = true;
            public double Sector1;
            public double Sector2;
            public double Sector3;
            /// <summary>Long tyre name; the loader looks it up in MainWindow.mTyreLong.</summary>
            public string Tyre = "";
            /// <summary>Compound name; the loader looks it up in MainWindow.mTyreCompound.</summary>
            public string TyreCompound = "";
            public int SessionType;
            public string Session = "";
            public int TrackId;
        }

        /// <summary>Car setup block, in the order of the setup CSV export.</summary>
        public class Setup
        {
            public string Name = "";
            public int FrontWing, RearWing, OnThrottle, OffThrottle, EngineBraking;
            public double FrontCamber, RearCamber, FrontToe, RearToe;
            public int FrontSuspension, RearSuspension, FrontAntiRollBar, RearAntiRollBar;
            public int FrontRideHeight, RearRideHeight, BrakePressure, BrakeBias;
            public double FrontRightTyrePressure, FrontLeftTyrePressure, RearRightTyrePressure, RearLeftTyrePressure;
            public int Ballast;
            public int FuelLoad;
            public string Comment = "";
        }

        private static string F(double v) => v.ToString("0.######", CultureInfo.InvariantCulture);
        private static string I(int v) => v.ToString(CultureInfo.InvariantCulture);

        /// <summary>Keeps ';' and line breaks out of a text value.</summary>
        public static string Clean(string s)
        {
            if (string.IsNullOrEmpty(s)) return "";
            return s.Replace(";", ",").Replace("\r", " ").Replace("\n", " ").Replace("\t", " ");
        }

        /// <summary>
        /// Writes one lap: header, setup block, "LapStart;lap;sessionType", a channel name line
        /// and the rows (each exactly 62 values) up to the end of the file.
        /// </summary>
        public static void Write(TextWriter w, Header h, Setup s, IEnumerable<double[]> rows)
        {
            w.WriteLine("Measurement Format;" + FormatVersion);
            w.WriteLine("Track;" + Clean(h.Track));
            w.WriteLine("Date;" + Clean(h.Date));
            w.WriteLine("Weather;" + Clean(h.Weather));
            w.WriteLine("AirTemp;" + I(h.AirTemp));
            w.WriteLine("TrackTemp;" + I(h.TrackTemp));
            w.WriteLine("Car;" + Clean(h.Car));
            w.WriteLine("LapNumber;" + I(h.LapNumber));
            w.WriteLine("LapTime;" + Clean(h.LapTime));
            w.WriteLine("LapValid;" + (h.LapValid ? "valid" : "invalid"));
            w.WriteLine("S1;" + h.Sector1.ToString("0.000", CultureInfo.InvariantCulture));
            w.WriteLine("S2;" + h.Sector2.ToString("0.000", CultureInfo.InvariantCulture));
            w.WriteLine("S3;" + h.Sector3.ToString("0.000", CultureInfo.InvariantCulture));
            w.WriteLine("Tyre;" + Clean(h.Tyre));
            w.WriteLine("TyreCompound;" + Clean(h.TyreCompound));
            // setup block: the loader skips the first two lines (name and date)
            w.WriteLine("Setup Name;" + Clean(s.Name));
            w.WriteLine("Setup Date;" + Clean(h.Date));
            w.WriteLine("Front Wing Aero;" + I(s.FrontWing));
            w.WriteLine("Rear Wing Aero;" + I(s.RearWing));
            w.WriteLine("Differential Adjustment On Throttle;" + I(s.OnThrottle));
            w.WriteLine("Differential Adjustment Off Throttle;" + I(s.OffThrottle));
            w.WriteLine("Engine Braking;" + I(s.EngineBraking));
            w.WriteLine("Front Camber;" + s.FrontCamber.ToString("0.00", CultureInfo.InvariantCulture));
            w.WriteLine("Rear Camber;" + s.RearCamber.ToString("0.00", CultureInfo.InvariantCulture));
            w.WriteLine("Front Toe;" + s.FrontToe.ToString("0.00", CultureInfo.InvariantCulture));
            w.WriteLine("Rear Toe;" + s.RearToe.ToString("0.00", CultureInfo.InvariantCulture));
            w.WriteLine("Front Suspension;" + I(s.FrontSuspension));
            w.WriteLine("Rear Suspension;" + I(s.RearSuspension));
            w.WriteLine("Front Anti-Roll Bar;" + I(s.FrontAntiRollBar));
            w.WriteLine("Rear Anti-Roll Bar;" + I(s.RearAntiRollBar));
            w.WriteLine("Front Ride Height;" + I(s.FrontRideHeight));
            w.WriteLine("Rear Ride Height;" + I(s.RearRideHeight));
            w.WriteLine("Brake Pressure;" + I(s.BrakePressure));
            w.WriteLine("Front Brake Bias;" + I(s.BrakeBias));
            w.WriteLine("Front Right Tyre Pressure;" + F(s.FrontRightTyrePressure));
            w.WriteLine("Front Left Tyre Pressure;" + F(s.FrontLeftTyrePressure));
            w.WriteLine("Rear Right Tyre Pressure;" + F(s.RearRightTyrePressure));
            w.WriteLine("Rear Left Tyre Pressure;" + F(s.RearLeftTyrePressure));
            w.WriteLine("Ballast;" + I(s.Ballast));
            w.WriteLine("Fuel Load;" + I(s.FuelLoad));
            w.WriteLine("Setup Comment;" + Clean(s.Comment));
            // two lines of V4.3 and newer
            w.WriteLine("Session;" + Clean(h.Session));
            w.WriteLine("TrackId;" + I(h.TrackId));
            // the loader skips the next two lines (V4.3 and newer)
            w.WriteLine("LapStart;" + I(h.LapNumber) + ";" + I(h.SessionType));
            w.WriteLine(string.Join(";", ChannelNames));
            var sb = new StringBuilder(1024);
            foreach (double[] row in rows)
            {
                sb.Clear();
                for (int c = 0; c < ChannelCount; c++)
                {
                    if (c > 0) sb.Append(';');
                    double v = (row != null && c < row.Length) ? row[c] : 0.0;
                    if (double.IsNaN(v) || double.IsInfinity(v)) v = 0.0;
                    sb.Append(v.ToString("0.######", CultureInfo.InvariantCulture));
                }
                w.WriteLine(sb.ToString());
            }
            // no "LapEnd" line: LoadMeasurement / LoadCompMeasurement read every line up to the end of
            // the file as a sample (a one-field line still counts), and the exports do without it
        }

        /// <summary>Writes the file (UTF-8) and returns its path.</summary>
        public static string WriteFile(string path, Header h, Setup s, IEnumerable<double[]> rows)
        {
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            using (var w = new StreamWriter(path, false, new UTF8Encoding(false)))
            {
                Write(w, h, s, rows);
            }
            return path;
        }

        /// <summary>Compresses "x.csv" to "x.csv.gz" (the name the loaders look for) and deletes the plain file.</summary>
        public static string Compress(string path)
        {
            string gz = path + ".gz";
            using (FileStream input = File.OpenRead(path))
            using (FileStream output = File.Create(gz))
            using (var zip = new GZipStream(output, CompressionMode.Compress))
            {
                input.CopyTo(zip);
            }
            File.Delete(path);
            return gz;
        }

        /// <summary>
        /// File name "yyyyMMdd_HHmmss_Lap<lap>_<session>_<track>.csv". The track name comes last,
        /// right before the extension, since the loader takes the track from there.
        /// </summary>
        public static string FileName(DateTime time, int lap, string session, string track)
        {
            return time.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture) + "_Lap" + lap.ToString(CultureInfo.InvariantCulture)
                + "_" + SafeName(session) + "_" + SafeName(track) + ".csv";
        }

        private static string SafeName(string s)
        {
            if (string.IsNullOrEmpty(s)) return "";
            foreach (char c in Path.GetInvalidFileNameChars())
                s = s.Replace(c, '-');
            return s.Replace('.', '-').Replace('\\', '-').Replace('/', '-');
        }
    }
}
