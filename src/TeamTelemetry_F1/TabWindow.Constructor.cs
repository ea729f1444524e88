/*
 * Sets up a fresh TabWindow in one long constructor. It allocates fixed-size buffers and planning
 * arrays, fills in default selections and stint values, and loads the XAML through
 * InitializeComponent. It then styles and prepares the LiveCharts series collections held in the
 * window's properties. Plain fields come first and every control access comes after
 * InitializeComponent, because named controls exist only from that call on. Most collections get
 * initial points and are then emptied, which keeps titles, brushes, order and axis choice while
 * starting with no data; some keep their points. Series are reached by position, so the order of
 * the Add calls matters.
 */
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Brushes = System.Windows.Media.Brushes;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Interaction logic for TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        /// <summary>
        /// The steps run in a fixed order: field defaults, then InitializeComponent, then label
        /// text, chart series and formatters, then DataContext, then the final clears. The
        /// constructor takes no arguments. Apart from the static MainWindow members raceData_temp
        /// and timeFormat, it uses only literals and the window's own fields and controls. Each new
        /// window therefore starts from the same defaults. Steps that touch controls cannot move
        /// above InitializeComponent, and new setup cannot go below the last check, for reasons
        /// noted at those lines.
        /// </summary>
        public TabWindow()
        {
            // Twelve mB buffers come in pairs, 1 and 2, one pair per reading: GPU, GPUPower,
            // CPUUsage, FPS, GPUTemp and GPUTempH. Each holds 120,000 doubles, which is 960,000
            // bytes. Valid indices run from 0 to 119,999, and an index past that throws
            // IndexOutOfRangeException because arrays never grow. At this size every buffer lands
            // on the .NET large object heap, whose threshold is 85,000 bytes. Every slot starts at
            // 0.0, so a slot that was never written reads as zero rather than failing.
            this.mB1_GPU = new double[120000];
            this.mB2_GPU = new double[120000];
            this.mB1_GPUPower = new double[120000];
            this.mB2_GPUPower = new double[120000];
            this.mB1_CPUUsage = new double[120000];
            this.mB2_CPUUsage = new double[120000];
            this.mB1_FPS = new double[120000];
            this.mB2_FPS = new double[120000];
            this.mB1_GPUTemp = new double[120000];
            this.mB2_GPUTemp = new double[120000];
            this.mB1_GPUTempH = new double[120000];
            this.mB2_GPUTempH = new double[120000];
            // The mR_ block allocates 58 channel buffers of 120,000 doubles each. They run from
            // mR_sector and mR_Lap_t through the single-value channels and the four-corner groups
            // for temperatures, pressures, brakes, slip, speed and wear, to mR_overtakeActive.
            // Some groups have all four corners and others fewer; suspension position, for
            // example, appears only as susFL and susFR here. A sample index i refers to the same
            // moment only if every writer advances all these arrays together. Nothing in the
            // arrays themselves enforces that.
            this.mR_sector = new double[120000];
            this.mR_Lap_t = new double[120000];
            this.mR_engine = new double[120000];
            this.mR_veh = new double[120000];
            this.mR_app = new double[120000];
            this.mR_gear = new double[120000];
            this.mR_brk = new double[120000];
            this.mR_susFL = new double[120000];
            this.mR_susFR = new double[120000];
            this.mR_susVelRR = new double[120000];
            this.mR_susVelRL = new double[120000];
            this.mR_susVelFL = new double[120000];
            this.mR_susVelFR = new double[120000];
            this.mR_rakeAngle = new double[120000];
            this.mR_gLat = new double[120000];
            this.mR_gLon = new double[120000];
            this.mR_gVer = new double[120000];
            this.mR_yaw = new double[120000];
            this.mR_pitch = new double[120000];
            this.mR_roll = new double[120000];
            this.mR_steerAngle = new double[120000];
            this.mR_gGes = new double[120000];
            this.mR_tempSurfaceRR = new double[120000];
            this.mR_tempSurfaceRL = new double[120000];
            this.mR_tempSurfaceFL = new double[120000];
            this.mR_tempSurfaceFR = new double[120000];
            this.mR_tempInnerRR = new double[120000];
            this.mR_tempInnerRL = new double[120000];
            this.mR_tempInnerFL = new double[120000];
            this.mR_tempInnerFR = new double[120000];
            this.mR_tyrePressureRR = new double[120000];
            this.mR_tyrePressureRL = new double[120000];
            this.mR_tyrePressureFL = new double[120000];
            this.mR_tyrePressureFR = new double[120000];
            this.mR_brakeRR = new double[120000];
            this.mR_brakeRL = new double[120000];
            this.mR_brakeFL = new double[120000];
            this.mR_brakeFR = new double[120000];
            this.mR_wheelSlipRR = new double[120000];
            this.mR_wheelSlipRL = new double[120000];
            this.mR_wheelSlipFL = new double[120000];
            this.mR_wheelSlipFR = new double[120000];
            this.mR_wheelSpeedRR = new double[120000];
            this.mR_wheelSpeedRL = new double[120000];
            this.mR_wheelSpeedFL = new double[120000];
            this.mR_wheelSpeedFR = new double[120000];
            this.mR_ersDeployed = new double[120000];
            this.mR_tyreWearRR = new double[120000];
            this.mR_tyreWearRL = new double[120000];
            this.mR_tyreWearFL = new double[120000];
            this.mR_tyreWearFR = new double[120000];
            this.mR_DRS = new double[120000];
            this.mR_enginePowerICE = new double[120000];
            this.mR_enginePowerMGUK = new double[120000];
            this.mR_ersStoreEnergy = new double[120000];
            this.mR_ersDeployMode = new double[120000];
            this.mR_ersHarvestedThisLapMGUK = new double[120000];
            this.mR_overtakeActive = new double[120000];
            // The mC_ block mirrors the mR_ list one for one: 58 buffers of 120,000 doubles in the
            // same channel order, from mC_sector to mC_overtakeActive. When adding a channel, keep
            // the two lists in step. A channel allocated in only one set leaves the matching field
            // in the other set null, and any index into that field throws NullReferenceException
            // instead of reading zero.
            this.mC_sector = new double[120000];
            this.mC_Lap_t = new double[120000];
            this.mC_engine = new double[120000];
            this.mC_veh = new double[120000];
            this.mC_app = new double[120000];
            this.mC_gear = new double[120000];
            this.mC_brk = new double[120000];
            this.mC_susFL = new double[120000];
            this.mC_susFR = new double[120000];
            this.mC_susVelRR = new double[120000];
            this.mC_susVelRL = new double[120000];
            this.mC_susVelFL = new double[120000];
            this.mC_susVelFR = new double[120000];
            this.mC_rakeAngle = new double[120000];
            this.mC_gLat = new double[120000];
            this.mC_gLon = new double[120000];
            this.mC_gVer = new double[120000];
            this.mC_yaw = new double[120000];
            this.mC_pitch = new double[120000];
            this.mC_roll = new double[120000];
            this.mC_steerAngle = new double[120000];
            this.mC_gGes = new double[120000];
            this.mC_tempSurfaceRR = new double[120000];
            this.mC_tempSurfaceRL = new double[120000];
            this.mC_tempSurfaceFL = new double[120000];
            this.mC_tempSurfaceFR = new double[120000];
            this.mC_tempInnerRR = new double[120000];
            this.mC_tempInnerRL = new double[120000];
            this.mC_tempInnerFL = new double[120000];
            this.mC_tempInnerFR = new double[120000];
            this.mC_tyrePressureRR = new double[120000];
            this.mC_tyrePressureRL = new double[120000];
            this.mC_tyrePressureFL = new double[120000];
            this.mC_tyrePressureFR = new double[120000];
            this.mC_brakeRR = new double[120000];
            this.mC_brakeRL = new double[120000];
            this.mC_brakeFL = new double[120000];
            this.mC_brakeFR = new double[120000];
            this.mC_wheelSlipRR = new double[120000];
            this.mC_wheelSlipRL = new double[120000];
            this.mC_wheelSlipFL = new double[120000];
            this.mC_wheelSlipFR = new double[120000];
            this.mC_wheelSpeedRR = new double[120000];
            this.mC_wheelSpeedRL = new double[120000];
            this.mC_wheelSpeedFL = new double[120000];
            this.mC_wheelSpeedFR = new double[120000];
            this.mC_ersDeployed = new double[120000];
            this.mC_tyreWearRR = new double[120000];
            this.mC_tyreWearRL = new double[120000];
            this.mC_tyreWearFL = new double[120000];
            this.mC_tyreWearFR = new double[120000];
            this.mC_DRS = new double[120000];
            this.mC_enginePowerICE = new double[120000];
            this.mC_enginePowerMGUK = new double[120000];
            this.mC_ersStoreEnergy = new double[120000];
            this.mC_ersDeployMode = new double[120000];
            this.mC_ersHarvestedThisLapMGUK = new double[120000];
            this.mC_overtakeActive = new double[120000];
            // Only three mRd_ buffers exist: susRR, susFL and susFR. Across all blocks the
            // constructor allocates 131 arrays of 120,000 doubles (12 mB, 58 mR, 58 mC and 3 mRd).
            // That comes to 131 × 960,000 = 125,760,000 bytes, roughly 126 MB per window. All of
            // it is claimed before any data arrives.
            this.mRd_susRR = new double[120000];
            this.mRd_susFL = new double[120000];
            this.mRd_susFR = new double[120000];
            // Each of the three scenario selections starts at 1. They match by number the lists
            // telemetryScenarios1 to telemetryScenarios3 set further down, which hold 20, 15 and
            // 13 names. These are plain int fields, so nothing here keeps a selection inside its
            // list if a list is shortened or a selection is set elsewhere.
            this.telemetryScenariosSelection1 = 1;
            this.telemetryScenariosSelection2 = 1;
            this.telemetryScenariosSelection3 = 1;
            // The tyre temperature window spans 80.0 to 100.0, with min below max. As an example,
            // 85.0 falls inside it and 104.0 lies 4.0 above the top. Both are ordinary fields that
            // later code may overwrite, and nothing here checks that min stays below max.
            this.optTyreTempAreaMin = 80.0;
            this.optTyreTempAreaMax = 100.0;
            // m_PlatzTopSpeed has 300 int slots, all zero at the start, with valid indices 0 to
            // 299.
            this.m_PlatzTopSpeed = new int[300];
            // The eight colours sit at fixed positions 0 to 7, with LightBlue at 0 and Pink at 7.
            // An index of 8 or more throws IndexOutOfRangeException. Code that needs a colour for
            // more than eight items must fold the index down first: i % 8 maps item 9 to 1, which
            // is Red.
            this.colorArray = new Color[8]
            {
          Colors.LightBlue,
          Colors.Red,
          Colors.Yellow,
          Colors.White,
          Colors.Violet,
          Colors.Aqua,
          Colors.DeepSkyBlue,
          Colors.Pink
            };
            // The names for the first telemetry chart choice: 20 entries. The List is built by
            // copying the array, so the list keeps the order written here. Any code that maps a
            // position to a channel depends on that order, and inserting a name moves every later
            // name up by one position.
            this.telemetryScenarios1 = new List<string>(new string[20]
            {
          "Suspension",
          "Surface Tyre Temp",
          "Inner TyreTemp",
          "Brake Temperatures",
          "Wheel Slip",
          "Wheel Speed",
          "Lap Time",
          "Tyre Pressures",
          "Rake Angle",
          "Longitudinal G-Forces",
          "Lateral G-Forces",
          "Yaw",
          "Pitch",
          "Roll",
          "Steerangle",
          "Tyre Wear",
          "Engine Power ICE",
          "Engine Power MGUK",
          "ERS Energy Stored",
          "Harvested MGUK"
            });
            // Fifteen entries for the second chart choice. Race Track comes first, then twelve
            // g-versus-tyre pairings: surface temperature, inner temperature and pressure for FL,
            // FR, RL and RR, which is 3 × 4 = 12. Engine Speed vs Gear and Energy Heat Map close
            // the list at positions 13 and 14.
            this.telemetryScenarios2 = new List<string>(new string[15]
            {
          "Race Track",
          "g vs SurfaceTyreTemp FL",
          "g vs SurfaceTyreTemp FR",
          "g vs SurfaceTyreTemp RL",
          "g vs SurfaceTyreTemp RR",
          "g vs InnerTyreTemp FL",
          "g vs InnerTyreTemp FR",
          "g vs InnerTyreTemp RL",
          "g vs InnerTyreTemp RR",
          "g vs TyrePressure FL",
          "g vs TyrePressure FR",
          "g vs TyrePressure RL",
          "g vs TyrePressure RR",
          "Engine Speed vs Gear",
          "Energy Heat Map"
            });
            // Thirteen entries for the third chart choice. Several names also appear in
            // telemetryScenarios1, but each list has its own positions. Suspension is at position
            // 0 in the first list and at 5 here, and Steerangle moves from 14 to 11. A selection
            // value is only meaningful together with the list it belongs to.
            this.telemetryScenarios3 = new List<string>(new string[13]
            {
          "App / Brake",
          "Engine Speed",
          "Gear",
          "Vehicle Speed",
          "ERS deployed",
          "Suspension",
          "Surface Tyre Temp",
          "Inner TyreTemp",
          "Brake Temperatures",
          "Wheel Slip",
          "Wheel Speed",
          "Steerangle",
          "ERS DeployMode"
            });
            // Starts as a query for every row of the Career table. The text is a literal with no
            // parameters, and it stays in this field until something assigns another statement.
            this.lastSQLCommand = "SELECT * FROM Career;";
            // Starts as an empty list rather than null, so Count, Add and foreach work on it at
            // once.
            this.selectedCareerItems = new List<CareerHistory>();
            // Both start at 999.0 instead of the default 0.0. A test of the form value < T2min
            // therefore succeeds for any reading under 999.0, whereas a start of 0.0 would reject
            // every positive reading.
            this.T2min = 999.0;
            this.T2minH = 999.0;
            // Empty strings rather than null, so comparisons, Length and concatenation on these
            // two fields work before any session or selection has been made.
            this.tempCareerSessionSelection = "";
            this.sessionIdSelected = "";
            // Two lap-time arrays of 10,000 doubles each, zero-filled, with valid indices 0 to
            // 9,999. They are much smaller than the 120,000-slot sample buffers above.
            this.RLapTime = new double[10000];
            this.PLapTime = new double[10000];
            // Session defaults: showGrSetupSetup is true, datasession_old and typeOfSession both
            // start at 1, and raceLapLength is 5. These are literal starting values with no link
            // to any loaded session yet.
            this.showGrSetupSetup = true;
            this.datasession_old = 1;
            this.typeOfSession = 1;
            // numStints starts at 2, yet all three stint blocks below get values. Stint 3 copies
            // stint 2's range exactly, 24 to 32, so the two blocks hold the same laps until one of
            // them is changed.
            this.numStints = 2;
            this.raceLapLength = 5;
            // pitstopStrategyFuelFactor is 0.02. Used as a multiplier it takes 2 percent: 50 ×
            // 0.02 = 1.0.
            this.pitstopStrategyFuelFactor = 0.02;
            // Default stint plan: stint 1 covers 1 to 14, stint 2 covers 24 to 32, and stint 3
            // also covers 24 to 32. No stint range in these defaults covers 15 to 23. Tyre codes
            // 16, 17 and 18 and tyre types 1, 2 and 3 pair up by stint number, so stint 2 holds
            // code 17 with type 2.
            this.stint1begin = 1;
            this.stint1Tyre = 16;
            this.stint2Tyre = 17;
            this.stint3Tyre = 18;
            this.stint1TyreType = 1;
            this.stint2TyreType = 2;
            this.stint3TyreType = 3;
            this.stint1end = 14;
            this.stint2begin = 24;
            this.stint2end = 32;
            this.stint3begin = 24;
            this.stint3end = 32;
            // The default pit stop time is 20.0. Nothing here derives it from other values.
            this.stintPitStopTime = 20.0;
            // Three sets of five 64-slot int arrays: type, time offset, rain, air temperature and
            // track temperature, then the same five with suffix 2 and again with suffix 3. All
            // fifteen have the same length, so one index from 0 to 63 reaches all five arrays of a
            // set at once. Writing index 64 in any of them throws IndexOutOfRangeException.
            // Together they take 15 × 64 × 4 = 3,840 bytes.
            this.weatherType = new int[64];
            this.weatherTimeOffset = new int[64];
            this.weatherRain = new int[64];
            this.weatherAirTemp = new int[64];
            this.weatherTrackTemp = new int[64];
            this.weatherType2 = new int[64];
            this.weatherTimeOffset2 = new int[64];
            this.weatherRain2 = new int[64];
            this.weatherAirTemp2 = new int[64];
            this.weatherTrackTemp2 = new int[64];
            this.weatherType3 = new int[64];
            this.weatherTimeOffset3 = new int[64];
            this.weatherRain3 = new int[64];
            this.weatherAirTemp3 = new int[64];
            this.weatherTrackTemp3 = new int[64];
            // Two pitstop chart modes, copied into a List in the order written.
            // pitstopScenarioSelection starts at 1 right below, and order starts at 4.
            this.pitstopScenario = new List<string>(new string[2]
            {
          "Tyre Wear (track selected)",
          "Tyre Wear vs time Delta (all races)"
            });
            this.pitstopScenarioSelection = 1;
            this.order = 4;
            // Loads the window's XAML and assigns the named elements used from here on:
            // lst_raceStatsTab, lstNames_temp, the lb_ labels and the LiveCharts controls. Before
            // this call those fields are null. That is why everything above touches only plain
            // fields, and why every control access must stay at or below this line. Moving one
            // above it throws NullReferenceException.
            this.InitializeComponent();
            // Builds the top-speed table with one entry and empties it two lines later.
            // observableCollection2 is just another name for observableCollection1, so the Add and
            // the Clear act on one object. The Count check always passes here, because an entry
            // was just added. The result is an empty ObservableCollection stored in
            // topSpeedInfoTable.
            ObservableCollection<TopSpeed> observableCollection1 = new ObservableCollection<TopSpeed>();
            ObservableCollection<TopSpeed> observableCollection2 = observableCollection1;
            TopSpeed topSpeed = new TopSpeed();
            topSpeed.DriverPos = 1;
            topSpeed.DriverName = "NewTexyt";
            topSpeed.topSpeed = "242";
            topSpeed.topSpeedAvg = "213";
            observableCollection2.Add(topSpeed);
            topSpeedInfoTable = observableCollection1;
            if (topSpeedInfoTable.Count > 0)
                topSpeedInfoTable.Clear();
            // ItemsSource receives the collection object itself, not a copy. Later Add, Remove and
            // Clear calls on topSpeedInfoTable reach lst_raceStatsTab through the collection's
            // change notifications. Assigning a brand-new collection to topSpeedInfoTable would
            // not reach the list unless ItemsSource is set again.
            this.lst_raceStatsTab.ItemsSource = (IEnumerable)topSpeedInfoTable;
            // MainWindow.raceData_temp is reached through the type name, so it is a static member.
            // This list shows whatever that shared collection holds, including changes made by
            // code outside this window.
            this.lstNames_temp.ItemsSource = (IEnumerable)MainWindow.raceData_temp; // race live-timing rows
            // Same pattern as the top-speed table: one track description is added, and the check
            // below then clears it. myTrackDescSetup starts empty, and its type is fixed as an
            // ObservableCollection of RaceTrackDescription.
            myTrackDescSetup = new ObservableCollection<RaceTrackDescription>()
            {
          new RaceTrackDescription()
          {
            descPos = 234,
            descText = "Kurve1",
            descAllignment = "R",
            descOffsetX = 20.0,
            descOffsetY = 0.0
          }
            };
            if (myTrackDescSetup.Count > 0)
                myTrackDescSetup.Clear();
            // Only the time-remaining label gets text. All the other result labels, from best lap
            // and sector times through lb_temp0 to lb_temp7 and both telemetry labels, are set to
            // an empty string rather than null. They therefore render blank until assigned,
            // without relying on any text from the XAML.
            this.lb_m_sessionTimeLeftStatistics.Content = "Time remaining: ";
            this.lb_bestLapTime.Content = "";
            this.lb_bestLapTimeDriver.Content = "";
            this.lb_S1_VeryBest.Content = "";
            this.lb_S1_VeryBestDriver.Content = "";
            this.lb_S2_VeryBest.Content = "";
            this.lb_S2_VeryBestDriver.Content = "";
            this.lb_S3_VeryBest.Content = "";
            this.lb_S3_VeryBestDriver.Content = "";
            this.lb_PersonalTimeDiff.Content = "";
            this.lb_S1_YourVeryBestDiff.Content = "";
            this.lb_S2_YourVeryBestDiff.Content = "";
            this.lb_S3_YourVeryBestDiff.Content = "";
            this.lb_YourBestLapTime.Content = "";
            this.lb_S1_YourVeryBest.Content = "";
            this.lb_S2_YourVeryBest.Content = "";
            this.lb_S3_YourVeryBest.Content = "";
            this.lb_PersonalBest.Content = "";
            this.lb_HYourBestLapTime.Content = "";
            this.lb_S1_HYourVeryBest.Content = "";
            this.lb_S2_HYourVeryBest.Content = "";
            this.lb_S3_HYourVeryBest.Content = "";
            this.lb_FriendBest.Content = "";
            this.lb_FriendBestLapTime.Content = "";
            this.lb_S1_FriendVeryBest.Content = "";
            this.lb_S2_FriendVeryBest.Content = "";
            this.lb_S3_FriendVeryBest.Content = "";
            this.lb_temp0.Content = "";
            this.lb_temp1.Content = "";
            this.lb_temp2.Content = "";
            this.lb_temp3.Content = "";
            this.lb_temp4.Content = "";
            this.lb_temp5.Content = "";
            this.lb_temp6.Content = "";
            this.lb_temp7.Content = "";
            this.lb_Telemetry1_label1.Content = "";
            this.lb_Telemetry1_label2.Content = "";
            // Engine power chart with three line series in fixed order: [0] Power Total in yellow
            // at thickness 3, [1] Power ICE from RGB 240,124,43, and [2] Power MGU-K from RGB
            // 47,212,232. A PointGeometry of None with size 0 draws no point markers.
            // LineSmoothness 0 joins the points with straight segments instead of curves. The five
            // initial values per series are removed a few lines below.
            SeriesCollection seriesCollection = new SeriesCollection();
            // seriesCollection2, and later seriesCollection3 and seriesCollection4, are extra
            // names for the same SeriesCollection object, not copies. Every Add through them lands
            // in one collection. The same holds for each lineSeries pair, such as lineSeries1 and
            // lineSeries2, throughout this constructor.
            SeriesCollection seriesCollection2 = seriesCollection;
            LineSeries lineSeries1 = new LineSeries();
            lineSeries1.Title = "Power Total";
            lineSeries1.Stroke = Brushes.Yellow;
            lineSeries1.Fill = Brushes.Transparent;
            lineSeries1.StrokeThickness = 3.0;
            lineSeries1.PointGeometry = DefaultGeometries.None;
            lineSeries1.PointGeometrySize = 0.0;
            lineSeries1.LineSmoothness = 0.0;
            LineSeries lineSeries2 = lineSeries1;
            ChartValues<double> chartValues1 = new ChartValues<double>();
            chartValues1.Add(780.0);
            chartValues1.Add(790.0);
            chartValues1.Add(795.0);
            chartValues1.Add(889.0);
            chartValues1.Add(800.0);
            lineSeries2.Values = chartValues1;
            seriesCollection2.Add(lineSeries1);
            SeriesCollection seriesCollection3 = seriesCollection;
            LineSeries lineSeries3 = new LineSeries();
            lineSeries3.Title = "Power ICE";
            lineSeries3.Stroke = new SolidColorBrush(Color.FromRgb(240, 124, 43));
            lineSeries3.Fill = Brushes.Transparent;
            lineSeries3.StrokeThickness = 2.0;
            lineSeries3.PointGeometry = DefaultGeometries.None;
            lineSeries3.PointGeometrySize = 0.0;
            lineSeries3.LineSmoothness = 0.0;
            LineSeries lineSeries4 = lineSeries3;
            ChartValues<double> chartValues2 = new ChartValues<double>();
            chartValues2.Add(620.0);
            chartValues2.Add(625.0);
            chartValues2.Add(630.0);
            chartValues2.Add(640.0);
            chartValues2.Add(628.0);
            lineSeries4.Values = chartValues2;
            seriesCollection3.Add(lineSeries3);
            SeriesCollection seriesCollection4 = seriesCollection;
            LineSeries lineSeries5 = new LineSeries();
            lineSeries5.Title = "Power MGU-K";
            lineSeries5.Stroke = new SolidColorBrush(Color.FromRgb(47, 212, 232));
            lineSeries5.Fill = Brushes.Transparent;
            lineSeries5.StrokeThickness = 2.0;
            lineSeries5.PointGeometry = DefaultGeometries.None;
            lineSeries5.PointGeometrySize = 0.0;
            lineSeries5.LineSmoothness = 0.0;
            LineSeries lineSeries6 = lineSeries5;
            ChartValues<double> chartValues3 = new ChartValues<double>();
            chartValues3.Add(160.0);
            chartValues3.Add(165.0);
            chartValues3.Add(165.0);
            chartValues3.Add(249.0);
            chartValues3.Add(172.0);
            lineSeries6.Values = chartValues3;
            seriesCollection4.Add(lineSeries5);
            // Each check below casts element [i] to LineSeries and its Values to ICollection and
            // IList. ChartValues<double> supports those interfaces. Inserting a different series
            // type at positions 0 to 2 would make the cast throw InvalidCastException, and
            // removing one of the three would make the index throw ArgumentOutOfRangeException.
            this.SeriesCollectionEnginePower = seriesCollection;
            this.myChartEnginePower.DisableAnimations = true;
            // Clearing the values, instead of building the series with empty lists, keeps each
            // series object with its title, brush and thickness; only the points go. Clear on an
            // empty list also succeeds, so the Count test merely skips the call when there is
            // nothing to remove.
            if (((ICollection)((LineSeries)this.SeriesCollectionEnginePower[0]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionEnginePower[0]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionEnginePower[1]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionEnginePower[1]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionEnginePower[2]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionEnginePower[2]).Values).Clear();
            // Engine temperature chart: a single yellow series at [0], thickness 3, with five
            // initial values. Unlike the power chart, these values are not cleared in this
            // constructor. They stay in SeriesCollectionEngineTemp until other code replaces or
            // clears them.
            SeriesCollection seriesCollection5 = new SeriesCollection();
            SeriesCollection seriesCollection6 = seriesCollection5;
            LineSeries lineSeries7 = new LineSeries();
            lineSeries7.Title = "Engine Temp";
            lineSeries7.Stroke = Brushes.Yellow;
            lineSeries7.Fill = Brushes.Transparent;
            lineSeries7.StrokeThickness = 3.0;
            lineSeries7.PointGeometry = DefaultGeometries.None;
            lineSeries7.PointGeometrySize = 0.0;
            lineSeries7.LineSmoothness = 0.0;
            LineSeries lineSeries8 = lineSeries7;
            ChartValues<double> chartValues4 = new ChartValues<double>();
            chartValues4.Add(80.0);
            chartValues4.Add(90.0);
            chartValues4.Add(95.0);
            chartValues4.Add(89.0);
            chartValues4.Add(120.0);
            lineSeries8.Values = chartValues4;
            seriesCollection6.Add(lineSeries7);
            this.SeriesCollectionEngineTemp = seriesCollection5;
            this.myChartEngineTemp.DisableAnimations = true;
            // Fuel chart: one light green line at thickness 3 with gray point markers of size 10.
            // Its fill comes from RGB 55,189,99 at opacity 0.4, so the area under the line is
            // shaded at 40 percent. lineSeries10 and lineSeries11 both name lineSeries9, so the
            // fill and the values are set on that one series.
            SeriesCollection seriesCollection7 = new SeriesCollection();
            SeriesCollection seriesCollection8 = seriesCollection7;
            LineSeries lineSeries9 = new LineSeries();
            lineSeries9.Title = "Fuel Consumption";
            lineSeries9.Stroke = Brushes.LightGreen;
            lineSeries9.StrokeThickness = 3.0;
            lineSeries9.PointForeground = Brushes.Gray;
            lineSeries9.PointGeometrySize = 10.0;
            LineSeries lineSeries10 = lineSeries9;
            SolidColorBrush solidColorBrush = new SolidColorBrush();
            solidColorBrush.Color = Color.FromRgb(55, 189, 99);
            solidColorBrush.Opacity = 0.4;
            lineSeries10.Fill = solidColorBrush;
            LineSeries lineSeries11 = lineSeries9;
            ChartValues<double> chartValues5 = new ChartValues<double>();
            chartValues5.Add(1.4);
            chartValues5.Add(1.6);
            chartValues5.Add(1.4);
            chartValues5.Add(1.5);
            chartValues5.Add(1.8);
            lineSeries11.Values = chartValues5;
            seriesCollection8.Add(lineSeries9);
            this.SeriesCollectionFuel = seriesCollection7;
            // Shared axis label formatters. YFormatter uses "0.0#", so 1.234 gives "1.23", 1.4
            // gives "1.4" and 2 gives "2.0". YFormatterN rounds to a whole number, so 12.6 gives
            // "13". YFormatterF1 keeps one decimal, and YFormatterF2 keeps three, so 0.12345 gives
            // "0.123". All of them format with the current culture, so the decimal separator
            // follows system settings.
            this.YFormatter = (Func<double, string>)(value => value.ToString("0.0#"));
            this.YFormatterN = (Func<double, string>)(value => value.ToString("0"));
            this.YFormatterF1 = (Func<double, string>)(value => value.ToString("0.0"));
            this.YFormatterF2 = (Func<double, string>)(value => value.ToString("0.000"));
            // Adds 1 before formatting, so a zero-based x position is labelled as a one-based lap:
            // x = 0 shows "1", and x = 14 shows "15".
            this.XFormatterLap = (Func<double, string>)(value => (value + 1.0).ToString("0"));
            // In "#.#" the digits on both sides of the point are optional. So 0.5 formats as ".5"
            // with no leading zero, 2.36 as "2.4", and a zero value produces no digits at all.
            this.XFormatterF1 = (Func<double, string>)(value => value.ToString("#.#"));
            // Animations are turned off for the fuel chart, and its single series at [0] is then
            // emptied by the same check-and-clear pattern used for the power chart.
            this.myChartFuel.DisableAnimations = true;
            if (((ICollection)((LineSeries)this.SeriesCollectionFuel[0]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionFuel[0]).Values).Clear();
            // First telemetry chart with eight line series. Positions [0] to [3] are coloured, at
            // thickness 2, titled Rear Left, Rear Right, Front Left and Front Right. Code that
            // fills these by index must follow that corner order. It differs from the tyre
            // temperature chart further down, which runs FL, FR, RL, RR. No PointGeometry is set
            // here, so these series keep the library's default markers.
            SeriesCollection seriesCollection9 = new SeriesCollection();
            SeriesCollection seriesCollection10 = seriesCollection9;
            LineSeries lineSeries12 = new LineSeries();
            lineSeries12.Title = "Rear Left";
            lineSeries12.Stroke = Brushes.Green;
            lineSeries12.Fill = Brushes.Transparent;
            lineSeries12.PointForeground = Brushes.Green;
            lineSeries12.StrokeThickness = 2.0;
            LineSeries lineSeries13 = lineSeries12;
            ChartValues<double> chartValues6 = new ChartValues<double>();
            chartValues6.Add(4.0);
            chartValues6.Add(48.0);
            chartValues6.Add(45.0);
            chartValues6.Add(22.0);
            chartValues6.Add(12.0);
            lineSeries13.Values = chartValues6;
            seriesCollection10.Add(lineSeries12);
            SeriesCollection seriesCollection11 = seriesCollection9;
            LineSeries lineSeries14 = new LineSeries();
            lineSeries14.Title = "Rear Right";
            lineSeries14.Stroke = Brushes.LightGreen;
            lineSeries14.Fill = Brushes.Transparent;
            lineSeries14.PointForeground = Brushes.LightGreen;
            lineSeries14.StrokeThickness = 2.0;
            LineSeries lineSeries15 = lineSeries14;
            ChartValues<double> chartValues7 = new ChartValues<double>();
            chartValues7.Add(6.0);
            chartValues7.Add(57.0);
            chartValues7.Add(13.0);
            chartValues7.Add(24.0);
            chartValues7.Add(26.0);
            lineSeries15.Values = chartValues7;
            seriesCollection11.Add(lineSeries14);
            SeriesCollection seriesCollection12 = seriesCollection9;
            LineSeries lineSeries16 = new LineSeries();
            lineSeries16.Title = "Front Left";
            lineSeries16.Stroke = Brushes.CornflowerBlue;
            lineSeries16.Fill = Brushes.Transparent;
            lineSeries16.PointForeground = Brushes.CornflowerBlue;
            lineSeries16.StrokeThickness = 2.0;
            LineSeries lineSeries17 = lineSeries16;
            ChartValues<double> chartValues8 = new ChartValues<double>();
            chartValues8.Add(6.0);
            chartValues8.Add(10.0);
            chartValues8.Add(43.0);
            chartValues8.Add(44.0);
            chartValues8.Add(26.0);
            lineSeries17.Values = chartValues8;
            seriesCollection12.Add(lineSeries16);
            SeriesCollection seriesCollection13 = seriesCollection9;
            LineSeries lineSeries18 = new LineSeries();
            lineSeries18.Title = "Front Right";
            lineSeries18.Stroke = Brushes.LightBlue;
            lineSeries18.Fill = Brushes.Transparent;
            lineSeries18.PointForeground = Brushes.LightBlue;
            lineSeries18.StrokeThickness = 2.0;
            LineSeries lineSeries19 = lineSeries18;
            ChartValues<double> chartValues9 = new ChartValues<double>();
            chartValues9.Add(6.0);
            chartValues9.Add(77.0);
            chartValues9.Add(33.0);
            chartValues9.Add(14.0);
            chartValues9.Add(6.0);
            lineSeries19.Values = chartValues9;
            seriesCollection13.Add(lineSeries18);
            // The second group of four starts at [4]. It uses the same titles and initial values
            // as [0] to [3], with a white stroke at thickness 1, and each keeps the point colour
            // of its coloured twin. Because the titles repeat, only the index tells, for example,
            // [0] Rear Left apart from [4] Rear Left.
            SeriesCollection seriesCollection14 = seriesCollection9;
            LineSeries lineSeries20 = new LineSeries();
            lineSeries20.Title = "Rear Left";
            lineSeries20.Stroke = Brushes.White;
            lineSeries20.Fill = Brushes.Transparent;
            lineSeries20.PointForeground = Brushes.Green;
            lineSeries20.StrokeThickness = 1.0;
            LineSeries lineSeries21 = lineSeries20;
            ChartValues<double> chartValues10 = new ChartValues<double>();
            chartValues10.Add(4.0);
            chartValues10.Add(48.0);
            chartValues10.Add(45.0);
            chartValues10.Add(22.0);
            chartValues10.Add(12.0);
            lineSeries21.Values = chartValues10;
            seriesCollection14.Add(lineSeries20);
            SeriesCollection seriesCollection15 = seriesCollection9;
            LineSeries lineSeries22 = new LineSeries();
            lineSeries22.Title = "Rear Right";
            lineSeries22.Stroke = Brushes.White;
            lineSeries22.Fill = Brushes.Transparent;
            lineSeries22.PointForeground = Brushes.LightGreen;
            lineSeries22.StrokeThickness = 1.0;
            LineSeries lineSeries23 = lineSeries22;
            ChartValues<double> chartValues11 = new ChartValues<double>();
            chartValues11.Add(6.0);
            chartValues11.Add(57.0);
            chartValues11.Add(13.0);
            chartValues11.Add(24.0);
            chartValues11.Add(26.0);
            lineSeries23.Values = chartValues11;
            seriesCollection15.Add(lineSeries22);
            SeriesCollection seriesCollection16 = seriesCollection9;
            LineSeries lineSeries24 = new LineSeries();
            lineSeries24.Title = "Front Left";
            lineSeries24.Stroke = Brushes.White;
            lineSeries24.Fill = Brushes.Transparent;
            lineSeries24.PointForeground = Brushes.CornflowerBlue;
            lineSeries24.StrokeThickness = 1.0;
            LineSeries lineSeries25 = lineSeries24;
            ChartValues<double> chartValues12 = new ChartValues<double>();
            chartValues12.Add(6.0);
            chartValues12.Add(10.0);
            chartValues12.Add(43.0);
            chartValues12.Add(44.0);
            chartValues12.Add(26.0);
            lineSeries25.Values = chartValues12;
            seriesCollection16.Add(lineSeries24);
            SeriesCollection seriesCollection17 = seriesCollection9;
            LineSeries lineSeries26 = new LineSeries();
            lineSeries26.Title = "Front Right";
            lineSeries26.Stroke = Brushes.White;
            lineSeries26.Fill = Brushes.Transparent;
            lineSeries26.PointForeground = Brushes.LightBlue;
            lineSeries26.StrokeThickness = 1.0;
            LineSeries lineSeries27 = lineSeries26;
            ChartValues<double> chartValues13 = new ChartValues<double>();
            chartValues13.Add(6.0);
            chartValues13.Add(77.0);
            chartValues13.Add(33.0);
            chartValues13.Add(14.0);
            chartValues13.Add(6.0);
            lineSeries27.Values = chartValues13;
            seriesCollection17.Add(lineSeries26);
            // The collection is stored in SeriesCollectionTelemetry1 before its formatter is set.
            // The eight checks that follow empty every position from [0] to [7], so adding a ninth
            // series means adding a ninth clear as well.
            this.SeriesCollectionTelemetry1 = seriesCollection9;
            // The lambda reads zoomWindowX_Start through this each time a label is formatted, not
            // once here, so labels follow the current zoom start. With zoomWindowX_Start at 500, x
            // = 20 shows "520". The sum is rounded to a whole number.
            this.XFormatterLapSetup = (Func<double, string>)(value => (value + this.zoomWindowX_Start).ToString("0"));
            this.myTelemetry1.DisableAnimations = true;
            if (((ICollection)((LineSeries)this.SeriesCollectionTelemetry1[0]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionTelemetry1[0]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionTelemetry1[1]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionTelemetry1[1]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionTelemetry1[2]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionTelemetry1[2]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionTelemetry1[3]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionTelemetry1[3]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionTelemetry1[4]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionTelemetry1[4]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionTelemetry1[5]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionTelemetry1[5]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionTelemetry1[6]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionTelemetry1[6]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionTelemetry1[7]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionTelemetry1[7]).Values).Clear();
            // Third telemetry chart: [0] App in yellow and [1] Brake in red at thickness 2, then
            // [2] AppC and [3] BrakeC in white at thickness 1. All four scale on Y axis 0, without
            // markers and with straight segments. None of these value lists is cleared in this
            // constructor, so the seven initial points of each remain until other code changes
            // them.
            SeriesCollection seriesCollection18 = new SeriesCollection();
            SeriesCollection seriesCollection19 = seriesCollection18;
            LineSeries lineSeries28 = new LineSeries();
            lineSeries28.Title = "App";
            lineSeries28.ScalesYAt = 0;
            lineSeries28.Stroke = Brushes.Yellow;
            lineSeries28.Fill = Brushes.Transparent;
            lineSeries28.StrokeThickness = 2.0;
            lineSeries28.PointGeometry = DefaultGeometries.None;
            lineSeries28.PointGeometrySize = 0.0;
            lineSeries28.LineSmoothness = 0.0;
            LineSeries lineSeries29 = lineSeries28;
            ChartValues<double> chartValues14 = new ChartValues<double>();
            chartValues14.Add(8000.0);
            chartValues14.Add(8400.0);
            chartValues14.Add(88.0);
            chartValues14.Add(120.0);
            chartValues14.Add(140.0);
            chartValues14.Add(160.0);
            chartValues14.Add(125.0);
            lineSeries29.Values = chartValues14;
            seriesCollection19.Add(lineSeries28);
            SeriesCollection seriesCollection20 = seriesCollection18;
            LineSeries lineSeries30 = new LineSeries();
            lineSeries30.Title = "Brake";
            lineSeries30.ScalesYAt = 0;
            lineSeries30.Stroke = Brushes.Red;
            lineSeries30.Fill = Brushes.Transparent;
            lineSeries30.StrokeThickness = 2.0;
            lineSeries30.PointGeometry = DefaultGeometries.None;
            lineSeries30.PointGeometrySize = 0.0;
            lineSeries30.LineSmoothness = 0.0;
            LineSeries lineSeries31 = lineSeries30;
            ChartValues<double> chartValues15 = new ChartValues<double>();
            chartValues15.Add(120.0);
            chartValues15.Add(60.0);
            chartValues15.Add(360.0);
            chartValues15.Add(-0.04);
            chartValues15.Add(0.1);
            chartValues15.Add(-0.1);
            chartValues15.Add(0.02);
            lineSeries31.Values = chartValues15;
            seriesCollection20.Add(lineSeries30);
            SeriesCollection seriesCollection21 = seriesCollection18;
            LineSeries lineSeries32 = new LineSeries();
            lineSeries32.Title = "AppC";
            lineSeries32.ScalesYAt = 0;
            lineSeries32.Stroke = Brushes.White;
            lineSeries32.Fill = Brushes.Transparent;
            lineSeries32.StrokeThickness = 1.0;
            lineSeries32.PointGeometry = DefaultGeometries.None;
            lineSeries32.PointGeometrySize = 0.0;
            lineSeries32.LineSmoothness = 0.0;
            LineSeries lineSeries33 = lineSeries32;
            ChartValues<double> chartValues16 = new ChartValues<double>();
            chartValues16.Add(8000.0);
            chartValues16.Add(8400.0);
            chartValues16.Add(88.0);
            chartValues16.Add(120.0);
            chartValues16.Add(140.0);
            chartValues16.Add(160.0);
            chartValues16.Add(125.0);
            lineSeries33.Values = chartValues16;
            seriesCollection21.Add(lineSeries32);
            SeriesCollection seriesCollection22 = seriesCollection18;
            LineSeries lineSeries34 = new LineSeries();
            lineSeries34.Title = "BrakeC";
            lineSeries34.ScalesYAt = 0;
            lineSeries34.Stroke = Brushes.White;
            lineSeries34.Fill = Brushes.Transparent;
            lineSeries34.StrokeThickness = 1.0;
            lineSeries34.PointGeometry = DefaultGeometries.None;
            lineSeries34.PointGeometrySize = 0.0;
            lineSeries34.LineSmoothness = 0.0;
            LineSeries lineSeries35 = lineSeries34;
            ChartValues<double> chartValues17 = new ChartValues<double>();
            chartValues17.Add(120.0);
            chartValues17.Add(60.0);
            chartValues17.Add(360.0);
            chartValues17.Add(-0.04);
            chartValues17.Add(0.1);
            chartValues17.Add(-0.1);
            chartValues17.Add(0.02);
            lineSeries35.Values = chartValues17;
            seriesCollection22.Add(lineSeries34);
            SeriesCollectionTelemetry3 = seriesCollection18;
            this.myTelemetry3.DisableAnimations = true;
            // Eight scatter series titled "1" to "8", each starting with an empty
            // ChartValues<ScatterPoint>. Min and max point diameter are both 4, so every point
            // draws at 4 whatever weight a ScatterPoint carries. The colours run CornflowerBlue,
            // LightBlue, Green, LightGreen, Yellow, Orange, OrangeRed and Red, so a series index
            // fixes its colour.
            SeriesCollection seriesCollection23 = new SeriesCollection();
            SeriesCollection seriesCollection24 = seriesCollection23;
            ScatterSeries scatterSeries1 = new ScatterSeries();
            scatterSeries1.Title = "1";
            scatterSeries1.Values = new ChartValues<ScatterPoint>();
            scatterSeries1.MinPointShapeDiameter = 4.0;
            scatterSeries1.MaxPointShapeDiameter = 4.0;
            scatterSeries1.Fill = Brushes.CornflowerBlue;
            seriesCollection24.Add(scatterSeries1);
            SeriesCollection seriesCollection25 = seriesCollection23;
            ScatterSeries scatterSeries2 = new ScatterSeries();
            scatterSeries2.Title = "2";
            scatterSeries2.Values = new ChartValues<ScatterPoint>();
            scatterSeries2.MinPointShapeDiameter = 4.0;
            scatterSeries2.MaxPointShapeDiameter = 4.0;
            scatterSeries2.Fill = Brushes.LightBlue;
            seriesCollection25.Add(scatterSeries2);
            SeriesCollection seriesCollection26 = seriesCollection23;
            ScatterSeries scatterSeries3 = new ScatterSeries();
            scatterSeries3.Title = "3";
            scatterSeries3.Values = new ChartValues<ScatterPoint>();
            scatterSeries3.MinPointShapeDiameter = 4.0;
            scatterSeries3.MaxPointShapeDiameter = 4.0;
            scatterSeries3.Fill = Brushes.Green;
            seriesCollection26.Add(scatterSeries3);
            SeriesCollection seriesCollection27 = seriesCollection23;
            ScatterSeries scatterSeries4 = new ScatterSeries();
            scatterSeries4.Title = "4";
            scatterSeries4.Values = new ChartValues<ScatterPoint>();
            scatterSeries4.MinPointShapeDiameter = 4.0;
            scatterSeries4.MaxPointShapeDiameter = 4.0;
            scatterSeries4.Fill = Brushes.LightGreen;
            seriesCollection27.Add(scatterSeries4);
            SeriesCollection seriesCollection28 = seriesCollection23;
            ScatterSeries scatterSeries5 = new ScatterSeries();
            scatterSeries5.Title = "5";
            scatterSeries5.Values = new ChartValues<ScatterPoint>();
            scatterSeries5.MinPointShapeDiameter = 4.0;
            scatterSeries5.MaxPointShapeDiameter = 4.0;
            scatterSeries5.Fill = Brushes.Yellow;
            seriesCollection28.Add(scatterSeries5);
            SeriesCollection seriesCollection29 = seriesCollection23;
            ScatterSeries scatterSeries6 = new ScatterSeries();
            scatterSeries6.Title = "6";
            scatterSeries6.Values = new ChartValues<ScatterPoint>();
            scatterSeries6.MinPointShapeDiameter = 4.0;
            scatterSeries6.MaxPointShapeDiameter = 4.0;
            scatterSeries6.Fill = Brushes.Orange;
            seriesCollection29.Add(scatterSeries6);
            SeriesCollection seriesCollection30 = seriesCollection23;
            ScatterSeries scatterSeries7 = new ScatterSeries();
            scatterSeries7.Title = "7";
            scatterSeries7.Values = new ChartValues<ScatterPoint>();
            scatterSeries7.MinPointShapeDiameter = 4.0;
            scatterSeries7.MaxPointShapeDiameter = 4.0;
            scatterSeries7.Fill = Brushes.OrangeRed;
            seriesCollection30.Add(scatterSeries7);
            SeriesCollection seriesCollection31 = seriesCollection23;
            ScatterSeries scatterSeries8 = new ScatterSeries();
            scatterSeries8.Title = "8";
            scatterSeries8.Values = new ChartValues<ScatterPoint>();
            scatterSeries8.MinPointShapeDiameter = 4.0;
            scatterSeries8.MaxPointShapeDiameter = 4.0;
            scatterSeries8.Fill = Brushes.Red;
            seriesCollection31.Add(scatterSeries8);
            // Besides being stored in the property, this collection is assigned straight to
            // myTelemetryEPMGear.Series. The chart shows this exact object whether or not the XAML
            // binds the property, and since the values start empty, nothing needs clearing.
            this.SeriesCollectionTelemetryEPMGear = seriesCollection23;
            this.myTelemetryEPMGear.DisableAnimations = true;
            this.myTelemetryEPMGear.Series = this.SeriesCollectionTelemetryEPMGear;
            // Tyre temperature chart with four series in the order [0] Front Left, [1] Front
            // Right, [2] Rear Left, [3] Rear Right. Each corner keeps the same colour it has in
            // the first telemetry chart, but the order differs. Code writing corner data here by
            // index must follow this order, not the Rear-first order of
            // SeriesCollectionTelemetry1.
            SeriesCollection seriesCollection32 = new SeriesCollection();
            SeriesCollection seriesCollection33 = seriesCollection32;
            LineSeries lineSeries36 = new LineSeries();
            lineSeries36.Title = "Front Left";
            lineSeries36.Stroke = Brushes.CornflowerBlue;
            lineSeries36.Fill = Brushes.Transparent;
            lineSeries36.PointForeground = Brushes.CornflowerBlue;
            lineSeries36.StrokeThickness = 2.0;
            LineSeries lineSeries37 = lineSeries36;
            ChartValues<double> chartValues18 = new ChartValues<double>();
            chartValues18.Add(6.0);
            chartValues18.Add(10.0);
            chartValues18.Add(43.0);
            chartValues18.Add(44.0);
            chartValues18.Add(26.0);
            lineSeries37.Values = chartValues18;
            seriesCollection33.Add(lineSeries36);
            SeriesCollection seriesCollection34 = seriesCollection32;
            LineSeries lineSeries38 = new LineSeries();
            lineSeries38.Title = "Front Right";
            lineSeries38.Stroke = Brushes.LightBlue;
            lineSeries38.Fill = Brushes.Transparent;
            lineSeries38.PointForeground = Brushes.LightBlue;
            lineSeries38.StrokeThickness = 2.0;
            LineSeries lineSeries39 = lineSeries38;
            ChartValues<double> chartValues19 = new ChartValues<double>();
            chartValues19.Add(6.0);
            chartValues19.Add(77.0);
            chartValues19.Add(33.0);
            chartValues19.Add(14.0);
            chartValues19.Add(6.0);
            lineSeries39.Values = chartValues19;
            seriesCollection34.Add(lineSeries38);
            SeriesCollection seriesCollection35 = seriesCollection32;
            LineSeries lineSeries40 = new LineSeries();
            lineSeries40.Title = "Rear Left";
            lineSeries40.Stroke = Brushes.Green;
            lineSeries40.Fill = Brushes.Transparent;
            lineSeries40.PointForeground = Brushes.Green;
            lineSeries40.StrokeThickness = 2.0;
            LineSeries lineSeries41 = lineSeries40;
            ChartValues<double> chartValues20 = new ChartValues<double>();
            chartValues20.Add(4.0);
            chartValues20.Add(48.0);
            chartValues20.Add(45.0);
            chartValues20.Add(22.0);
            chartValues20.Add(12.0);
            lineSeries41.Values = chartValues20;
            seriesCollection35.Add(lineSeries40);
            SeriesCollection seriesCollection36 = seriesCollection32;
            LineSeries lineSeries42 = new LineSeries();
            lineSeries42.Title = "Rear Right";
            lineSeries42.Stroke = Brushes.LightGreen;
            lineSeries42.Fill = Brushes.Transparent;
            lineSeries42.PointForeground = Brushes.LightGreen;
            lineSeries42.StrokeThickness = 2.0;
            LineSeries lineSeries43 = lineSeries42;
            ChartValues<double> chartValues21 = new ChartValues<double>();
            chartValues21.Add(6.0);
            chartValues21.Add(57.0);
            chartValues21.Add(13.0);
            chartValues21.Add(24.0);
            chartValues21.Add(26.0);
            lineSeries43.Values = chartValues21;
            seriesCollection36.Add(lineSeries42);
            this.SeriesCollectionTyreTemp = seriesCollection32;
            // DataTooltip is the chart's tooltip element. The casts to Control and UIElement reach
            // its Background and Opacity, giving a black tooltip at 90 percent opacity. The four
            // checks after this empty [0] to [3], matching the four series added above.
            this.myChartTyreTemp.DisableAnimations = true;
            ((Control)this.myChartTyreTemp.DataTooltip).Background = Brushes.Black;
            ((UIElement)this.myChartTyreTemp.DataTooltip).Opacity = 0.9;
            if (((ICollection)((LineSeries)this.SeriesCollectionTyreTemp[0]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionTyreTemp[0]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionTyreTemp[1]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionTyreTemp[1]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionTyreTemp[2]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionTyreTemp[2]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionTyreTemp[3]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionTyreTemp[3]).Values).Clear();
            // Tyre wear chart with six compound series: [0] Hard in white at thickness 2, [1]
            // Medium in yellow at thickness 3, [2] Soft in red, [3] SuperSoft in purple, and [4]
            // Inter and [5] Wet from ARGB brushes whose alpha 0xFF makes them fully opaque. Soft,
            // SuperSoft, Inter and Wet set no StrokeThickness, so they draw at the library
            // default.
            SeriesCollection seriesCollection37 = new SeriesCollection();
            SeriesCollection seriesCollection38 = seriesCollection37;
            LineSeries lineSeries44 = new LineSeries();
            lineSeries44.Title = "Hard";
            lineSeries44.Stroke = Brushes.White;
            lineSeries44.Fill = Brushes.Transparent;
            lineSeries44.PointForeground = Brushes.White;
            lineSeries44.StrokeThickness = 2.0;
            LineSeries lineSeries45 = lineSeries44;
            ChartValues<double> chartValues22 = new ChartValues<double>();
            chartValues22.Add(4.0);
            chartValues22.Add(48.0);
            chartValues22.Add(45.0);
            chartValues22.Add(22.0);
            chartValues22.Add(12.0);
            lineSeries45.Values = chartValues22;
            seriesCollection38.Add(lineSeries44);
            SeriesCollection seriesCollection39 = seriesCollection37;
            LineSeries lineSeries46 = new LineSeries();
            lineSeries46.Title = "Medium";
            lineSeries46.Stroke = Brushes.Yellow;
            lineSeries46.Fill = Brushes.Transparent;
            lineSeries46.PointForeground = Brushes.Yellow;
            lineSeries46.StrokeThickness = 3.0;
            LineSeries lineSeries47 = lineSeries46;
            ChartValues<double> chartValues23 = new ChartValues<double>();
            chartValues23.Add(6.0);
            chartValues23.Add(57.0);
            chartValues23.Add(13.0);
            chartValues23.Add(24.0);
            chartValues23.Add(26.0);
            lineSeries47.Values = chartValues23;
            seriesCollection39.Add(lineSeries46);
            SeriesCollection seriesCollection40 = seriesCollection37;
            LineSeries lineSeries48 = new LineSeries();
            lineSeries48.Title = "Soft";
            lineSeries48.Stroke = Brushes.Red;
            lineSeries48.PointForeground = Brushes.Red;
            lineSeries48.Fill = Brushes.Transparent;
            LineSeries lineSeries49 = lineSeries48;
            ChartValues<double> chartValues24 = new ChartValues<double>();
            chartValues24.Add(6.0);
            chartValues24.Add(10.0);
            chartValues24.Add(43.0);
            chartValues24.Add(44.0);
            chartValues24.Add(26.0);
            lineSeries49.Values = chartValues24;
            seriesCollection40.Add(lineSeries48);
            SeriesCollection seriesCollection41 = seriesCollection37;
            LineSeries lineSeries50 = new LineSeries();
            lineSeries50.Title = "SuperSoft";
            lineSeries50.Stroke = Brushes.Purple;
            lineSeries50.PointForeground = Brushes.Purple;
            lineSeries50.Fill = Brushes.Transparent;
            LineSeries lineSeries51 = lineSeries50;
            ChartValues<double> chartValues25 = new ChartValues<double>();
            chartValues25.Add(6.0);
            chartValues25.Add(10.0);
            chartValues25.Add(43.0);
            chartValues25.Add(44.0);
            chartValues25.Add(26.0);
            lineSeries51.Values = chartValues25;
            seriesCollection41.Add(lineSeries50);
            SeriesCollection seriesCollection42 = seriesCollection37;
            LineSeries lineSeries52 = new LineSeries();
            lineSeries52.Title = "Inter";
            // Stroke and point colour are two separate SolidColorBrush objects with the same
            // colour. Changing one of them later leaves the other as it is.
            lineSeries52.Stroke= new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xFF, 0x82, 0xBC, 0x5D));
            lineSeries52.PointForeground = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xFF, 0x82, 0xBC, 0x5D));
            lineSeries52.Fill = Brushes.Transparent;
            LineSeries lineSeries53 = lineSeries52;
            ChartValues<double> chartValues26 = new ChartValues<double>();
            chartValues26.Add(6.0);
            chartValues26.Add(10.0);
            chartValues26.Add(43.0);
            chartValues26.Add(44.0);
            chartValues26.Add(26.0);
            lineSeries53.Values = chartValues26;
            seriesCollection42.Add(lineSeries52);
            SeriesCollection seriesCollection43 = seriesCollection37;
            LineSeries lineSeries54 = new LineSeries();
            lineSeries54.Title = "Wet";
            lineSeries54.Stroke= new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xFF, 0x11, 0x93, 0xFF));
            lineSeries54.PointForeground = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xFF, 0x11, 0x93, 0xFF));
            lineSeries54.Fill = Brushes.Transparent;
            LineSeries lineSeries55 = lineSeries54;
            ChartValues<double> chartValues27 = new ChartValues<double>();
            chartValues27.Add(6.0);
            chartValues27.Add(10.0);
            chartValues27.Add(43.0);
            chartValues27.Add(44.0);
            chartValues27.Add(26.0);
            lineSeries55.Values = chartValues27;
            seriesCollection43.Add(lineSeries54);
            this.SeriesCollectionTyreWear = seriesCollection37;
            // Gets the same tooltip styling as the tyre temperature chart, then six clears for
            // indices 0 to 5, one per compound. A seventh compound needs both its series and its
            // own clear, or its initial values would remain on screen.
            this.myChartTyreWear.DisableAnimations = true;
            ((Control)this.myChartTyreWear.DataTooltip).Background = Brushes.Black;
            ((UIElement)this.myChartTyreWear.DataTooltip).Opacity = 0.9;
            if (((ICollection)((LineSeries)this.SeriesCollectionTyreWear[0]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionTyreWear[0]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionTyreWear[1]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionTyreWear[1]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionTyreWear[2]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionTyreWear[2]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionTyreWear[3]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionTyreWear[3]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionTyreWear[4]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionTyreWear[4]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionTyreWear[5]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionTyreWear[5]).Values).Clear();
            // Lap time comparison: [0] Rival in orange and [1] Personal in CornflowerBlue, both at
            // thickness 2 with white point markers. Their five initial values each are not cleared
            // in this constructor.
            SeriesCollection seriesCollection44 = new SeriesCollection();
            SeriesCollection seriesCollection45 = seriesCollection44;
            LineSeries lineSeries56 = new LineSeries();
            lineSeries56.Title = "Rival";
            lineSeries56.Stroke = Brushes.Orange;
            lineSeries56.Fill = Brushes.Transparent;
            lineSeries56.PointForeground = Brushes.White;
            lineSeries56.StrokeThickness = 2.0;
            LineSeries lineSeries57 = lineSeries56;
            ChartValues<double> chartValues28 = new ChartValues<double>();
            chartValues28.Add(4.0);
            chartValues28.Add(48.0);
            chartValues28.Add(45.0);
            chartValues28.Add(22.0);
            chartValues28.Add(12.0);
            lineSeries57.Values = chartValues28;
            seriesCollection45.Add(lineSeries56);
            SeriesCollection seriesCollection46 = seriesCollection44;
            LineSeries lineSeries58 = new LineSeries();
            lineSeries58.Title = "Personal";
            lineSeries58.Stroke = Brushes.CornflowerBlue;
            lineSeries58.Fill = Brushes.Transparent;
            lineSeries58.PointForeground = Brushes.White;
            lineSeries58.StrokeThickness = 2.0;
            LineSeries lineSeries59 = lineSeries58;
            ChartValues<double> chartValues29 = new ChartValues<double>();
            chartValues29.Add(6.0);
            chartValues29.Add(57.0);
            chartValues29.Add(13.0);
            chartValues29.Add(24.0);
            chartValues29.Add(26.0);
            lineSeries59.Values = chartValues29;
            seriesCollection46.Add(lineSeries58);
            this.SeriesCollectionRivalLapTimes = seriesCollection44;
            // Y labels come from the static MainWindow.timeFormat, applied to each axis value. X
            // labels add 1, so x = 0 reads as lap "1" and x = 9 as lap "10".
            this.YFormatterLapTimes = (Func<double, string>)(value => MainWindow.timeFormat(value));
            this.XFormatterLapTimes = (Func<double, string>)(value => (value + 1.0).ToString("0"));
            this.myChartRivalLapTime.DisableAnimations = true;
            ((Control)this.myChartRivalLapTime.DataTooltip).Background = Brushes.Black;
            ((UIElement)this.myChartRivalLapTime.DataTooltip).Opacity = 0.9;
            // Four single-series column charts, one per corner, each in its own SeriesCollection:
            // FL in CornflowerBlue, FR in LightBlue, RL in Green, RR in LightGreen. Each gets the
            // same nine initial values, and none is cleared here, so every histogram keeps those
            // nine columns until replaced.
            SeriesCollection seriesCollection47 = new SeriesCollection();
            SeriesCollection seriesCollection48 = seriesCollection47;
            ColumnSeries columnSeries1 = new ColumnSeries();
            columnSeries1.Title = "FL";
            columnSeries1.Fill = Brushes.CornflowerBlue;
            ColumnSeries columnSeries2 = columnSeries1;
            ChartValues<double> chartValues30 = new ChartValues<double>();
            chartValues30.Add(10.0);
            chartValues30.Add(20.0);
            chartValues30.Add(50.0);
            chartValues30.Add(39.0);
            chartValues30.Add(150.0);
            chartValues30.Add(70.0);
            chartValues30.Add(40.0);
            chartValues30.Add(8.0);
            chartValues30.Add(5.0);
            columnSeries2.Values = chartValues30;
            seriesCollection48.Add(columnSeries1);
            this.SeriesCollectionHistogramFL = seriesCollection47;
            SeriesCollection seriesCollection49 = new SeriesCollection();
            SeriesCollection seriesCollection50 = seriesCollection49;
            ColumnSeries columnSeries3 = new ColumnSeries();
            columnSeries3.Title = "FR";
            columnSeries3.Fill = Brushes.LightBlue;
            ColumnSeries columnSeries4 = columnSeries3;
            ChartValues<double> chartValues31 = new ChartValues<double>();
            chartValues31.Add(10.0);
            chartValues31.Add(20.0);
            chartValues31.Add(50.0);
            chartValues31.Add(39.0);
            chartValues31.Add(150.0);
            chartValues31.Add(70.0);
            chartValues31.Add(40.0);
            chartValues31.Add(8.0);
            chartValues31.Add(5.0);
            columnSeries4.Values = chartValues31;
            seriesCollection50.Add(columnSeries3);
            this.SeriesCollectionHistogramFR = seriesCollection49;
            SeriesCollection seriesCollection51 = new SeriesCollection();
            SeriesCollection seriesCollection52 = seriesCollection51;
            ColumnSeries columnSeries5 = new ColumnSeries();
            columnSeries5.Title = "RL";
            columnSeries5.Fill = Brushes.Green;
            ColumnSeries columnSeries6 = columnSeries5;
            ChartValues<double> chartValues32 = new ChartValues<double>();
            chartValues32.Add(10.0);
            chartValues32.Add(20.0);
            chartValues32.Add(50.0);
            chartValues32.Add(39.0);
            chartValues32.Add(150.0);
            chartValues32.Add(70.0);
            chartValues32.Add(40.0);
            chartValues32.Add(8.0);
            chartValues32.Add(5.0);
            columnSeries6.Values = chartValues32;
            seriesCollection52.Add(columnSeries5);
            this.SeriesCollectionHistogramRL = seriesCollection51;
            SeriesCollection seriesCollection53 = new SeriesCollection();
            SeriesCollection seriesCollection54 = seriesCollection53;
            ColumnSeries columnSeries7 = new ColumnSeries();
            columnSeries7.Title = "RR";
            columnSeries7.Fill = Brushes.LightGreen;
            ColumnSeries columnSeries8 = columnSeries7;
            ChartValues<double> chartValues33 = new ChartValues<double>();
            chartValues33.Add(10.0);
            chartValues33.Add(20.0);
            chartValues33.Add(50.0);
            chartValues33.Add(39.0);
            chartValues33.Add(150.0);
            chartValues33.Add(70.0);
            chartValues33.Add(40.0);
            chartValues33.Add(8.0);
            chartValues33.Add(5.0);
            columnSeries8.Values = chartValues33;
            seriesCollection54.Add(columnSeries7);
            this.SeriesCollectionHistogramRR = seriesCollection53;
            // Ten category labels from 0 to 360. They step by 15 up to 60, then by 30 up to 180,
            // then jump to 360. Because the steps are uneven, these are text labels rather than a
            // numeric scale.
            this.LabelsX = new string[10]
            {
          "0",
          "15",
          "30",
          "45",
          "60",
          "90",
          "120",
          "150",
          "180",
          "360"
            };
            // Divides by 1000 and rounds to a whole number: 12,400 gives "12" and 12,600 gives
            // "13".
            this.Formatter = (Func<double, string>)(value => (value / 1000.0).ToString("0"));
            // Rival comparison chart: [0] Rival in yellow and [1] Personal in LightBlue, both thin
            // straight lines on axis 0 with no markers. xLabelRival starts with the single label
            // "0", and both value lists are emptied right after.
            SeriesCollection seriesCollection55 = new SeriesCollection();
            SeriesCollection seriesCollection56 = seriesCollection55;
            LineSeries lineSeries60 = new LineSeries();
            lineSeries60.Title = "Rival";
            lineSeries60.ScalesYAt = 0;
            lineSeries60.Stroke = Brushes.Yellow;
            lineSeries60.Fill = Brushes.Transparent;
            lineSeries60.StrokeThickness = 1.0;
            lineSeries60.PointGeometry = DefaultGeometries.None;
            lineSeries60.PointGeometrySize = 0.0;
            lineSeries60.LineSmoothness = 0.0;
            LineSeries lineSeries61 = lineSeries60;
            ChartValues<double> chartValues34 = new ChartValues<double>();
            chartValues34.Add(8000.0);
            chartValues34.Add(8400.0);
            chartValues34.Add(88.0);
            chartValues34.Add(120.0);
            chartValues34.Add(140.0);
            chartValues34.Add(160.0);
            chartValues34.Add(125.0);
            lineSeries61.Values = chartValues34;
            seriesCollection56.Add(lineSeries60);
            SeriesCollection seriesCollection57 = seriesCollection55;
            LineSeries lineSeries62 = new LineSeries();
            lineSeries62.Title = "Personal";
            lineSeries62.ScalesYAt = 0;
            lineSeries62.Stroke = Brushes.LightBlue;
            lineSeries62.Fill = Brushes.Transparent;
            lineSeries62.StrokeThickness = 1.0;
            lineSeries62.PointGeometry = DefaultGeometries.None;
            lineSeries62.PointGeometrySize = 0.0;
            lineSeries62.LineSmoothness = 0.0;
            LineSeries lineSeries63 = lineSeries62;
            ChartValues<double> chartValues35 = new ChartValues<double>();
            chartValues35.Add(700.0);
            chartValues35.Add(400.0);
            chartValues35.Add(188.0);
            chartValues35.Add(320.0);
            chartValues35.Add(40.0);
            chartValues35.Add(60.0);
            chartValues35.Add(25.0);
            lineSeries63.Values = chartValues35;
            seriesCollection57.Add(lineSeries62);
            this.SeriesCollectionRivalComparison = seriesCollection55;
            this.xLabelRival = new string[1] { "0" };
            if (((ICollection)((LineSeries)this.SeriesCollectionRivalComparison[0]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionRivalComparison[0]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionRivalComparison[1]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionRivalComparison[1]).Values).Clear();
            // Seven wear series: [0] ICE, [1] MGU-K, [2] MGU-H, [3] "ES Wear" in CornflowerBlue,
            // [4] TC, [5] a second "ES Wear" in pink, and [6] GBX. Since [3] and [5] share a
            // title, a search by title cannot tell them apart; use the index. Nothing below clears
            // this collection, so all seven keep their initial values.
            SeriesCollection seriesCollection58 = new SeriesCollection();
            SeriesCollection seriesCollection59 = seriesCollection58;
            LineSeries lineSeries64 = new LineSeries();
            lineSeries64.Title = "ICE Wear";
            lineSeries64.ScalesYAt = 0;
            lineSeries64.Stroke = Brushes.DarkOrange;
            lineSeries64.Fill = Brushes.Transparent;
            lineSeries64.StrokeThickness = 3.0;
            lineSeries64.PointGeometry = DefaultGeometries.None;
            lineSeries64.PointGeometrySize = 0.0;
            lineSeries64.LineSmoothness = 0.0;
            LineSeries lineSeries65 = lineSeries64;
            ChartValues<double> chartValues36 = new ChartValues<double>();
            chartValues36.Add(8000.0);
            chartValues36.Add(8400.0);
            chartValues36.Add(88.0);
            chartValues36.Add(120.0);
            chartValues36.Add(140.0);
            chartValues36.Add(160.0);
            chartValues36.Add(125.0);
            lineSeries65.Values = chartValues36;
            seriesCollection59.Add(lineSeries64);
            SeriesCollection seriesCollection60 = seriesCollection58;
            LineSeries lineSeries66 = new LineSeries();
            lineSeries66.Title = "MGU-K Wear";
            lineSeries66.ScalesYAt = 0;
            lineSeries66.Stroke = Brushes.Red;
            lineSeries66.Fill = Brushes.Transparent;
            lineSeries66.StrokeThickness = 3.0;
            lineSeries66.PointGeometry = DefaultGeometries.None;
            lineSeries66.PointGeometrySize = 0.0;
            lineSeries66.LineSmoothness = 0.0;
            ((FrameworkElement)lineSeries66).ToolTip = "{0} Value: {1:N2}";
            LineSeries lineSeries67 = lineSeries66;
            ChartValues<double> chartValues37 = new ChartValues<double>();
            chartValues37.Add(800.0);
            chartValues37.Add(840.0);
            chartValues37.Add(88.0);
            chartValues37.Add(120.0);
            chartValues37.Add(140.0);
            chartValues37.Add(1600.0);
            chartValues37.Add(125.0);
            lineSeries67.Values = chartValues37;
            seriesCollection60.Add(lineSeries66);
            SeriesCollection seriesCollection61 = seriesCollection58;
            LineSeries lineSeries68 = new LineSeries();
            lineSeries68.Title = "MGU-H Wear";
            lineSeries68.ScalesYAt = 0;
            lineSeries68.Stroke = Brushes.Yellow;
            lineSeries68.Fill = Brushes.Transparent;
            lineSeries68.StrokeThickness = 3.0;
            lineSeries68.PointGeometry = DefaultGeometries.None;
            lineSeries68.PointGeometrySize = 0.0;
            lineSeries68.LineSmoothness = 0.0;
            LineSeries lineSeries69 = lineSeries68;
            ChartValues<double> chartValues38 = new ChartValues<double>();
            chartValues38.Add(8000.0);
            chartValues38.Add(8400.0);
            chartValues38.Add(88.0);
            chartValues38.Add(120.0);
            chartValues38.Add(140.0);
            chartValues38.Add(160.0);
            chartValues38.Add(125.0);
            lineSeries69.Values = chartValues38;
            seriesCollection61.Add(lineSeries68);
            SeriesCollection seriesCollection62 = seriesCollection58;
            LineSeries lineSeries70 = new LineSeries();
            lineSeries70.Title = "ES Wear";
            lineSeries70.ScalesYAt = 0;
            lineSeries70.Stroke = Brushes.CornflowerBlue;
            lineSeries70.Fill = Brushes.Transparent;
            lineSeries70.StrokeThickness = 3.0;
            lineSeries70.PointGeometry = DefaultGeometries.None;
            lineSeries70.PointGeometrySize = 0.0;
            lineSeries70.LineSmoothness = 0.0;
            LineSeries lineSeries71 = lineSeries70;
            ChartValues<double> chartValues39 = new ChartValues<double>();
            chartValues39.Add(800.0);
            chartValues39.Add(840.0);
            chartValues39.Add(88.0);
            chartValues39.Add(120.0);
            chartValues39.Add(140.0);
            chartValues39.Add(1600.0);
            chartValues39.Add(125.0);
            lineSeries71.Values = chartValues39;
            seriesCollection62.Add(lineSeries70);
            SeriesCollection seriesCollection63 = seriesCollection58;
            LineSeries lineSeries72 = new LineSeries();
            lineSeries72.Title = "TC Wear";
            lineSeries72.ScalesYAt = 0;
            lineSeries72.Stroke = Brushes.LightGreen;
            lineSeries72.Fill = Brushes.Transparent;
            lineSeries72.StrokeThickness = 3.0;
            lineSeries72.PointGeometry = DefaultGeometries.None;
            lineSeries72.PointGeometrySize = 0.0;
            lineSeries72.LineSmoothness = 0.0;
            LineSeries lineSeries73 = lineSeries72;
            ChartValues<double> chartValues40 = new ChartValues<double>();
            chartValues40.Add(8000.0);
            chartValues40.Add(8400.0);
            chartValues40.Add(88.0);
            chartValues40.Add(120.0);
            chartValues40.Add(140.0);
            chartValues40.Add(160.0);
            chartValues40.Add(125.0);
            lineSeries73.Values = chartValues40;
            seriesCollection63.Add(lineSeries72);
            SeriesCollection seriesCollection64 = seriesCollection58;
            LineSeries lineSeries74 = new LineSeries();
            lineSeries74.Title = "ES Wear";
            lineSeries74.ScalesYAt = 0;
            lineSeries74.Stroke = Brushes.Pink;
            lineSeries74.Fill = Brushes.Transparent;
            lineSeries74.StrokeThickness = 3.0;
            lineSeries74.PointGeometry = DefaultGeometries.None;
            lineSeries74.PointGeometrySize = 0.0;
            lineSeries74.LineSmoothness = 0.0;
            LineSeries lineSeries75 = lineSeries74;
            ChartValues<double> chartValues41 = new ChartValues<double>();
            chartValues41.Add(80.0);
            chartValues41.Add(84.0);
            chartValues41.Add(8.0);
            chartValues41.Add(12.0);
            chartValues41.Add(140.0);
            chartValues41.Add(160.0);
            chartValues41.Add(425.0);
            lineSeries75.Values = chartValues41;
            seriesCollection64.Add(lineSeries74);
            SeriesCollection seriesCollection65 = seriesCollection58;
            LineSeries lineSeries76 = new LineSeries();
            lineSeries76.Title = "GBX Wear";
            lineSeries76.ScalesYAt = 0;
            lineSeries76.Stroke = Brushes.Purple;
            lineSeries76.Fill = Brushes.Transparent;
            lineSeries76.StrokeThickness = 3.0;
            lineSeries76.PointGeometry = DefaultGeometries.None;
            lineSeries76.PointGeometrySize = 0.0;
            lineSeries76.LineSmoothness = 0.0;
            LineSeries lineSeries77 = lineSeries76;
            ChartValues<double> chartValues42 = new ChartValues<double>();
            chartValues42.Add(80.0);
            chartValues42.Add(84.0);
            chartValues42.Add(8.0);
            chartValues42.Add(12.0);
            chartValues42.Add(140.0);
            chartValues42.Add(160.0);
            chartValues42.Add(425.0);
            lineSeries77.Values = chartValues42;
            seriesCollection65.Add(lineSeries76);
            this.SeriesCollectionCareerHistory = seriesCollection58;
            // Every other DisableAnimations assignment in this constructor sets true. The career
            // chart alone is set to false, so it animates on updates. Its tooltip gets the same
            // black, 0.9-opacity styling.
            this.chart_CareerHistory.DisableAnimations = false;
            ((Control)this.chart_CareerHistory.DataTooltip).Background = Brushes.Black;
            ((UIElement)this.chart_CareerHistory.DataTooltip).Opacity = 0.9;
            // Race preparation weather chart: [0] Track Temperature in orange and [1] Air
            // Temperature in yellow. Both use diamond markers of size 6 and LineSmoothness 1,
            // which draws curved lines through the nine points. Rain is kept in a separate
            // collection right below, so rain and temperature go to different charts.
            SeriesCollection seriesCollection66 = new SeriesCollection();
            SeriesCollection seriesCollection67 = seriesCollection66;
            LineSeries lineSeries78 = new LineSeries();
            lineSeries78.Title = "Track Temperature";
            lineSeries78.ScalesYAt = 0;
            lineSeries78.Stroke = Brushes.Orange;
            lineSeries78.Fill = Brushes.Transparent;
            lineSeries78.StrokeThickness = 3.0;
            lineSeries78.PointGeometry = DefaultGeometries.Diamond;
            lineSeries78.PointGeometrySize = 6.0;
            lineSeries78.LineSmoothness = 1.0;
            LineSeries lineSeries79 = lineSeries78;
            ChartValues<double> chartValues43 = new ChartValues<double>();
            chartValues43.Add(33.0);
            chartValues43.Add(35.0);
            chartValues43.Add(36.0);
            chartValues43.Add(36.0);
            chartValues43.Add(35.0);
            chartValues43.Add(41.0);
            chartValues43.Add(39.0);
            chartValues43.Add(35.0);
            chartValues43.Add(34.0);
            lineSeries79.Values = chartValues43;
            seriesCollection67.Add(lineSeries78);
            SeriesCollection seriesCollection68 = seriesCollection66;
            LineSeries lineSeries80 = new LineSeries();
            lineSeries80.Title = "Air Temperature";
            lineSeries80.ScalesYAt = 0;
            lineSeries80.Stroke = Brushes.Yellow;
            lineSeries80.Fill = Brushes.Transparent;
            lineSeries80.StrokeThickness = 3.0;
            lineSeries80.PointGeometry = DefaultGeometries.Diamond;
            lineSeries80.PointGeometrySize = 6.0;
            lineSeries80.LineSmoothness = 1.0;
            LineSeries lineSeries81 = lineSeries80;
            ChartValues<double> chartValues44 = new ChartValues<double>();
            chartValues44.Add(23.0);
            chartValues44.Add(25.0);
            chartValues44.Add(26.0);
            chartValues44.Add(26.0);
            chartValues44.Add(20.0);
            chartValues44.Add(31.0);
            chartValues44.Add(29.0);
            chartValues44.Add(28.0);
            chartValues44.Add(27.0);
            lineSeries81.Values = chartValues44;
            seriesCollection68.Add(lineSeries80);
            this.SeriesCollectionRacePrepWeatherInfo1 = seriesCollection66;
            // Rain sits alone in SeriesCollectionRacePrepWeatherInfo2, with circle markers of size
            // 6. Its nine initial values are cleared later, together with the other weather
            // collections.
            SeriesCollection seriesCollection69 = new SeriesCollection();
            SeriesCollection seriesCollection70 = seriesCollection69;
            LineSeries lineSeries82 = new LineSeries();
            lineSeries82.Title = "Rain";
            lineSeries82.ScalesYAt = 0;
            lineSeries82.Stroke = Brushes.CornflowerBlue;
            lineSeries82.Fill = Brushes.Transparent;
            lineSeries82.StrokeThickness = 3.0;
            lineSeries82.PointGeometry = DefaultGeometries.Circle;
            lineSeries82.PointGeometrySize = 6.0;
            lineSeries82.LineSmoothness = 1.0;
            LineSeries lineSeries83 = lineSeries82;
            ChartValues<double> chartValues45 = new ChartValues<double>();
            chartValues45.Add(40.0);
            chartValues45.Add(60.0);
            chartValues45.Add(55.0);
            chartValues45.Add(90.0);
            chartValues45.Add(20.0);
            chartValues45.Add(0.0);
            chartValues45.Add(15.0);
            chartValues45.Add(20.0);
            chartValues45.Add(15.0);
            lineSeries83.Values = chartValues45;
            seriesCollection70.Add(lineSeries82);
            this.SeriesCollectionRacePrepWeatherInfo2 = seriesCollection69;
            // A second race gets its own copy of the two temperature series, with the same titles,
            // colours and initial values, stored as SeriesCollectionRace2PrepWeatherInfo1. These
            // are new objects, so changes to one race's series leave the other race's untouched.
            SeriesCollection seriesCollection71 = new SeriesCollection();
            SeriesCollection seriesCollection72 = seriesCollection71;
            LineSeries lineSeries84 = new LineSeries();
            lineSeries84.Title = "Track Temperature";
            lineSeries84.ScalesYAt = 0;
            lineSeries84.Stroke = Brushes.Orange;
            lineSeries84.Fill = Brushes.Transparent;
            lineSeries84.StrokeThickness = 3.0;
            lineSeries84.PointGeometry = DefaultGeometries.Diamond;
            lineSeries84.PointGeometrySize = 6.0;
            lineSeries84.LineSmoothness = 1.0;
            LineSeries lineSeries85 = lineSeries84;
            ChartValues<double> chartValues46 = new ChartValues<double>();
            chartValues46.Add(33.0);
            chartValues46.Add(35.0);
            chartValues46.Add(36.0);
            chartValues46.Add(36.0);
            chartValues46.Add(35.0);
            chartValues46.Add(41.0);
            chartValues46.Add(39.0);
            chartValues46.Add(35.0);
            chartValues46.Add(34.0);
            lineSeries85.Values = chartValues46;
            seriesCollection72.Add(lineSeries84);
            SeriesCollection seriesCollection73 = seriesCollection71;
            LineSeries lineSeries86 = new LineSeries();
            lineSeries86.Title = "Air Temperature";
            lineSeries86.ScalesYAt = 0;
            lineSeries86.Stroke = Brushes.Yellow;
            lineSeries86.Fill = Brushes.Transparent;
            lineSeries86.StrokeThickness = 3.0;
            lineSeries86.PointGeometry = DefaultGeometries.Diamond;
            lineSeries86.PointGeometrySize = 6.0;
            lineSeries86.LineSmoothness = 1.0;
            LineSeries lineSeries87 = lineSeries86;
            ChartValues<double> chartValues47 = new ChartValues<double>();
            chartValues47.Add(23.0);
            chartValues47.Add(25.0);
            chartValues47.Add(26.0);
            chartValues47.Add(26.0);
            chartValues47.Add(20.0);
            chartValues47.Add(31.0);
            chartValues47.Add(29.0);
            chartValues47.Add(28.0);
            chartValues47.Add(27.0);
            lineSeries87.Values = chartValues47;
            seriesCollection73.Add(lineSeries86);
            SeriesCollectionRace2PrepWeatherInfo1 = seriesCollection71;
            // Pitstop strategy chart with seven series: [0] Rain, then [1] to [5] Tyre Wear Soft,
            // Medium, Hard, Inter and Wet, all on Y axis 0, then [6] Laptime on Y axis 1.
            // ScalesYAt is a position in the chart's AxisY list, so Laptime needs a second Y axis
            // defined on that chart. All seven use thickness 4, circle markers of size 8 and
            // straight segments.
            SeriesCollection seriesCollection74 = new SeriesCollection();
            SeriesCollection seriesCollection75 = seriesCollection74;
            LineSeries lineSeries88 = new LineSeries();
            lineSeries88.Title = "Rain";
            lineSeries88.ScalesYAt = 0;
            lineSeries88.Stroke = Brushes.CornflowerBlue;
            lineSeries88.Fill = Brushes.Transparent;
            lineSeries88.StrokeThickness = 4.0;
            lineSeries88.PointGeometry = DefaultGeometries.Circle;
            lineSeries88.PointGeometrySize = 8.0;
            lineSeries88.LineSmoothness = 0.0;
            LineSeries lineSeries89 = lineSeries88;
            ChartValues<double> chartValues48 = new ChartValues<double>();
            chartValues48.Add(40.0);
            chartValues48.Add(60.0);
            chartValues48.Add(55.0);
            chartValues48.Add(90.0);
            chartValues48.Add(20.0);
            chartValues48.Add(40.0);
            chartValues48.Add(40.0);
            chartValues48.Add(70.0);
            chartValues48.Add(80.0);
            lineSeries89.Values = chartValues48;
            seriesCollection75.Add(lineSeries88);
            SeriesCollection seriesCollection76 = seriesCollection74;
            LineSeries lineSeries90 = new LineSeries();
            lineSeries90.Title = "Tyre Wear Soft";
            lineSeries90.ScalesYAt = 0;
            lineSeries90.Stroke = Brushes.OrangeRed;
            lineSeries90.Fill = Brushes.Transparent;
            lineSeries90.StrokeThickness = 4.0;
            lineSeries90.PointGeometry = DefaultGeometries.Circle;
            lineSeries90.PointGeometrySize = 8.0;
            lineSeries90.LineSmoothness = 0.0;
            LineSeries lineSeries91 = lineSeries90;
            ChartValues<double> chartValues49 = new ChartValues<double>();
            chartValues49.Add(100.0);
            chartValues49.Add(80.0);
            chartValues49.Add(65.0);
            chartValues49.Add(50.0);
            chartValues49.Add(40.0);
            chartValues49.Add(30.0);
            chartValues49.Add(25.0);
            chartValues49.Add(22.0);
            chartValues49.Add(18.0);
            lineSeries91.Values = chartValues49;
            seriesCollection76.Add(lineSeries90);
            SeriesCollection seriesCollection77 = seriesCollection74;
            LineSeries lineSeries92 = new LineSeries();
            lineSeries92.Title = "Tyre Wear Medium";
            lineSeries92.ScalesYAt = 0;
            lineSeries92.Stroke = Brushes.Yellow;
            lineSeries92.Fill = Brushes.Transparent;
            lineSeries92.StrokeThickness = 4.0;
            lineSeries92.PointGeometry = DefaultGeometries.Circle;
            lineSeries92.PointGeometrySize = 8.0;
            lineSeries92.LineSmoothness = 0.0;
            LineSeries lineSeries93 = lineSeries92;
            ChartValues<double> chartValues50 = new ChartValues<double>();
            chartValues50.Add(100.0);
            chartValues50.Add(80.0);
            chartValues50.Add(65.0);
            chartValues50.Add(50.0);
            chartValues50.Add(40.0);
            chartValues50.Add(30.0);
            chartValues50.Add(25.0);
            chartValues50.Add(22.0);
            chartValues50.Add(18.0);
            lineSeries93.Values = chartValues50;
            seriesCollection77.Add(lineSeries92);
            SeriesCollection seriesCollection78 = seriesCollection74;
            LineSeries lineSeries94 = new LineSeries();
            lineSeries94.Title = "Tyre Wear Hard";
            lineSeries94.ScalesYAt = 0;
            lineSeries94.Stroke = Brushes.White;
            lineSeries94.Fill = Brushes.Transparent;
            lineSeries94.StrokeThickness = 4.0;
            lineSeries94.PointGeometry = DefaultGeometries.Circle;
            lineSeries94.PointGeometrySize = 8.0;
            lineSeries94.LineSmoothness = 0.0;
            LineSeries lineSeries95 = lineSeries94;
            ChartValues<double> chartValues51 = new ChartValues<double>();
            chartValues51.Add(100.0);
            chartValues51.Add(80.0);
            chartValues51.Add(65.0);
            chartValues51.Add(50.0);
            chartValues51.Add(40.0);
            chartValues51.Add(30.0);
            chartValues51.Add(25.0);
            chartValues51.Add(22.0);
            chartValues51.Add(18.0);
            lineSeries95.Values = chartValues51;
            seriesCollection78.Add(lineSeries94);
            SeriesCollection seriesCollection79 = seriesCollection74;
            LineSeries lineSeries96 = new LineSeries();
            lineSeries96.Title = "Tyre Wear Inter";
            lineSeries96.ScalesYAt = 0;
            lineSeries96.Stroke = Brushes.Green;
            lineSeries96.Fill = Brushes.Transparent;
            lineSeries96.StrokeThickness = 4.0;
            lineSeries96.PointGeometry = DefaultGeometries.Circle;
            lineSeries96.PointGeometrySize = 8.0;
            lineSeries96.LineSmoothness = 0.0;
            LineSeries lineSeries97 = lineSeries96;
            ChartValues<double> chartValues52 = new ChartValues<double>();
            chartValues52.Add(100.0);
            chartValues52.Add(80.0);
            chartValues52.Add(65.0);
            chartValues52.Add(50.0);
            chartValues52.Add(40.0);
            chartValues52.Add(30.0);
            chartValues52.Add(25.0);
            chartValues52.Add(22.0);
            chartValues52.Add(18.0);
            lineSeries97.Values = chartValues52;
            seriesCollection79.Add(lineSeries96);
            SeriesCollection seriesCollection80 = seriesCollection74;
            LineSeries lineSeries98 = new LineSeries();
            lineSeries98.Title = "Tyre Wear Wet";
            lineSeries98.ScalesYAt = 0;
            lineSeries98.Stroke = Brushes.Blue;
            lineSeries98.Fill = Brushes.Transparent;
            lineSeries98.StrokeThickness = 4.0;
            lineSeries98.PointGeometry = DefaultGeometries.Circle;
            lineSeries98.PointGeometrySize = 8.0;
            lineSeries98.LineSmoothness = 0.0;
            LineSeries lineSeries99 = lineSeries98;
            ChartValues<double> chartValues53 = new ChartValues<double>();
            chartValues53.Add(100.0);
            chartValues53.Add(80.0);
            chartValues53.Add(65.0);
            chartValues53.Add(50.0);
            chartValues53.Add(40.0);
            chartValues53.Add(30.0);
            chartValues53.Add(25.0);
            chartValues53.Add(22.0);
            chartValues53.Add(18.0);
            lineSeries99.Values = chartValues53;
            seriesCollection80.Add(lineSeries98);
            SeriesCollection seriesCollection81 = seriesCollection74;
            LineSeries lineSeries100 = new LineSeries();
            lineSeries100.Title = "Laptime";
            lineSeries100.ScalesYAt = 1;
            lineSeries100.Stroke = Brushes.Purple;
            lineSeries100.Fill = Brushes.Transparent;
            lineSeries100.StrokeThickness = 4.0;
            lineSeries100.PointGeometry = DefaultGeometries.Circle;
            lineSeries100.PointGeometrySize = 8.0;
            lineSeries100.LineSmoothness = 0.0;
            LineSeries lineSeries101 = lineSeries100;
            ChartValues<double> chartValues54 = new ChartValues<double>();
            chartValues54.Add(100.0);
            chartValues54.Add(80.0);
            chartValues54.Add(65.0);
            chartValues54.Add(50.0);
            chartValues54.Add(40.0);
            chartValues54.Add(30.0);
            chartValues54.Add(25.0);
            chartValues54.Add(22.0);
            chartValues54.Add(18.0);
            lineSeries101.Values = chartValues54;
            seriesCollection81.Add(lineSeries100);
            this.SeriesCollectionPitstopStrategyInfo = seriesCollection74;
            // Animations are off for the strategy chart. Its seven series keep their initial
            // points, as nothing in this constructor clears them.
            this.PitstopStrategyInfo.DisableAnimations = true;
            // Six compound wear series in the order Soft, Medium, Hard, Inter, Wet, SuperSoft,
            // each at thickness 2 with curved lines and circle markers of size 6.
            // SeriesCollectionTyreWear runs Hard, Medium, Soft, SuperSoft, Inter, Wet instead. An
            // index valid for one compound in one collection names a different compound in the
            // other: index 0 is Soft here but Hard there.
            SeriesCollection seriesCollection82 = new SeriesCollection();
            SeriesCollection seriesCollection83 = seriesCollection82;
            LineSeries lineSeries102 = new LineSeries();
            lineSeries102.Title = "Tyre Wear Soft";
            lineSeries102.ScalesYAt = 0;
            lineSeries102.Stroke = Brushes.OrangeRed;
            lineSeries102.Fill = Brushes.Transparent;
            lineSeries102.StrokeThickness = 2.0;
            lineSeries102.PointGeometry = DefaultGeometries.Circle;
            lineSeries102.PointGeometrySize = 6.0;
            lineSeries102.LineSmoothness = 1.0;
            LineSeries lineSeries103 = lineSeries102;
            ChartValues<double> chartValues55 = new ChartValues<double>();
            chartValues55.Add(100.0);
            chartValues55.Add(80.0);
            chartValues55.Add(65.0);
            chartValues55.Add(50.0);
            chartValues55.Add(40.0);
            chartValues55.Add(30.0);
            chartValues55.Add(25.0);
            chartValues55.Add(22.0);
            chartValues55.Add(18.0);
            lineSeries103.Values = chartValues55;
            seriesCollection83.Add(lineSeries102);
            SeriesCollection seriesCollection84 = seriesCollection82;
            LineSeries lineSeries104 = new LineSeries();
            lineSeries104.Title = "Tyre Wear Medium";
            lineSeries104.ScalesYAt = 0;
            lineSeries104.Stroke = Brushes.Yellow;
            lineSeries104.Fill = Brushes.Transparent;
            lineSeries104.StrokeThickness = 2.0;
            lineSeries104.PointGeometry = DefaultGeometries.Circle;
            lineSeries104.PointGeometrySize = 6.0;
            lineSeries104.LineSmoothness = 1.0;
            LineSeries lineSeries105 = lineSeries104;
            ChartValues<double> chartValues56 = new ChartValues<double>();
            chartValues56.Add(100.0);
            chartValues56.Add(80.0);
            chartValues56.Add(65.0);
            chartValues56.Add(50.0);
            chartValues56.Add(40.0);
            chartValues56.Add(30.0);
            chartValues56.Add(25.0);
            chartValues56.Add(22.0);
            chartValues56.Add(18.0);
            lineSeries105.Values = chartValues56;
            seriesCollection84.Add(lineSeries104);
            SeriesCollection seriesCollection85 = seriesCollection82;
            LineSeries lineSeries106 = new LineSeries();
            lineSeries106.Title = "Tyre Wear Hard";
            lineSeries106.ScalesYAt = 0;
            lineSeries106.Stroke = Brushes.White;
            lineSeries106.Fill = Brushes.Transparent;
            lineSeries106.StrokeThickness = 2.0;
            lineSeries106.PointGeometry = DefaultGeometries.Circle;
            lineSeries106.PointGeometrySize = 6.0;
            lineSeries106.LineSmoothness = 1.0;
            LineSeries lineSeries107 = lineSeries106;
            ChartValues<double> chartValues57 = new ChartValues<double>();
            chartValues57.Add(100.0);
            chartValues57.Add(80.0);
            chartValues57.Add(65.0);
            chartValues57.Add(50.0);
            chartValues57.Add(40.0);
            chartValues57.Add(30.0);
            chartValues57.Add(25.0);
            chartValues57.Add(22.0);
            chartValues57.Add(18.0);
            lineSeries107.Values = chartValues57;
            seriesCollection85.Add(lineSeries106);
            SeriesCollection seriesCollection86 = seriesCollection82;
            LineSeries lineSeries108 = new LineSeries();
            lineSeries108.Title = "Tyre Wear Inter";
            lineSeries108.ScalesYAt = 0;
            lineSeries108.Stroke = Brushes.Green;
            lineSeries108.Fill = Brushes.Transparent;
            lineSeries108.StrokeThickness = 2.0;
            lineSeries108.PointGeometry = DefaultGeometries.Circle;
            lineSeries108.PointGeometrySize = 6.0;
            lineSeries108.LineSmoothness = 1.0;
            LineSeries lineSeries109 = lineSeries108;
            ChartValues<double> chartValues58 = new ChartValues<double>();
            chartValues58.Add(100.0);
            chartValues58.Add(80.0);
            chartValues58.Add(65.0);
            chartValues58.Add(50.0);
            chartValues58.Add(40.0);
            chartValues58.Add(30.0);
            chartValues58.Add(25.0);
            chartValues58.Add(22.0);
            chartValues58.Add(18.0);
            lineSeries109.Values = chartValues58;
            seriesCollection86.Add(lineSeries108);
            SeriesCollection seriesCollection87 = seriesCollection82;
            LineSeries lineSeries110 = new LineSeries();
            lineSeries110.Title = "Tyre Wear Wet";
            lineSeries110.ScalesYAt = 0;
            lineSeries110.Stroke = Brushes.Blue;
            lineSeries110.Fill = Brushes.Transparent;
            lineSeries110.StrokeThickness = 2.0;
            lineSeries110.PointGeometry = DefaultGeometries.Circle;
            lineSeries110.PointGeometrySize = 6.0;
            lineSeries110.LineSmoothness = 1.0;
            LineSeries lineSeries111 = lineSeries110;
            ChartValues<double> chartValues59 = new ChartValues<double>();
            chartValues59.Add(100.0);
            chartValues59.Add(80.0);
            chartValues59.Add(65.0);
            chartValues59.Add(50.0);
            chartValues59.Add(40.0);
            chartValues59.Add(30.0);
            chartValues59.Add(25.0);
            chartValues59.Add(22.0);
            chartValues59.Add(18.0);
            lineSeries111.Values = chartValues59;
            seriesCollection87.Add(lineSeries110);
            SeriesCollection seriesCollection88 = seriesCollection82;
            LineSeries lineSeries112 = new LineSeries();
            lineSeries112.Title = "Tyre Wear SuperSoft";
            lineSeries112.ScalesYAt = 0;
            lineSeries112.Stroke = Brushes.Pink;
            lineSeries112.Fill = Brushes.Transparent;
            lineSeries112.StrokeThickness = 2.0;
            lineSeries112.PointGeometry = DefaultGeometries.Circle;
            lineSeries112.PointGeometrySize = 6.0;
            lineSeries112.LineSmoothness = 1.0;
            LineSeries lineSeries113 = lineSeries112;
            ChartValues<double> chartValues60 = new ChartValues<double>();
            chartValues60.Add(100.0);
            chartValues60.Add(80.0);
            chartValues60.Add(65.0);
            chartValues60.Add(50.0);
            chartValues60.Add(40.0);
            chartValues60.Add(30.0);
            chartValues60.Add(25.0);
            chartValues60.Add(22.0);
            chartValues60.Add(18.0);
            lineSeries113.Values = chartValues60;
            seriesCollection88.Add(lineSeries112);
            this.SeriesCollectionPitstopStrategyTyreWearInfo = seriesCollection82;
            // Eleven scatter series titled "1" to "11", all starting empty. Series 1 to 6 draw
            // points of diameter 4, and series 7 to 11 draw points of diameter 2. Series 7 to 11
            // reuse the colours of 1 to 5 (Red, Yellow, White, LightGreen, Blue), so each such
            // pair shares a colour and differs only in point size. Series 6 alone is Pink.
            SeriesCollection seriesCollection89 = new SeriesCollection();
            SeriesCollection seriesCollection90 = seriesCollection89;
            ScatterSeries scatterSeries9 = new ScatterSeries();
            scatterSeries9.Title = "1";
            scatterSeries9.Values = new ChartValues<ScatterPoint>();
            scatterSeries9.MinPointShapeDiameter = 4.0;
            scatterSeries9.MaxPointShapeDiameter = 4.0;
            scatterSeries9.Fill = Brushes.Red;
            seriesCollection90.Add(scatterSeries9);
            SeriesCollection seriesCollection91 = seriesCollection89;
            ScatterSeries scatterSeries10 = new ScatterSeries();
            scatterSeries10.Title = "2";
            scatterSeries10.Values = new ChartValues<ScatterPoint>();
            scatterSeries10.MinPointShapeDiameter = 4.0;
            scatterSeries10.MaxPointShapeDiameter = 4.0;
            scatterSeries10.Fill = Brushes.Yellow;
            seriesCollection91.Add(scatterSeries10);
            SeriesCollection seriesCollection92 = seriesCollection89;
            ScatterSeries scatterSeries11 = new ScatterSeries();
            scatterSeries11.Title = "3";
            scatterSeries11.Values = new ChartValues<ScatterPoint>();
            scatterSeries11.MinPointShapeDiameter = 4.0;
            scatterSeries11.MaxPointShapeDiameter = 4.0;
            scatterSeries11.Fill = Brushes.White;
            seriesCollection92.Add(scatterSeries11);
            SeriesCollection seriesCollection93 = seriesCollection89;
            ScatterSeries scatterSeries12 = new ScatterSeries();
            scatterSeries12.Title = "4";
            scatterSeries12.Values = new ChartValues<ScatterPoint>();
            scatterSeries12.MinPointShapeDiameter = 4.0;
            scatterSeries12.MaxPointShapeDiameter = 4.0;
            scatterSeries12.Fill = Brushes.LightGreen;
            seriesCollection93.Add(scatterSeries12);
            SeriesCollection seriesCollection94 = seriesCollection89;
            ScatterSeries scatterSeries13 = new ScatterSeries();
            scatterSeries13.Title = "5";
            scatterSeries13.Values = new ChartValues<ScatterPoint>();
            scatterSeries13.MinPointShapeDiameter = 4.0;
            scatterSeries13.MaxPointShapeDiameter = 4.0;
            scatterSeries13.Fill = Brushes.Blue;
            seriesCollection94.Add(scatterSeries13);
            SeriesCollection seriesCollection95 = seriesCollection89;
            ScatterSeries scatterSeries14 = new ScatterSeries();
            scatterSeries14.Title = "6";
            scatterSeries14.Values = new ChartValues<ScatterPoint>();
            scatterSeries14.MinPointShapeDiameter = 4.0;
            scatterSeries14.MaxPointShapeDiameter = 4.0;
            scatterSeries14.Fill = Brushes.Pink;
            seriesCollection95.Add(scatterSeries14);
            SeriesCollection seriesCollection96 = seriesCollection89;
            ScatterSeries scatterSeries15 = new ScatterSeries();
            scatterSeries15.Title = "7";
            scatterSeries15.Values = new ChartValues<ScatterPoint>();
            scatterSeries15.MinPointShapeDiameter = 2.0;
            scatterSeries15.MaxPointShapeDiameter = 2.0;
            scatterSeries15.Fill = Brushes.Red;
            seriesCollection96.Add(scatterSeries15);
            SeriesCollection seriesCollection97 = seriesCollection89;
            ScatterSeries scatterSeries16 = new ScatterSeries();
            scatterSeries16.Title = "8";
            scatterSeries16.Values = new ChartValues<ScatterPoint>();
            scatterSeries16.MinPointShapeDiameter = 2.0;
            scatterSeries16.MaxPointShapeDiameter = 2.0;
            scatterSeries16.Fill = Brushes.Yellow;
            seriesCollection97.Add(scatterSeries16);
            SeriesCollection seriesCollection98 = seriesCollection89;
            ScatterSeries scatterSeries17 = new ScatterSeries();
            scatterSeries17.Title = "9";
            scatterSeries17.Values = new ChartValues<ScatterPoint>();
            scatterSeries17.MinPointShapeDiameter = 2.0;
            scatterSeries17.MaxPointShapeDiameter = 2.0;
            scatterSeries17.Fill = Brushes.White;
            seriesCollection98.Add(scatterSeries17);
            SeriesCollection seriesCollection99 = seriesCollection89;
            ScatterSeries scatterSeries18 = new ScatterSeries();
            scatterSeries18.Title = "10";
            scatterSeries18.Values = new ChartValues<ScatterPoint>();
            scatterSeries18.MinPointShapeDiameter = 2.0;
            scatterSeries18.MaxPointShapeDiameter = 2.0;
            scatterSeries18.Fill = Brushes.LightGreen;
            seriesCollection99.Add(scatterSeries18);
            SeriesCollection seriesCollection100 = seriesCollection89;
            ScatterSeries scatterSeries19 = new ScatterSeries();
            scatterSeries19.Title = "11";
            scatterSeries19.Values = new ChartValues<ScatterPoint>();
            scatterSeries19.MinPointShapeDiameter = 2.0;
            scatterSeries19.MaxPointShapeDiameter = 2.0;
            scatterSeries19.Fill = Brushes.Blue;
            seriesCollection100.Add(scatterSeries19);
            // As with the gear chart, the collection is also placed directly on
            // pitstopScenarioPlot.Series, and animations are turned off there.
            this.SeriesCollectionPitStopScenario = seriesCollection89;
            this.pitstopScenarioPlot.DisableAnimations = true;
            this.pitstopScenarioPlot.Series = this.SeriesCollectionPitStopScenario;
            // Both history collections get one row, with TyreType or FormulaType set, and are
            // cleared right away without a Count check. Clear on a one-row collection always
            // succeeds, so both start empty, typed for SessionHistortyData and
            // SessionHistoryDataFuel.
            tyreWearCollection = new ObservableCollection<SessionHistortyData>()
            {
          new SessionHistortyData() { TyreType = "Melbourne" }
            };
            tyreWearCollection.Clear();
            fuelConsumptionCollection = new ObservableCollection<SessionHistoryDataFuel>()
            {
          new SessionHistoryDataFuel() { FormulaType = "Melbourne" }
            };
            fuelConsumptionCollection.Clear();
            // Rain series for the second race, stored as SeriesCollectionRace2PrepWeatherInfo2.
            // lineSeries145 and lineSeries114 name the same object, so the values and the Add
            // refer to one series.
            SeriesCollection seriesCollection101 = new SeriesCollection();
            SeriesCollection seriesCollection102 = seriesCollection101;
            LineSeries lineSeries145 = new LineSeries();
            lineSeries145.Title = "Rain";
            lineSeries145.ScalesYAt = 0;
            lineSeries145.Stroke = Brushes.CornflowerBlue;
            lineSeries145.Fill = Brushes.Transparent;
            lineSeries145.StrokeThickness = 3.0;
            lineSeries145.PointGeometry = DefaultGeometries.Circle;
            lineSeries145.PointGeometrySize = 6.0;
            lineSeries145.LineSmoothness = 1.0;
            LineSeries lineSeries114 = lineSeries145;
            ChartValues<double> chartValues61 = new ChartValues<double>();
            chartValues61.Add(40.0);
            chartValues61.Add(60.0);
            chartValues61.Add(55.0);
            chartValues61.Add(90.0);
            chartValues61.Add(20.0);
            chartValues61.Add(0.0);
            chartValues61.Add(15.0);
            chartValues61.Add(20.0);
            chartValues61.Add(15.0);
            lineSeries114.Values = chartValues61;
            seriesCollection102.Add(lineSeries145);
            SeriesCollectionRace2PrepWeatherInfo2 = seriesCollection101;
            // Empties all six weather value lists: positions [0] and [1] of each temperature
            // collection and [0] of each rain collection, for both races. The series objects stay
            // in place, so their markers, smoothing and colours apply as soon as data is added.
            if (((ICollection)((LineSeries)this.SeriesCollectionRacePrepWeatherInfo1[0]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionRacePrepWeatherInfo1[0]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionRacePrepWeatherInfo1[1]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionRacePrepWeatherInfo1[1]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionRacePrepWeatherInfo2[0]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionRacePrepWeatherInfo2[0]).Values).Clear();
            if (((ICollection)((LineSeries)SeriesCollectionRace2PrepWeatherInfo1[0]).Values).Count > 0)
                ((IList)((LineSeries)SeriesCollectionRace2PrepWeatherInfo1[0]).Values).Clear();
            if (((ICollection)((LineSeries)SeriesCollectionRace2PrepWeatherInfo1[1]).Values).Count > 0)
                ((IList)((LineSeries)SeriesCollectionRace2PrepWeatherInfo1[1]).Values).Clear();
            if (((ICollection)((LineSeries)SeriesCollectionRace2PrepWeatherInfo2[0]).Values).Count > 0)
                ((IList)((LineSeries)SeriesCollectionRace2PrepWeatherInfo2[0]).Values).Clear();
            this.myTelemetry3.DisableAnimations = true;
            // Rain prediction chart on two Y axes: [0] Track Temperature and [1] Air Temperature
            // scale at axis 1, and [2] Rain % scales at axis 0, so percentages and temperatures
            // keep separate scales. lineSeries120 is the same object as lineSeries119, so Rain %
            // is added once.
            SeriesCollection seriesCollection103 = new SeriesCollection();
            SeriesCollection seriesCollection104 = seriesCollection103;
            LineSeries lineSeries115 = new LineSeries();
            lineSeries115.Title = "Track Temperature";
            lineSeries115.ScalesYAt = 1;
            lineSeries115.Stroke = Brushes.Orange;
            lineSeries115.Fill = Brushes.Transparent;
            lineSeries115.StrokeThickness = 3.0;
            lineSeries115.PointGeometry = DefaultGeometries.Diamond;
            lineSeries115.PointGeometrySize = 6.0;
            lineSeries115.LineSmoothness = 1.0;
            LineSeries lineSeries116 = lineSeries115;
            ChartValues<double> chartValues62 = new ChartValues<double>();
            chartValues62.Add(33.0);
            chartValues62.Add(35.0);
            chartValues62.Add(36.0);
            chartValues62.Add(36.0);
            chartValues62.Add(35.0);
            chartValues62.Add(41.0);
            chartValues62.Add(39.0);
            chartValues62.Add(35.0);
            chartValues62.Add(34.0);
            lineSeries116.Values = chartValues62;
            seriesCollection104.Add(lineSeries115);
            SeriesCollection seriesCollection105 = seriesCollection103;
            LineSeries lineSeries117 = new LineSeries();
            lineSeries117.Title = "Air Temperature";
            lineSeries117.ScalesYAt = 1;
            lineSeries117.Stroke = Brushes.Yellow;
            lineSeries117.Fill = Brushes.Transparent;
            lineSeries117.StrokeThickness = 3.0;
            lineSeries117.PointGeometry = DefaultGeometries.Diamond;
            lineSeries117.PointGeometrySize = 6.0;
            lineSeries117.LineSmoothness = 1.0;
            LineSeries lineSeries118 = lineSeries117;
            ChartValues<double> chartValues63 = new ChartValues<double>();
            chartValues63.Add(23.0);
            chartValues63.Add(25.0);
            chartValues63.Add(26.0);
            chartValues63.Add(26.0);
            chartValues63.Add(20.0);
            chartValues63.Add(31.0);
            chartValues63.Add(29.0);
            chartValues63.Add(28.0);
            chartValues63.Add(27.0);
            lineSeries118.Values = chartValues63;
            seriesCollection105.Add(lineSeries117);
            SeriesCollection seriesCollection106 = seriesCollection103;
            LineSeries lineSeries119 = new LineSeries();
            lineSeries119.Title = "Rain %";
            lineSeries119.ScalesYAt = 0;
            lineSeries119.Stroke = Brushes.CornflowerBlue;
            lineSeries119.Fill = Brushes.Transparent;
            lineSeries119.StrokeThickness = 3.0;
            lineSeries119.PointGeometry = DefaultGeometries.Diamond;
            lineSeries119.PointGeometrySize = 6.0;
            lineSeries119.LineSmoothness = 1.0;
            LineSeries lineSeries120 = lineSeries119;
            ChartValues<double> chartValues64 = new ChartValues<double>();
            chartValues64.Add(90.0);
            chartValues64.Add(80.0);
            chartValues64.Add(40.0);
            chartValues64.Add(70.0);
            chartValues64.Add(20.0);
            chartValues64.Add(31.0);
            chartValues64.Add(29.0);
            chartValues64.Add(28.0);
            chartValues64.Add(27.0);
            lineSeries120.Values = chartValues64;
            seriesCollection106.Add(lineSeries120);
            SeriesCollectionRainPredictionInfo = seriesCollection103;
            // Sets label formatters directly on the chart's first two Y axes, rounding to whole
            // numbers, so 35.6 shows "36". This indexes AxisY[0] and AxisY[1] on the control built
            // by InitializeComponent. That chart must define at least two Y axes, or index 1 is
            // out of range.
            this.myRainPreditionInfo1.AxisY[0].LabelFormatter = (Func<double, string>)(value => value.ToString("0"));
            this.myRainPreditionInfo1.AxisY[1].LabelFormatter = (Func<double, string>)(value => value.ToString("0"));
            // Empties all three rain-prediction series, [0] to [2], keeping their axis assignment
            // and styling.
            if (((ICollection)((LineSeries)SeriesCollectionRainPredictionInfo[0]).Values).Count > 0)
                ((IList)((LineSeries)SeriesCollectionRainPredictionInfo[0]).Values).Clear();
            if (((ICollection)((LineSeries)SeriesCollectionRainPredictionInfo[1]).Values).Count > 0)
                ((IList)((LineSeries)SeriesCollectionRainPredictionInfo[1]).Values).Clear();
            if (((ICollection)((LineSeries)SeriesCollectionRainPredictionInfo[2]).Values).Count > 0)
                ((IList)((LineSeries)SeriesCollectionRainPredictionInfo[2]).Values).Clear();
            // The hardware charts follow: GPU usage, GPU power, CPU usage and FPS hold two series
            // each, "1" in CornflowerBlue at [0] and "2" in red at [1]. The temperature chart
            // further down holds four. All are thin straight lines without markers on axis 0, and
            // all are emptied after the DataContext step.
            SeriesCollection seriesCollection107 = new SeriesCollection();
            SeriesCollection seriesCollection108 = seriesCollection107;
            LineSeries lineSeries121 = new LineSeries();
            lineSeries121.Title = "GPU Usage 1";
            lineSeries121.ScalesYAt = 0;
            lineSeries121.Stroke = Brushes.CornflowerBlue;
            lineSeries121.Fill = Brushes.Transparent;
            lineSeries121.StrokeThickness = 2.0;
            lineSeries121.PointGeometry = DefaultGeometries.None;
            lineSeries121.PointGeometrySize = 0.0;
            lineSeries121.LineSmoothness = 0.0;
            LineSeries lineSeries122 = lineSeries121;
            ChartValues<double> chartValues65 = new ChartValues<double>();
            chartValues65.Add(40.0);
            chartValues65.Add(34.0);
            chartValues65.Add(28.0);
            chartValues65.Add(72.0);
            chartValues65.Add(65.0);
            chartValues65.Add(65.0);
            chartValues65.Add(25.0);
            lineSeries122.Values = chartValues65;
            seriesCollection108.Add(lineSeries121);
            SeriesCollection seriesCollection109 = seriesCollection107;
            LineSeries lineSeries123 = new LineSeries();
            lineSeries123.Title = "GPU Usage 2";
            lineSeries123.ScalesYAt = 0;
            lineSeries123.Stroke = Brushes.Red;
            lineSeries123.Fill = Brushes.Transparent;
            lineSeries123.StrokeThickness = 2.0;
            lineSeries123.PointGeometry = DefaultGeometries.None;
            lineSeries123.PointGeometrySize = 0.0;
            lineSeries123.LineSmoothness = 0.0;
            LineSeries lineSeries124 = lineSeries123;
            ChartValues<double> chartValues66 = new ChartValues<double>();
            chartValues66.Add(80.0);
            chartValues66.Add(84.0);
            chartValues66.Add(88.0);
            chartValues66.Add(12.0);
            chartValues66.Add(14.0);
            chartValues66.Add(16.0);
            chartValues66.Add(15.0);
            lineSeries124.Values = chartValues66;
            seriesCollection109.Add(lineSeries123);
            this.SeriesCollectionGPUUsage = seriesCollection107;
            SeriesCollection seriesCollection110 = new SeriesCollection();
            SeriesCollection seriesCollection111 = seriesCollection110;
            LineSeries lineSeries125 = new LineSeries();
            lineSeries125.Title = "GPU Power 1";
            lineSeries125.ScalesYAt = 0;
            lineSeries125.Stroke = Brushes.CornflowerBlue;
            lineSeries125.Fill = Brushes.Transparent;
            lineSeries125.StrokeThickness = 2.0;
            lineSeries125.PointGeometry = DefaultGeometries.None;
            lineSeries125.PointGeometrySize = 0.0;
            lineSeries125.LineSmoothness = 0.0;
            LineSeries lineSeries126 = lineSeries125;
            ChartValues<double> chartValues67 = new ChartValues<double>();
            chartValues67.Add(40.0);
            chartValues67.Add(34.0);
            chartValues67.Add(28.0);
            chartValues67.Add(72.0);
            chartValues67.Add(65.0);
            chartValues67.Add(65.0);
            chartValues67.Add(25.0);
            lineSeries126.Values = chartValues67;
            seriesCollection111.Add(lineSeries125);
            SeriesCollection seriesCollection112 = seriesCollection110;
            LineSeries lineSeries127 = new LineSeries();
            lineSeries127.Title = "GPU Power 2";
            lineSeries127.ScalesYAt = 0;
            lineSeries127.Stroke = Brushes.Red;
            lineSeries127.Fill = Brushes.Transparent;
            lineSeries127.StrokeThickness = 2.0;
            lineSeries127.PointGeometry = DefaultGeometries.None;
            lineSeries127.PointGeometrySize = 0.0;
            lineSeries127.LineSmoothness = 0.0;
            LineSeries lineSeries128 = lineSeries127;
            ChartValues<double> chartValues68 = new ChartValues<double>();
            chartValues68.Add(80.0);
            chartValues68.Add(84.0);
            chartValues68.Add(88.0);
            chartValues68.Add(12.0);
            chartValues68.Add(14.0);
            chartValues68.Add(16.0);
            chartValues68.Add(15.0);
            lineSeries128.Values = chartValues68;
            seriesCollection112.Add(lineSeries127);
            this.SeriesCollectionGPUPower = seriesCollection110;
            SeriesCollection seriesCollection113 = new SeriesCollection();
            SeriesCollection seriesCollection114 = seriesCollection113;
            LineSeries lineSeries129 = new LineSeries();
            lineSeries129.Title = "CPU Usage 1";
            lineSeries129.ScalesYAt = 0;
            lineSeries129.Stroke = Brushes.CornflowerBlue;
            lineSeries129.Fill = Brushes.Transparent;
            lineSeries129.StrokeThickness = 2.0;
            lineSeries129.PointGeometry = DefaultGeometries.None;
            lineSeries129.PointGeometrySize = 0.0;
            lineSeries129.LineSmoothness = 0.0;
            LineSeries lineSeries130 = lineSeries129;
            ChartValues<double> chartValues69 = new ChartValues<double>();
            chartValues69.Add(40.0);
            chartValues69.Add(34.0);
            chartValues69.Add(28.0);
            chartValues69.Add(72.0);
            chartValues69.Add(65.0);
            chartValues69.Add(65.0);
            chartValues69.Add(25.0);
            lineSeries130.Values = chartValues69;
            seriesCollection114.Add(lineSeries129);
            SeriesCollection seriesCollection115 = seriesCollection113;
            LineSeries lineSeries131 = new LineSeries();
            lineSeries131.Title = "CPU Usage 2";
            lineSeries131.ScalesYAt = 0;
            lineSeries131.Stroke = Brushes.Red;
            lineSeries131.Fill = Brushes.Transparent;
            lineSeries131.StrokeThickness = 2.0;
            lineSeries131.PointGeometry = DefaultGeometries.None;
            lineSeries131.PointGeometrySize = 0.0;
            lineSeries131.LineSmoothness = 0.0;
            LineSeries lineSeries132 = lineSeries131;
            ChartValues<double> chartValues70 = new ChartValues<double>();
            chartValues70.Add(80.0);
            chartValues70.Add(84.0);
            chartValues70.Add(88.0);
            chartValues70.Add(12.0);
            chartValues70.Add(14.0);
            chartValues70.Add(16.0);
            chartValues70.Add(15.0);
            lineSeries132.Values = chartValues70;
            // Adds lineSeries132, which names the same object as lineSeries131, so CPU Usage 2
            // sits at [1].
            seriesCollection115.Add(lineSeries132);
            this.SeriesCollectionCPUUsage = seriesCollection113;
            SeriesCollection seriesCollection116 = new SeriesCollection();
            SeriesCollection seriesCollection117 = seriesCollection116;
            LineSeries lineSeries133 = new LineSeries();
            lineSeries133.Title = "FPS 1";
            lineSeries133.ScalesYAt = 0;
            lineSeries133.Stroke = Brushes.CornflowerBlue;
            lineSeries133.Fill = Brushes.Transparent;
            lineSeries133.StrokeThickness = 2.0;
            lineSeries133.PointGeometry = DefaultGeometries.None;
            lineSeries133.PointGeometrySize = 0.0;
            lineSeries133.LineSmoothness = 0.0;
            LineSeries lineSeries134 = lineSeries133;
            ChartValues<double> chartValues71 = new ChartValues<double>();
            chartValues71.Add(40.0);
            chartValues71.Add(34.0);
            chartValues71.Add(28.0);
            chartValues71.Add(72.0);
            chartValues71.Add(65.0);
            chartValues71.Add(65.0);
            chartValues71.Add(25.0);
            lineSeries134.Values = chartValues71;
            seriesCollection117.Add(lineSeries133);
            SeriesCollection seriesCollection118 = seriesCollection116;
            LineSeries lineSeries135 = new LineSeries();
            lineSeries135.Title = "FPS 2";
            lineSeries135.ScalesYAt = 0;
            lineSeries135.Stroke = Brushes.Red;
            lineSeries135.Fill = Brushes.Transparent;
            lineSeries135.StrokeThickness = 2.0;
            lineSeries135.PointGeometry = DefaultGeometries.None;
            lineSeries135.PointGeometrySize = 0.0;
            lineSeries135.LineSmoothness = 0.0;
            LineSeries lineSeries136 = lineSeries135;
            ChartValues<double> chartValues72 = new ChartValues<double>();
            chartValues72.Add(80.0);
            chartValues72.Add(84.0);
            chartValues72.Add(88.0);
            chartValues72.Add(12.0);
            chartValues72.Add(14.0);
            chartValues72.Add(16.0);
            chartValues72.Add(15.0);
            lineSeries136.Values = chartValues72;
            seriesCollection118.Add(lineSeries136);
            this.SeriesCollectionFPS = seriesCollection116;
            // Temperature chart: [0] GPU Temp 1, [1] GPU Temp 2, [2] GPU Temp Hotspot 1 in
            // LightBlue and [3] GPU Temp Hotspot 2 in pink. The final clears address all four by
            // these positions.
            SeriesCollection seriesCollection119 = new SeriesCollection();
            SeriesCollection seriesCollection120 = seriesCollection119;
            LineSeries lineSeries137 = new LineSeries();
            lineSeries137.Title = "GPU Temp 1";
            lineSeries137.ScalesYAt = 0;
            lineSeries137.Stroke = Brushes.CornflowerBlue;
            lineSeries137.Fill = Brushes.Transparent;
            lineSeries137.StrokeThickness = 2.0;
            lineSeries137.PointGeometry = DefaultGeometries.None;
            lineSeries137.PointGeometrySize = 0.0;
            lineSeries137.LineSmoothness = 0.0;
            LineSeries lineSeries138 = lineSeries137;
            ChartValues<double> chartValues73 = new ChartValues<double>();
            chartValues73.Add(40.0);
            chartValues73.Add(34.0);
            chartValues73.Add(28.0);
            chartValues73.Add(72.0);
            chartValues73.Add(65.0);
            chartValues73.Add(65.0);
            chartValues73.Add(25.0);
            lineSeries138.Values = chartValues73;
            seriesCollection120.Add(lineSeries137);
            SeriesCollection seriesCollection121 = seriesCollection119;
            LineSeries lineSeries139 = new LineSeries();
            lineSeries139.Title = "GPU Temp 2";
            lineSeries139.ScalesYAt = 0;
            lineSeries139.Stroke = Brushes.Red;
            lineSeries139.Fill = Brushes.Transparent;
            lineSeries139.StrokeThickness = 2.0;
            lineSeries139.PointGeometry = DefaultGeometries.None;
            lineSeries139.PointGeometrySize = 0.0;
            lineSeries139.LineSmoothness = 0.0;
            LineSeries lineSeries140 = lineSeries139;
            ChartValues<double> chartValues74 = new ChartValues<double>();
            chartValues74.Add(80.0);
            chartValues74.Add(84.0);
            chartValues74.Add(88.0);
            chartValues74.Add(12.0);
            chartValues74.Add(14.0);
            chartValues74.Add(16.0);
            chartValues74.Add(15.0);
            lineSeries140.Values = chartValues74;
            seriesCollection121.Add(lineSeries140);
            SeriesCollection seriesCollection122 = seriesCollection119;
            LineSeries lineSeries141 = new LineSeries();
            lineSeries141.Title = "GPU Temp Hotspot 1";
            lineSeries141.ScalesYAt = 0;
            lineSeries141.Stroke = Brushes.LightBlue;
            lineSeries141.Fill = Brushes.Transparent;
            lineSeries141.StrokeThickness = 2.0;
            lineSeries141.PointGeometry = DefaultGeometries.None;
            lineSeries141.PointGeometrySize = 0.0;
            lineSeries141.LineSmoothness = 0.0;
            LineSeries lineSeries142 = lineSeries141;
            ChartValues<double> chartValues75 = new ChartValues<double>();
            chartValues75.Add(40.0);
            chartValues75.Add(34.0);
            chartValues75.Add(28.0);
            chartValues75.Add(72.0);
            chartValues75.Add(65.0);
            chartValues75.Add(65.0);
            chartValues75.Add(25.0);
            lineSeries142.Values = chartValues75;
            seriesCollection122.Add(lineSeries142);
            SeriesCollection seriesCollection123 = seriesCollection119;
            LineSeries lineSeries143 = new LineSeries();
            lineSeries143.Title = "GPU Temp Hotspot 2";
            lineSeries143.ScalesYAt = 0;
            lineSeries143.Stroke = Brushes.Pink;
            lineSeries143.Fill = Brushes.Transparent;
            lineSeries143.StrokeThickness = 2.0;
            lineSeries143.PointGeometry = DefaultGeometries.None;
            lineSeries143.PointGeometrySize = 0.0;
            lineSeries143.LineSmoothness = 0.0;
            LineSeries lineSeries144 = lineSeries143;
            ChartValues<double> chartValues76 = new ChartValues<double>();
            chartValues76.Add(80.0);
            chartValues76.Add(84.0);
            chartValues76.Add(88.0);
            chartValues76.Add(12.0);
            chartValues76.Add(14.0);
            chartValues76.Add(16.0);
            chartValues76.Add(15.0);
            lineSeries144.Values = chartValues76;
            seriesCollection123.Add(lineSeries144);
            this.SeriesCollectionTempFan = seriesCollection119;
            // Animations are turned off for all five hardware charts before the window becomes its
            // own DataContext.
            this.chart_CPUUsage.DisableAnimations = true;
            this.chart_FPS.DisableAnimations = true;
            this.chart_GPUUsage.DisableAnimations = true;
            this.chart_GPUPower.DisableAnimations = true;
            this.chart_TempFan.DisableAnimations = true;
            // With the window as its own DataContext, bindings in the XAML resolve against this
            // window's properties. TabWindow raises no PropertyChanged, so this comes after the
            // SeriesCollection, label and formatter properties are assigned above.
            this.DataContext = this;
            // Clears [0] and then [1] of the four two-series charts, then all four temperature
            // series. These clears run after the DataContext assignment. They empty the existing
            // ChartValues rather than replacing them, so the same objects stay attached to the
            // charts.
            if (((ICollection)((LineSeries)this.SeriesCollectionGPUUsage[0]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionGPUUsage[0]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionGPUPower[0]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionGPUPower[0]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionCPUUsage[0]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionCPUUsage[0]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionFPS[0]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionFPS[0]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionGPUUsage[1]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionGPUUsage[1]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionGPUPower[1]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionGPUPower[1]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionCPUUsage[1]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionCPUUsage[1]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionFPS[1]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionFPS[1]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionTempFan[0]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionTempFan[0]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionTempFan[1]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionTempFan[1]).Values).Clear();
            if (((ICollection)((LineSeries)this.SeriesCollectionTempFan[2]).Values).Count > 0)
                ((IList)((LineSeries)this.SeriesCollectionTempFan[2]).Values).Clear();
            // The last step is written as an early return. When TempFan[3] is already empty the
            // method returns; otherwise it clears that list, and the constructor ends either way.
            // Any statement added after this point would run only when TempFan[3] still held
            // values, so new setup belongs above this check.
            if (((ICollection)((LineSeries)this.SeriesCollectionTempFan[3]).Values).Count <= 0)
                return;
            ((IList)((LineSeries)this.SeriesCollectionTempFan[3]).Values).Clear();
        }
    }
}
