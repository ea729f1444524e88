using LiveCharts;
using LiveCharts.Wpf;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using MySqlConnector;
using System.Windows.Media;
using System.Windows.Media.Animation;
using MaterialDesignThemes.Wpf;
using System.Windows.Threading;
using MahApps.Metro.IconPacks;
using SkiaSharp;
using Svg.Skia;

namespace TeamTelemetry_F1
{
    public partial class TabWindow : Window
    {
        public static FinishSeasonDialog windowSaveSeasonId = new FinishSeasonDialog();

        public class MyVisualHostSetup : FrameworkElement
        {
            readonly VisualCollection children;

            public MyVisualHostSetup()
            {
                children = new VisualCollection(this);

                // Drawing happens only here in the constructor, so later changes to the static
                // cursor or label data need a new instance to show.
                DrawingVisual drawingVisual = new();
                children.Add(drawingVisual);

                using (DrawingContext dc = drawingVisual.RenderOpen())
                {
                    double margin = 4;
                    _ = MainWindow.track_raster[MainWindow.setupTrackId];

                    TabWindow.rotateSetup = MainWindow.track_rotate[MainWindow.setupTrackId];
                    // Converts the track rotation from degrees to radians, e.g. 90 becomes π/2
                    // (about 1.5708).
                    TabWindow.rotateSetup = (TabWindow.rotateSetup / 360) * 2 * Math.PI;

                    // Rotates the cursor sample's world X/Z by the track angle. cursor1X.X is
                    // truncated to an int and must stay within the 120000-sample buffers.
                    double y1 = Math.Cos(TabWindow.rotateSetup) * TabWindow.m_world_x[(int)TabWindow.cursor1X.X] - (Math.Sin(TabWindow.rotateSetup) * TabWindow.m_world_z[(int)TabWindow.cursor1X.X]);
                    double x1 = Math.Sin(TabWindow.rotateSetup) * TabWindow.m_world_x[(int)TabWindow.cursor1X.X] + (Math.Cos(TabWindow.rotateSetup) * TabWindow.m_world_z[(int)TabWindow.cursor1X.X]);

                    double x2;
                    double y2;

                    if (!MainWindow.track_flip[MainWindow.setupTrackId])
                    {
                        // Flipped and unflipped tracks swap which rotated axis drives screen X.
                        // Pixels are truncated to whole units, e.g. y1 = 500 and fscaleSetup = 2.5
                        // give x2 = zx_startSetup + 200.
                        x2 = TabWindow.zx_startSetup - (int)(y1 * -1 / TabWindow.fscaleSetup);
                        y2 = TabWindow.zy_startSetup - (int)(x1 * -1 / TabWindow.fscaleSetup);
                    }
                    else
                    {
                        x2 = TabWindow.zx_startSetup + (int)(x1 * -1 / TabWindow.fscaleSetup);
                        y2 = TabWindow.zy_startSetup - (int)(y1 * -1 / TabWindow.fscaleSetup);
                    }

                    //Marker Driver 1
                    dc.DrawEllipse(Brushes.Red, new Pen(Brushes.Red, margin + 2), new Point(x2, y2), 6, 6);

                    if (TabWindow.myTrackDescSetup.Count > 0)
                    {
                        double x3 = 0;
                        double y3 = 0;
                        double fSize = 8;

                        for (int i = 0; i < MainWindow.m1_gesamt1; i++)
                        {
                            // Label points use setuptrackX1d/Z1d as stored, with no rotation
                            // applied here.
                            y1 = TabWindow.setuptrackX1d[i];
                            x1 = TabWindow.setuptrackZ1d[i];

                            if (!MainWindow.track_flip[MainWindow.setupTrackId])
                            {
                                x3 = TabWindow.zx_startSetup - (int)(y1 * -1 / TabWindow.fscaleSetup);
                                y3 = TabWindow.zy_startSetup - (int)(x1 * -1 / TabWindow.fscaleSetup);
                            }
                            else
                            {
                                x3 = TabWindow.zx_startSetup + (int)(x1 * -1 / TabWindow.fscaleSetup);
                                y3 = TabWindow.zy_startSetup - (int)(y1 * -1 / TabWindow.fscaleSetup);
                            }

                            for (int j = 0; j < TabWindow.myTrackDescSetup.Count; j++)
                            {
                                // Distance ×100 is rounded to an int to match descPos, e.g. 12.347
                                // gives 1235. Every sample that rounds to the same value draws the
                                // label again.
                                if (Convert.ToInt32(TabWindow.setupdist1[i] * 100) == TabWindow.myTrackDescSetup[j].descPos)
                                {
                                    string descText = TabWindow.myTrackDescSetup[j].descText;

                                    FlowDirection flowDirection;

                                    // "R" lets the text run right from the anchor. Any other
                                    // value, including null, draws it right-to-left from the
                                    // anchor.
                                    if (TabWindow.myTrackDescSetup[j].descAllignment == "R")
                                        flowDirection = FlowDirection.LeftToRight;
                                    else
                                        flowDirection = FlowDirection.RightToLeft;

                                    // A fixed culture and the element's DPI keep label size
                                    // consistent across locales and monitors.
                                    TabWindow.ftDescription = new FormattedText(descText,
                                    System.Globalization.CultureInfo.GetCultureInfo("en-us"),
                                    flowDirection,
                                    new Typeface("Verdana"),
                                    fSize, TabWindow.colorTrackDesc, VisualTreeHelper.GetDpi(this).DpiScaleX);

                                    dc.DrawText(TabWindow.ftDescription, new System.Windows.Point(x3 + (TabWindow.myTrackDescSetup[j].descOffsetX / TabWindow.fscaleSetup), y3 + (TabWindow.myTrackDescSetup[j].descOffsetY / MainWindow.f_scale)));
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Without these overrides WPF would not render the DrawingVisual held in children.
            /// </summary>
            protected override int VisualChildrenCount
            {
                get { return children.Count; }
            }

            protected override Visual GetVisualChild(int index)
            {
                if (index < 0 || index >= children.Count)
                {
                    throw new ArgumentOutOfRangeException();
                }

                return children[index];
            }
        }

        /// <summary>
        /// Buffers hold up to 120000 samples per lap, and every index into them must stay below
        /// that.
        /// </summary>
        static Double[] mR_lapDistance = new Double[120000];
        static Double[] mR_susRR = new Double[120000];
        static Double[] mR_susRL = new Double[120000];
        public static double[] m_world_x = new Double[120000];
        public static double[] m_world_z = new Double[120000];

        static Double[] mC_lapDistance = new Double[120000];
        static Double[] mC_susRR = new Double[120000];
        static Double[] mC_susRL = new Double[120000];
        public static double[] mC_world_x = new Double[120000];
        public static double[] mC_world_z = new Double[120000];
        static Double[] mRd_susRL = new Double[120000];

        public static List<string> rivalLapSelection = new List<string>() { "Lap Times", "Fastest Lap"};

        //RacePrep SetupCheck
        public static double[] setupdist1 = new double[120000];
        public static double[] setuptrackX1 = new double[120000];
        public static double[] setuptrackZ1 = new double[120000];
        public static double[] setupsector1 = new double[120000];
        public static double[] setuptrackX1d = new double[120000];
        public static double[] setuptrackZ1d = new double[120000];

        /// <summary>
        /// These sentinels are replaced by the first real coordinate, but only if it lies within
        /// ±9999.
        /// </summary>
        public static Double posx_min = 9999;
        public static Double posy_min = 9999;
        public static Double posx_max = -9999;
        public static Double posy_max = -9999;

        static readonly SolidColorBrush colorTrackDesc = new SolidColorBrush(Colors.LightGray);

        static bool measurementLoaded = false;

        public static bool zoom = false;

        /// <summary>
        /// Up to 500 laps can be tracked, indexed by lap.
        /// </summary>
        public static bool[] infoLapTimeLapChecked = new bool[500];
        public static bool[] infoLapTimeLapCompChecked = new bool[500];

        public static string infoLapTimeLapString = "";
        public static string infoLapTimeLapCompString = "";
        public static bool lapCompChecked = false;

        public static string[] infoLapTimeMeasurement = new string[500];

        public static int setupDataCount = 0;

        public static int racePrepTrackId = 0;
        public static bool racePrepTrackUserSelected = false;

        /// <summary>
        /// Adds the zoom start so axis labels show absolute values, e.g. 12.6 with a start of 300
        /// gives "313".
        /// </summary>
        private string FormatOffsetX(double value)
        {
            return (value + zoomWindowX_Start).ToString("0");
        }
    }

    public class TopSpeed
    {
        public int DriverPos { get; set; }
        public string DriverName { get; set; }
        public string topSpeed { get; set; }
        public string topSpeedAvg { get; set; }
        /// <summary>
        /// A numeric copy is kept for sorting because topSpeed is a string.
        /// </summary>
        public float topSpeedSort { get; set; }
    }

    public class WeatherForecast
    {
        public string SessionType
        {
            get; set;
        }

        public string TimeOffset
        {
            get; set;
        }

        public string Weather
        {
            get; set;
        }

        public string TrackTemperature
        {
            get; set;
        }
        public string AirTemperature
        {
            get; set;
        }
    }
}
