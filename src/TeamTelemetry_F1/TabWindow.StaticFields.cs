/*
 * Holds static state shared by every TabWindow instance, plus two plain row types for top-speed
 * and weather-forecast data. Fixed-size buffers hold per-sample telemetry traces: lap distance,
 * rear suspension and world x/z, in two parallel sets. Further buffers hold setup-check track
 * data, and flag arrays hold lap selections. A helper shifts chart axis values by the zoom window
 * start.
 */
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
        /// <summary>
        /// One dialog instance is created when the class is first used and is shared by every
        /// window.
        /// </summary>
        public static FinishSeasonDialog windowSaveSeasonId = new FinishSeasonDialog();

        /// <summary>
        /// Each trace buffer has a fixed capacity of 120000 samples, and indexes past that throw.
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
        /// The minima start at 9999 and the maxima at -9999, so each range begins inverted.
        /// </summary>
        public static Double posx_min = 9999;
        public static Double posy_min = 9999;
        public static Double posx_max = -9999;
        public static Double posy_max = -9999;

        static readonly SolidColorBrush colorTrackDesc = new SolidColorBrush(Colors.LightGray);

        static bool measurementLoaded = false;

        public static bool zoom = false;

        /// <summary>
        /// These hold one flag per index, 500 entries each.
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
        /// Adds zoomWindowX_Start and prints a whole number; for example, a value of 12.6 with a
        /// start of 100 gives "113".
        /// </summary>
        private string FormatOffsetX(double value)
        {
            return (value + zoomWindowX_Start).ToString("0");
        }
    }

    /// <summary>
    /// Every top-speed field except DriverPos and topSpeedSort is stored as text.
    /// </summary>
    public class TopSpeed
    {
        public int DriverPos { get; set; }
        public string DriverName { get; set; }
        public string topSpeed { get; set; }
        public string topSpeedAvg { get; set; }
        public float topSpeedSort { get; set; }
    }

    /// <summary>
    /// Every forecast field is a string.
    /// </summary>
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
