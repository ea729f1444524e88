/*
 * Code-behind for a WPF window that shows one track map and lets the user pick the track, rotate,
 * scale and drag it, resample its points and save per-track settings. Nearly all state lives in
 * MainWindow statics imported with using static, so every change here is shared with the other
 * views that this window redraws (the tab map and windowRace5). Choosing a track runs LoadTrack,
 * then TrackMapLayoutUpdate, which clears the drag offsets, rotates the points, redraws, and fills
 * the labels from trackInformation and optional lap-time lookups. A drag builds the origin
 * zx_start/zy_start from the saved track_x/track_y plus the current drag (MouseX/MouseY) plus
 * earlier drags (MouseXS/MouseYS), and SaveSettings_Click folds that origin back into
 * track_x/track_y. The window is only hidden on close, so one instance is reused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using static TeamTelemetry_F1.MainWindow;

namespace TeamTelemetry_F1
{    
    public partial class RaceTrack : Window
    {
        /// <summary>
        /// Number of one-metre points the last MOptimizer call produced; both optimize handlers use
        /// it as their write-loop bound, so MOptimizer must run first.
        /// </summary>
        private int _newDistance;
        /// <summary>
        /// Canvas position where the current drag began; _tPoint holds the same coordinates and is
        /// what MouseMove measures against.
        /// </summary>
        private System.Windows.Point _referencePoint;
        private System.Windows.Point _tPoint;
        /// <summary>
        /// Non-null only between MouseDown and MouseUp, which is how MouseMove tells a drag from
        /// plain hovering.
        /// </summary>
        private System.Windows.Point? _dragStart = null;

        /// <summary>
        /// Offset of the current drag from its start point, in whole pixels.
        /// </summary>
        private int _deltaMouseX;
        private int _deltaMouseY;
        /// <summary>
        /// Set by MouseMove during a drag, so MouseUp adds the offset only when the pointer really
        /// moved.
        /// </summary>
        private bool _dragMoved;
        /// <summary>
        /// MouseX/MouseY hold the offset of the drag in progress; MouseXS/MouseYS add up finished
        /// drags since the last save or track change.
        /// </summary>
        public static int MouseX = 0;
        public static int MouseY = 0;
        public static int MouseXS = 0;
        public static int MouseYS = 0;

        /// <summary>
        /// Tracks whether the setup panel is open, so the toggle button knows which way to animate;
        /// the hover handlers keep it in step.
        /// </summary>
        private bool showRaceTracksettings = false;

        public RaceTrack()
        {
            InitializeComponent();
        }        

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Restores the task slider and pit-stop checkbox from the shared settings each time
            // the window loads.
            sld_Task.Value = pRaceTrackTask;
            chk_pitStop.IsChecked = pPitStopSim;
        }

        /// <summary>
        /// hide window on closed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closed(object sender, EventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the close keeps this window object alive so it can be shown again; it is
            // only hidden.
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
            pRaceTrack = false;
            // The updater is stopped only when pTabTrackMap and pWidget5 are both false as well.
            if (!pTabTrackMap && !pWidget5)
            {
                raceTrackUpdater.Stop();
            }
        }        

        #region Track Selection
        private void cmb_track_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MainWindow.ShowPreferencesWindow(5);

            if (sender is ComboBox comboBox)
            {
                string? newValue = comboBox.SelectedItem as string;
                // Reverse lookup from display name to key; an unmatched or null name yields the
                // default pair, so key 0 is loaded.
                var result = trackDict.FirstOrDefault(x => x.Value == newValue);
                m_trackId = (byte)result.Key;
                LoadTrack((byte)result.Key);
                ApplyTrackMapView();
            }

            // Runs even when the sender is not a ComboBox, refreshing the layout for the current
            // m_trackId.
            TrackMapLayoutUpdate();
        }

        /// <summary>
        /// Clears the drag state first so offsets from the previous track don't carry over.
        /// RotateTrack then refreshes the rotated arrays before the draw calls run, and the
        /// controls and labels are synced afterwards.
        /// </summary>
        private void TrackMapLayoutUpdate()
        {
            _deltaMouseX = 0;
            _deltaMouseY = 0;
            _dragMoved = false;
            MouseX = 0;
            MouseXS = 0;
            MouseY = 0;
            MouseYS = 0;


            RotateTrack(sld_rotate.Value);
            DrawRaceTrackWindow(m_trackId);
            DrawRaceTrackWindowPosition(m_trackId);
            windowRace5?.DrawTrack(m_trackId);
            windowRace5?.DrawRaceTrackPosition(m_trackId);

            // Values outside 0–2 leave the radio buttons as they are; checking one raises its
            // Checked handler, which writes the same value back.
            switch (trackinfo)
            {
                case 0:
                    rb_none.IsChecked = true;
                    break;
                case 1:
                    rb_pen.IsChecked = true;
                    break;
                case 2:
                    rb_speed.IsChecked = true;
                    break;
            }

            // Setting IsChecked raises Checked/Unchecked only on a real change; for the best-lap
            // box that handler stores the same flag and calls this method once more.
            chk_TrackDesc.IsChecked = pTrackShowDesc;
            chk_CoT.IsChecked = pTrackShowCircle;
            chk_TrackTyre.IsChecked = pTrackShowTyre;
            chk_BestLapTimes.IsChecked = pTrackBestLapTimes;

            // Placeholder texts; the database block below overwrites them or clears them all.
            if (pTrackBestLapTimes)
            {
                lb_Race.Content = "Race";
                lb_Qualifying.Content = "Qualifying";
                lb_PersonalBestQ.Content = "Personal Best Time: n.a.";
                lb_PersonalBestRace.Content = "Personal Best Time: n.a.";
                lb_FriendBestQ.Content = "Friends Best Time: n.a.";
                lb_FriendBestRace.Content = "Friends Best Time: n.a.";
            }
            else
            {
                lb_Race.Content = "";
                lb_Qualifying.Content = "";
                lb_PersonalBestQ.Content = "";
                lb_PersonalBestRace.Content = "";
                lb_FriendBestQ.Content = "";
                lb_FriendBestRace.Content = "";
            }

            // Column 7 is read as metres, as the label below shows; empty text gives 0, and
            // non-numeric text or values over 32767 make Convert.ToInt16 throw.
            var lookuptrackLength = trackInformation[m_trackId, 7];

            if (!string.IsNullOrEmpty(lookuptrackLength))
            {
                m_trackLength = Convert.ToInt16(lookuptrackLength);
            }
            else
            {
                m_trackLength = 0;
            }

            // Column 8 gives the pit-stop duration, with 0 when the cell is empty.
            var lookuppitStopDur = trackInformation[m_trackId, 8];

            if (!string.IsNullOrEmpty(lookuppitStopDur))
            {
                pitStopDur = Convert.ToInt16(lookuppitStopDur);
                tb_pitStopDur.ToolTip = pitStopDur.ToString("0");
            }
            else
            {
                pitStopDur = 0;
                tb_pitStopDur.ToolTip = pitStopDur.ToString("0");
            }
            // Setting Text raises tb_pitStopDur_TextChanged, which parses it back and mirrors it
            // to the tab window.
            tb_pitStopDur.Text = pitStopDur.ToString();

            // Divides by 1609.34 metres per mile, so 5000 m shows as 3.1 miles; columns 0 and 3
            // supply the lap count and corner count.
            windowRaceTrack.lb_trackLength.Content = "Track length " + m_trackLength.ToString("0") + " m / " + (Convert.ToDouble(m_trackLength)/1609.34).ToString("0.0") 
                                                     + " miles / Laps: " + trackInformation[m_trackId, 0] + " (100% Race) / Corners (L/R): " + 
                                                     trackInformation[m_trackId, 3];

            // Column 4 is an index into mFlag for the nation image; columns 1 and 2 form the name
            // line.
            int j = Convert.ToInt16(trackInformation[m_trackId, 4]);
            windowRaceTrack.imgNation.Source = new BitmapImage(mFlag[j]);
            windowRaceTrack.lbTrackName.Content = trackInformation[m_trackId, 1] + " / " + trackInformation[m_trackId, 2];

            // Lap times are looked up only with both the database and the option on; otherwise
            // every label, placeholders included, is emptied.
            if (pDatabase && pTrackBestLapTimes)
            {
                var dbdata = LookupFastLap(m_trackId, (int)SessionTypesEnum.QUALIFY);
                lb_PersonalBestQ.Content = "Personal Best " + dbdata.Team + " " + dbdata.Driver + " " + dbdata.LapTime;

                var dbdataFriend = LookupFriendFastLap(m_trackId, (int)SessionTypesEnum.QUALIFY);
                lb_FriendBestQ.Content = "Friends Best " + dbdataFriend.Team + " " + dbdataFriend.Driver + " " + dbdataFriend.LapTime;

                var dbdataR = LookupFastLap(m_trackId, (int)SessionTypesEnum.RACE);
                lb_PersonalBestRace.Content = "Personal Best " + dbdataR.Team + " " + dbdataR.Driver + " " + dbdataR.LapTime;

                var dbdataFriendR = LookupFriendFastLap(m_trackId, (int)SessionTypesEnum.RACE);
                lb_FriendBestRace.Content = "Friends Best " + dbdataFriendR.Team + " " + dbdataFriendR.Driver + " " + dbdataFriendR.LapTime;
            }
            else
            {
                lb_Qualifying.Content = "";
                lb_Race.Content = "";
                lb_PersonalBestRace.Content = "";
                lb_PersonalBestQ.Content = "";
                lb_FriendBestRace.Content = "";
                lb_FriendBestQ.Content = "";
            }
        }

        /// <summary>
        /// Fills the box with the names from trackDict. Setting SelectedIndex raises
        /// SelectionChanged, which loads that track.
        /// </summary>
        private void cmb_track_Loaded(object sender, RoutedEventArgs e)
        {
            var values = new List<String>();
            values.AddRange(trackDict.Values);

            if (sender is ComboBox cmb)
            {
                cmb.ItemsSource = values;
                // the track of the running session (m_trackId), else the first one
                cmb.SelectedIndex = Math.Max(0, values.IndexOf(trackDict.TryGetValue(m_trackId, out string current) ? current : null));
            }
        }

        /// <summary>
        /// Marks the input handled, so it is dropped, whenever the typed text has any character
        /// other than 0–9; a minus sign or decimal point can't be typed.
        /// </summary>
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void tb_pitStopDur_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Empty or non-numeric text leaves pitStopDur as it was.
            if (int.TryParse(tb_pitStopDur.Text, out int dur))
            {
                pitStopDur = (int)Convert.ToDouble(dur);

                // Mirrors the value into the tab window's box when that window and its box exist.
                if (windowTab != null && windowTab.tb_pitStopDur != null)
                {
                    windowTab.tb_pitStopDur.Text = pitStopDur.ToString();
                }
            }
        }
        /// <summary>
        /// The text box is written first. Its handler sets the slider to that whole number, so 45.6
        /// shows as "46" and the slider snaps to 46, raising this handler once more with matching
        /// text. Then every view is redrawn from the new rotation.
        /// </summary>
        private void Sld_rotate_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            tb_rotation.Text = sld_rotate.Value.ToString("0");
            RotateTrack(sld_rotate.Value);
            DrawRaceTrackWindow(m_trackId);
            DrawRaceTrackTab(m_trackId);
            windowRace5?.DrawTrack(m_trackId);

            // Both flags are set before the position drawing below, which runs after them.
            trackDesc = true;
            showTrackDescFirstTime = true;

            DrawRaceTrackWindowPosition(m_trackId);
        }

        /// <summary>
        /// Converts degrees to radians (90 gives π/2) and applies the 2-D rotation matrix. Each
        /// call starts again from the unrotated source arrays, so rotations never build up; at 90°
        /// the point (1, 0) becomes (0, 1). The centre line (X1/Z1) and box arrays are both rotated
        /// over the first m1_gesamt1 entries.
        /// </summary>
        public void RotateTrack(double value)
        {
            trackRotate = (value / 360) * 2 * Math.PI; // in Rad

            for (int i = 0; i < m1_gesamt1; i++)
            {
                trackX1d[i] = Math.Cos(trackRotate) * trackX1[i] - Math.Sin(trackRotate) * trackZ1[i];
                trackZ1d[i] = Math.Sin(trackRotate) * trackX1[i] + Math.Cos(trackRotate) * trackZ1[i];
                trackBoxXd[i] = Math.Cos(trackRotate) * trackBoxX[i] - Math.Sin(trackRotate) * trackBoxY[i];
                trackBoxYd[i] = Math.Sin(trackRotate) * trackBoxX[i] + Math.Cos(trackRotate) * trackBoxY[i];
            }
        }

        /// <summary>
        /// Only whole numbers reach the slider, and the slider coerces them into its own
        /// Minimum–Maximum range.
        /// </summary>
        private void tb_rotationChanged(object sender, TextChangedEventArgs e)
        {
            if (int.TryParse(tb_rotation.Text, out var value))
            {
                sld_rotate.Value = Convert.ToDouble(value);
            }
        }


        /// <summary>
        /// f_scale is the slider value divided by 10, so 25 gives 2.5; the rest follows the
        /// rotation handler.
        /// </summary>
        private void Sld_size_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            tb_size.Text = sld_size.Value.ToString("0");
            f_scale = sld_size.Value / 10;
            RotateTrack(sld_rotate.Value);
            DrawRaceTrackWindow(m_trackId);
            DrawRaceTrackTab(m_trackId);
            windowRace5?.DrawTrack(m_trackId);

            trackDesc = true;
            showTrackDescFirstTime = true;

            DrawRaceTrackWindowPosition(m_trackId);
        }

        private void tb_sizeChanged(object sender, TextChangedEventArgs e)
        {
            if (int.TryParse(tb_size.Text, out var value))
            {
                this.sld_size.Value = Convert.ToDouble(value);
            }
        }

        
        /// <summary>
        /// Resamples the rotated arrays to one point per metre and writes "index;x;z" lines to
        /// Track_New_&lt;id&gt;, which has no extension. The results then replace the source
        /// arrays, so the stored source points already include the current rotation.
        /// </summary>
        private void Optimizer_Click(object sender, RoutedEventArgs e)
        {
            double[] trackOpt = new double[120000];
            double[] trackOpt2 = new double[120000];

            trackOpt = MOptimizer(MainWindow.trackX1d);
            trackOpt2 = MOptimizer(MainWindow.trackZ1d);

            var trackName = "Track_New_" + m_trackId.ToString();
            // Both MOptimizer calls set _newDistance from the same dist1 and m_trackLength, so the
            // two result arrays have the same length.
            var fileMeasure = Path.Combine(pathMeasString, trackName);

            if (Directory.Exists(pathMeasString))
            {
                Console.WriteLine("That path exists already.");           
            }
            else
            {
                _ = Directory.CreateDirectory(pathMeasString);
            }

            // Opened in overwrite mode, so an earlier file of the same name is replaced.
            var sw = new StreamWriter(fileMeasure);

            for (var n = 0; n < _newDistance; n++)
            {
                var pointLine = n.ToString() + ";" + trackOpt[n].ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + trackOpt2[n].ToString(System.Globalization.CultureInfo.InvariantCulture);

                sw.WriteLine(pointLine);
            
                // Distances become 0, 1, 2, … so a later resample sees exactly one sample per
                // metre.
                dist1[n] = n;
                trackX1[n] = trackOpt[n];
                trackZ1[n] = trackOpt2[n];
            }

            // Later rotation and drawing use only this many points.
            m1_gesamt1 = _newDistance;
            Console.WriteLine("Messung hat " + _newDistance.ToString() + " Meter Strecke.");
            sw.Close();
            DrawRaceTrackWindow(m_trackId);
        }
        /// <summary>
        /// Writes the track's settings file as "key;value" lines: a header with id and name, the
        /// view values, the display flags, "!Comment" lines, then one
        /// "pos;text;alignment;offsetX;offsetY" line per description. The in-memory arrays are
        /// updated only after the file is written and closed.
        /// </summary>
        private void SaveSettings_Click(object sender, RoutedEventArgs e)
        {
            var trackName = TrackSettingsFileName(m_trackId);

            var fileMeasure = Path.Combine(pathTracks, trackName);

            if (Directory.Exists(pathTracks))
            {
                Console.WriteLine("That path exists already.");
            }
            else
            {
                _ = Directory.CreateDirectory(pathTracks);
            }

            try

            {
                var sw = new StreamWriter(fileMeasure, false, System.Text.Encoding.Default);

                var data = "Settings for Track-ID " + m_trackId.ToString() + " " + mTrack[m_trackId] + ";" + m_trackId.ToString();

                sw.WriteLine(data);

                // Doubles are written in invariant culture so the decimal point is always '.',
                // whatever the system locale.
                data = "Rotate;" + this.sld_rotate.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                sw.WriteLine(data);

                data = "Scale;" + this.sld_size.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                sw.WriteLine(data);

                data = "X_delta;" + zx_start.ToString();
                sw.WriteLine(data);

                data = "Y_delta;" + zy_start.ToString();
                sw.WriteLine(data);

                data = "PitDuration;" + pitStopDur.ToString();
                sw.WriteLine(data);

                data = "TrackInfo;" + trackinfo.ToString();
                sw.WriteLine(data);

                data = "TrackLength;" + m_trackLength.ToString();
                sw.WriteLine(data);

                // bool.ToString writes these flags as "True" or "False".
                data = "TrackTyre;" + pTrackShowTyre.ToString();
                sw.WriteLine(data);

                data = "TrackBestLapTimes;" + pTrackBestLapTimes.ToString();
                sw.WriteLine(data);

                data = "TrackCircle;" + pTrackShowCircle.ToString();
                sw.WriteLine(data);

                data = "ShowTrackDescription;" + pTrackShowDesc.ToString();
                sw.WriteLine(data);

                data = "!Comment: to add items to TrackDescription use the following format;";
                sw.WriteLine(data);

                data = "track_position; description; allignment (L/R); x_offset; y_offset";
                sw.WriteLine(data);

                data = "!Comment:Add items under TrackDescription";
                sw.WriteLine(data);

                data = "TrackDescription;";
                sw.WriteLine(data);

                if (myTrackDesc.Count > 0)
                {
                    for (var n = 0; n < myTrackDesc.Count; n++)
                    {
                        data = myTrackDesc[n].descPos.ToString() + ";" + myTrackDesc[n].descText + ";" + myTrackDesc[n].descAllignment + ";" + myTrackDesc[n].descOffsetX.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + myTrackDesc[n].descOffsetY.ToString(System.Globalization.CultureInfo.InvariantCulture);

                        sw.WriteLine(data);
                    }
                }
                sw.Close();
                // Convert.ToInt16 rounds to the nearest whole number, with halves going to the
                // even one; the scale is stored times 10, so slider 25 saves 250.
                track_rotate[m_trackId] = Convert.ToInt16(sld_rotate.Value);
                track_scale[m_trackId] = Convert.ToInt16(sld_size.Value) * 10;
                track_x[m_trackId] = zx_start;
                track_y[m_trackId] = zy_start;
                // the finished drags are part of the saved origin now
                MouseXS = 0;
                MouseYS = 0;
            }
            catch
            {
                // Any exception here, such as the file being locked, ends up in this message, and
                // the in-memory arrays stay unchanged.
                MessageBox.Show("Can't write settings. Is it open somewhere?");
                return;
            }
        }

        /// <summary>
        /// Records the start point and captures the mouse, so move and up events keep coming even
        /// when the pointer leaves the canvas.
        /// </summary>
        private void MyCanvasRaceTrack_MouseDown(object sender, MouseButtonEventArgs e)
        {
            UIElement element = (UIElement)sender;
            _referencePoint = e.GetPosition(myCanvasRaceTrack);
            _tPoint = new System.Windows.Point(_referencePoint.X, _referencePoint.Y);
            _dragStart = _tPoint;
            element.CaptureMouse();
        }

        private void MyCanvasRaceTrack_MouseUp(object sender, MouseButtonEventArgs e)
        {
            UIElement element = (UIElement)sender;
            _dragStart = null;
            element.ReleaseMouseCapture();

            // A click with no movement adds nothing; otherwise the offset left over from the
            // previous drag would be added a second time.
            if (_dragMoved)
            {
                MouseXS = MouseXS + _deltaMouseX;
                MouseYS = MouseYS + _deltaMouseY;
                MouseX = 0;
                MouseY = 0;
                _dragMoved = false;
            }             
        }

        private void MyCanvasRaceTrack_MouseMove(object sender, MouseEventArgs e)
        {
            if (_dragStart != null)
            {
                System.Windows.Point currentPoint = e.GetPosition(myCanvasRaceTrack);
                // The offset is current minus start, truncated before negation: a start at (100,
                // 50) and a pointer at (130.7, 40.2) give X = 30 and Y = -9.
                _deltaMouseX = (int)(_tPoint.X - currentPoint.X) * -1;
                _deltaMouseY = (int)(_tPoint.Y - currentPoint.Y) * -1;

                MouseX = _deltaMouseX;
                MouseY = _deltaMouseY;
                _dragMoved = true;

                // The origin is the saved position plus this drag plus all earlier unsaved drags,
                // and every view redraws on each move.
                zx_start = track_x[m_trackId] + MouseX + MouseXS;
                zy_start = track_y[m_trackId] + MouseY + MouseYS;

                DrawRaceTrackWindow(m_trackId);
                DrawRaceTrackTab(m_trackId);
                windowRace5?.DrawTrack(m_trackId);
                DrawRaceTrackWindowPosition(m_trackId);
            }
        }

        /// <summary>
        /// trackinfo 0, 1 and 2 match rb_none, rb_pen and rb_speed, the same mapping
        /// TrackMapLayoutUpdate uses to check them.
        /// </summary>
        private void Rb_none_Checked(object sender, RoutedEventArgs e)
        {           
            trackinfo = 0;
        }

        private void Rb_pen_Checked(object sender, RoutedEventArgs e)
        {
            trackinfo = 1;
        }

        private void Rb_speed_Checked(object sender, RoutedEventArgs e)
        {
            trackinfo = 2;
        }

        private void Sld_Task_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // ValueChanged can be raised while the XAML is still loading, before lb_Task has been
            // assigned.
            if (lb_Task == null)
            {
                return;
            }

            lb_Task.Content = sld_Task.Value.ToString("0");
            pRaceTrackTask = Convert.ToInt16(sld_Task.Value);
        }

        /// <summary>
        /// Works like Optimizer_Click but writes Track_Opt_&lt;id&gt;.csv with the coordinates
        /// times 100; only the file is scaled, so 1.234 is written as 123.4 while the arrays keep
        /// 1.234.
        /// </summary>
        private void clickOptimize(object sender, RoutedEventArgs e)
        {
            double[] trackOpt = new double[120000];
            double[] trackOpt2 = new double[120000];
            trackOpt = MOptimizer(MainWindow.trackX1d);
            trackOpt2 = MOptimizer(MainWindow.trackZ1d);

            var trackName = "Track_Opt_" + m_trackId.ToString() + ".csv";
            var fileMeasure = Path.Combine(pathMeasString, trackName);

            if (Directory.Exists(pathMeasString))
            {
                Console.WriteLine("That path exists already.");
            }
            else
            {
                _ = Directory.CreateDirectory(pathMeasString);
            }

            var sw = new StreamWriter(fileMeasure);

            for (var n = 0; n < _newDistance; n++)
            {
                var pointLine = n.ToString() + ";" + (trackOpt[n] * 100).ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + (trackOpt2[n] * 100).ToString(System.Globalization.CultureInfo.InvariantCulture);

                sw.WriteLine(pointLine);

                dist1[n] = n;
                trackX1[n] = trackOpt[n];
                trackZ1[n] = trackOpt2[n];
            }

            m1_gesamt1 = _newDistance;
            Console.WriteLine("Messung hat " + _newDistance.ToString() + " Meter Strecke. Verzeichnis: " + pathMeasString);
            sw.Close();

            DrawRaceTrackWindow(m_trackId);
        }

        /// <summary>
        /// Resamples one coordinate array to one value per metre using dist1 as each sample's
        /// distance. n is the last metre filled; when a sample's whole-metre distance passes n,
        /// metres n+1 up to that distance are filled linearly from output[n], with the slope
        /// between input elements k and n. With distances {0, 1, 3} and values {0, 2, 8} the output
        /// is 0, 2, 5, 8 and n ends at 3. The result is the first n values, here {0, 2, 5}, and
        /// _newDistance becomes n.
        /// </summary>
        private double[] MOptimizer(double[] oInput)
        {
            // Five spare slots leave room for the one-past-length index that the break below can
            // reach.
            int iOutputElements = m_trackLength + 5;

            double[] output = new double[iOutputElements];


            int n = 0;
            output[0] = oInput[0];
            n = 0;
            // Stops once the track length is covered or the samples run out, whichever comes
            // first.
            for (var k = 0; ((double)n < m_trackLength) &&
                (k < m1_gesamt1); k++)
            {
                if ((int)dist1[k] > n)
                {
                    var source1 = n;
                    var source2 = (int)dist1[k];
                    var interpolator = (oInput[k] - oInput[n]) / (dist1[k] - dist1[n]);

                    var d = 1;
                    for (var q = source1; q < source2; q++)
                    {
                        n++;

                        // When the samples run past the track length, n ends at m_trackLength + 1,
                        // so the result holds m_trackLength + 1 values and ends with the value
                        // written just after the loop.
                        if (n > m_trackLength)
                            break;

                        output[n] = output[source1] + d * interpolator;
                        output[n] = Convert.ToDouble(output[n].ToString(System.Globalization.CultureInfo.InvariantCulture));
                        d++;
                    }
                }
            }

            output[m_trackLength] = oInput[m1_gesamt1];
            // With m_trackLength 0 the loop never runs, n stays 0, and the result is empty, so the
            // callers write nothing.
            var resampled = new double[n];
            Array.Copy(output, resampled, n);

            _newDistance = n;
            Console.WriteLine("Optimized: {0} measurement points", _newDistance);

            return resampled;
        }

        private void chk_pitStop_Checked(object sender, RoutedEventArgs e)
        {
            // Keeps the flag and the pit-stop boxes of both windows in step; setting IsChecked to
            // its current value raises no event, so the handlers don't loop.
            pPitStopSim = true;
            if (windowTab != null) windowTab.chk_pitStop.IsChecked = true;
            windowRaceTrack.chk_pitStop.IsChecked = true;
        }

        private void chk_pitStop_Unchecked(object sender, RoutedEventArgs e)
        {
            pPitStopSim = false;
            if (windowTab != null) windowTab.chk_pitStop.IsChecked = false;
            windowRaceTrack.chk_pitStop.IsChecked = false;
        }

        private void Sld_curve_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Shows the slider's index and the dist1 value at that index times 100; the index is
            // the slider value truncated.
            lb_trackCurrent.Content = "Current position: " + sld_curve.Value.ToString("0") + " / " + (dist1[(int)sld_curve.Value] * 100).ToString();
            trackDesc = true;
            showTrackDescFirstTime = true;
            trackDescPosition= Convert.ToInt32(sld_curve.Value);
            DrawRaceTrackWindowPosition(m_trackId);
        }

        private void btn_descrReload_Click(object sender, RoutedEventArgs e)
        {
            // Reloads the track and its descriptions from their files. Rotation must follow
            // because loading replaces the unrotated source arrays.
            MainWindow.LoadTrack(m_trackId);
            LoadTrackDescriptions(m_trackId);
            RotateTrack(sld_rotate.Value);
            DrawRaceTrackWindow(m_trackId);
            DrawRaceTrackWindowPosition(m_trackId);
        }

        private void chk_TrackDesc_Checked(object sender, RoutedEventArgs e)
        {
            // showTrackDescFirstTime is set only when turning descriptions on, before the redraw.
            pTrackShowDesc = true;
            showTrackDescFirstTime = true;
            DrawRaceTrackWindowPosition(m_trackId);
        }

        private void chk_TrackDesc_Unchecked(object sender, RoutedEventArgs e)
        {
            pTrackShowDesc = false;
            DrawRaceTrackWindowPosition(m_trackId);
        }

        private void RivalPitstopSimulation_Checked(object sender, RoutedEventArgs e)
        {
            // Syncs the flag with this window's box and with both rival pit-stop boxes of the tab
            // window, when that window exists.
            pRivalPitstopSimulation = true;
            windowRaceTrack.cmbTrackMapRivalPitStop.IsChecked = true;
            if (windowTab != null)
            {
                windowTab.cmbTrackMapRivalPitStop.IsChecked = true;
                windowTab.cmbRivalPitStop.IsChecked = true;
            }
        }

        private void RivalPitstopSimulation_Unchecked(object sender, RoutedEventArgs e)
        {
            pRivalPitstopSimulation = false;
            windowRaceTrack.cmbTrackMapRivalPitStop.IsChecked = false;
            if (windowTab != null)
            {
                windowTab.cmbTrackMapRivalPitStop.IsChecked = false;
                windowTab.cmbRivalPitStop.IsChecked = false;
            }
        }
        #endregion

        #region Track Setup and Show/Hide
        private void btnTrackSettings_Click(object sender, RoutedEventArgs e)
        {
            RaceTrackSettingsHideShow();    
        }

        /// <summary>
        /// Opens the setup panel by animating its width to 200 over 200 ms, or closes it by
        /// animating to 0. The driver list is refreshed only when opening.
        /// </summary>
        private void RaceTrackSettingsHideShow()
        {
            if (showRaceTracksettings == false)
            {
                DoubleAnimation _doubleAnimationWidth = new DoubleAnimation(200, new Duration(TimeSpan.FromMilliseconds(200)));

                grRaceTrackSetup.BeginAnimation(GroupBox.WidthProperty, _doubleAnimationWidth);
                FocusManager.SetFocusedElement(this, grRaceTrackSetup);

                showDriversSetup();

                showRaceTracksettings = true;
            }
            else
            {
                DoubleAnimation _doubleAnimationWidth = new DoubleAnimation(0, new Duration(TimeSpan.FromMilliseconds(200)));

                grRaceTrackSetup.BeginAnimation(GroupBox.WidthProperty, _doubleAnimationWidth);
                FocusManager.SetFocusedElement(this, grRaceTrackSetup);

                showRaceTracksettings = false;
            }
        }

        private void Button_Click_SelectAll(object sender, RoutedEventArgs e)
        {
            // Only the first m_num_cars_calc entries are changed.
            for (var i = 0; i < MainWindow.m_num_cars_calc; i++)
            {
                infoRaceTrackDriverCheckBox[i] = true;
            }

            showDriversSetup();
        }

        private void Button_Click_SelectNone(object sender, RoutedEventArgs e)
        {
            for (var i = 0; i < MainWindow.m_num_cars_calc; i++)
            {
                infoRaceTrackDriverCheckBox[i] = false;
            }

            showDriversSetup();
        }

        private void Button_Click_SelectRemoveOut(object sender, RoutedEventArgs e)
        {
            for (var i = 0; i < MainWindow.m_num_cars_calc; i++)
            {
                // m_DriverId maps each row to a car index; rows whose car status is 0 are
                // unticked, and the others keep their state.
                if (MainWindow.m_car_status[m_DriverId[i]] == 0)
                {
                    infoRaceTrackDriverCheckBox[i] = false;
                }
            }

            showDriversSetup();
        }

        private void chk_Circle_Checked(object sender, RoutedEventArgs e)
        {
            // Redraws the map and the driver list so the change shows at once.
            pTrackShowCircle = true;
            DrawRaceTrackWindowPosition(m_trackId);
            showDriversSetup();
        }

        private void chk_Circle_Unchecked(object sender, RoutedEventArgs e)
        {
            pTrackShowCircle = false;
            DrawRaceTrackWindowPosition(m_trackId);
            showDriversSetup();
        }

        private void Button_Click_SelectUpdate(object sender, RoutedEventArgs e)
        {
            showDriversSetup();
        }

        private void chk_Tyre_Checked(object sender, RoutedEventArgs e)
        {
            // Only the flag changes here, with no redraw.
            pTrackShowTyre = true;
        }

        private void chk_Tyre_Unchecked(object sender, RoutedEventArgs e)
        {
            pTrackShowTyre = false;
        }

        /// <summary>
        /// Leaving the panel closes it and clears the flag, so the next button click opens it
        /// again.
        /// </summary>
        private void grRaceTrackSetup_MouseLeave(object sender, MouseEventArgs e)
        {
            DoubleAnimation _doubleAnimationWidth = new DoubleAnimation(0, new Duration(TimeSpan.FromMilliseconds(200)));

            grRaceTrackSetup.BeginAnimation(GroupBox.WidthProperty, _doubleAnimationWidth);
            FocusManager.SetFocusedElement(this, grRaceTrackSetup);

            showRaceTracksettings = false;

        }

        /// <summary>
        /// Hovering the panel or the settings button opens it the same way the toggle does and sets
        /// the flag to match.
        /// </summary>
        private void grRaceTrackSetup_MouseEnter(object sender, MouseEventArgs e)
        {
            DoubleAnimation _doubleAnimationWidth = new DoubleAnimation(200, new Duration(TimeSpan.FromMilliseconds(200)));

            grRaceTrackSetup.BeginAnimation(GroupBox.WidthProperty, _doubleAnimationWidth);
            FocusManager.SetFocusedElement(this, grRaceTrackSetup);

            showDriversSetup();

            showRaceTracksettings = true;
        }

        private void btnTrackSettings_MouseEnter(object sender, MouseEventArgs e)
        {
            DoubleAnimation _doubleAnimationWidth = new DoubleAnimation(200, new Duration(TimeSpan.FromMilliseconds(200)));

            grRaceTrackSetup.BeginAnimation(GroupBox.WidthProperty, _doubleAnimationWidth);
            FocusManager.SetFocusedElement(this, grRaceTrackSetup);

            showDriversSetup();

            showRaceTracksettings = true;
        }

        private void chk_BestLapTimes_Checked(object sender, RoutedEventArgs e)
        {
            // Re-runs the full layout update, which also clears drag offsets and redraws, so the
            // lap-time labels are filled or emptied right away.
            pTrackBestLapTimes = true;
            TrackMapLayoutUpdate();
        }

        private void chk_BestLapTimes_UnChecked(object sender, RoutedEventArgs e)
        {
            pTrackBestLapTimes = false;
            TrackMapLayoutUpdate();
        }
        #endregion
    }
}
