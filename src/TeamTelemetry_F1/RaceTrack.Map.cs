using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Text;
using static TeamTelemetry_F1.MainWindow;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// The view of the race track window's map: its track descriptions (the label rows of the
    /// track settings file) and the zoom / rotation / origin a newly chosen track starts with.
    /// </summary>
    public partial class RaceTrack
    {
        /// <summary>
        /// Labels placed along the track (position on the outline, text, alignment L/R, offsets);
        /// written by "Save Track-Settings" and drawn on the map when "Description" is checked.
        /// The tab window keeps its own copy (TabWindow.myTrackDescSetup).
        /// </summary>
        public static ObservableCollection<RaceTrackDescription> myTrackDesc { get; set; } = new ObservableCollection<RaceTrackDescription>();

        /// <summary>
        /// Reads the track descriptions of a track from its settings file in the Tracks folder
        /// (Track_Settings_&lt;id&gt;.csv, or the older name with the track name) into myTrackDesc.
        /// A missing or unreadable file leaves the list empty.
        /// </summary>
        public static void LoadTrackDescriptions(int trackId)
        {
            myTrackDesc.Clear();
            string file = FindTrackSettingsFile(trackId);
            if (file == null)
            {
                return;
            }

            try
            {
                string[] lines;
                using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default))
                {
                    lines = reader.ReadToEnd().Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
                }
                foreach (RaceTrackDescription desc in TrackMapGeometry.ParseDescriptions(lines))
                {
                    myTrackDesc.Add(desc);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Track descriptions of track " + trackId.ToString() + " can't be read (" + ex.Message + ")");
            }
        }

        /// <summary>
        /// Puts the saved view of the chosen track on the map: rotation and zoom sliders
        /// (track_rotate, track_scale / 10), origin (track_x / track_y) and raster. A track without
        /// saved settings is fitted into the map. The description slider runs over the outline's
        /// samples. Also loads the track's descriptions.
        /// </summary>
        private void ApplyTrackMapView()
        {
            int id = m_trackId;
            f_raster = Math.Max(1, track_raster[id]);

            sld_curve.Minimum = 0;
            sld_curve.Maximum = Math.Max(0, m1_gesamt1 - 1);
            lb_trackMin.Content = "0";
            lb_trackMax.Content = sld_curve.Maximum.ToString("0", CultureInfo.InvariantCulture);

            LoadTrackDescriptions(id);

            if (track_scale[id] > 0)
            {
                zx_start = track_x[id];
                zy_start = track_y[id];
                f_scale = track_scale[id] / 100.0;
                sld_rotate.Value = Math.Clamp(track_rotate[id], sld_rotate.Minimum, sld_rotate.Maximum);
                sld_size.Value = Math.Clamp(track_scale[id] / 10.0, sld_size.Minimum, sld_size.Maximum);
            }
            else
            {
                sld_rotate.Value = Math.Clamp(track_rotate[id], sld_rotate.Minimum, sld_rotate.Maximum);
                RotateTrack(sld_rotate.Value);
                if (FitTrackMap(id, out double scale, out int zx, out int zy))
                {
                    zx_start = zx;
                    zy_start = zy;
                    f_scale = scale;
                    track_x[id] = zx;
                    track_y[id] = zy;
                    sld_size.Value = Math.Clamp(scale * 10, sld_size.Minimum, sld_size.Maximum);
                }
            }
        }
    }
}
