/*
 * Holds the shared state of the tab window: static observable collections for career history, top
 * speeds, tyre wear and fuel use, fixed-size per-sample arrays for two telemetry recordings and
 * for performance counters, and the many scalars used for stint and pit-stop planning. The nested
 * MyVisualHostSetup element draws a setup track map once, in its constructor, reading only static
 * fields of TabWindow and MainWindow: the track's rotation and flip flag, the world coordinates at
 * cursor1X, the screen origin zx_startSetup/zy_startSetup and the scale fscaleSetup. Those statics
 * must be assigned before an instance is created, because the constructor reads them straight away
 * and never again. Its VisualChildrenCount and GetVisualChild overrides expose the single
 * DrawingVisual it builds, so WPF renders it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using TeamTelemetry_F1;

namespace TeamTelemetry_F1
{
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Static, so every TabWindow instance and any other class share one collection; bound
        /// views see additions and removals through the ObservableCollection change notifications.
        /// </summary>
        public static ObservableCollection<CareerHistory> careerHistoryData = new ObservableCollection<CareerHistory>();
        /// <summary>
        /// Custom numeric format with one fixed decimal and optional integer digits: 12.34 formats
        /// as "12.3" and 0.5 as ".5", with no leading zero.
        /// </summary>
        private const string OneDecimalFormat = "##.0";
        // Strategy Tab
        // Colorvalues
        public static SolidColorBrush temp_bestS1Color;
        public static SolidColorBrush temp_bestS2Color;
        public static SolidColorBrush temp_bestS3Color;
        public static SolidColorBrush m_LapColor;

        // Topspeedrank
        public static System.Collections.ObjectModel.ObservableCollection<TopSpeed> topSpeedInfoTable = new System.Collections.ObjectModel.ObservableCollection<TopSpeed>();
        private ObservableCollection<TopSpeed> topSpeedInfoTableSorted;
        private bool pTopSpeedSource;

        // Tyre Wear Collection
        public static System.Collections.ObjectModel.ObservableCollection<SessionHistortyData> tyreWearCollection = new System.Collections.ObjectModel.ObservableCollection<SessionHistortyData>();
        /// <summary>
        /// Static like tyreWearCollection, so all windows work on one shared fuel collection rather
        /// than one per instance.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<SessionHistoryDataFuel> fuelConsumptionCollection = new System.Collections.ObjectModel.ObservableCollection<SessionHistoryDataFuel>();

        // Read/Write file
        private long benchmarkCounter1 = 0;        // Fps Measurement
        private long benchmarkCounter2 = 0;        // Fps Measurement

        // data Synchro
        private double[] mB1_GPU = new double[50000];
        /// <summary>
        /// Each of the 131 double[50000] arrays in this class takes 400,000 bytes (50,000 × 8), so
        /// a TabWindow allocates about 52.4 MB for them when it is constructed, whether or not a
        /// recording is loaded. Valid sample indices run from 0 to 49,999.
        /// </summary>
        private double[] mB2_GPU = new double[50000];
        private double[] mB1_GPUPower = new double[50000];
        private double[] mB2_GPUPower = new double[50000];
        private double[] mB1_CPUUsage = new double[50000];
        private double[] mB2_CPUUsage = new double[50000];
        private double[] mB1_FPS = new double[50000];
        private double[] mB2_FPS = new double[50000];
        private double[] mB1_GPUTemp = new double[50000];
        private double[] mB2_GPUTemp = new double[50000];
        private double[] mB1_GPUTempH = new double[50000];
        private double[] mB2_GPUTempH = new double[50000];

        // Read Telemetry Data Record
        private double[] mR_sector = new double[50000];
        /// <summary>
        /// All mR_ arrays share the same 50,000 capacity, so any sample index that is valid in one
        /// of them is valid in all.
        /// </summary>
        private double[] mR_Lap_t = new double[50000];
        private double[] mR_engine = new double[50000];
        private double[] mR_veh = new double[50000];
        private double[] mR_app = new double[50000];
        private double[] mR_gear = new double[50000];
        private double[] mR_brk = new double[50000];
        private double[] mR_susFL = new double[50000];
        private double[] mR_susFR = new double[50000];
        private double[] mR_susVelRR = new double[50000];
        private double[] mR_susVelRL = new double[50000];
        private double[] mR_susVelFL = new double[50000];
        private double[] mR_susVelFR = new double[50000];
        private double[] mR_rakeAngle = new double[50000];
        private double[] mR_gLat = new double[50000];
        private double[] mR_gLon = new double[50000];
        private double[] mR_gVer = new double[50000];
        private double[] mR_yaw = new double[50000];
        private double[] mR_pitch = new double[50000];
        private double[] mR_roll = new double[50000];
        private double[] mR_steerAngle = new double[50000];
        private double[] mR_gGes = new double[50000];
        private double[] mR_tempSurfaceRR = new double[50000];
        private double[] mR_tempSurfaceRL = new double[50000];
        private double[] mR_tempSurfaceFL = new double[50000];
        private double[] mR_tempSurfaceFR = new double[50000];
        private double[] mR_tempInnerRR = new double[50000];
        private double[] mR_tempInnerRL = new double[50000];
        private double[] mR_tempInnerFL = new double[50000];
        private double[] mR_tempInnerFR = new double[50000];
        private double[] mR_tyrePressureRR = new double[50000];
        private double[] mR_tyrePressureRL = new double[50000];
        private double[] mR_tyrePressureFL = new double[50000];
        private double[] mR_tyrePressureFR = new double[50000];
        private double[] mR_brakeRR = new double[50000];
        private double[] mR_brakeRL = new double[50000];
        private double[] mR_brakeFL = new double[50000];
        private double[] mR_brakeFR = new double[50000];
        private double[] mR_wheelSlipRR = new double[50000];
        private double[] mR_wheelSlipRL = new double[50000];
        private double[] mR_wheelSlipFL = new double[50000];
        private double[] mR_wheelSlipFR = new double[50000];
        private double[] mR_wheelSpeedRR = new double[50000];
        private double[] mR_wheelSpeedRL = new double[50000];
        private double[] mR_wheelSpeedFL = new double[50000];
        private double[] mR_wheelSpeedFR = new double[50000];
        private double[] mR_ersDeployed = new double[50000];
        private double[] mR_tyreWearRR = new double[50000];
        private double[] mR_tyreWearRL = new double[50000];
        private double[] mR_tyreWearFL = new double[50000];
        private double[] mR_tyreWearFR = new double[50000];
        private double[] mR_DRS = new double[50000];
        private double[] mR_enginePowerICE = new double[50000];
        private double[] mR_enginePowerMGUK = new double[50000];
        private double[] mR_ersStoreEnergy = new double[50000];
        private double[] mR_ersDeployMode = new double[50000];
        private double[] mR_ersHarvestedThisLapMGUK = new double[50000];
        private double[] mR_overtakeActive = new double[50000];
        /// <summary>
        /// The mC_ arrays repeat the mR_ channel list one for one and in the same order, so every
        /// mR_ channel has an mC_ counterpart of equal capacity.
        /// </summary>
        private double[] mC_sector = new double[50000];
        private double[] mC_Lap_t = new double[50000];
        private double[] mC_engine = new double[50000];
        private double[] mC_veh = new double[50000];
        private double[] mC_app = new double[50000];
        private double[] mC_gear = new double[50000];
        private double[] mC_brk = new double[50000];
        private double[] mC_susFL = new double[50000];
        private double[] mC_susFR = new double[50000];
        private double[] mC_susVelRR = new double[50000];
        private double[] mC_susVelRL = new double[50000];
        private double[] mC_susVelFL = new double[50000];
        private double[] mC_susVelFR = new double[50000];
        private double[] mC_rakeAngle = new double[50000];
        private double[] mC_gLat = new double[50000];
        private double[] mC_gLon = new double[50000];
        private double[] mC_gVer = new double[50000];
        private double[] mC_yaw = new double[50000];
        private double[] mC_pitch = new double[50000];
        private double[] mC_roll = new double[50000];
        private double[] mC_steerAngle = new double[50000];
        private double[] mC_gGes = new double[50000];
        private double[] mC_tempSurfaceRR = new double[50000];
        private double[] mC_tempSurfaceRL = new double[50000];
        private double[] mC_tempSurfaceFL = new double[50000];
        private double[] mC_tempSurfaceFR = new double[50000];
        private double[] mC_tempInnerRR = new double[50000];
        private double[] mC_tempInnerRL = new double[50000];
        private double[] mC_tempInnerFL = new double[50000];
        private double[] mC_tempInnerFR = new double[50000];
        private double[] mC_tyrePressureRR = new double[50000];
        private double[] mC_tyrePressureRL = new double[50000];
        private double[] mC_tyrePressureFL = new double[50000];
        private double[] mC_tyrePressureFR = new double[50000];
        private double[] mC_brakeRR = new double[50000];
        private double[] mC_brakeRL = new double[50000];
        private double[] mC_brakeFL = new double[50000];
        private double[] mC_brakeFR = new double[50000];
        private double[] mC_wheelSlipRR = new double[50000];
        private double[] mC_wheelSlipRL = new double[50000];
        private double[] mC_wheelSlipFL = new double[50000];
        private double[] mC_wheelSlipFR = new double[50000];
        private double[] mC_wheelSpeedRR = new double[50000];
        private double[] mC_wheelSpeedRL = new double[50000];
        private double[] mC_wheelSpeedFL = new double[50000];
        private double[] mC_wheelSpeedFR = new double[50000];
        private double[] mC_ersDeployed = new double[50000];
        private double[] mC_tyreWearRR = new double[50000];
        private double[] mC_tyreWearRL = new double[50000];
        private double[] mC_tyreWearFL = new double[50000];
        private double[] mC_tyreWearFR = new double[50000];
        private double[] mC_DRS = new double[50000];
        private double[] mC_enginePowerICE = new double[50000];
        private double[] mC_enginePowerMGUK = new double[50000];
        private double[] mC_ersStoreEnergy = new double[50000];
        private double[] mC_ersDeployMode = new double[50000];
        private double[] mC_ersHarvestedThisLapMGUK = new double[50000];
        private double[] mC_overtakeActive = new double[50000];
        public static int laengeMessung1 = 0;
        public static int laengeMessungC1 = 0;
        public static int distance = 0;
        public static int tda_tracknumber = 0;

        // Read Telemetry Data d Record
        private double[] mRd_susRR = new double[50000];
        private double[] mRd_susFL = new double[50000];
        private double[] mRd_susFR = new double[50000];

        public int telemetryScenariosSelection1 = 0;
        public int telemetryScenariosSelection2 = 0;
        public int telemetryScenariosSelection3 = 0;
        /// <summary>
        /// Together with optTyreTempAreaMax this gives a band from 97 to 103, six wide and centred
        /// on 100.
        /// </summary>
        private double optTyreTempAreaMin = 97;
        private double optTyreTempAreaMax = 103;
        private int[] m_PlatzTopSpeed;

        /// <summary>
        /// Holds 27 colours, so valid indices run from 0 to 26; a caller indexing by a larger count
        /// has to wrap it, for example with n % 27.
        /// </summary>
        public System.Windows.Media.Color[] colorArray = {
            System.Windows.Media.Colors.YellowGreen,
            System.Windows.Media.Colors.Yellow,
            System.Windows.Media.Colors.LawnGreen,
            System.Windows.Media.Colors.LightCoral,
            System.Windows.Media.Colors.LightCyan,
            System.Windows.Media.Colors.LightGray,
            System.Windows.Media.Colors.LightGreen,
            System.Windows.Media.Colors.LightPink,
            System.Windows.Media.Colors.LightSalmon,
            System.Windows.Media.Colors.LightSkyBlue,
            System.Windows.Media.Colors.LightSlateGray,
            System.Windows.Media.Colors.LightSteelBlue,
            System.Windows.Media.Colors.LightYellow,
            System.Windows.Media.Colors.Lime,
            System.Windows.Media.Colors.LimeGreen,
            System.Windows.Media.Colors.Linen,
            System.Windows.Media.Colors.Magenta,
            System.Windows.Media.Colors.Maroon,
            System.Windows.Media.Colors.MediumAquamarine,
            System.Windows.Media.Colors.MediumBlue,
            System.Windows.Media.Colors.MediumOrchid,
            System.Windows.Media.Colors.MediumPurple,
            System.Windows.Media.Colors.MediumSeaGreen,
            System.Windows.Media.Colors.MediumSlateBlue,
            System.Windows.Media.Colors.MediumSpringGreen,
            System.Windows.Media.Colors.MediumTurquoise,
            System.Windows.Media.Colors.MediumVioletRed
        };

        private double cursorX_offset;

        /// <summary>
        /// Static and shared by the setup host's constructor and createDrawingVisualText; every
        /// label or horizontal text they build overwrites it.
        /// </summary>
        private static FormattedText ftDescription;

        List<string> telemetryScenarios1;
        List<string> telemetryScenarios2;
        List<string> telemetryScenarios3;
        string lastSQLCommand;

        // Session Career Data/History
        List<CareerHistory> selectedCareerItems;
        private double T2max;
        private double T2avgSum;
        private double T2min;
        private double T2maxH;
        private double T2avgSumH;
        private double T2minH;
        private string tempCareerSessionSelection;

        // Session
        public string sessionIdSelected;

        // Rival
        private int distanceRival;
        private int distancePersonal;
        /// <summary>
        /// 51 entries each, so lap indices 0 to 50 are valid.
        /// </summary>
        private double[] RLapTime = new double[51];
        private double[] PLapTime = new double[51];
        private bool myTDAActive;

        // Setup Comparision
        public static long setupm1_s1;
        public static long setupm1_s2;
        public static long setup1_mgesamt1;
        public static int setupposx_old = 0;
        public static int setupposy_old = 0;
        /// <summary>
        /// Holds degrees only until the setup host constructor converts it in place to radians, so
        /// after construction it reads as radians.
        /// </summary>
        public static double rotateSetup;
        /// <summary>
        /// Screen origin of the setup map; every mapped point is an offset from these two values.
        /// </summary>
        public static int zx_startSetup;
        public static int zy_startSetup;

        // Rival - Track
        public static double rotateRival;
        public static int zx_startRival;
        public static int zy_startRival;
        public static double fscaleRival;


        // n Polyline
        public static Polyline myTrackPolyline1;
        public static Polyline myTrackPolyline2;
        public static Polyline myTrackPolyline3;
        public static Polyline myTrackPolylineBox;

        public static PointCollection myPointCollection1;
        public static PointCollection myPointCollection2;
        public static PointCollection myPointCollection3;
        public static PointCollection myPointCollectionBox;
        public static PointCollection myPointCollection;
        public static Point myPoint;
        /// <summary>
        /// Divisor for every screen coordinate in the setup map, so it must be non-zero before a
        /// MyVisualHostSetup is built.
        /// </summary>
        public static double fscaleSetup;

        public static MyVisualHostSetup hostVisualSetup;
        private bool showGrSetupCompare;
        private bool mouseButtonDown;
        private double zoomWindowX_Start;
        private Point cursor1;
        private Point cursorXbegin;
        private Point cursorXend;
        /// <summary>
        /// Static so the nested host can read it; its X is truncated to an int and used as a sample
        /// index into m_world_x and m_world_z.
        /// </summary>
        private static Point cursor1X;
        private bool showGrSetupSetup = false;
        private int datasession_old;
        /// <summary>
        /// A public const is copied into every assembly that references it, so changing it needs
        /// those callers rebuilt.
        /// </summary>
        public const int MAX_LAP_MEAS = 500;

        // Race Preparation
        private int typeOfSession;
        private bool showPitStopStrategy = false;
        private double lapTimeStint1Base;
        private double lapTimeStint2Base;
        private double lapTimeStint3Base;
        private double tyreWearStint1Base;
        private double tyreWearStint2Base;
        private double tyreWearStint3Base;
        private int numStints;
        private double avgTyreWearSoftRace;
        private double avgTyreWearMediumRace;
        private double avgTyreWearHardRace;
        private double avgTyreWearInterRace;
        private double avgTyreWearWetRace;
        private double avgTyreWearSSRace;
        private double avgTyreWearSoftWeekend;
        private double avgTyreWearMediumWeekend;
        private double avgTyreWearHardWeekend;
        private double avgTyreWearInterWeekend;
        private double avgTyreWearWetWeekend;
        private double avgTyreWearSSWeekend;
        private double avgTyreWearSoft;
        private double avgTyreWearMedium;
        private double avgTyreWearHard;
        private double avgTyreWearInter;
        private double avgTyreWearWet;
        private double avgTyreWearSS;
        private double avgLapTimeSoftRace;
        private double avgLapTimeMediumRace;
        private double avgLapTimeHardRace;
        private double avgLapTimeInterRace;
        private double avgLapTimeWetRace;
        private double avgLapTimeSSRace;
        private double avgLapTimeSoftWeekend;
        private double avgLapTimeMediumWeekend;
        private double avgLapTimeHardWeekend;
        private double avgLapTimeInterWeekend;
        private double avgLapTimeWetWeekend;
        private double avgLapTimeSSWeekend;
        private double avgLapTimeSoft;
        private double avgLapTimeMedium;
        private double avgLapTimeHard;
        private double avgLapTimeInter;
        private double avgLapTimeWet;
        private double avgLapTimeSS;
        private double laptime;
        private double avgLapTime;
        private double avgLapTimeWeekend;
        private int counterPitStopStrategy;
        private double sumLapTime;
        /// <summary>
        /// 60 entries per compound, so indices 0 to 59 are valid.
        /// </summary>
        private double[] tyreWearDataSoft = new double[60];
        private double[] tyreWearDataMedium = new double[60];
        private double[] tyreWearDataHard = new double[60];
        private double[] tyreWearDataInter = new double[60];
        private double[] tyreWearDataWet = new double[60];
        private double[] tyreWearDataSS = new double[60];
        private double[] tyreWearWorstSoft = new double[60];
        private double[] tyreWearWorstMedium = new double[60];
        private double[] tyreWearWorstHard = new double[60];
        private double[] tyreWearWorstInter = new double[60];
        private double[] tyreWearWorstWet = new double[60];
        private double[] tyreWearWorstSS = new double[60];
        private double[] tyreWearTimeDeltaSoft = new double[60];
        private double[] tyreWearTimeDeltaMedium = new double[60];
        private double[] tyreWearTimeDeltaHard = new double[60];
        private double[] tyreWearTimeDeltaInter = new double[60];
        private double[] tyreWearTimeDeltaWet = new double[60];
        private double[] tyreWearTimeDeltaSS = new double[60];
        private int raceLapLength;
        private double pitstopStrategyFuelLoad;
        private double pitstopStrategyFuelFactor;
        private int stint1begin;
        private int stint1Tyre;
        private int stint2Tyre;
        private int stint3Tyre;
        private int stint1TyreType;
        private int stint2TyreType;
        private int stint3TyreType;
        private int stint1end;
        private int stint2begin;
        private int stint2end;
        private int stint3begin;
        private int stint3end;
        private double stintPitStopTime;
        private double stintFuelCons;
        private double fuelConsAvg;
        /// <summary>
        /// Three parallel sets of five weather arrays (unsuffixed, 2 and 3), each with 64 slots, so
        /// an entry index has to stay between 0 and 63.
        /// </summary>
        private int[] weatherType = new int[64];
        private int[] weatherTimeOffset = new int[64];
        private int[] weatherRain = new int[64];
        private int[] weatherAirTemp = new int[64];
        private int[] weatherTrackTemp = new int[64];
        private int[] weatherType2 = new int[64];
        private int[] weatherTimeOffset2 = new int[64];
        private int[] weatherRain2 = new int[64];
        private int[] weatherAirTemp2 = new int[64];
        private int[] weatherTrackTemp2 = new int[64];
        private int[] weatherType3 = new int[64];
        private int[] weatherTimeOffset3 = new int[64];
        private int[] weatherRain3 = new int[64];
        private int[] weatherAirTemp3 = new int[64];
        private int[] weatherTrackTemp3 = new int[64];

        private int tyreHistorySelectedEra;
        private int sessionLengthIdx;

        private List<string> pitstopScenario;
        private int pitstopScenarioSelection;
        private int order;

        /// <summary>
        /// Lightweight element that owns drawn content instead of a control tree: it keeps its
        /// DrawingVisual objects in a VisualCollection and reports them to WPF through the two
        /// overrides at the end.
        /// </summary>
        public class MyVisualHostSetup : FrameworkElement
        {
            // Zeichnen wird als Visual-Objekt verwaltet.
            private VisualCollection _children;

            /// <summary>
            /// Renders the whole map at construction time, first the red cursor marker and then any
            /// track description labels. Nothing redraws _children later, so a new cursor position
            /// or scale only shows once a new instance is built after the static inputs are
            /// updated.
            /// </summary>
            public MyVisualHostSetup()
            {
                // Passing this makes the element the visual parent of every child that is added,
                // which WPF needs before it can render them.
                _children = new VisualCollection(this);

                DrawingVisual drawingVisual = new();
                _children.Add(drawingVisual);

                // The using block disposes the context, which closes it and commits the drawing
                // commands to drawingVisual; without that the visual would stay empty.
                using (DrawingContext dc = drawingVisual.RenderOpen())
                {
                    // The marker outline pen is margin + 2 thick, so 6 units around a circle of
                    // radius 6.
                    double margin = 4;
                    _ = MainWindow.track_raster[MainWindow.setupTrackId];

                    TabWindow.rotateSetup = MainWindow.track_rotate[MainWindow.setupTrackId];
                    // Converts the stored rotation from degrees to radians for Math.Sin and
                    // Math.Cos; 90 becomes 90 / 360 × 2π = π/2.
                    TabWindow.rotateSetup = (TabWindow.rotateSetup / 360) * 2 * Math.PI;

                    // Standard 2D rotation of the world point (m_world_x, m_world_z) at the cursor
                    // sample by rotateSetup: y1 = cos·x − sin·z and x1 = sin·x + cos·z. At 90°
                    // this gives y1 = −z and x1 = x. The cursor X is truncated to an int index, so
                    // it must lie inside both world arrays.
                    double y1 = Math.Cos(TabWindow.rotateSetup) * TabWindow.m_world_x[(int)TabWindow.cursor1X.X] - (Math.Sin(TabWindow.rotateSetup) * TabWindow.m_world_z[(int)TabWindow.cursor1X.X]);
                    double x1 = Math.Sin(TabWindow.rotateSetup) * TabWindow.m_world_x[(int)TabWindow.cursor1X.X] + (Math.Cos(TabWindow.rotateSetup) * TabWindow.m_world_z[(int)TabWindow.cursor1X.X]);

                    double x2;
                    double y2;

                    // Unflipped tracks put the rotated y1 on the screen X axis and x1 on the
                    // screen Y axis; flipped tracks swap the two and mirror the horizontal
                    // direction.
                    if (!MainWindow.track_flip[MainWindow.setupTrackId])
                    {
                        // Subtracting the negated, scaled value adds it: with zx_startSetup = 100,
                        // y1 = 250 and fscaleSetup = 2, x2 = 100 − (int)(−125) = 225. The int cast
                        // truncates toward zero, so positions snap to whole units.
                        x2 = TabWindow.zx_startSetup - (int)(y1 * -1 / TabWindow.fscaleSetup);
                        y2 = TabWindow.zy_startSetup - (int)(x1 * -1 / TabWindow.fscaleSetup);
                    }
                    else
                    {
                        // Flipped case: with zx_startSetup = 100, x1 = 50 and fscaleSetup = 2, x2
                        // = 100 + (int)(−25) = 75, so a larger x1 moves the point further left.
                        x2 = TabWindow.zx_startSetup + (int)(x1 * -1 / TabWindow.fscaleSetup);
                        y2 = TabWindow.zy_startSetup - (int)(y1 * -1 / TabWindow.fscaleSetup);
                    }

                    //Marker Driver 1
                    dc.DrawEllipse(Brushes.Red, new Pen(Brushes.Red, margin + 2), new Point(x2, y2), 6, 6);

                    // With no descriptions this block is skipped and only the marker appears.
                    if (TabWindow.myTrackDescSetup.Count > 0)
                    {
                        double x3 = 0;
                        double y3 = 0;
                        double fSize = 8;

                        // Walks the first MainWindow.m1_gesamt1 entries of setuptrackX1d,
                        // setuptrackZ1d and setupdist1, so each of those arrays must hold at least
                        // that many; the X array feeds y1 and the Z array feeds x1, matching the
                        // roles of the marker's values.
                        for (int i = 0; i < MainWindow.m1_gesamt1; i++)
                        {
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

                            // Each point is compared with every description, so the cost grows
                            // with points × descriptions, and a description whose position matches
                            // several points is drawn at each of them.
                            for (int j = 0; j < TabWindow.myTrackDescSetup.Count; j++)
                            {
                                // The distance is scaled by 100 and rounded by Convert.ToInt32,
                                // with ties going to the even integer, so descPos is compared in
                                // hundredths: a distance of 0.256 becomes 26 and matches descPos
                                // 26.
                                if (Convert.ToInt32(TabWindow.setupdist1[i] * 100) == TabWindow.myTrackDescSetup[j].descPos)
                                {
                                    string descText = TabWindow.myTrackDescSetup[j].descText;

                                    FlowDirection flowDirection;

                                    // Only the exact string "R" selects LeftToRight; any other
                                    // value, such as a lowercase "r", gives RightToLeft.
                                    if (TabWindow.myTrackDescSetup[j].descAllignment == "R")
                                        flowDirection = FlowDirection.LeftToRight;
                                    else
                                        flowDirection = FlowDirection.RightToLeft;

                                    // A new FormattedText is built for each label in the en-us
                                    // culture, Verdana at size 8 in the colorTrackDesc brush, with
                                    // DpiScaleX as pixels per DIP, and it replaces whatever the
                                    // static ftDescription held.
                                    TabWindow.ftDescription = new FormattedText(descText,
                                    System.Globalization.CultureInfo.GetCultureInfo("en-us"),
                                    flowDirection,
                                    new Typeface("Verdana"),
                                    fSize, TabWindow.colorTrackDesc, VisualTreeHelper.GetDpi(this).DpiScaleX);

                                    // The label goes at the mapped point shifted by its own
                                    // offsets; each offset is divided by a scale before it is
                                    // added, so a larger scale pulls the label closer to its
                                    // point.
                                    dc.DrawText(TabWindow.ftDescription, new System.Windows.Point(x3 + (TabWindow.myTrackDescSetup[j].descOffsetX / TabWindow.fscaleSetup), y3 + (TabWindow.myTrackDescSetup[j].descOffsetY / MainWindow.f_scale)));
                                }
                            }
                        }
                    }
                }

                DrawSetupLegend();
            }

            private void DrawSetupLegend()
            {
            }

            /// <summary>
            /// Builds a standalone DrawingVisual holding one line of white text centred on
            /// startpoint and rotated by startangle degrees; the visual goes back to the caller and
            /// is not added to _children. The RotateTransform has no centre set, so it turns about
            /// the visual's origin (0,0) rather than startpoint, and a non-zero angle therefore
            /// also moves the text.
            /// </summary>
            private DrawingVisual createDrawingVisualText(double startangle, Point startpoint, Brush lineColor, string text, FontWeight weight, int size, bool vertical, bool upper, bool noColor)
            {
                // Create the Drawing Visual.
                DrawingVisual drawingVisual = new DrawingVisual();

                // Create a transform object for the text
                RotateTransform transform = new RotateTransform();

                // Get the DrawingContext in order to create new Drawing.
                DrawingContext drawingContext = drawingVisual.RenderOpen();

                // Set the rotation angle of the text
                transform.Angle = startangle;

                // Push our transformations onto the Drawing Context using the PushTransform method
                drawingContext.PushTransform(transform);

                FormattedText ftTempNumb;

                // The noColor and vertical flags choose the font and the centring; when noColor is
                // false, vertical and upper have no effect and the text is always white Arial.
                if (noColor)
                {
                    if (vertical)
                    {
                        // Vertical text uses Showcard Gothic and a local FormattedText, so this
                        // branch leaves the static ftDescription untouched.
                        ftTempNumb = new FormattedText(text,
                            new System.Globalization.CultureInfo("en-GB"),
                            FlowDirection.LeftToRight,
                            new Typeface(new System.Windows.Media.FontFamily("Showcard Gothic"), FontStyles.Normal, weight, FontStretches.Normal),
                            size, Brushes.White, VisualTreeHelper.GetDpi(this).PixelsPerDip);

                        // Half the height comes off X and half the width off Y, the reverse of the
                        // horizontal branches. Point is a struct passed by value, so these changes
                        // never reach the caller's point.
                        startpoint.X = startpoint.X - ftTempNumb.Height / 2;
                        startpoint.Y = startpoint.Y - ftTempNumb.Width / 2;
                        drawingContext.DrawText(ftTempNumb, startpoint);
                    }

                    else
                    {
                        // Display the textual content.
                        if (upper)
                        {
                            // With upper set, the text is first passed through the
                            // FirstCharToUpper extension.
                            ftDescription = new FormattedText(text.FirstCharToUpper(),
                                new System.Globalization.CultureInfo("en-GB"),
                                FlowDirection.LeftToRight,
                                new Typeface(new System.Windows.Media.FontFamily("Arial"), FontStyles.Normal, weight, FontStretches.Normal),
                                size, Brushes.White, VisualTreeHelper.GetDpi(this).PixelsPerDip);
                        }
                        else
                        {
                            ftDescription = new FormattedText(text,
                                new System.Globalization.CultureInfo("en-GB"),
                                FlowDirection.LeftToRight,
                                new Typeface(new System.Windows.Media.FontFamily("Arial"), FontStyles.Normal, weight, FontStretches.Normal),
                                size, Brushes.White, VisualTreeHelper.GetDpi(this).PixelsPerDip);
                        }

                        // Centring example: a text 40 wide and 12 high at (100, 50) starts drawing
                        // at (80, 44).
                        startpoint.X = startpoint.X - ftDescription.Width / 2;
                        startpoint.Y = startpoint.Y - ftDescription.Height / 2;
                        drawingContext.DrawText(ftDescription, startpoint);
                    }
                }
                else
                {
                    // A lone underscore is turned into empty text, so nothing visible is drawn for
                    // it.
                    if (text == "_")
                    {
                        text = "";
                    }

                    ftDescription = new FormattedText(text,
                        new System.Globalization.CultureInfo("en-GB"),
                        FlowDirection.LeftToRight,
                        new Typeface(new System.Windows.Media.FontFamily("Arial"), FontStyles.Normal, weight, FontStretches.Normal),
                        size, Brushes.White, VisualTreeHelper.GetDpi(this).PixelsPerDip);

                    startpoint.X = startpoint.X - ftDescription.Width / 2;
                    startpoint.Y = startpoint.Y - ftDescription.Height / 2;
                    drawingContext.DrawText(ftDescription, startpoint);
                }

                // Persist the drawing content.
                drawingContext.Close();

                return drawingVisual;
            }

            /// <summary>
            /// Without these overrides WPF would not render the DrawingVisual held in _children.
            /// </summary>
            protected override int VisualChildrenCount
            {
                get { return _children.Count; }
            }

            protected override Visual GetVisualChild(int index)
            {
                // Only indices 0 to Count − 1 are valid; the constructor adds a single visual, so
                // index 0 is the only one WPF can request.
                if (index < 0 || index >= _children.Count)
                {
                    throw new ArgumentOutOfRangeException();
                }

                return _children[index];
            }
        }
    }
}
