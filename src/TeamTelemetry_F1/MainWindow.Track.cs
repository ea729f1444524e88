using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace TeamTelemetry_F1
{
    public partial class MainWindow
    {
        /// <summary>File name of the saved map settings of a track (RaceTrack "save settings", read by LoadTrackSetup).</summary>
        public static string TrackSettingsFileName(int trackId) => "Track_Settings_" + trackId.ToString(CultureInfo.InvariantCulture) + ".csv";

        /// <summary>
        /// Loads the outline of a track into dist1 / trackX1 / trackZ1 / sector1 (and the rotated
        /// copies trackX1d / trackZ1d) for the race track map, plus its saved map settings.
        /// The outline is Tracks\Track_&lt;id&gt;.csv ("dist*100;x*100;z*100;sector" per line), taken
        /// from the user's Tracks folder when present there, else from the program folder.
        /// </summary>
        public static void LoadTrack(int trackId)
        {
            if (trackId < 0 || trackId >= _maxTracks)
            {
                return;
            }
            AllocateTrackArrays();

            string userFile = string.IsNullOrEmpty(pathTracks) ? null : Path.Combine(pathTracks, "Track_" + trackId.ToString(CultureInfo.InvariantCulture) + ".csv");
            string shippedFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tracks\\Track_" + trackId.ToString(CultureInfo.InvariantCulture) + ".csv");
            string file = userFile != null && File.Exists(userFile) ? userFile : shippedFile;

            try
            {
                if (File.Exists(file))
                {
                    m1_gesamt1 = TrackOutline.Read(file, dist1, trackX1, trackZ1, sector1, out long s1, out long s2);
                    m1_s1 = s1;
                    m1_s2 = s2;
                }
                else
                {
                    m1_gesamt1 = 0;
                    SimpleDebugText(DateTime.Now.ToString() + ": Track outline not found: " + file);
                }
                m1_gesamtBox = 0;
                LoadTrackSettings(trackId);

                // the map starts with the saved rotation; RaceTrack rotates again when its slider moves
                double rad = track_rotate[trackId] / 360.0 * 2 * Math.PI;
                for (int i = 0; i < m1_gesamt1; i++)
                {
                    trackX1d[i] = Math.Cos(rad) * trackX1[i] - Math.Sin(rad) * trackZ1[i];
                    trackZ1d[i] = Math.Sin(rad) * trackX1[i] + Math.Cos(rad) * trackZ1[i];
                }
                trackLoadedId = trackId;
            }
            catch (Exception ex)
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Track " + trackId.ToString() + " can't be loaded. Reason: " + ex.Message);
            }
        }

        /// <summary>
        /// The track's settings file in the Tracks folder (Track_Settings_&lt;id&gt;.csv, or the older
        /// name with the track name); null when there is none.
        /// </summary>
        public static string FindTrackSettingsFile(int trackId)
        {
            if (string.IsNullOrEmpty(pathTracks))
                return null;
            string file = Path.Combine(pathTracks, TrackSettingsFileName(trackId));
            if (!File.Exists(file) && mTrack != null && mTrack.TryGetValue(trackId, out string name))
            {
                // name written before the file name was unified
                file = Path.Combine(pathTracks, "Track_Settings_" + trackId.ToString(CultureInfo.InvariantCulture) + "_" + name + ".csv");
            }
            return File.Exists(file) ? file : null;
        }

        private static void AllocateTrackArrays()
        {
            if (dist1 == null) dist1 = new double[maxSample];
            if (trackX1 == null) trackX1 = new double[maxSample];
            if (trackZ1 == null) trackZ1 = new double[maxSample];
            if (trackX1d == null) trackX1d = new double[maxSample];
            if (trackZ1d == null) trackZ1d = new double[maxSample];
            if (sector1 == null) sector1 = new double[maxSample];
            if (distBox == null) distBox = new double[maxSample];
            if (trackBoxX == null) trackBoxX = new double[maxSample];
            if (trackBoxY == null) trackBoxY = new double[maxSample];
            if (trackBoxXd == null) trackBoxXd = new double[maxSample];
            if (trackBoxYd == null) trackBoxYd = new double[maxSample];
        }

        /// <summary>
        /// Saved map settings of the track (RaceTrack "save settings"): Rotate, Scale, X_delta,
        /// Y_delta, PitDuration, TrackInfo, TrackLength, TrackTyre, TrackBestLapTimes,
        /// TrackCircle, ShowTrackDescription. The label rows after "TrackDescription" belong to
        /// the map windows and are not read here.
        /// </summary>
        private static void LoadTrackSettings(int trackId)
        {
            string file = FindTrackSettingsFile(trackId);
            if (file == null)
                return;

            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default))
            {
                reader.ReadLine(); // header line
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] v = line.Split(';');
                    if (v.Length < 2)
                        continue;
                    if (v[0] == "TrackDescription")
                        break;
                    string val = v[1].Trim();
                    double.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out double number);
                    bool.TryParse(val, out bool isOn);
                    switch (v[0])
                    {
                        case "Rotate": track_rotate[trackId] = (int)Math.Round(number); break;
                        case "Scale": track_scale[trackId] = (int)Math.Round(number * 10); break;
                        case "X_delta": track_x[trackId] = (int)Math.Round(number); break;
                        case "Y_delta": track_y[trackId] = (int)Math.Round(number); break;
                        case "PitDuration": pitStopDur = (int)Math.Round(number); break;
                        case "TrackInfo": trackinfo = (int)Math.Round(number); break;
                        case "TrackLength": if (m_trackLength == 0) m_trackLength = (short)Math.Round(number); break;
                        case "TrackTyre": pTrackShowTyre = isOn; break;
                        case "TrackBestLapTimes": pTrackBestLapTimes = isOn; break;
                        case "TrackCircle": pTrackShowCircle = isOn; break;
                        case "ShowTrackDescription": pTrackShowDesc = isOn; break;
                    }
                }
            }
        }
    }
}
