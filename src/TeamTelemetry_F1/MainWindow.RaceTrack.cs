using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// The track map of the race track window (RaceTrack) and of the tab window's track tab: the
    /// outline on myCanvasRaceTrack, and on myCanvasRaceTrackPosition the layer of the track
    /// descriptions and the description cursor. The cars on that layer are drawn by the
    /// RaceTrackUpdater through RenderRaceTrackFromSnapshot, with the same projection
    /// (zx_start / zy_start, f_scale, track_flip).
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>Size of the map canvases of the race track window and the track tab.</summary>
        private const double TrackMapCanvasSize = 500;

        private static readonly Brush s_trackSector1Brush = Brushes.Red;
        private static readonly Brush s_trackSector2Brush = Brushes.Green;
        private static readonly Brush s_trackSector3Brush = new SolidColorBrush(Color.FromRgb(251, 202, 20));

        /// <summary>Draws the outline of the loaded track on the race track window's map.</summary>
        public static void DrawRaceTrackWindow(int mTrackNumber)
        {
            if (windowRaceTrack == null)
            {
                return;
            }
            DrawTrackOutline(windowRaceTrack.myCanvasRaceTrack, mTrackNumber);
        }

        /// <summary>
        /// Draws the outline of the loaded track on the tab window's track tab, in the view (zoom,
        /// rotation, drag) of the race track window.
        /// </summary>
        public static void DrawRaceTrackTab(int mTrackNumber)
        {
            if (windowTab == null || windowTab.myCanvasRaceTrack == null)
            {
                return;
            }
            DrawTrackOutline(windowTab.myCanvasRaceTrack, mTrackNumber);
        }

        /// <summary>
        /// Redraws the position layer of the race track window: the track descriptions (when
        /// shown) and the cursor of the description slider (when trackDesc asks for it). While
        /// telemetry arrives, the RaceTrackUpdater redraws this layer with the cars.
        /// </summary>
        public static void DrawRaceTrackWindowPosition(int mTrackNumber)
        {
            if (windowRaceTrack == null || windowRaceTrack.myCanvasRaceTrackPosition == null)
            {
                return;
            }

            var snapshot = new RaceTrackUpdater.RaceTrackSnapshot
            {
                NumCars = 0,
                Drivers = Array.Empty<RaceTrackUpdater.DriverDot>(),
                TrackInfo = trackinfo,
                ShowTyre = pTrackShowTyre,
            };
            FillTrackDescriptions(snapshot);
            RenderRaceTrackFromSnapshot(snapshot, windowRaceTrack.myCanvasRaceTrackPosition);
            showTrackDescFirstTime = false;
        }

        /// <summary>
        /// Puts the track descriptions of the race track window (RaceTrack.myTrackDesc, shown when
        /// pTrackShowDesc) and the description cursor (trackDescPosition, shown when trackDesc)
        /// into a track map snapshot, placed on the track with the map's projection. The
        /// RaceTrackUpdater's snapshot takes them from here as well.
        /// </summary>
        public static void FillTrackDescriptions(RaceTrackUpdater.RaceTrackSnapshot snapshot)
        {
            snapshot.ShowTrackDesc = pTrackShowDesc;
            snapshot.NumTrackDescriptions = 0;
            snapshot.TrackDescriptions = Array.Empty<RaceTrackUpdater.TrackDescriptionItem>();
            snapshot.ShowTrackDescCursor = false;

            double scale = TrackMapScale();
            if (scale <= 0 || trackX1d == null || trackZ1d == null || m1_gesamt1 <= 0)
            {
                return;
            }
            bool flip = TrackFlipped(m_trackId);

            if (pTrackShowDesc && RaceTrack.myTrackDesc != null && RaceTrack.myTrackDesc.Count > 0)
            {
                var items = new List<RaceTrackUpdater.TrackDescriptionItem>();
                foreach (RaceTrackDescription desc in RaceTrack.myTrackDesc)
                {
                    if (desc == null || desc.descPos < 0 || desc.descPos >= m1_gesamt1 || desc.descPos >= trackX1d.Length)
                    {
                        continue;
                    }
                    TrackMapGeometry.ToScreen(trackX1d[desc.descPos], trackZ1d[desc.descPos], flip, zx_start, zy_start, scale, out int px, out int py);
                    items.Add(new RaceTrackUpdater.TrackDescriptionItem
                    {
                        Text = desc.descText ?? "",
                        Alignment = desc.descAllignment,
                        ScreenX = px,
                        ScreenY = py,
                        OffsetX = desc.descOffsetX,
                        OffsetY = desc.descOffsetY,
                    });
                }
                snapshot.TrackDescriptions = items.ToArray();
                snapshot.NumTrackDescriptions = items.Count;
            }

            if (trackDesc && trackDescPosition >= 0 && trackDescPosition < m1_gesamt1 && trackDescPosition < trackX1d.Length)
            {
                TrackMapGeometry.ToScreen(trackX1d[trackDescPosition], trackZ1d[trackDescPosition], flip, zx_start, zy_start, scale, out int cx, out int cy);
                snapshot.ShowTrackDescCursor = true;
                snapshot.TrackDescCursorX = cx;
                snapshot.TrackDescCursorY = cy;
            }
        }

        /// <summary>
        /// Metres per pixel of the track maps: the race track window's zoom (f_scale, its size
        /// slider / 10). Before the zoom is set, the scale that fits the loaded track into the map
        /// is used (and becomes f_scale, with the origin zx_start / zy_start).
        /// </summary>
        private static double TrackMapScale()
        {
            if (f_scale > 0)
            {
                return f_scale;
            }
            if (FitTrackMap(m_trackId, out double scale, out int zx, out int zy))
            {
                f_scale = scale;
                zx_start = zx;
                zy_start = zy;
                return f_scale;
            }
            return 0;
        }

        /// <summary>
        /// Scale and origin that fit the loaded (rotated) outline of the track into the 500 x 500
        /// map with a margin of 20 pixels.
        /// </summary>
        public static bool FitTrackMap(int mTrackNumber, out double scale, out int zx, out int zy)
        {
            scale = 0;
            zx = 0;
            zy = 0;
            if (trackX1d == null || trackZ1d == null || m1_gesamt1 <= 1)
            {
                return false;
            }

            double minX = double.MaxValue, maxX = double.MinValue, minZ = double.MaxValue, maxZ = double.MinValue;
            long n = Math.Min(m1_gesamt1, trackX1d.Length);
            for (int i = 0; i < n; i++)
            {
                minX = Math.Min(minX, trackX1d[i]);
                maxX = Math.Max(maxX, trackX1d[i]);
                minZ = Math.Min(minZ, trackZ1d[i]);
                maxZ = Math.Max(maxZ, trackZ1d[i]);
            }
            return TrackMapGeometry.Fit(minX, maxX, minZ, maxZ, TrackFlipped(mTrackNumber), TrackMapCanvasSize, TrackMapCanvasSize, 20, out scale, out zx, out zy);
        }

        private static bool TrackFlipped(int mTrackNumber)
        {
            return track_flip != null && mTrackNumber >= 0 && mTrackNumber < track_flip.Length && track_flip[mTrackNumber];
        }

        /// <summary>
        /// The outline of the loaded track (trackX1d / trackZ1d, rotated by RaceTrack.RotateTrack)
        /// on a map canvas: one line per sector (sector1: 0, 1, 2 in red, green and yellow, each
        /// starting where the previous one ends), closed back to the start, and the pit lane
        /// (trackBoxXd / trackBoxYd) on top. Every f_raster-th sample is drawn.
        /// </summary>
        private static void DrawTrackOutline(Canvas canvas, int mTrackNumber)
        {
            if (canvas == null)
            {
                return;
            }
            canvas.Children.Clear();

            double scale = TrackMapScale();
            if (scale <= 0 || trackX1d == null || trackZ1d == null || m1_gesamt1 <= 1)
            {
                return;
            }

            bool flip = TrackFlipped(mTrackNumber);
            int step = Math.Max(1, f_raster);
            long count = Math.Min(m1_gesamt1, trackX1d.Length);

            var sectors = new[] { new PointCollection(), new PointCollection(), new PointCollection() };
            int current = -1;
            System.Windows.Point last = default;
            for (int j = 0; j < count; j += step)
            {
                int sector = sector1 != null && j < sector1.Length ? (int)Math.Clamp(sector1[j], 0, 2) : 0;
                TrackMapGeometry.ToScreen(trackX1d[j], trackZ1d[j], flip, zx_start, zy_start, scale, out int px, out int py);
                var point = new System.Windows.Point(px, py);
                if (sector != current && current >= 0)
                {
                    // the next sector starts at the last point of the previous one, so the
                    // coloured parts join without a gap
                    sectors[sector].Add(last);
                }
                current = sector;
                sectors[sector].Add(point);
                last = point;
            }

            // close the outline back to sample 1, as Widget5 does
            TrackMapGeometry.ToScreen(trackX1d[1], trackZ1d[1], flip, zx_start, zy_start, scale, out posx_old, out posy_old);
            if (current >= 0)
            {
                sectors[current].Add(new System.Windows.Point(posx_old, posy_old));
            }

            var pitLane = new PointCollection();
            long countBox = trackBoxXd == null || trackBoxYd == null ? 0 : Math.Min(m1_gesamtBox, Math.Min(trackBoxXd.Length, trackBoxYd.Length));
            for (int j = 0; j < countBox; j += step)
            {
                TrackMapGeometry.ToScreen(trackBoxXd[j], trackBoxYd[j], flip, zx_start, zy_start, scale, out int px, out int py);
                pitLane.Add(new System.Windows.Point(px, py));
            }

            Brush[] brushes = { s_trackSector1Brush, s_trackSector2Brush, s_trackSector3Brush };
            for (int s = 0; s < sectors.Length; s++)
            {
                if (sectors[s].Count > 1)
                {
                    canvas.Children.Add(new Polyline { Points = sectors[s], Stroke = brushes[s], StrokeThickness = 6 });
                }
            }
            if (pitLane.Count > 1)
            {
                canvas.Children.Add(new Polyline { Points = pitLane, Stroke = Brushes.DarkGray, StrokeThickness = 3 });
            }
        }
    }
}
