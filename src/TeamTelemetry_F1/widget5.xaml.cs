/*
 * Draws a race-track map in an always-on-top, draggable window that hides on close and reappears
 * two seconds later. DrawRaceTrack turns MainWindow's static sample arrays into canvas points
 * using MainWindow's origin (zx_start, zy_start), scale (f_scale), sampling step (f_raster) and
 * each track's flip flag. It draws a thick dark-gray track line, a thin light-gray box line and a
 * purple marshal line. DrawRaceTrackPosition puts a new MainWindow.MyVisualHost on a second canvas
 * and keeps it in MainWindow.hostVisual.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using TeamTelemetry_F1.Resources;

namespace TeamTelemetry_F1
{
    public partial class Widget5 : Window
    {
        public Widget5()
        {
            InitializeComponent();

            Closing += MainWindow_Closing;
            RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.Default;
        }

        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Hide();
            e.Cancel = true;
            Delay(TimeSpan.FromSeconds(2), this, wnd => { wnd.Show(); });
        }

        private void Delay<T>(TimeSpan ts, T state, Action<T> a)
        {
            var dt = new DispatcherTimer();
            dt.Tick += (s, _) => { dt.Stop(); a(state); };
            dt.Interval = ts;
            dt.Start();
        }

        /// <summary>
        /// These fields are static, so every Widget5 instance shares them, and each DrawRaceTrack
        /// call replaces them.
        /// </summary>
        private static Polyline myPolyline1;
        private static Polyline myPolylineBox;
        private static Polyline myPolylineMarshal;
        private static PointCollection myPointCollection1;
        private static PointCollection myPointCollectionBox;
        private static PointCollection myPointCollectionMarshal;
        private static System.Windows.Point myPoint;

        private void Window_Closed(object sender, EventArgs e)
        {
            Close();
        }

        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ChangedButton != System.Windows.Input.MouseButton.Left)
                return;
            DragMove();
            MainWindow.windowRace5Left = Left;
            MainWindow.windowRace5Top = Top;
            MainWindow.windowPreferences.tb_pGameInX5.Text = MainWindow.windowRace5Left.ToString("#", CultureInfo.InvariantCulture);
            MainWindow.windowPreferences.tb_pGameInY5.Text = MainWindow.windowRace5Top.ToString("#", CultureInfo.InvariantCulture);
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            Topmost = false;
            Topmost = true;
        }

        public void DrawTrack(int mTrackNumber)
        {
            // Track number 99 only empties the canvas. Any other value is passed on and used as an
            // index into MainWindow.track_flip.
            if (mTrackNumber == 99)
            {
                MyCanvasRaceTrack.Children.Clear();
                return;
            }
            DrawRaceTrack(mTrackNumber);
        }

        public void DrawRaceTrack(int mTrackNumber)
        {
            // The canvas is emptied and all three polylines are rebuilt on every call. If
            // m1_gesamt1 is not above zero, the canvas stays blank.
            MyCanvasRaceTrack.Children.Clear();
            myPolyline1 = new System.Windows.Shapes.Polyline();
            myPolylineBox = new System.Windows.Shapes.Polyline();
            myPolylineMarshal = new System.Windows.Shapes.Polyline();
            myPolyline1.Stroke = System.Windows.Media.Brushes.DarkGray;
            myPolyline1.StrokeThickness = 16;
            myPolylineBox.Stroke = System.Windows.Media.Brushes.LightGray;
            myPolylineBox.StrokeThickness = 4;
            myPolylineMarshal.Stroke = System.Windows.Media.Brushes.Purple;
            myPolylineMarshal.StrokeThickness = 8;
            myPointCollection1 = new PointCollection();
            myPointCollectionBox = new PointCollection();
            myPointCollectionMarshal = new PointCollection();

            if (MainWindow.m1_gesamt1 > 0L)
            {
                double startX = MainWindow.trackX1d[0];
                double startZ = MainWindow.trackZ1d[0];
                int px1, py1;
                double x1t, z1t;
                px1 = 0; py1 = 0;

                // Sample index 1 is read here, so the track arrays need at least two entries. Its
                // mapped point is written to MainWindow.posx_old and posy_old, which is shared
                // state outside this window.
                x1t = MainWindow.trackX1d[1];
                z1t = MainWindow.trackZ1d[1];
                // Unflipped mapping: px = zx_start + trunc(x / f_scale) and py = zy_start +
                // trunc(z / f_scale). For example, with zx_start 200, f_scale 10 and x = -350, px
                // = 200 - 35 = 165. Flipped mapping swaps the axes: px = zx_start - trunc(z /
                // f_scale) and py = zy_start + trunc(x / f_scale).
                if (!MainWindow.track_flip[mTrackNumber])
                {
                    MainWindow.posx_old = MainWindow.zx_start - (int)(x1t * -1 / MainWindow.f_scale);
                    MainWindow.posy_old = MainWindow.zy_start - (int)(z1t * -1 / MainWindow.f_scale);
                }
                else
                {
                    MainWindow.posx_old = MainWindow.zx_start + (int)(z1t * -1 / MainWindow.f_scale);
                    MainWindow.posy_old = MainWindow.zy_start - (int)(x1t * -1 / MainWindow.f_scale);
                }
                // Every f_raster-th sample is used, e.g. 1000 samples with a step of 4 give 250
                // points. A step below 1 counts as 1.
                for (int j = 0; j < MainWindow.m1_gesamt1; j += Math.Max(1, MainWindow.f_raster))
                {
                    x1t = MainWindow.trackX1d[j];
                    z1t = MainWindow.trackZ1d[j];
                    if (!MainWindow.track_flip[mTrackNumber])
                    {
                        px1 = MainWindow.zx_start - (int)(x1t * -1 / MainWindow.f_scale);
                        py1 = MainWindow.zy_start - (int)(z1t * -1 / MainWindow.f_scale);
                    }
                    else
                    {
                        px1 = MainWindow.zx_start + (int)(z1t * -1 / MainWindow.f_scale);
                        py1 = MainWindow.zy_start - (int)(x1t * -1 / MainWindow.f_scale);
                    }
                    myPoint = new System.Windows.Point(px1, py1);
                    myPointCollection1.Add(myPoint);
                }
                // The point for sample 1 is appended after the stepped loop. This closes the
                // outline near its start even when the raster step skips the last samples.
                myPoint = new System.Windows.Point(MainWindow.posx_old, MainWindow.posy_old);   // TrackEnd
                myPointCollection1.Add(myPoint);

                // The box line uses the same mapping and step over m1_gesamtBox samples of
                // trackBoxXd and trackBoxYd. It gets no closing point, and a count of zero leaves
                // it empty.
                for (int j = 0; j < MainWindow.m1_gesamtBox; j += Math.Max(1, MainWindow.f_raster))
                {
                    x1t = MainWindow.trackBoxXd[j];
                    z1t = MainWindow.trackBoxYd[j];
                    if (!MainWindow.track_flip[mTrackNumber])
                    {
                        px1 = MainWindow.zx_start - (int)(x1t * -1 / MainWindow.f_scale);
                        py1 = MainWindow.zy_start - (int)(z1t * -1 / MainWindow.f_scale);
                    }
                    else
                    {
                        px1 = MainWindow.zx_start + (int)(z1t * -1 / MainWindow.f_scale);
                        py1 = MainWindow.zy_start - (int)(x1t * -1 / MainWindow.f_scale);
                    }
                    myPoint = new System.Windows.Point(px1, py1);
                    myPointCollectionBox.Add(myPoint);
                }

                // The order in which children are added sets the drawing order: track line at the
                // bottom, box line above it, marshal line on top.
                myPolyline1.Points = myPointCollection1;
                MyCanvasRaceTrack.Children.Add(myPolyline1);
                myPolylineBox.Points = myPointCollectionBox;
                MyCanvasRaceTrack.Children.Add(myPolylineBox);
                // Nothing adds points to the marshal collection here, so this polyline is added
                // with no points.
                myPolylineMarshal.Points = myPointCollectionMarshal;
                MyCanvasRaceTrack.Children.Add(myPolylineMarshal);
            }
        }

        public void DrawRaceTrackPosition(int mTrackNumber)
        {
            // The old host is removed before a new MyVisualHost is created. The new host is stored
            // in MainWindow's static hostVisual field, where code outside this window can reach
            // it.
            ClearCanvas(MyCanvasRaceTrackPosition);
            MainWindow.hostVisual = new MainWindow.MyVisualHost();

            MyCanvasRaceTrackPosition.Children.Add(MainWindow.hostVisual);
        }

        public void ClearCanvas(System.Windows.Controls.Canvas canvas)
        {
            // A null canvas is ignored.
            if (canvas == null)
                return;

            // When called from another thread, Dispatcher.Invoke runs the clear on the canvas's
            // own thread and waits until it finishes.
            if (!canvas.Dispatcher.CheckAccess())
            {
                canvas.Dispatcher.Invoke(new Action(() => canvas.Children.Clear()));
                return;
            }
            canvas.Children.Clear();
        }
    }
}
