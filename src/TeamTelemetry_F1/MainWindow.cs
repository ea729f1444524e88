/*
 * Holds the process-wide state of a racing-telemetry main window and builds its controls. Most
 * members are public static fields, so packet handling, widget windows, result and PDF export and
 * database code can all read and write one shared store without passing references around.
 * Per-driver values sit in parallel arrays of 300 or 50 slots, per-lap values in two-dimensional
 * arrays with 201 lap columns, and high-rate telemetry traces in arrays of 120000 samples. Cached
 * brushes, pens, typefaces, colour tables and an image HttpClient with an 8-second timeout are
 * built once during type initialization. InitializeComponent creates the window's buttons and
 * labels in code and sets them as the window content.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SQLite;
using System.Net;
using System.Windows.Media;
using MySqlConnector;
using Timer = System.Timers.Timer;

namespace TeamTelemetry_F1

{
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    public partial class MainWindow : System.Windows.Window
    {
        // PDF export selection flags: which extra sections to include in the PDF
        public static bool PdfExportTyreStrategy = false;
        /// <summary>
        /// Like the tyre-strategy flag above, these PDF section flags default to false, so an
        /// export adds none of the optional sections until each flag is set. They are static, so a
        /// choice made once applies to every later export in the process, whichever window sets it.
        /// </summary>
        public static bool PdfExportBestSectors = false;
        public static bool PdfExportPitStopSummary = false;
        public static bool PdfExportRaceEvents = false;
        public static bool PdfExportWeatherSession = false;

        // Shared HttpClient for loading images into the PDF
        private static readonly System.Net.Http.HttpClient PdfImageHttpClient = new()
        {
            Timeout = TimeSpan.FromSeconds(8),
            DefaultRequestVersion = System.Net.HttpVersion.Version11,
        };

        // Cached tyre compound brushes
        private static System.Windows.Media.SolidColorBrush[] s_tyreBrushes;

        // Cached commonly used brushes
        private static readonly System.Windows.Media.Brush s_myRadiantBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(byte.Parse("255"), byte.Parse("255"), byte.Parse("12"), byte.Parse("103")));
        /// <summary>
        /// Colours here come from byte.Parse on decimal strings, which runs once during type
        /// initialization. A string outside 0 to 255 would throw OverflowException, and that would
        /// surface as a TypeInitializationException for the whole MainWindow type. Color.FromArgb
        /// takes alpha first, so this brush is opaque (alpha 255) mid grey, with 150 for red, green
        /// and blue.
        /// </summary>
        private static readonly System.Windows.Media.Brush s_myRadiantBrushGrey = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(byte.Parse("255"), byte.Parse("150"), byte.Parse("150"), byte.Parse("150")));
        /// <summary>
        /// Brushes built from named Colors are created once and then shared by every render that
        /// uses them. They are not frozen here, so their Color stays writable, and any change would
        /// show everywhere the same brush is drawn.
        /// </summary>
        private static readonly System.Windows.Media.SolidColorBrush s_brushDarkOrange = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.DarkOrange);
        private static readonly System.Windows.Media.SolidColorBrush s_brushDarkGray = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.DarkGray);
        private static readonly System.Windows.Media.SolidColorBrush s_brushWhiteSmoke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.WhiteSmoke);
        private static readonly System.Windows.Media.SolidColorBrush s_brushPink = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Pink);
        private static readonly System.Windows.Media.SolidColorBrush s_brushWhite = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
        private static readonly System.Windows.Media.SolidColorBrush s_brushLightSeaGrn = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LightSeaGreen);
        private static readonly System.Windows.Media.SolidColorBrush s_brushLightGray = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LightGray);
        /// <summary>
        /// Alpha 128 of 255 makes this light grey (200, 200, 200) about half transparent, so
        /// whatever lies behind a name label shows through it.
        /// </summary>
        private static readonly System.Windows.Media.SolidColorBrush s_brushNameBg = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(byte.Parse("128"), byte.Parse("200"), byte.Parse("200"), byte.Parse("200")));
        /// <summary>
        /// A Transparent brush paints nothing, but unlike a null brush it still lets WPF hit-test
        /// the area it fills.
        /// </summary>
        private static readonly System.Windows.Media.SolidColorBrush s_brushEmpty = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Transparent);

        // Cached pens
        private static readonly System.Windows.Media.Pen s_penTransparent3 = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Transparent), 3);
        /// <summary>
        /// Each pen pairs its own new brush with a stroke width in device-independent units. The
        /// light-green pair differs only in width, 1.2 against 0.8, which gives two weights of the
        /// same colour. The transparent 3-unit pen above strokes nothing visible.
        /// </summary>
        private static readonly System.Windows.Media.Pen s_penLightGreen12 = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LightGreen), 1.2);
        private static readonly System.Windows.Media.Pen s_penLightGreen8 = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LightGreen), 0.8);
        private static readonly System.Windows.Media.Pen s_penOrange8 = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange), 0.8);
        private static readonly System.Windows.Media.Pen s_penGreen8 = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Green), 0.8);
        /// <summary>
        /// A white ring pen, 1 unit wide, kept separate from the 0.8-wide coloured pens above.
        /// </summary>
        private static readonly System.Windows.Media.Pen s_penCircleRing = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White), 1);

        // Cached Typefaces — used for FormattedText in driver widget rendering
        private static readonly System.Windows.Media.Typeface s_typefaceVerdana = new System.Windows.Media.Typeface("Verdana");
        /// <summary>
        /// Built from a family name alone, both typefaces use normal style, weight and stretch.
        /// Bold or italic text needs a different Typeface instance.
        /// </summary>
        private static readonly System.Windows.Media.Typeface s_typefaceArial = new System.Windows.Media.Typeface("Arial");

        /// <summary>
        /// Exactly 13 opaque colours, at indices 0 to 12. The declared length and the number of
        /// initializers must match or compilation fails, so adding a colour means raising 13 as
        /// well. The field is public and not readonly, so any code can replace the whole array or
        /// single entries.
        /// </summary>
        public static System.Windows.Media.Color[] teamColorsRaw = new System.Windows.Media.Color[13] {
            System.Windows.Media.Color.FromArgb(byte.Parse("255"), byte.Parse("10"), byte.Parse("75"), byte.Parse("255")), //outer
                    System.Windows.Media.Color.FromArgb(byte.Parse("255"), byte.Parse("16"), byte.Parse("164"), byte.Parse("183")), //Alpine
                    System.Windows.Media.Color.FromArgb(byte.Parse("255"), byte.Parse("229"), byte.Parse("67"), byte.Parse("36")), //AlphaTauri
                   System.Windows.Media.Color.FromArgb(byte.Parse("255"), byte.Parse("92"), byte.Parse("227"), byte.Parse("24")), //Aston Martin
                    System.Windows.Media.Color.FromArgb(byte.Parse("255"), byte.Parse("37"), byte.Parse("171"), byte.Parse("197")), //Ferrari
                    System.Windows.Media.Color.FromArgb(byte.Parse("255"), byte.Parse("65"), byte.Parse("66"), byte.Parse("152")), //Haas
                    System.Windows.Media.Color.FromArgb(byte.Parse("255"), byte.Parse("125"), byte.Parse("144"), byte.Parse("255")), //Kick Sauber
                    System.Windows.Media.Color.FromArgb(byte.Parse("255"), byte.Parse("102"), byte.Parse("176"), byte.Parse("145")), // Silverstone
                    System.Windows.Media.Color.FromArgb(byte.Parse("255"), byte.Parse("18"), byte.Parse("58"), byte.Parse("167")), //Mercedes
                    System.Windows.Media.Color.FromArgb(byte.Parse("255"), byte.Parse("110"), byte.Parse("110"), byte.Parse("110")), //Unocal76
                    System.Windows.Media.Color.FromArgb(byte.Parse("255"), byte.Parse("0"), byte.Parse("18"), byte.Parse("255")), // Red Bull Racing
                    System.Windows.Media.Color.FromArgb(byte.Parse("255"), byte.Parse("0"), byte.Parse("123"), byte.Parse("144")), //Racing Point
                    System.Windows.Media.Color.FromArgb(byte.Parse("255"), byte.Parse("250"), byte.Parse("128"), byte.Parse("130")) // Williams
                };
        /// <summary>
        /// No initializer, so the list stays null until something assigns it. Reading Count before
        /// that throws NullReferenceException.
        /// </summary>
        public static List<string> ChangeLogLines;

        /// <summary>
        /// A forecast list per int key, empty at start. The three ids below start at -1, so the
        /// first comparison with any id other than -1 reports a change.
        /// </summary>
        public static Dictionary<int, List<RaceWeatherPoint>> lastRaceWeatherForecast = new();
        public static long lastRaceWeatherSeasonId = -1;
        public static long lastRaceWeatherWeekEndId = -1;
        public static long lastRaceWeatherSessionId = -1;

        private static string fingerPrint = "";
        /// <summary>
        /// Room for one flag per marshal zone, 21 slots, the same length as m_marshalZone. The
        /// count beside it starts at 0. The const it is sized by is declared further down, which
        /// works because consts are resolved at compile time rather than in initializer order.
        /// </summary>
        private static sbyte[] _lastZoneFlags = new sbyte[_marshalZones];
        private static int _lastZoneFlagsCount = 0;
        /// <summary>
        /// Starts null, so any cancel or token access has to test for null first. A
        /// CancellationTokenSource that has been cancelled cannot be cancelled again for new work,
        /// so restarting background tasks takes a new instance.
        /// </summary>
        private static System.Threading.CancellationTokenSource _backgroundTasksCts = null;

        public const int p2W2Update_FAC = 29;

        /// <summary>Miles/kilometers unit factor used by both UDP packet processing and the Stats display.</summary>
        public const double mph_factor = 0.621371;

        /// <summary>
        /// Highest lap index kept per driver. Every per-lap array below is sized _maxRunde + 1,
        /// which is 201, so lap 200 is still a valid index.
        /// Used as the fixed base height of the race track setup grid; each car adds 50 on top, so
        /// 20 cars give 1200.
        /// </summary>
        private const int _maxRunde = 200; //pMaxRunde+1
        /// <summary>
        /// A private limit, separate from the public maxSample below. The two names differ by one
        /// character but hold 10000 and 120000. Every const is copied into each use site at compile
        /// time, so a changed value only takes effect where the code is recompiled.
        /// </summary>
        private const int _maxSamples = 10000;
        /// <summary>
        /// Sizes every trace array below. Valid sample indices run from 0 to 119999. One double
        /// trace takes 120000 × 8 = 960,000 bytes. Each of the five [50, maxSample] double arrays
        /// (app, brk, steer, steerVel, lapTime) takes 48,000,000 bytes, so those five alone reserve
        /// 240 MB at type initialization.
        /// </summary>
        public const int maxSample = 120000; //ReleaseV2

        /// <summary>
        /// The map arrays further down are sized with this constant. Most per-driver arrays in the
        /// class use the literal 300 instead, so changing the constant does not resize them.
        /// </summary>
        public const int _cntRaceDriver = 300;//maxNumDriverAI  // is F1 2025 only 20 but in order to keep compatabilty with 2024 keep to 35 and rely on extensions...
        /// <summary>
        /// Equals _cntRaceDriver − 1, the last valid index of every 300-entry per-driver array.
        /// </summary>
        public const int driverIdHuman = 299;
        /// <summary>
        /// Sizes the race-track selection arrays and the legacy ERS arrays. Many per-car arrays use
        /// the literal 50 instead, so they do not follow this constant if it changes.
        /// </summary>
        public const int _cntRaceDriverSession = 50;
        /// <summary>
        /// 255 is byte.MaxValue. The same value starts m_spectatorCarIndex, bestPersonalDriver and
        /// the best-lap and best-sector driver ids.
        /// </summary>
        public const byte InvalidPlayerCarIndex = 255;
        /// <summary>
        /// The seven track_* arrays get 33 slots, indices 0 to 32. m_trackId uses 255 for unknown,
        /// so an id has to be range-checked before it indexes these arrays.
        /// </summary>
        public const int _maxTracks = 33;
        /// <summary>
        /// 21 marshal-zone slots, shared by _lastZoneFlags and the m_marshalZone array.
        /// </summary>
        private const int _marshalZones = 21;

        /// <summary>
        /// IPAddress.Any with port 0 names no particular sender. It is a mutable static, so any
        /// code that passes it by ref to a receive call will overwrite it with the sender's
        /// address.
        /// </summary>
        private static IPEndPoint RemoteIpEndPoint = new IPEndPoint(IPAddress.Any, 0);

        // Display Strings
        public static string versionDeploy = "0.8.0.76"; //Important do not change for version control purposes
        public static string versionWeb = "0.8.0.76";
        public static string changeLogText = "";

        // TelemetryDirectory Place of Settings
        public static string debugfile;

        // Settings
        public static bool racingHubOptions;
        /// <summary>
        /// These settings fields have no initializers. Until settings are loaded, bools read false,
        /// numbers read 0, and strings and arrays read null, and code that runs earlier sees
        /// exactly those defaults.
        /// </summary>
        public static bool pLiveTimeColors;
        /// <summary>
        /// Null until assigned, so indexing it before settings load throws NullReferenceException.
        /// </summary>
        public static string[] homepageSelection;

        public static bool pDebugInfo;
        public static bool pDebugInfoAdvance;

        //Forwarding the Packets
        public static string udp_copy_address1;
        /// <summary>
        /// Each forwarding target keeps an address string, an active flag and an int port. Target 1
        /// has one set; target 2 has two sets of address, port and flag.
        /// </summary>
        public static bool udp_copy_active1;
        public static string udp_copy_address2;
        public static string udp_copy_address2Fanalab;
        public static bool udp_copy_active2;
        public static bool udp_copy_active2Fanalab;
        public static int udp_copy_port1;
        public static int udp_copy_port2;
        public static int udp_copy_port2Fanalab;
        // Cached UdpClient and endpoint for packet forwarding.
        private static System.Net.Sockets.UdpClient _forwardClient1;
        /// <summary>
        /// Two cached UdpClients, each with the address and port strings stored beside it and a
        /// matching IPEndPoint. A UdpClient owns a socket, so replacing one without Dispose leaves
        /// that socket open.
        /// </summary>
        private static System.Net.Sockets.UdpClient _forwardClient2;
        private static string _forwardAddr1Cache;
        private static int    _forwardPort1Cache;
        private static string _forwardAddr2Cache;
        private static int    _forwardPort2Cache;
        private static System.Net.IPEndPoint _forwardEndpoint1;
        private static System.Net.IPEndPoint _forwardEndpoint2;

        // Listening
        public static int udp_listening_port;
        /// <summary>
        /// Three int ports for listening, beside the fixed telemetry port string "20777" further
        /// down, which is a string and has to be parsed before use as a port.
        /// </summary>
        public static int udp_listening_port2;
        public static int udp_listening_port_final;

        // Display Widget
        public static bool pDisplayTelemetry;  // global enable
        /// <summary>
        /// pDisplayTelemetry is the global switch, and each pWidget flag covers one overlay widget.
        /// Every numbered widget also has an X, a Y and a Size field below; all start at 0 until
        /// settings load.
        /// </summary>
        public static bool pDisplayInGameWindow; // Game overlay
        public static bool pWidget0;        //time display                        
        public static bool pWidget1;        // timing display
        public static bool pWidget2;        // side table
        public static bool pWidget3;        // bottom table
        public static bool pWidget4;        // stats
        public static bool pWidgetDashboardOne; // Dashboard One G923 display
        public static bool pWidget5;        // starting lights display
        public static bool pWidget6;        // track map display

        /// <summary>
        /// Widget 0 has no comments of its own but follows the same X, Y and Size pattern as
        /// widgets 1 to 6.
        /// </summary>
        public static double pWidget0X;
        public static double pWidget0Y;
        public static double pWidget1X;     // timing display X
        public static double pWidget1Y;     // timing display Y
        public static double pWidget2X;     // side table X
        public static double pWidget2Y;     // side table Y
        public static double pWidget3X;     // bottom table X
        public static double pWidget3Y;     // bottom table Y
        public static double pWidget4X;     // stats X
        public static double pWidget4Y;     // stats Y
        public static double pWidget5X;     // starting lights X
        public static double pWidget5Y;     // starting lights Y
        public static double pWidget6X;     // track map X
        public static double pWidget6Y;     // track map Y

        public static double pWidget0Size;
        public static double pWidget1Size;     // widget size relative percentage
        public static double pWidget2Size;     // widget size relative percentage
        public static double pWidget3Size;     // widget size relative percentage
        public static double pWidget4Size;     // widget size relative percentage
        public static double pWidget5Size;     // widget size relative percentage
        public static double pWidget6Size;     // widget size relative percentage

        /// <summary>
        /// Defaults to false, as every settings bool here does until load.
        /// </summary>
        public static bool pWidget6LeftShowsBehind;

        /// <summary>
        /// Window and feature switches read from settings; all start false.
        /// </summary>
        public static bool pRaceTrack;
        public static bool pTab;            // tab window activated
        public static bool pTabTrackMap;    // track map tab window activated
        public static bool pStreamWindow;
        public static bool pBestLapTimings;
        public static bool pRaceTableTiming;
        public static bool pVehicleStatus;
        public static bool pDebugWindow;
        public static bool pW1RaceDisabled;
        public static bool pHallUpload;
        public static bool pOnlineRaceLapTimeUpload;

        /// <summary>
        /// Starts at 0, so a font size taken straight from it before settings load would be zero.
        /// </summary>
        public static int pStatFontSize;
        // Drivers Name
        public static string pDriversAbrName;           //abr: not as long as names and NOT for ranking (abr: own driver name comes from there...)
        /// <summary>
        /// The declarations do not enforce the 16-letter and 53-letter limits in the comments; any
        /// string length can be stored, so truncation has to happen where the names are written.
        /// </summary>
        public static string pDriversName;              // 16 letters -> for ranking table
        public static string pDriversNameLong;          // 53 letters -> for display

        /// <summary>
        /// All four double settings start at 0 until load.
        /// </summary>
        public static double pDrFactor1; 	// defines the separation between lines in the tab window (the higher the less distance but depending of the computer...)
        public static double pref_cmb_sideWindowSize;    // defines the font size of side window
        public static double pref_cmb_SideWidget3;
        public static double pref_cmb_SideWidget4;

        /// <summary>
        /// pGapInfoAllwaysOn has a long companion, pGapInfoAllwaysOnSpan, declared with the team
        /// settings further down.
        /// </summary>
        public static bool pGapInfoAllwaysOn; // shows gap information on the upper left of tab window
        public static bool pClockOn; // shows a clock in the title bar
        public static bool pRivalPitstopSimulation; // enables or disables P-S-P for own telemetry and rival driver  
        public static int pClockOnType; // 0 = Game Time, 1 = Logger time, 2 = single clock until start
        public static bool pTimeRemain; // show remaining time or session time in side table
        public static bool pW2Interval;
        public static bool pW2TyreWear;
        /// <summary>
        /// An int selector beside the pW2TyreWear bool; it starts at 0.
        /// </summary>
        public static int pW2TyreWearSelect;
        public static bool pW2LastLapTimes;
        public static bool pW2Penalty;
        public static bool pW2Stops;
        public static bool pW2PositionChange;
        public static bool pW2PositionOnly;
        public static bool pW2lastLap;
        public static bool pWAlwaysOn;
        /// <summary>
        /// Opacity settings as doubles. WPF's UIElement.Opacity expects 0.0 to 1.0, so a stored
        /// percentage such as pW4Opacity has to be divided by 100 first (75 becomes 0.75).
        /// </summary>
        public static double pW2Opacity;
        public static double pW6Opacity;

        // Tab Window Content
        public static bool pTabStrategy;
        /// <summary>
        /// The first of two sets of ten tab flags. Together with pTabStrategy above, the ten match
        /// the ten TABWINDOW ids declared further down, 0 to 9.
        /// </summary>
        public static bool pTabStatistics;   //Tab8 Statistics
        public static bool pTabRaceTrack;     //Tab2 R_S. Track
        public static bool pTabQBest;        //Tab3 Q_S. BestQTime                        
        public static bool pTabRaceLive;     //Tab4 R_S. Live TT
        public static bool pTabVehicleStatus;     //Tab5 Q_RTT VehicleStatus
        public static bool pTabRival;     //Tab6 Q_RTT VehicleStatus
        public static bool pTabCareer; //Tab7 Q_RTT careerStats
        public static bool pTabRacePrep; //Tab9 race preparation
        public static bool pTabSetup;

        /// <summary>
        /// A second set of ten, one-for-one with the first: each pTabR flag has a pTab twin with
        /// the same suffix.
        /// </summary>
        public static bool pTabRStrategy;
        public static bool pTabRStatistics;   //Tab8 Statistics
        public static bool pTabRRaceTrack;     //Tab2 P_F R_S. Track
        public static bool pTabRQBest;        //Tab3 P_1 R_NS. BestQTime                        
        public static bool pTabRRaceLive;     //Tab4 P_2 R_NS. Live TT
        public static bool pTabRVehicleStatus;     //Tab5 FP Vehicle Status
        public static bool pTabRRival;     //Tab6 Q_RTT VehicleStatus
        public static bool pTabRCareer; //Tab7 Q_RTT
        public static bool pTabRRacePrep; //Tab9 race preparation
        public static bool pTabRSetup; // Tab6 FP Setup

        // Team-Telemetry
        public static int pTeamRole;                    // 0=Driver, spectator: 1=Race Engineer, 2=Trainer, 3=Spectator
        /// <summary>
        /// Team-telemetry switches; all start false.
        /// </summary>
        public static bool pTakeOver;
        public static bool pTakeColor;
        public static bool pTakeColorTeammate;
        /// <summary>
        /// Packed ARGB in an int, alpha in the top byte. An opaque colour therefore reads negative:
        /// 0xFF0A4BFF is 4278864895 unsigned, which is −16102401 as int. Alpha is (v &gt;&gt; 24)
        /// &amp; 0xFF.
        /// </summary>
        public static int pTeamColorHEX; // ARGB
        public static bool pTeamColorOverwrite;
        public static int pTeamColorID;
        public static bool pTeamLogo;
        /// <summary>
        /// Both logo Uris start null, so code that loads them has to check for null first.
        /// </summary>
        public static Uri pTeamLogoUri = null;
        public static Uri pRaceLeagueLogoUri = null;
        public static string pTeamCarName;
        public static string pTeamName;
        public static string pRaceLeagueName;
        public static string pRaceLeagueCode;
        /// <summary>
        /// Points tables start null. An index at or past an array's Length throws
        /// IndexOutOfRangeException, so a table shorter than the places it is read for will fail.
        /// </summary>
        public static int[] pRacePoints;
        public static int[] pSprintPoints;
        public static int pFastestLapPoint;
        public static bool pRaceSummaryOn;
        /// <summary>
        /// A long span that goes with pGapInfoAllwaysOn.
        /// </summary>
        public static long pGapInfoAllwaysOnSpan;
        /// <summary>
        /// Each IPAddress has a matching IPEndPoint. An IPEndPoint keeps the address it was built
        /// with, so changing SendIPAdress1 later does not change ip1.
        /// </summary>
        public static IPAddress SendIPAdress1; // own network or for Ilmotor App
        public static IPEndPoint ip1; // new End for UDP forwarding
        public static IPAddress SendIPAdress2; // own network or for Ilmotor App
        public static IPEndPoint ip2; // new End for UDP forwarding
        /// <summary>
        /// A settings directory path, null until set.
        /// </summary>
        public static string telemetryDirectory; // Settings Directory
        public static bool userStatusResult; // Login Status
        /// <summary>
        /// A license level as long; it starts at 0.
        /// </summary>
        public static long userLicense; // license level
        public static int pButton1; //"Display" - button = Show all widgets
        public static int pButton2; //"DT" - button = Load own Result from Logger
        public static int pButton6; //"TabWindow" - button = Load own Result from Logger
        /// <summary>
        /// Four int button fields on one line, all starting at 0.
        /// </summary>
        public static int pButtonRival, pButtonRivalPrev, pButtonRivalNext, pButtonGIW;//RackNumbers - button select rival differently
        /// <summary>
        /// Both GIW flags are set to false explicitly, which matches the default.
        /// </summary>
        public static bool pGIWactive = false, pGIWTrigger = false;
        /// <summary>
        /// Plain int fields that start at 0.
        /// </summary>
        public static int pRaceTrackTask, pVehicleStatusTask;//Lock for updating task;
        public static bool pPitStopSim;// simulate PitStops for player
        /// <summary>
        /// Indices 48 and 49 are the last two slots of the 50-entry per-car arrays. Real car
        /// indices have to stay below 48 for the simulated player and rival slots to stay separate
        /// from real cars.
        /// </summary>
        public const int PitStopSimulationPlayerIndex = 48;
        public const int PitStopSimulationRivalIndex = 49;
        /// <summary>
        /// A refresh period in milliseconds that starts at 0 until settings load.
        /// </summary>
        public static int pW2Update;          // amount of Refresh in milli seconds

        /// <summary>
        /// A filter string next to a string array; the array is null until assigned.
        /// </summary>
        public static string pMultiFilter;
        public static string[] multiFilter;
        public static bool pMultiSQL;
        public static bool pMultiSQLAuto;
        public static string pMultiPlayerCreator;

        /// <summary>
        /// Language and unit selectors; all start at 0.
        /// </summary>
        public static int pLanguage;
        public static int pTempSel;
        public static int pSpeedSel;

        /// <summary>
        /// Stored as a percentage, so it has to be divided by 100 before it goes to a WPF Opacity
        /// property (80 becomes 0.8).
        /// </summary>
        public static double pW4Opacity;  // in percentage
        /// <summary>
        /// An int update counter that starts at 0.
        /// </summary>
        public static int pW4Update;          // update counter
        /// <summary>
        /// Five live radio categories (Pen, Fast, Gen, Pit, Events), each mirrored by a Finish flag
        /// below, ten bools in all.
        /// </summary>
        public static bool pRadioPen;
        public static bool pRadioFast;
        public static bool pRadioGen;
        public static bool pRadioPit;
        public static bool pRadioEvents;
        public static bool pRadioFinishPen;
        public static bool pRadioFinishFast;
        public static bool pRadioFinishGen;
        public static bool pRadioFinishPit;
        public static bool pRadioFinishEvents;

        /// <summary>
        /// Starts at 0 until settings load, so a frame interval computed as 1000 / FPS before then
        /// would divide by zero in integer arithmetic.
        /// </summary>
        public static int pDashboardOneDashboardFPS;
        /// <summary>
        /// Rain thresholds are ints and tyre thresholds are doubles, so each pair needs its own
        /// kind of comparison.
        /// </summary>
        public static int pRainSectionBeginThd;
        public static int pRainSectionEndThd;
        public static double pTyreSectionBeginThd;
        public static double pTyreSectionEndThd;

        /// <summary>
        /// The database settings: a settings path, a database switch and a data path.
        /// </summary>
        public static string pathSettings;              // file path of settings-file
        public static bool pDatabase;                   // checkbox for database true or false
        public static string pDatabasePath;             // path for data-file
        /// <summary>
        /// Five patch levels as ints that start at 0 until read.
        /// </summary>
        public static int careerPatchLevel;               // for sql data patch
        public static int databasePatchLevel;             // for sql data patch
        public static int tyredataPatchLevel;             // for sql data patch
        public static int setupsPatchLevel;               // sql patch for missing entries
        public static int careerWeekendRaceWeatherPatchLevel; // race-weather metadata backfill for career data
        /// <summary>
        /// A static bool that starts false.
        /// </summary>
        public static bool patched; // external function to reset pid
        /// <summary>
        /// Session and weekend ids, each beside an _old copy, a track string and measurement flags.
        /// </summary>
        public static long dataSessionId;                //track and careerdatabase: an Id of each session
        public static long dataWeekendId;
        public static string dataWeekendTrack;
        public static long dataSessionId_old;
        public static bool pMeasurement;
        public static bool pZipMeasurement;

        // Result
        public static bool pAutoSaveResult;
        /// <summary>
        /// Both autosave flags start false.
        /// </summary>
        public static bool pAutoSavePDFResult;

        /// <summary>
        /// Timing-delta display switches.
        /// </summary>
        public static bool pLiveTimingDelta; // W2 delta between session bestlap in qualifying
        public static bool pLastLapDelta; // W2 delta between current lap and personal best lap
        public static bool pWarningsFilter;

        /// <summary>
        /// Font objects that stay null until assigned; pSideTableFontSize starts at 0.
        /// </summary>
        public static System.Windows.Media.FontFamily family;
        public static System.Windows.Media.FontFamily TeamTelemetryFont;
        public static System.Windows.Media.Typeface fontTypeface;
        public static string pSideTableFontPath;
        public static double pSideTableFontSize;

        // SQLITE common cmd
        public static readonly object sqlite_conn_lock = new();
        /// <summary>
        /// One SQLite connection, command and reader are shared through the lock object above. A
        /// SQLiteConnection must not be used from two threads at once, so every use of these three
        /// belongs inside lock (sqlite_conn_lock). A single shared reader also allows only one open
        /// result set through it at a time.
        /// </summary>
        public static SQLiteConnection sqlite_conn;
        public static SQLiteCommand sqlite_cmd;
        public static SQLiteDataReader sqlite_datareader;

        // StreamLabs
        public static bool pStreamLabs;
        /// <summary>
        /// An int cycle and three bool switches; all start at default.
        /// </summary>
        public static int pStreamLabsCycle;
        public static bool pRacingHub;
        public static bool pJsonExport;

        /// <summary>
        /// ConnectionTimeout=2 makes an unreachable server fail after 2 seconds instead of waiting
        /// for the library default.
        /// </summary>
        public static string connTeamOnlineServicesString = @"Server=127.0.0.1;User ID=sqlUser;Password=<PASSWORD>;Database=TT_Data_Stats;port=3306;SslMode=none;ConnectionTimeout=2;"; // PHP Script
        /// <summary>
        /// The string is concatenated once during type initialization, so later changes to TThost,
        /// databaseOnlineRacing or mysqlPasswordOnlineRacing do not update it.
        /// </summary>
        public static string connOnlineRacingString = @"Server="+TThost+";User ID=sqlUser;Password="+mysqlPasswordOnlineRacing+";Database="+ databaseOnlineRacing + ";port=3306;SslMode=none;ConnectionTimeout=2;"; // MYSQL Script
        /// <summary>
        /// MySqlConnection objects hold network resources until closed or disposed, and a single
        /// connection cannot run two commands at the same time.
        /// </summary>
        public static MySqlConnection connection;//Team-Online-Storage
        public static string connOnline;
        public static MySqlConnection connectionOnlineTable;

        // Team-Telemetry Data for PHP
        public static string pOnlineDatabaseHost;
        /// <summary>
        /// Connection settings kept as strings, including the port, so the port has to be parsed
        /// before numeric use.
        /// </summary>
        public static string pOnlineDatabaseDatabase;
        public static string pOnlinePort; // Default: 3305  for TT Web Server: 3307 //OTHER own server or the DB server maybe
        public static string pOnlineUsername;
        public static string pOnlinePassword;
        public static bool pOnlineDatabase;
        /// <summary>
        /// Starts at 0 until settings load.
        /// </summary>
        public static int pOnlineFreq;
        public static string pOnlineSessionName;
        public static bool pOffline;
        public static bool pOfflineOnlineRacingDatabase;
        public static bool pImportPrevVersion;

        // Window Positions

        public static readonly string port = "20777"; // Port Telemetry
        /// <summary>
        /// Each window has a startup flag, X, Y and two size fields. The race window uses Height
        /// and Width, while the others use SizeX and SizeY.
        /// </summary>
        public static bool pWinRace;   // true, if user wants to open this window at startup (settings)
        public static double pWinRaceX;
        public static double pWinRaceY;
        public static double pWinRaceHeight;
        public static double pWinRaceWidth;
        public static bool pWinQTime;   // true, if user wants to open this window at startup (settings)
        public static double pWinQTimeX;
        public static double pWinQTimeY;
        public static double pWinQTimeHeight;
        public static double pWinQTimeWidth;
        public static bool pWinRaceTime;   // true, if user wants to open this window at startup (settings)
        public static double pWinRaceTimeX;
        public static double pWinRaceTimeY;
        public static double pWinRaceTimeHeight;
        public static double pWinRaceTimeWidth;
        public static bool pWinVehicle;   // true, if user wants to open this window at startup (settings)
        public static double pWinVehicleX;
        public static double pWinVehicleY;
        public static double pWinVehicleSizeX;
        public static double pWinVehicleSizeY;
        public static bool pWinTab;   // true, if user wants to open this window at startup (settings)
        public static double pWinTabX;
        public static double pWinTabY;
        public static double pWinTabSizeX;
        public static double pWinTabSizeY;
        public static bool pWinStream;   // true, if user wants to open this window at startup (settings)
        public static double pWinStreamX;
        public static double pWinStreamY;
        public static double pWinStreamSizeX;
        public static double pWinStreamSizeY;
        public static bool pWinFinish;   // true, if user wants to open this window at startup (settings)
        public static double pWinFinishX;
        public static double pWinFinishY;
        public static double pWinFinishSizeX;
        public static double pWinFinishSizeY;
        // Units
        public static int pSpeed;
        /// <summary>
        /// Unit ints, separate from the pSpeedSel and pTempSel selectors declared above.
        /// </summary>
        public static int pTemp;
        /// <summary>
        /// Best speed seen, with the id of the driver that set it; the id starts at 0.
        /// </summary>
        public static float topSpeed; // observable display
        public static int topSpeedDriverId = 0;
        public static string pW4Selection; // W4 Selection
        public static bool pW4Steer;  // display 
        public static bool pW4ERSRATE;  // display 

        // Application Starts
        public static long TT_Crashes;
        /// <summary>
        /// Usage counters as long and double; all start at 0.
        /// </summary>
        public static double TT_DistanceDriven;
        public static long TT_AppStarted; // starts
        public static long TT_SycPostFinished; // finished
        public static string teamtelemetry_version;
        public static long TT_TrackDescriptionImport;
        public static long TT_SurveyDone;
        public static long TT_Understood;
        /// <summary>
        /// Timer here is the System.Timers.Timer alias from the using list. Its Elapsed event runs
        /// on a thread-pool thread, so any WPF object touched in a handler has to go through the
        /// Dispatcher.
        /// </summary>
        private static Timer aTimerRed;
        private static Timer aTimerGreen;
        /// <summary>
        /// A byte, so it wraps to 0 after 255 in unchecked arithmetic.
        /// </summary>
        public static byte m_num_cars_calc;

        // Reset and New Race Start
        public static bool resetStatus = false;
        /// <summary>
        /// Both reset counters start at 0; resetStatus and reset_btn start false.
        /// </summary>
        public static int reset = 0;
        public static int reset_old = 0;
        public static bool reset_btn = false; // is true - reset position, stints
        /// <summary>
        /// firstStart and newStart both start true, unlike the other flags here.
        /// </summary>
        public static bool firstStart = true;
        public static bool newStart = true;
        /// <summary>
        /// Unset, it holds DateTime.MinValue, so a time span measured from it before the first
        /// reset covers all of history.
        /// </summary>
        public static DateTime resetTimeStamp;

        //teams
        public static ulong ttId; // Team-Telemetry own and share
        /// <summary>
        /// All three ulong ids start at 0.
        /// </summary>
        public static ulong ttPW; // Team-Telemetry own and share
        public static ulong ttKey; // Team-Telemetry own and share for driver id
        public static ulong ttBestFriend; // Team-Telemetry share the own ID/login with someone for spectating
        /// <summary>
        /// An empty list, ready to use without an allocation check.
        /// </summary>
        public static List<ulong> userIds = new List<ulong>(); // Team-Telemetry login users for Name lookups

        // Must have vars
        public static double temp_FastestLapTime = 0, temp_FastestLapTimeOld = 0;
        /// <summary>
        /// Lap numbers start at 0, like the fastest-lap times on the line above.
        /// </summary>
        public static int temp_FastestLapTimeLap = 0, temp_FastestLapTimeLap_finish = 0;
        /// <summary>
        /// Driver ids start at 255. These are ints, so 255 is still a legal index into the
        /// 300-entry arrays and does not throw. A check against 255 has to come before it is used
        /// as an index.
        /// </summary>
        public static int m_bestLap_DriverID = 255, m_bestLap_DriverID_old = 255, m_bestLap_DriverID_finish = 255;
        public static int m_bestS1_DriverID = 255, m_bestS2_DriverID = 255, m_bestS3_DriverID = 255;
        public static int m_bestS1Lap = 0, m_bestS2Lap = 0, m_bestS3Lap = 0;
        public static int m_bestS1_DriverID_old = 255, m_bestS2_DriverID_old = 255, m_bestS3_DriverID_old = 255;
        public static int m_bestS1Lap_old = 0, m_bestS2Lap_old = 0, m_bestS3Lap_old = 0;
        /// <summary>
        /// Penalty driver id and index start at 0.
        /// </summary>
        public static int m_penalty_DriverID, m_penalty_DriverIndex;
        public static string m_penalty_Text, m_achievement_Text;
        /// <summary>
        /// An int that starts at 0.
        /// </summary>
        public static int global_driverID;

        // multiplayer
        public static string[] driverAbr = new string[300]; // new 2021
        /// <summary>
        /// Holds 300 entries, as driverAbr does, so every driver id indexes both.
        /// </summary>
        public static string[] driverName = new string[300];                   // up to 50 drivers in multiplayer (official server allow 20) - 28 number[200] -> otherwise enlongate!
        /// <summary>
        /// Ints used as true/false values, so any non-zero value counts as true only if the reader
        /// tests against 0.
        /// </summary>
        public static int[] driverTelemetry = new int[300];        //  dynamic uint: true/false
        public static int[] driverOnlineNames = new int[300];      //  dynamic uint: force display online names - has to be rearragned when rename occurs
        public static int[] driverPlatform = new int[300];
        /// <summary>
        /// 300 slots each, matching driverAbr and driverName.
        /// </summary>
        public static int[] driverAI = new int[300];

        // multiplayer names
        public static string[] driverNameLobby = new string[300];           // up to 50 drivers in multiplayer (official server allow 20) - 28 number[200] -> otherwise enlongate!
        /// <summary>
        /// The lobby arrays mirror the session arrays above, 300 slots each.
        /// </summary>
        public static int[] carNumberLobby = new int[300]; // new 2021
        public static int[] teamLobby = new int[300];               // team rating for multiplayer 2021
        public static int[] driverNationLobby = new int[300];      // nation list kept from solo setup (only works if flagged check is enabled...0 means Player 1)      
        public static int[] driverAILobby = new int[300];        // AI Control
        /// <summary>
        /// Only 0 to 3 are described; other values are not ruled out by the int type.
        /// </summary>
        public static int[] driverReadyStatus = new int[300];       // 0 = not ready, 1 = ready, 2 = spectating, 3 = ready-spectating (for main menu / setup screen)          
        public static int[] driverTelemetryLobby = new int[300];        //  dynamic uint: true/false
        public static int[] driverOnlineNamesLobby = new int[300];      //  dynamic uint: force display online names- has to be rearragned when rename occurs

        /// <summary>
        /// Three parallel 300-slot position arrays (current, finish, old) on one line.
        /// </summary>
        public static int[] m_Platz = new int[300], m_Platz_finish = new int[300], m_Platz_old = new int[300];
        public static int[] m_Platz_ID = new int[300]; //2021
        public static int[] m_racenumber = new int[300];
        public static int[] m_DriverId = new int[300];
        /// <summary>
        /// Identity keys are matched with OrdinalIgnoreCase, so "Max" and "MAX" reach the same id.
        /// The reverse map below keeps whatever casing was stored, so a round trip can return
        /// different casing from the lookup key.
        /// </summary>
        private static readonly Dictionary<string, int> sessionDriverIdByIdentity = new(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<int, string> sessionDriverIdentityById = new();
        private static readonly Dictionary<string, string> sessionDriverDisplayNameByIdentity = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// HashSet.Add returns false for a value already present, so a duplicate id is rejected
        /// without an exception.
        /// </summary>
        private static readonly HashSet<int> sessionReservedDriverIds = new();
        private static readonly HashSet<string> sessionActiveDriverIdentityKeys = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Case-insensitive like the identity maps. Add returns false for a key already there,
        /// which lets a caller act only on a key's first occurrence.
        /// </summary>
        private static readonly HashSet<string> sessionDriverIdDebugLogKeys = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Team ids, grid positions and renaming values in 300 slots each.
        /// </summary>
        public static int[] m_teamID = new int[300];
        public static int[] m_GridPos = new int[300];
        public static int[] m_driverRen = new int[300];
        /// <summary>
        /// A plain static bool that starts false.
        /// </summary>
        public static bool fastestTimeOnShow = false;

        // for own best lap time display in map target
        public static bool bestPersonalTimeOnShow = false;
        /// <summary>
        /// A byte that starts at the 255 sentinel used elsewhere for a missing car index.
        /// </summary>
        public static byte bestPersonalDriver = 255;

        // position and time traces of player and rival
        public static double[] m_s_xP, m_s_zP;
        /// <summary>
        /// Two-dimensional traces with no initializer; they stay null until allocated, and their
        /// shape is set by whoever allocates them.
        /// </summary>
        public static double[,] m_s_xR, m_s_zR;
        public static double[] m_s_time_t_oldF1, m_s_time_tS_oldF1;
        /// <summary>
        /// Time traces, two- and one-dimensional, also null until allocated.
        /// </summary>
        public static double[,] m_s_time_t, m_s_time_tS;
        //
        public static int lapCounter = 0;
        /// <summary>
        /// Three lap counters that all start at 0.
        /// </summary>
        public static int lapCounterMax = 0;
        public static int lapCounterSave = 0;

        /// <summary>
        /// Delta traces, null until allocated.
        /// </summary>
        public static double[,] m_s_time_deltaFront, m_s_time_deltaBehind, m_s_time_deltaFirst;
        public static double[] time_deltaFirst;

        // display time delta to driver in front
        public static int m_driverFront, m_driverBehind;
        /// <summary>
        /// Three deltas and three previous lap distances, all starting at 0.
        /// </summary>
        public static double m_driverFrontDelta = 0, m_driverBehindDelta = 0, m_driverFirstDelta = 0;
        public static double m_driverFrontLapDistanceOld = 0, m_driverBehindLapDistanceOld = 0, m_driverFirstLapDistanceOld = 0;

        /// <summary>
        /// Indexes the 300-entry per-driver arrays and starts at 0.
        /// </summary>
        public static int statsDriverIdx = 0;
        /// <summary>
        /// Current lap and lap distance per driver.
        /// </summary>
        public static int[] data_lap = new int[300];
        public static float[] data_lapDistance = new float[300];
        /// <summary>
        /// A byte per driver and lap: 300 × 201 = 60,300 bytes. Lap indices 0 to 200 are valid.
        /// </summary>
        public static byte[,] data_invalid = new byte[300, _maxRunde + 1];
        public static int[] data_stints = new int[300], data_stops = new int[300];
        /// <summary>
        /// Same [300, 201] byte layout as data_invalid.
        /// </summary>
        public static byte[,] data_lapComplete = new byte[300, _maxRunde + 1];
        /// <summary>
        /// Four [300, 201] double tables for sectors 1 to 3 and the lap time, each 300 × 201 × 8 =
        /// 482,400 bytes, about 1.9 MB together.
        /// </summary>
        public static double[,] data_s1 = new double[300, _maxRunde + 1], data_s2 = new double[300, _maxRunde + 1], data_s3 = new double[300, _maxRunde + 1], data_lapTime = new double[300, _maxRunde + 1];
        /// <summary>
        /// A per-driver double that starts at 0.
        /// </summary>
        public static double[] data_timer = new double[300];
        /// <summary>
        /// Lap indices for the player and the rival; both start at 0.
        /// </summary>
        public static int data_actualLapPersonal = 0;
        public static int data_actualLapRival = 0;
        /// <summary>
        /// Float tables, 300 × 201 × 4 = 241,200 bytes each.
        /// </summary>
        public static float[,] data_fuel_begin = new float[300, _maxRunde + 1];
        public static float[,] data_fuel = new float[300, _maxRunde + 1];
        public static float[] data_fuelAct = new float[300];
        /// <summary>
        /// Sums and counts are doubles. If an average is formed as sum / count, a zero count gives
        /// NaN (0 / 0) or infinity rather than an exception.
        /// </summary>
        public static double[] data_fuelSum = new double[300], data_fuelSumCount = new double[300];
        public static double[] data_fuelAvrg = new double[300];
        /// <summary>
        /// The current wear count and a previous copy.
        /// </summary>
        public static double[] data_wearSumCount = new double[300], data_wearSumCount_old = new double[300];
        /// <summary>
        /// A session distance beside the distance at its start. 5300 − 1200 would give 4100 covered
        /// since the start.
        /// </summary>
        public static double[] data_sessionDistance = new double[300], data_sessionDistanceBegin = new double[300];
        /// <summary>
        /// One tyre value per driver for the best lap.
        /// </summary>
        public static int[] data_bestLapTyre = new int[300]; //only for statistics
        /// <summary>
        /// Per-lap top speed as float, with a second table of the same shape beside it.
        /// </summary>
        public static float[,] data_topSpeed = new float[300, _maxRunde + 1]; // float topSpeed
        public static double[] data_topSpeedAvg = new double[300];
        public static float[,] data_topSpeedC = new float[300, _maxRunde + 1];
        /// <summary>
        /// Position per driver per lap, [300, 201] ints.
        /// </summary>
        public static int[,] data_positon = new int[300, _maxRunde + 1];
        /// <summary>
        /// ERS deployed and stored per lap, float [300, 201] each.
        /// </summary>
        public static float[,] data_ersDeployed = new float[300, _maxRunde + 1], data_ersStorage = new float[300, _maxRunde + 1]; // float ersDeployedThisLap, float ersStoreEnergy
        public static float[,] data_fullLoad = new float[300, _maxRunde + 1], data_coasting = new float[300, _maxRunde + 1];
        /// <summary>
        /// A double per driver per lap, like the full-load and coasting tables above it.
        /// </summary>
        public static double[,] data_KPIsteer = new double[300, _maxRunde + 1];
        /// <summary>
        /// A per-lap pit-stop double for each driver.
        /// </summary>
        public static double[,] data_pitStop = new double[300, _maxRunde + 1];
        /// <summary>
        /// The existing comment names only the value 1; other values fit the int too.
        /// </summary>
        public static int[] data_pitStatus = new int[300]; // byte pitStatus 1 = in Pit
        public static int[] data_gridPosition = new int[300];
        /// <summary>
        /// A float per driver.
        /// </summary>
        public static float[] data_currentLapTime = new float[300]; // float currentLapTime
        public static int[] data_leadershipLaps = new int[300];
        /// <summary>
        /// The fastest pit stop starts at 0 seconds and its driver at 255.
        /// </summary>
        public static double widget3FastestPitStopSeconds = 0;
        public static int widget3FastestPitStopDriverId = 255;
        /// <summary>
        /// Eight numbered compound arrays, matching the eight numbered finish_tyre and fDriverTyres
        /// sets. Each driver therefore has slots for at most eight values; a ninth has no array.
        /// </summary>
        public static int[] data_tyreVisualCompound1 = new int[300];
        public static int[] data_tyreVisualCompound2 = new int[300];
        public static int[] data_tyreVisualCompound3 = new int[300];
        public static int[] data_tyreVisualCompound4 = new int[300];
        public static int[] data_tyreVisualCompound5 = new int[300];
        public static int[] data_tyreVisualCompound6 = new int[300];
        public static int[] data_tyreVisualCompound7 = new int[300];
        public static int[] data_tyreVisualCompound8 = new int[300];
        /// <summary>
        /// List&lt;T&gt; is not safe for concurrent writers or for a reader running alongside a
        /// writer, so access from more than one thread needs a lock.
        /// </summary>
        public static List<RadioMessage> RadioMessages = new();

        /// <summary>
        /// Four per-driver float arrays on one line.
        /// </summary>
        public static float[] data_energy = new float[300], data_powerMax = new float[300],
            data_powerIceMax = new float[300], data_powerMgukMax = new float[300];
        /// <summary>
        /// The best-index fields start at −1, meaning no index yet. Used unchecked as an array
        /// index, −1 throws IndexOutOfRangeException.
        /// </summary>
        public static double data_fullLoadAvrg = 0, data_fullLoadBest = 0;
        public static int data_fullLoadBestIdx = -1;
        public static double data_coastingAvrg = 0, data_coastingBest = 0;
        public static int data_coastingBestIdx = -1;
        public static double data_KPIsteerAvrg = 0, data_KPIsteerBest = 0;
        public static int data_KPIsteerBestIdx = -1;
        /// <summary>
        /// Long counters that start at 0.
        /// </summary>
        public static long data_KPICollected = 0, data_KPITimeElasped = 0; // use time based meassurement...
        /// <summary>
        /// The maximum lap and a previous copy.
        /// </summary>
        public static int data_maxRunde = 0;
        public static int data_maxRunde_old = 0; // 21-07-2025

        /// <summary>
        /// Per-lap int tyres, [300, 201].
        /// </summary>
        public static int[,] data_tyres = new int[300, _maxRunde + 1]; // visual tyres (maxRunden, n) but only used for finish!

        /// <summary>
        /// A float per driver.
        /// </summary>
        public static float[] data_tyreWearWorstLife = new float[300];  // new2023 - saving the appearance dimension of the generic curve from 2023
        /// <summary>
        /// A double per driver and lap.
        /// </summary>
        public static double[,] data_tyre_begin = new double[300, _maxRunde + 1]; // 2% through empirical curves instead
        public static int[,] data_tyresAgeLaps = new int[300, _maxRunde + 1]; // only use actual tyre lap / time / distance from game insead!!! does not work
        /// <summary>
        /// Two [300, 201] double tables declared on one line.
        /// </summary>
        public static double[,] data_tyresWear = new double[300, _maxRunde + 1], data_tyresWearDelta = new double[300, _maxRunde + 1];
        /// <summary>
        /// Four numbered wear tables, each [300, 201] doubles of 482,400 bytes.
        /// </summary>
        public static double[,] data_tyreWear1 = new double[300, _maxRunde + 1];
        public static double[,] data_tyreWear2 = new double[300, _maxRunde + 1];
        public static double[,] data_tyreWear3 = new double[300, _maxRunde + 1];
        public static double[,] data_tyreWear4 = new double[300, _maxRunde + 1];
        /// <summary>
        /// Four numbered start values, the same shape as the wear tables.
        /// </summary>
        public static double[,] data_tyre_begin1 = new double[300, _maxRunde + 1];
        public static double[,] data_tyre_begin2 = new double[300, _maxRunde + 1];
        public static double[,] data_tyre_begin3 = new double[300, _maxRunde + 1];
        public static double[,] data_tyre_begin4 = new double[300, _maxRunde + 1];
        /// <summary>
        /// Four per-driver averages, one per numbered wear table.
        /// </summary>
        public static double[] data_tyreWearAvrg1 = new double[300];
        public static double[] data_tyreWearAvrg2 = new double[300];
        public static double[] data_tyreWearAvrg3 = new double[300];
        public static double[] data_tyreWearAvrg4 = new double[300];
        /// <summary>
        /// Each compound group holds Laps, Wear, Sum, Avrg, Min and Max per driver. A Sum of 12.6
        /// over 6 Laps would give an average of 2.1. Every Min entry starts at 0, so a running
        /// minimum has to be seeded from a first value before Math.Min can lower it.
        /// </summary>
        public static int[] data_tyreWearHardLaps = new int[300];
        public static double[] data_tyreWearHardWear = new double[300];
        public static double[] data_tyreWearHardSum = new double[300];
        public static double[] data_tyreWearHardAvrg = new double[300];
        public static double[] data_tyreWearHardMin = new double[300];
        public static double[] data_tyreWearHardMax = new double[300];
        /// <summary>
        /// The medium group also has a temperature lap counter; the other compound groups do not.
        /// </summary>
        public static int[] data_tyreWearMediumLaps = new int[300];
        public static double[] data_tyreWearMediumWear = new double[300];
        public static double[] data_tyreWearMediumSum = new double[300];
        public static double[] data_tyreWearMediumAvrg = new double[300];
        public static double[] data_tyreWearMediumMin = new double[300];
        public static double[] data_tyreWearMediumMax = new double[300];
        public static int[] data_tyreTempMediumLaps = new int[300];
        /// <summary>
        /// The soft group uses the same six arrays as hard.
        /// </summary>
        public static int[] data_tyreWearSoftLaps = new int[300];
        public static double[] data_tyreWearSoftWear = new double[300];
        public static double[] data_tyreWearSoftSum = new double[300];
        public static double[] data_tyreWearSoftAvrg = new double[300];
        public static double[] data_tyreWearSoftMin = new double[300];
        public static double[] data_tyreWearSoftMax = new double[300];

        /// <summary>
        /// The intermediate group follows the same six-array pattern.
        /// </summary>
        public static int[] data_tyreWearInterLaps = new int[300];
        public static double[] data_tyreWearInterWear = new double[300];
        public static double[] data_tyreWearInterSum = new double[300];
        public static double[] data_tyreWearInterAvrg = new double[300];
        public static double[] data_tyreWearInterMin = new double[300];
        public static double[] data_tyreWearInterMax = new double[300];

        /// <summary>
        /// The wet group follows the same six-array pattern.
        /// </summary>
        public static int[] data_tyreWearWetLaps = new int[300];
        public static double[] data_tyreWearWetWear = new double[300];
        public static double[] data_tyreWearWetSum = new double[300];
        public static double[] data_tyreWearWetAvrg = new double[300];
        public static double[] data_tyreWearWetMin = new double[300];
        public static double[] data_tyreWearWetMax = new double[300];

        /// <summary>
        /// The super-soft group, the sixth and last compound group.
        /// </summary>
        public static int[] data_tyreWearSuperSoftLaps = new int[300];
        public static double[] data_tyreWearSuperSoftWear = new double[300];
        public static double[] data_tyreWearSuperSoftSum = new double[300];
        public static double[] data_tyreWearSuperSoftAvrg = new double[300];
        public static double[] data_tyreWearSuperSoftMin = new double[300];
        public static double[] data_tyreWearSuperSoftMax = new double[300];

        /// <summary>
        /// Four numbered per-lap temperature tables, each 482,400 bytes.
        /// </summary>
        public static double[,] data_tyreTemp0 = new double[300, _maxRunde + 1], data_tyreTemp1 = new double[300, _maxRunde + 1],
                                       data_tyreTemp2 = new double[300, _maxRunde + 1], data_tyreTemp3 = new double[300, _maxRunde + 1];
        /// <summary>
        /// data_distanceBegin plus eight components in three sets (Begin, End, Avg) make 25
        /// per-driver arrays. End minus Begin gives what a component gained: 12.5 − 10.0 = 2.5.
        /// </summary>
        public static double[] data_distanceBegin = new double[300],
            data_engineICEWearBegin = new double[300],
            data_engineMGUHWearBegin = new double[300],
            data_engineESWearBegin = new double[300],
            data_engineCEWearBegin = new double[300],
            data_engineMGUKWearBegin = new double[300],
            data_engineTCWearBegin = new double[300],
            data_gearDamageBegin = new double[300],
            data_engineDamageBegin = new double[300],
            data_engineICEWearEnd = new double[300],
            data_engineMGUHWearEnd = new double[300],
            data_engineESWearEnd = new double[300],
            data_engineCEWearEnd = new double[300],
            data_engineMGUKWearEnd = new double[300],
            data_engineTCWearEnd = new double[300],
            data_gearDamageEnd = new double[300],
            data_engineDamageEnd = new double[300],
            data_engineICEWearAvg = new double[300],
            data_engineMGUHWearAvg = new double[300],
            data_engineESWearAvg = new double[300],
            data_engineCEWearAvg = new double[300],
            data_engineMGUKWearAvg = new double[300],
            data_engineTCWearAvg = new double[300],
            data_gearDamageAvg = new double[300],
            data_engineDamageAvg = new double[300];

        // UDP 2 variables
        public static byte[] data_frontWingDamageL = new byte[300], data_frontWingDamageR = new byte[300], data_rearWingDamage = new byte[300];

        // penalties
        public static byte[] data_timePena = new byte[300], data_numPena = new byte[300], data_numWarnings = new byte[300], data_numCornerWarnings = new byte[300], data_numUnserverdDTPens = new byte[300], data_numUnserverdSGPens = new byte[300];

        // colors and brush
        public static System.Windows.Media.SolidColorBrush temp_bestS1Color, temp_bestS2Color, temp_bestS3Color, m_bestLapColor, m_LastLapColor, m_LastLapDeltaColor, m_LastLapDeltaColorW2, colorDriver, colorTeam, background_Color;

        // widget 2 must have vars
        public static double temp_verybestS1 = 0, temp_verybestS2 = 0, temp_verybestS3 = 0, // display session (practice) bests
                temp_verybestS1R = 0, temp_verybestS2R = 0, temp_verybestS3R = 0, // display widget 1 race bests 
                temp_verybestS1R_old = 0, temp_verybestS2R_old = 0, temp_verybestS3R_old = 0, // obsolete but keep
                temp_verybestS1Q = 0, temp_verybestS2Q = 0, temp_verybestS3Q = 0; // display qualify bests
        /// <summary>
        /// Twelve per-driver sector arrays: session, race, old race and qualifying bests for
        /// sectors 1 to 3. They start at 0, like the scalar bests above, so a search for a smaller
        /// time has to treat 0 as "none yet".
        /// </summary>
        public static double[] temp_bestS1 = new double[300], temp_bestS2 = new double[300], temp_bestS3 = new double[300], temp_bestS1R = new double[300],
            temp_bestS2R = new double[300], temp_bestS3R = new double[300], temp_bestS1R_old = new double[300], temp_bestS2R_old = new double[300], temp_bestS3R_old = new double[300], temp_bestS1Q = new double[300], temp_bestS2Q = new double[300], temp_bestS3Q = new double[300];
        /// <summary>
        /// A best lap and its previous copy per driver.
        /// </summary>
        public static double[] temp_bestLap = new double[300], temp_bestLap_old = new double[300];
        /// <summary>
        /// The last lap per driver.
        /// </summary>
        public static double[] temp_lastLap = new double[300];
        /// <summary>
        /// tyreThres1 and tyreThresTabWindow start at 1, while the other ints on this line start at
        /// 0.
        /// </summary>
        public static int drvIndex = 0, tyreThres1 = 1, tyreThresTabWindow = 1, tyreThresLap1 = 0, tyreThresLapTabWindow = 0, pitStopDur = 0;
        // 2023 direct control widget 5
        public static double pRaceControlEpmMin, pRaceControlEpmMax, pRaceControlAppMin, pRaceControlAppMax;
        // s1, s2, s3 global best for 20 cars
        // widget 3 must have vars
        public static double[] m_bestLapP1 = new double[300], m_bestLapP2 = new double[300], m_bestLapP3 = new double[300], m_bestLapQ1 = new double[300], m_bestLapQ2 = new double[300], m_bestLapQ3 = new double[300], m_bestLapR = new double[300], m_bestLapR2 = new double[300], m_bestPositionP1 = new double[300],
            m_bestPositionP2 = new double[300], m_bestPositionP3 = new double[300], m_bestPositionQ1 = new double[300], m_bestPositionQ2 = new double[300], m_bestPositionQ3 = new double[300], m_bestPositionR = new double[300], m_bestPositionR2 = new double[300];
        /// <summary>
        /// Eight overall strings, one per session type, null until set.
        /// </summary>
        public static string m_bestLapP1Overall, m_bestLapP2Overall, m_bestLapP3Overall, m_bestLapQ1Overall, m_bestLapQ2Overall, m_bestLapQ3Overall, m_bestLapROverall, m_bestLapR2Overall;
        /// <summary>
        /// Eight session groups (P1, P2, P3, Q1, Q2, Q3, R, R2) times three sectors give these 24
        /// doubles.
        /// </summary>
        public static double m_bestLapP1S1, m_bestLapP1S2, m_bestLapP1S3, m_bestLapP2S1, m_bestLapP2S2, m_bestLapP2S3, m_bestLapP3S1, m_bestLapP3S2, m_bestLapP3S3,
            m_bestLapQ1S1, m_bestLapQ1S2, m_bestLapQ1S3, m_bestLapQ2S1, m_bestLapQ2S2, m_bestLapQ2S3, m_bestLapQ3S1, m_bestLapQ3S2, m_bestLapQ3S3,
            m_bestLapRS1, m_bestLapRS2, m_bestLapRS3, m_bestLapR2S1, m_bestLapR2S2, m_bestLapR2S3;
        /// <summary>
        /// One overall tyre value per session group.
        /// </summary>
        public static int m_bestLapP1OverallTyre, m_bestLapP2OverallTyre, m_bestLapP3OverallTyre, m_bestLapQ1OverallTyre, m_bestLapQ2OverallTyre, m_bestLapQ3OverallTyre, m_bestLapROverallTyre, m_bestLapR2OverallTyre;
        /// <summary>
        /// The same eight groups again, as 300-slot per-driver arrays.
        /// </summary>
        public static int[] m_bestLapP1Tyre = new int[300], m_bestLapP2Tyre = new int[300], m_bestLapP3Tyre = new int[300], m_bestLapQ1Tyre = new int[300], m_bestLapQ2Tyre = new int[300], m_bestLapQ3Tyre = new int[300], m_bestLapRTyre = new int[300], m_bestLapR2Tyre = new int[300];
        /// <summary>
        /// An int that starts at 0.
        /// </summary>
        public static int tempPlayerRaceNumber;

        // File Paths
        public static string pathMeasString, pathOwnSeasonIDTable = System.IO.Path.Combine(AppContext.BaseDirectory, "Data", "DirectorySessionId.txt"), pathCareerSeasonIDTable;
        /// <summary>
        /// Unlike pathOwnSeasonIDTable, which is fixed at type initialization as
        /// base\Data\DirectorySessionId.txt under AppContext.BaseDirectory rather than the working
        /// directory, these paths stay null until assigned.
        /// </summary>
        public static string pathResultString, pathSetupString, pathStrategyString, pathTracks, pathDatabase, pathDatabaseFile, pathStreamLabs;

        // Measurement Writing Booleans
        public static bool messungManuell;
        /// <summary>
        /// Long arrays, null until allocated.
        /// </summary>
        public static long[] m_zaehler, m_zaehler_old;
        /// <summary>
        /// Power maxima with an _old copy; all start at 0.
        /// </summary>
        public static double m_power_max = 0; //tab 5 calc
        public static double m_power_max_overall = 0, m_power_max_overall_old = 0;

        // Result saving  
        public static string setupName;
        /// <summary>
        /// Setup name and comment, null until set.
        /// </summary>
        public static string setupComment;

        /// <summary>
        /// A double angle that starts at 0.
        /// </summary>
        public static double cotAngle = 0;                // center of track angle    

        // Tab Window Cycling
        public static long tabStrategyWindowCounter; // Tab1
        /// <summary>
        /// Per-tab long counters; all start at 0.
        /// </summary>
        public static long tab3WindowCounter; // Tab2
        public static long tab4WindowCounter; // Tab3
        public static long tabRivalWindowCounter; // Rival
        public static long tab6WindowCounter; // Tab5
        public static long tab7WindowCounter; // Careerstats
        public static long tab8WindowCounter; // Statistics
        // Counter
        public const byte TABWINDOWSTRATEGY = 0;
        /// <summary>
        /// Byte ids 0 to 9, one for each of the ten tabs.
        /// </summary>
        public const byte TABWINDOWTRACKMAP = 1;
        public const byte TABWINDOWQTIMING = 2;
        public const byte TABWINDOWLIVETIMING = 3;
        public const byte TABWINDOWSTATUS = 4;
        public const byte TABWINDOWRIVAL = 5;
        public const byte TABWINDOWSETUP = 6;
        public const byte TABWINDOWCAREER = 7;
        public const byte TABWINDOWSTATISTIC = 8;
        public const byte TABWINDOWRACEPREP = 9;
        /// <summary>
        /// Starts false.
        /// </summary>
        public static bool tabStrategyByShowWeather = false;

        // Other Windows
        public static DebugWindow windowDebug;
        /// <summary>
        /// Window references stay null until created. A closed WPF window cannot be shown again,
        /// since Show after Close throws InvalidOperationException, so reopening needs a new
        /// instance.
        /// </summary>
        public static Widget6 windowRace6;
        public static Widget5 windowRace5;
        public static Widget4 windowRace4;
        public static Widget3 windowRace3;
        public static Widget2 windowRace2;
        public static Widget1 windowRace1;
        public static Widget0 windowRace0;
        public static Stats windowStats;
        public static RaceTrack windowRaceTrack;
        public static Preferences windowPreferences;
        public static BestLapTimings windowBestLapTimings;
        public static RaceTimeTable windowRaceTimingTable;
        public static VehicleStatus windowVehicleStatus;
        public static Database windowDatabase;
        public static TabWindow windowTab;
        public static StreamWindow windowStream;
        public static HallOfFame windowHallOfFame;
        public static Finish WindowFinish;
        public static DriverEdit windowDriverEdit;
        public static Survey WindowSurvey;

        /// <summary>
        /// Speedometer and dashboard windows, also null until created.
        /// </summary>
        public static Speedo_V1 windowRaceSpeedo_V1;
        public static DashboardOne windowRaceDashboardOne; // dashboard ONE
        public static SkiaSpeedo windowRaceSkiaSpeedo; // dashboard ONE Skia 
        /// <summary>
        /// Updater and overlay references, null until assigned.
        /// </summary>
        public static DashboardOneUpdater dashboardOneUpdater;
        public static Widget2TimingTowerUpdater timingTowerUpdater;
        public static RaceTrackUpdater raceTrackUpdater;
        public static SkiaSharpDemoWidget _overlay;

        /// <summary>
        /// Fourteen positions for widgets 0 to 6, Left and Top for each; all start at 0.
        /// </summary>
        public static double windowRace0Left = 0, windowRace0Top = 0, windowRace1Left = 0, windowRace1Top = 0,
            windowRace2Left = 0, windowRace2Top = 0, windowRace3Left = 0, windowRace3Top = 0,
            windowRace4Left = 0, windowRace4Top = 0, windowRace5Left = 0, windowRace5Top = 0,
            windowRace6Left = 0, windowRace6Top = 0;
        /// <summary>
        /// Starts false.
        /// </summary>
        public static bool pStats;

        /// <summary>
        /// Binding collections, null until created.
        /// </summary>
        public static TeamTelemetry_F1.Helpers.OptimizedObservableCollection<RaceInfo> raceInfoTableSide;
        public static TeamTelemetry_F1.Helpers.OptimizedObservableCollection<RaceInfoLapTimes> raceInfoTableSide2;
        /// <summary>
        /// A BindingList raises ListChanged for each change.
        /// </summary>
        public static BindingList<RaceData> listOfDrivers;
        public static TeamTelemetry_F1.Helpers.OptimizedObservableCollection<RaceData> raceData_temp; // needed to display best sector times
        public static TeamTelemetry_F1.Helpers.OptimizedObservableCollection<RaceStats> raceStats;
        public static TeamTelemetry_F1.Helpers.OptimizedObservableCollection<WeatherForecast> weatherStatus;
        public static TeamTelemetry_F1.Helpers.OptimizedObservableCollection<FinalClass> finishListCollection;
        public static TeamTelemetry_F1.Helpers.OptimizedObservableCollection<FinishValues> finishValuesCollection;
        public static TeamTelemetry_F1.Helpers.OptimizedObservableCollection<FinishValues2> finishValuesCollection2;

        // ─── F1/F2 packet header fields ───────────────────────────────────────────────────────────
        public static short m_packetFormat;
        /// <summary>
        /// Packet header values, overwritten as packets are read.
        /// </summary>
        public static byte  m_gameYear;
        public static byte  m_gameMajorVersion;
        public static byte  m_gameMinorVersion;
        /// <summary>
        /// All three session UIDs start at 0, so the first non-zero UID differs from _old.
        /// </summary>
        public static ulong m_sessionUID = 0, m_sessionUID_old = 0, m_sessionUID_private = 0;
        /// <summary>
        /// A long frame identifier that starts at 0.
        /// </summary>
        public static long  m_overallFrameIdentifier = 0;
        /// <summary>Active player car index — drives position reads in window updates.</summary>
        public static byte m_playerCarIndex = 0;
        /// <summary>Engineer-perspective player car index from the session packet. Used for pit/WCT sim so the engineer
        /// receives their own pit events even when m_spectatorCarIndex points at the camera target (rival).</summary>
        public static byte m_playerCarIndexReal = 0, m_playerCarIndexReal_old = 0, m_playerCarIndexReal_finish = 0;
        /// <summary>
        /// Three more player-index bytes, each starting at 0.
        /// </summary>
        public static byte m_playerCarIndex2 = 0;
        public static byte m_playerCarIndex_old = 0;
        /// <summary>
        /// Starts at 255, so the first real session type always differs from it.
        /// </summary>
        public static byte m_sessionType_old_Renaming = 255;      // multiplayer renaming
        public static bool multiplayerRenamingAllowance = true;    // multiplayer renaming allowance
        /// <summary>
        /// Starts at 0, unlike m_trackId_old_Renaming (255). A first track id of 0 therefore looks
        /// unchanged against this field but changed against the other.
        /// </summary>
        public static byte m_trackId_old = 0;                   //2020 FP2 time update
        /// <summary>
        /// An int track code that starts at 0.
        /// </summary>
        public static int setupTrackId; //Encoding from session TrackID to ini-File/m_weekendStructure
        public static byte m_trackId_old_Renaming = 255;
        /// <summary>
        /// Name and best-time readiness flags, false except getNamesReset, which starts true.
        /// </summary>
        public static bool getNamesReady = false;
        public static bool getBestTimesReady = false;
        public static bool getNamesReadyRead = false;               // read from file out of database only once
        public static bool getNamesReset = true;                    // force re-read from session file after lobby rename broadcast
        public static bool multiPublish = false;                    // delay resetting driverNameLobby for new packets
        public static bool multiRenameSuccess = false;               // delay resetting driverNameLobby for new packets
        /// <summary>
        /// Session-state flags.
        /// </summary>
        public static bool sessionEnded;
        public static bool newSession = false;                      // multiplayer renaming
        public static bool newSessionData = false;                      // multiplayer renaming
        /// <summary>
        /// An int cycle counter.
        /// </summary>
        public static int displayTabCycle;
        /// <summary>
        /// Trigger flags; all start false.
        /// </summary>
        public static bool triggerRaceTable = false;
        public static bool triggerNewLapTimePersonal = false;
        public static bool triggerNewLapTimeRival = false;
        public static bool triggerW2 = false;
        public static bool triggerTabTable = false;
        public static bool triggerPlayerChange = false;
        public static bool triggerS_Recalc = false;
        public static bool triggerButton2;

        // touring car 2024
        public static int m_drs_status = -1; // 0 = not allowed, 1 = inactive, 2 = active
        /// <summary>
        /// m_drs_status starts at −1, outside its documented 0 to 2 range. The flags and sums here
        /// start at 0 or false.
        /// </summary>
        public static bool drsStatusAnim = false; // rate x times?
        public static double m_drs1_sum = 0;
        public static double m_drs2_sum = 0, m_drs3_sum = 0;
        /// <summary>
        /// Counts start at 0.
        /// </summary>
        public static int m_drs_counter = 0;
        /// <summary>
        /// DRS reaction values as doubles that start at 0.
        /// </summary>
        public static double driverDRSreaction = 0;
        public static double driverDRSreacT1 = 0; // not the best every seconds with data push..
        public static double driverDRSreacT1Session = 0; // no equivalent in F1? whats is the difference here to driverDRSreacT1?
        public static bool driverDRStrigger; // true when activated
        public static bool driverDRStriggerOff = false, driverDRStriggerOff2 = false; // turn off true when activated
        /// <summary>
        /// driver_minDRS starts at 999 and driver_maxDRS at 0, so Math.Min and Math.Max against
        /// them both adopt the first sample: a first reading of 0.35 becomes both min and max.
        /// </summary>
        public static int driver_numDRSAllowed = 0;
        public static double driver_avrgDRS = 0;
        public static double driver_sumDRS = 0;
        public static double driver_minDRS = 999;
        public static double driver_maxDRS = 0;
        public static int driver_numDRSMissed = 0;
        /// <summary>
        /// The launch time starts at 0 and its trigger at false.
        /// </summary>
        public static double driver_launchTime = 0;
        public static bool driver_launchTimeTrigger = false;
        /// <summary>
        /// Widget status and a previous width.
        /// </summary>
        public static bool statusWidget;
        public static double widthOld = 0;
        /// <summary>
        /// A long packet counter. At 1000 packets a second it would take about 292 million years to
        /// reach long.MaxValue.
        /// </summary>
        public static long counterUDP = 0;
        /// <summary>
        /// Subtracting this from counterUDP gives packets since the last reset.
        /// </summary>
        public static long counterUDP_atLastReset = 0;
        public static long counterUDPTabStrategy = 0;
        public static long counterUDPTabRival = 0;
        public static long counterUDP_old = 0;// why it was missing!???
        /// <summary>
        /// More long counters that start at 0.
        /// </summary>
        public static long counterUDP_Stat = 0;// useless!!! but has to be constant...
        public static long counterUDP_StatPerSecond = 0;
        public static long counterUDP_Database_old = 0;
        public static long counterUDP_Display = 0;
        public static long counterUDP_DisplayMap = 0;
        public static long counterUDP_DisplayW4 = 0;
        public static long counterMultiplayerOnline = 0;
        public static long counterSafety = 0;
        /// <summary>
        /// Starts false.
        /// </summary>
        public static bool weatherAvailable = false; // only display widget error...
        // UDP packets-per-second meter
        private static long _udpCounterLastSecond = 0;
        /// <summary>
        /// Private state for the per-second meter. If the counter goes from 60,000 to 60,720 over
        /// 1000 ms, the rate is 720 packets a second.
        /// </summary>
        private static long _udpLastTickCount = 0;
        /// <summary>
        /// A const 1000.
        /// </summary>
        public const int freqTabWindowTyre = 1000;       //one Thousend

        /// <summary>
        /// A long error counter.
        /// </summary>
        public static long counterFrameIdError;
        // UDP 3 variable
        public static int[] frontWing = new int[50], rearWing = new int[50], onThrottle = new int[50], offThrottle = new int[50], engineBraking = new int[50];
        public static float[] frontCamber = new float[50], rearCamber = new float[50], frontToe = new float[50], rearToe = new float[50];
        public static int[] frontSuspension = new int[50], rearSuspension = new int[50], frontAntiRollBar = new int[50], rearAntiRollBar = new int[50], frontSuspensionHeight = new int[50], rearSuspensionHeight = new int[50],
                                          brakePressure = new int[50], brakeBias = new int[50];
        public static float[] rearLeftTyrePressure = new float[50], rearRightTyrePressure = new float[50], frontLeftTyrePressure = new float[50], frontRightTyrePressure = new float[50];
        public static int[] ballast = new int[50];
        public static float[] fuelLoad = new float[50];

        /// <summary>
        /// The meas fields start at −1, a value no count or index takes. measfuelLoad alone starts
        /// at 0.
        /// </summary>
        public static int measfrontWing = -1, measrearWing = -1, measonThrottle = -1, measoffThrottle = -1, measEngineBraking = -1;
        public static float measfrontCamber = -1, measrearCamber = -1, measfrontToe = -1, measrearToe = -1;
        public static int measfrontSuspension = -1, measrearSuspension = -1, measfrontAntiRollBar = -1, measrearAntiRollBar = -1, measfrontSuspensionHeight = -1, measrearSuspensionHeight = -1, measbrakePressure = -1, measbrakeBias = -1;
        public static float measrearLeftTyrePressure = -1, measrearRightTyrePressure = -1, measfrontLeftTyrePressure = -1, measfrontRightTyrePressure = -1;
        public static int measballast = -1;
        public static float measfuelLoad = 0;

        // 05-08-2025
        public static ObservableCollection<Driver> RivalNameItems = new();
        /// <summary>
        /// Rival index, previous index and key all start at 255, as ints.
        /// </summary>
        public static int rivalPlayerIndex = 255, rivalPlayerIndex_old=255, rivalPlayerKey=255;

        /// <summary>
        /// Position arrays of 20 slots, not 50 or 300.
        /// </summary>
        public static bool[] posDisplay = new bool[20];
        public static int[] posDriverId = new int[20], posDriverActPos = new int[20];

        /// <summary>
        /// Main window geometry as doubles.
        /// </summary>
        public static double mainWindowX;
        public static double mainWindowWidth;
        public static double mainWindowY;
        public static double mainWindowHeight;

        // Flag for final classification
        public static bool prepFinish = false;

        // Final Classification
        public static ulong finish_sessionUId;
        /// <summary>
        /// Finish session and weekend ids.
        /// </summary>
        public static long finish_sessionId, finish_weekendId;
        public static int finish_laps;
        /// <summary>
        /// The finish session type as a byte.
        /// </summary>
        public static byte finish_session_type; // for race <> race2
        /// <summary>
        /// Five flags that mirror the m_sessionType flags declared further down.
        /// </summary>
        public static bool finishSessionTypeR, finishSessionTypeQ, finishSessionTypeP, finishSessionTypePQ, finishSessionTypeT;
        /// <summary>
        /// Starts false.
        /// </summary>
        public static bool finish_snapshot = false;
        public static string finish_session_typeText; // for checkbox input
        public static string finish_trackLengthText;
        public static byte finish_trackId;
        public static string finish_trackText;
        /// <summary>
        /// The fastest lap time and lap start at 0.
        /// </summary>
        public static double finish_fastest_laptime = 0;
        public static int finish_fastest_laptimeLap = 0;
        public static string finish_fastest_laptimeDriver;
        /// <summary>
        /// Temperature extremes as ints, with _old copies further down.
        /// </summary>
        public static int finish_trackTempMin, finish_trackTempMax, finish_airTempMin, finish_airTempMax;
        /// <summary>
        /// A HashSet keeps each weather value once and keeps no order: reports 0, 3, 0 leave {0,
        /// 3}.
        /// </summary>
        public static HashSet<byte> finish_weatherTypes = new HashSet<byte>();
        public static HashSet<byte> finish_weatherTypes_old = new HashSet<byte>();
        public static string finish_weatherText;
        /// <summary>
        /// An int AI level.
        /// </summary>
        public static int finish_AILevel;

        public static string _lastExportedSessionId = "";
        public static string _lastExportedResultPath = "";

        // Best sector times for checkered-flag summary
        public static SessionBestTime finishBestS1;
        /// <summary>
        /// Best sectors and fastest lap for the summary.
        /// </summary>
        public static SessionBestTime finishBestS2;
        public static SessionBestTime finishBestS3;
        public static SessionBestTime finishFastestLap;
        /// <summary>
        /// −1 means no player car index yet; it has to be checked before indexing.
        /// </summary>
        public static int finish_playerCarIdx = -1;
        /// <summary>
        /// Zero-based, so first place is stored as 0.
        /// </summary>
        public static int finish_playerPosition = 0; // player's finishing position (0-based)
        /// <summary>
        /// The best top speed and the driver who set it.
        /// </summary>
        public static double bestTopSpeed;
        public static string bestTopSpeedDriver;

        // Vehicle Status
        public static double finish_engineMGUHWear, finish_engineESWear, finish_engineCEWear, finish_engineICEWear, finish_engineMGUKWear, finish_engineTCWear, finish_gearBoxDamage, finish_engineDamage;
        /// <summary>
        /// Vehicle-status doubles at the finish.
        /// </summary>
        public static double finish_pMaxPowerAvg = 0;
        /// <summary>
        /// m_startReactionTime is documented as 0.0 to 1.0 seconds, and this float holds the same
        /// kind of value.
        /// </summary>
        public static float finish_startReactionTime;
        public static bool finish_startReactionDone = false;
        /// <summary>
        /// Finish display and upload flags.
        /// </summary>
        public static bool showFinish = false;
        public static bool putClassOnline = false;
        /// <summary>
        /// An int count and a date string.
        /// </summary>
        public static int finishNumDrivers;
        public static string finishDate;
        // neutral
        /// <summary>
        /// Sized 31 so that driver slots 1..30 can be indexed directly; slot 0 is not used by the
        /// loops here, which start at 1.
        /// </summary>
        public static int[] finalDriverPos = new int[FinalSlots], finalDriverGridPos;
        /// <summary>
        /// Both name arrays are allocated to the same FinalSlots size.
        /// </summary>
        public static string[] finalDriverName = new string[FinalSlots], finalDriverNameAbrv = new string[FinalSlots];
        /// <summary>
        /// These arrays stay null until assigned.
        /// </summary>
        public static int[] finalDriverNationalty, finalDriverId, finalDriverTeamId;
        public static string[] finalDriverTeamName;
        public static int[] finalDriverRaceNumber; // new 2021
        public static string[] finalDriverResult; // new 2021
        public static int[] finalDriverLaps;
        /// <summary>
        /// Lap counts for the finish.
        /// </summary>
        public static int finishMaxLaps, finishRedFlagLap;
        /// <summary>
        /// Times as doubles, with string versions below.
        /// </summary>
        public static double[] finalBestLapTime, finalTotalRaceTime;
        public static string[] finalTotalRaceTimeString, finalBestLapTimeString;
        /// <summary>
        /// Eight int arrays on one line, all null until assigned.
        /// </summary>
        public static int[] finalPenaltyTime, finalNumPenalty, finalNumPitstops, finalNumPoints, finalNumTyreStints, finalDistanceDriven, finalLeadershipLaps, finalLeadershipMileage;
        public static double[] finalTopSpeed; //2024-02-03
        public static int[] finalBestLapTyre; // could be moved to statistics only...
        // col, rows
        // generate per race length
        public static int[,] finishDataPosition;
        /// <summary>
        /// Per-driver, per-lap finish tables, null until allocated with the race length.
        /// </summary>
        public static double[,] finishDataS1, finishDataS2, finishDataS3, finishDataLapTime, finishDataStopsTime;
        public static int[,] finishDataTyre;
        public static double[,] finishDataFullLoad, finishDataCoasting, finishDataKPIsteer, finishDataTopSpeed, finishDataTopSpeedC;//2024-02-03
        public static int[,] finishDataInvalidLap;
        public static double[,] finishDataTyreWear;
        public static int[,] finishDataTyreAgeLaps;
        public static double[,] finishDataFuel;
        public static double[,] finishERSDeployed, finishERSStored;
        /// <summary>
        /// Six per-driver best arrays.
        /// </summary>
        public static double[] finalBestS1, finalBestS2, finalBestS3, finalBestLap, finalTheoryLap, finalBestTopSpeed;
        /// <summary>
        /// Race bests for each sector, with the driver names below.
        /// </summary>
        public static double finalBestS1R, finalBestS2R, finalBestS3R;
        public static string finalBestS1Driver, finalBestS2Driver, finalBestS3Driver;
        /// <summary>
        /// The overall best top speed and its driver id.
        /// </summary>
        public static double finalBestTopSpeedOverAll;
        //2024-02-03
        public static int finalBestTopSpeedDriverOverAll;
        // count
        public static int[] finish_tyreStintsActual1, finish_tyreStintsActual2, finish_tyreStintsActual3, finish_tyreStintsActual4, finish_tyreStintsActual5, finish_tyreStintsActual6, finish_tyreStintsActual7, finish_tyreStintsActual8,
                        finish_tyreStintsVisual1, finish_tyreStintsVisual2, finish_tyreStintsVisual3, finish_tyreStintsVisual4, finish_tyreStintsVisual5, finish_tyreStintsVisual6, finish_tyreStintsVisual7, finish_tyreStintsVisual8,
                        finish_tyres1Typ, finish_tyres2Typ, finish_tyres3Typ, finish_tyres4Typ, finish_tyres5Typ, finish_tyres6Typ, finish_tyres7Typ, finish_tyres8Typ;
        /// <summary>
        /// Eight numbered wear arrays, paired with the eight stint and type sets above.
        /// </summary>
        public static double[] finish_tyres1Wear, finish_tyres2Wear, finish_tyres3Wear, finish_tyres4Wear, finish_tyres5Wear, finish_tyres6Wear, finish_tyres7Wear, finish_tyres8Wear;
        /// <summary>
        /// Eight numbered history arrays.
        /// </summary>
        public static int[] finish_tyresHist1, finish_tyresHist2, finish_tyresHist3, finish_tyresHist4, finish_tyresHist5, finish_tyresHist6, finish_tyresHist7, finish_tyresHist8;
        /// <summary>
        /// Tyre change laps as a 2-D int table.
        /// </summary>
        public static int[,] finishDriverTyreChangeLaps;
        public static string finishFastLapDriver;
        /// <summary>
        /// A separate List from RadioMessages, so a change to one does not show in the other unless
        /// the same instance is assigned to both.
        /// </summary>
        public static List<RadioMessage> finishRadioMessages = new();

        public static string finishHashKey="";
        /// <summary>
        /// Null at start, unlike finishHashKey.
        /// </summary>
        public static string finishHashKey_old;
        /// <summary>
        /// A short file name.
        /// </summary>
        public static string lastResultFileNameShort; // generated in TeamTelemetry
        /// <summary>
        /// Previous copies of the four temperature extremes.
        /// </summary>
        public static int finish_trackTempMin_old, finish_trackTempMax_old, finish_airTempMin_old, finish_airTempMax_old;

        // F1 2020
        public static int m_s_TeleCntMax = maxSample; //2m per second -> 12km=2h Prelim => with copy to not interfere a new telemetry read: 2x120000=4m -> 24km=4h
        /// <summary>
        /// The float[4, 120000] array takes 1,920,000 bytes. Static initializers run in textual
        /// order, so m_s_TeleCntMax already holds maxSample here; changing it later does not resize
        /// this array.
        /// </summary>
        public static float[,] m_s_suspension3Velocity = new float[4, m_s_TeleCntMax];

        /// <summary>
        /// Byte temperatures, so only 0 to 255 fits.
        /// </summary>
        public static byte m_trackTemperature;
        public static byte m_airTemperature;
        /// <summary>
        /// A byte lap count can reach 255, but the per-lap arrays have only 201 columns (0 to 200),
        /// so laps above 200 have no slot.
        /// </summary>
        public static byte m_totalLaps; // m_numLaps in 2020+
        /// <summary>
        /// A short holds at most 32767.
        /// </summary>
        public static short m_trackLength;
        public static byte m_sessionType;
        /// <summary>
        /// Session type flags.
        /// </summary>
        public static bool m_sessionTypeR, m_sessionTypeQ, m_sessionTypeP, m_sessionTypePQ, m_sessionTypeT;  //database schema needed
        /// <summary>
        /// Check for 255 before using this as an index into the 33-slot track arrays.
        /// </summary>
        public static byte m_trackId; // 255 = unknown
        /// <summary>
        /// Time left and a previous copy as shorts.
        /// </summary>
        public static short m_sessionTimeLeft, m_sessionTimeLeftOld;
        public static byte m_isSpectating;
        public static byte m_numMarshalZones;
        /// <summary>
        /// 0 means offline, per its comment.
        /// </summary>
        public static byte m_networkGame;          // offline = 0;
        public static byte m_aiDifficulty;

        /// <summary>
        /// Link identifiers as long, with _old copies.
        /// </summary>
        public static long m_seasonLinkIdentifier;
        public static long m_weekendLinkIdentifier, m_weekendLinkIdentifier_old;
        public static long m_sessionLinkIdentifier, m_sessionLinkIdentifier_old;
        /// <summary>
        /// Zone arrays, null until allocated.
        /// </summary>
        public static int[] m_track_zoneFlag;
        public static float[] m_track_zoneStart;
        public static float[] m_zoneStartM;
        // Active aero zones (byte of value up to 8). This limit is designed to
        // prevent tracks with multiple active aero zones from offering an unfair advantage
        // at sectors. Note it is theoretically possible that all of them are in one sector,
        // however it is unlikely since designers tend to attempt to spread them out on track and
        // this gives teams the possibility to use more aero depending on where the sector is.
        private const byte cs_maxActiveAeroZonesPerLap = 8;
        // DRS Zones (byte of value of 4)
        private const byte cs_maxDRSZonesPerLap = 4;
        /// <summary>
        /// Active aero status byte.
        /// </summary>
        public static byte m_activeAeroTrackStatus;

        /// <summary>
        /// The count says how many of the 8 slots below hold zones; a count above 8 would index
        /// past the end.
        /// </summary>
        public static byte m_numActiveAeroZonesFull;               // num active aero zones for full zone set

        /// <summary>
        /// Full zone set, 8 slots.
        /// </summary>
        public static ActiveAeroZone[] m_activeAeroZonesFull = new ActiveAeroZone[cs_maxActiveAeroZonesPerLap];

        /// <summary>
        /// Partial zone count, bounded by the same 8 slots.
        /// </summary>
        public static byte m_numActiveAeroZonesPartial;             // num active aero zones for partial zone set

        /// <summary>
        /// Partial zone set, 8 slots.
        /// </summary>
        public static ActiveAeroZone[] m_activeAeroZonesPartial = new ActiveAeroZone[cs_maxActiveAeroZonesPerLap];

        /// <summary>
        /// The DRS count has only 4 slots below to index.
        /// </summary>
        public static byte m_numDRSZones;                          // Number of DRS zones in this session

        /// <summary>
        /// 4 DRS slots.
        /// </summary>
        public static DRSZone[] m_drsZones = new DRSZone[cs_maxDRSZonesPerLap];

        /// <summary>
        /// Assist bytes and the reaction time.
        /// </summary>
        public static float m_startReactionTime;      // in seconds, does not have cars in layout/index, transmitted times between 0.0 and 1.0
        public static byte m_antiLockBrakesAssist;     // 0 = off, 1 = on
        public static byte m_tractionControlAssist;
        public static byte m_dynamicRacingLineHiVis;
        public static byte m_dynamicRacingLineColourBlind;
        public static byte m_recurringRewindPrompt;
        /// <summary>
        /// The active marshal zone and the zone flag from the packet.
        /// </summary>
        public static int marshalzoneActive;
        public static int m_zoneFlag; // from packet message

        /// <summary>
        /// 64, the same value as _maxWeatherSamples declared further down.
        /// </summary>
        public const int _numberWeatherForecastSamples = 64;

        /// <summary>
        /// Sprint and weather-stamp flags.
        /// </summary>
        public static bool sprintRace, //Sprint race decision
                                               weatherTimeStamp5Start, // starts with trigger button - detect changes from the start offset - always starts with zero as sample 0 is current
                                               weatherTimeStamp5Start_old;
        /// <summary>
        /// Length 64 + 1 = 65, indices 0 to 64.
        /// </summary>
        public static WeatherForecastSample[] m_weatherForecastSample = new WeatherForecastSample[_numberWeatherForecastSamples + 1];
        /// <summary>
        /// A previous time offset.
        /// </summary>
        public static double m_timeOffset_old;  // no idea if used anywhere... just to prove diff wet to dry
        public static int weatherArrayStamp_old;
        /// <summary>
        /// A short timestamp.
        /// </summary>
        public static short m_timeStampRainSession;
        /// <summary>
        /// Stamp, timer and weather type values.
        /// </summary>
        public static double weatherTimeStamp, weatherTimeStamp5Timer;
        public static int weatherTypeStamp;
        /// <summary>
        /// Thirteen weatherRaceTime and thirteen weatherRaceIndex ints, numbered 0 to 12.
        /// </summary>
        public static int weatherArrayStamp, // used instead of all above: 0 to 63 and minus own session time minus race Start time
                                      weatherArraySession2, weatherArraySession3, weatherArraySession4, weatherArraySession5, weatherArraySession6,
                                      weatherRaceTime0, weatherRaceTime1, weatherRaceTime2, weatherRaceTime3, weatherRaceTime4, weatherRaceTime5, weatherRaceTime6,
                                      weatherRaceTime7, weatherRaceTime8, weatherRaceTime9, weatherRaceTime10, weatherRaceTime11, weatherRaceTime12,
                                     weatherRaceIndex0, weatherRaceIndex1, weatherRaceIndex2, weatherRaceIndex3, weatherRaceIndex4, weatherRaceIndex5, weatherRaceIndex6,
                                      weatherRaceIndex7, weatherRaceIndex8, weatherRaceIndex9, weatherRaceIndex10, weatherRaceIndex11, weatherRaceIndex12,
                                      weatherRaceLengthMinutes, weatherRaceLengthFactor; // calculated stamps of race length
                                                                                         // F1 2023
        public static byte m_numCars;
        /// <summary>
        /// Car counts, with _old copies.
        /// </summary>
        public static byte m_numCars_old;
        public static byte m_numCarsMyCalc;
        /// <summary>
        /// A byte counter, so 255 + 1 wraps to 0 in unchecked arithmetic.
        /// </summary>
        public static byte counterDouplicates;
        /// <summary>
        /// A text description of the duplicates.
        /// </summary>
        public static string douplicatesString;
        /// <summary>
        /// Player counts with _old copies.
        /// </summary>
        public static byte m_numPlayers;          // sometimes reset to 0 by game if no user is in car -> do not use!
        public static byte m_numPlayersLobby;          // sometimes reset to 0 by game if no user is in car -> do not use!
        /// <summary>
        /// The players _old copy.
        /// </summary>
        public static byte m_numPlayers_old;      // reset 0 beim Start fehlt eine Abfrage.....

        /// <summary>
        /// Individual bits are tested with a mask: (m_buttonStatus &amp; 0x4) != 0 checks the third
        /// bit.
        /// </summary>
        public static uint m_buttonStatus;                 // Bit flags specifying which buttons are being pressed currently - see appendices

        // Track Map Section
        public static int[] track_x = new int[MainWindow._maxTracks];
        /// <summary>
        /// The seven track arrays are each indexed by track id 0 to 32.
        /// </summary>
        public static int[] track_y = new int[MainWindow._maxTracks];
        public static int[] track_scale = new int[MainWindow._maxTracks];
        public static int[] track_raster = new int[MainWindow._maxTracks];
        public static bool[] track_flip = new bool[MainWindow._maxTracks];
        public static int[] track_rotate = new int[MainWindow._maxTracks];

        /// <summary>
        /// The indexer throws KeyNotFoundException for a missing track id, while TryGetValue
        /// returns false instead.
        /// </summary>
        public static Dictionary<int, string> mTrack = new();
        /// <summary>
        /// String tables, null until loaded.
        /// </summary>
        public static string[] mSafetyCarType, mSafetyEventType, mSessionLength;
        public static string[,] trackInformation, array2Db;

        /// <summary>
        /// −1 differs from every valid track id, so the first load of track 0 still counts as a
        /// change.
        /// </summary>
        public static int trackLoadedId = -1;
        public static int trackinfo;
        /// <summary>
        /// Long totals that start at 0.
        /// </summary>
        public static long m1_gesamt1, m1_gesamtBox, m1_s1, m1_s2;
        /// <summary>
        /// Int start and previous coordinates.
        /// </summary>
        public static int zx_start, zy_start, posx_old, posy_old;
        /// <summary>
        /// A raster int and a scale double.
        /// </summary>
        public static int f_raster; // new alternative to f_scale
        public static double f_scale; //legacy alternative to f_raster
        /// <summary>
        /// Rotation as a double.
        /// </summary>
        public static double trackRotate;

        /// <summary>
        /// Map geometry arrays, null until loaded.
        /// </summary>
        public static double[] dist1;
        public static double[] trackX1, trackZ1,
            trackX1d, trackZ1d, sector1, distBox,
            trackBoxX, trackBoxY,
            trackBoxXd, trackBoxYd;

        /// <summary>
        /// Track description switches.
        /// </summary>
        public static int trackDescPosition;
        public static bool trackDesc;
        public static bool pTrackShowCircle;
        public static bool pTrackShowDesc;
        public static bool pTrackShowTyre;
        public static bool pTrackBestLapTimes;
        public static bool showTrackDescFirstTime;

        // Map
        public static double[] m_car_distanceCOT = new double[MainWindow._cntRaceDriver];
        /// <summary>
        /// Map arrays sized _cntRaceDriver, 300 each.
        /// </summary>
        public static double[] m_car_x = new double[MainWindow._cntRaceDriver];
        public static double[] m_car_z = new double[MainWindow._cntRaceDriver];
        public static byte[] m_car_penalty = new byte[MainWindow._cntRaceDriver];
        public static byte[] m_car_status = new byte[MainWindow._cntRaceDriver];
        public static byte[] m_result_status = new byte[MainWindow._cntRaceDriver];
        public static double[] m_car_speed = new double[MainWindow._cntRaceDriver];
        /// <summary>
        /// These three float arrays have 50 slots, not 300.
        /// </summary>
        public static float[] m_car_topSpeed = new float[50], m_car_topSpeedF1 = new float[50], data_topSpeedF1 = new float[50];
        /// <summary>
        /// Per-driver ids, nations, tyres and flags, 300 slots each.
        /// </summary>
        public static int[] m_driverIdAbr = new int[MainWindow._cntRaceDriver];
        public static byte[] m_driverNation = new byte[MainWindow._cntRaceDriver];
        public static int[] m_tyreVisualCompound = new int[MainWindow._cntRaceDriver];
        public static int[] m_tyreAgeLaps = new int[MainWindow._cntRaceDriver];
        /// <summary>
        /// One position per driver, 300 slots.
        /// </summary>
        public static int[] m_position = new int[MainWindow._cntRaceDriver]; // position vs a class is/not
        public static int[] m_fiaFlag = new int[MainWindow._cntRaceDriver];

        /// <summary>
        /// Render counters.
        /// </summary>
        public static int framesRendered;
        public static int numRendered;

        /// <summary>
        /// Lookup dictionaries, null until filled.
        /// </summary>
        public static Dictionary<int, string> mSurfaceType;
        public static Dictionary<int, string> mPenaltyType;
        public static Dictionary<int, string> mInfringementType;
        public static Dictionary<int, string> mDriversNameModernLong;
        public static Dictionary<int, string> mDriversNameModern;
        public static Dictionary<int, string> mDriversNameModernMulti, mDriversNameModernLongMulti;
        public static Dictionary<int, string> driverAbrModern;
        /// <summary>
        /// A 2-D team table.
        /// </summary>
        public static string[,] mTeam;
        public static string[] mSeverity, mTyre, mTyreCompound, mTyreLong;
        /// <summary>
        /// Compound thresholds, a minimum and a maximum array.
        /// </summary>
        public static int[] mTyreCompoundThresMin, mTyreCompoundThresMax;
        /// <summary>
        /// Tyre brushes, null until built.
        /// </summary>
        public static SolidColorBrush[] colorTyreBrushes;
        /// <summary>
        /// Text tables, null until loaded.
        /// </summary>
        public static string[] mSession, mSession2, mSession3, mSession4, mFormula, mSessionEra, mResultStatus, mDriverStatus;
        public static string[] mPitStatus, mDeployMode, mFuelMix, mZoneFlag, mAIcontrolled, mStatusReady, mParcFermeRules;
        public static string[] mRecoveryMode, mSurfaceTypeMode, mLowFuelMode, mTyreTemperaturModel, mRaceStarts, mPitLaneTyreSim, mCarDamage;
        public static Dictionary<int, string> mCarDamageRate;
        public static string[] mCollisions, mCollisionsOffForFirstLapOnly, mMPUnsafePitRelease;
        public static Dictionary<int, string> mCornerCuttingStringency;
        public static string[] mOffOn, mYourTelemetry, mOnlineNames;
        public static Dictionary<int, string> mPlatform;
        public static string[] mAI_Controlled;
        /// <summary>
        /// Colour tables.
        /// </summary>
        public static Color[] colorTyre, colorFiaFlags, colorFuelMix, colorERS;

        //reset list of colours
        public static List<Color> ColorsOfMap = new List<Color>();
        /// <summary>
        /// Two empty colour lists.
        /// </summary>
        public static List<Color> ColorsOfMap2 = new List<Color>();

        // set w2 colorsArray
        public static byte Alpha;

        /// <summary>
        /// Only teamColorsArray is allocated here, with 20 slots against 13 raw team colours. The
        /// other three stay null.
        /// </summary>
        public static SolidColorBrush[] posColorsArray, weatherColorsArray, teamColorsArray = new SolidColorBrush[20], teamColorsArrayText;

        // color array for teams update when new player enters
        public static SolidColorBrush myTeamBrush;
        /// <summary>
        /// Five empty Uri lists declared on one line.
        /// </summary>
        public static List<Uri> mTeamLogo = new List<Uri> { }, mTeamLogoSVG = new List<Uri> { }, mFlag = new List<Uri> { }, mTyreImg = new List<Uri> { }, mPosImg = new List<Uri> { };

        // Flag code per nationality id (0–76).
        public static readonly string[] NationalityCode = {
            "TT", /*  0 TeamTelemetry    */  "fi", /*  1 Finnle   */   "de", /*  2 German   */    "nl", /*  3 Dutch    */    "it", /*  4 Italian  */    "es", /*  5 Spanish  */    "cz", /*  6 Czech    */
            "au", /*  7 Austrian  */           "ie", /*  8 Irish   */     "nz", /*  9 NewZelend*/        "lu", /* 10 Luxembourg*/      "gb", /* 11 British  */      "mc", /* 12 Monegasque*/        "sg", /* 13 Singapore */
            "br", /* 14 Brazilian*/          "no", /* 15 Norwegian*/       "ch", /* 16 Swiss */        "jp", /* 17 Japanese */     "pt", /* 18 Portugese*/      "fi", /* 19 Finish  */    "hu", /* 20 Hungarian*/
            "be", /* 21 Belgian */           "pl", /* 22 Polish */         "se", /* 23 Swedish */      "dk", /* 24 Danish  */      "us", /* 25 AMERICAN*/        "mx", /* 26 Mexican */    "gr", /* 27 Greek   */
            "ru", /* 28 RUSSIAN */           "ro", /* 29 Romanian*/        "sm", /* 30 San Marino*/    "za", /* 31 South African */ "kr", /* 32 South Korean*/      "in", /* 33 Indian */      "sa", /* 34 Saudi Arabian */
            "my", /* 35 Malaysian */         "th", /* 36 Thai*/            "cn", /* 37 China */        "wl", /* 38 WorldCar */      "ky", /* 39 */        "ur", /* 40 */        "hr", /* 41 */
            "sk", /* 42 Slovakian*/          "fj", /* 43 Fijian */         "vauxhall", /* 44 */   "ci", /* 45 */    "id", /* 46 Indonesian */       "za", /* 47 Africa */     "mx", /* 48 Mexican */
            "md", /* 49 Moldova */           "argentina", /* 50 Argentina*/ "chile", /* 51 Chile    */   "hk", /* 52 HongKong */     "taiwan", /* 53 Taiwan*/     "italy", /* 54 Italy */   "mexico", /* 55 Mexico */
            "ukraine", /* 56 Ukraine */     "venezuela", /* 57 Venezuela*/ "wales", /* 58 Wales */        "be", /* 59 Belgium */      "nl", /* 60 Netherlands */  "china", /* 61 China */  "US-TX", /* 62 Texas */
            "ie", /* 63 Ireland */           "al", /* 64 Albania */        "il", /* 65 Israel */        "de", /* 66 Germany */      "ca", /* 67 Canada */        "sk", /* 68 Slovak */   "pr", /* 69 Puerto Rico */
            "nc", /* 70 New Caledonia */     "si", /* 71 Slovenia */       "ch", /* 72 Switzerland */   "at", /* 73 Austria */      "gb", /* 74 GreatBritain*/   "kr", /* 75 Korea */   "Unknown" /* 76 Unknown */
        };
        /// <summary>
        /// Dictionary is not safe for concurrent writers. A BitmapImage has to be frozen before
        /// another thread can use it.
        /// </summary>
        private static readonly Dictionary<Uri, System.Windows.Media.Imaging.BitmapImage> _imageCache = new();

        /// <summary>
        /// 300 bools, all false at start.
        /// </summary>
        public static bool[] infoLapTimeLap0Checked = new bool[300];
        /// <summary>
        /// An int selection.
        /// </summary>
        public static int infoHistorySelection;

        /// <summary>
        /// A count of finish values.
        /// </summary>
        public static int cntFinishValues;
        /// <summary>
        /// The default string comparer is ordinal and case-sensitive, so "abc" and "ABC" are
        /// different keys here, unlike the identity maps above.
        /// </summary>
        public static Dictionary<string, string> dirSessionId = new(); // Stores all existing session IDs in result folder...
        public static Dictionary<string, string> CareerSessionIdTable = new(); // Stores all existing session IDs in import career folder...
        /// <summary>
        /// Two int-keyed track dictionaries.
        /// </summary>
        public static Dictionary<int, string> trackDict = new();
        public static Dictionary<int, string> trackDictOld = new();
        /// <summary>
        /// An int cycle counter.
        /// </summary>
        public static int displayCycle;

        /// <summary>
        /// Instance fields, one set per MainWindow object, unlike the statics.
        /// </summary>
        private long cntQLapTime;
        private int counterTrigger;
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private System.Globalization.CultureInfo culture;
        /// <summary>
        /// A field initializer runs for each new instance, so it captures the local time when that
        /// MainWindow is constructed.
        /// </summary>
        private System.DateTime d = System.DateTime.Now;

        /// <summary>
        /// Connection parts as mutable strings.
        /// </summary>
        public static string database = "TT_Data_Stats";
        public static string mysql_password = "";
        public static string username = "sqlUser";
        /// <summary>
        /// Both hosts are set to the same value.
        /// </summary>
        public static string TThost = "127.0.0.1", TThostAbout = "127.0.0.1";
        public static string TThostOnlineRacing = "127.0.0.1";
        public static string databaseOnlineRacing = "TT_OnlineRacing";
        public static string usernameOnlineRacing = "sqlUser";
        public static string mysqlPasswordOnlineRacing = "";
        /// <summary>
        /// An instance double.
        /// </summary>
        private double fuelConsAvg;

        //updater
        public static int TThomepage;

        /// <summary>
        /// Per-instance packet values.
        /// </summary>
        private byte infringementType;
        private int inPit;
        private int inPitCarryOver;
        private byte lapNum;
        private int lengthPackage;

        /// <summary>
        /// Angular acceleration and velocity floats.
        /// </summary>
        private float m_angularAccelerationX;// Angular Acceleration		X									X angular acceleration
        private float m_angularAccelerationY;// Angular Acceleration		Y									Y angular acceleration
        private float m_angularAccelerationZ;// Angular Acceleration		Z									Z angular acceleration
        private float m_angularVelocityX; // Angular Velocity			X (rad/s)									X angular velocity
        private float m_angularVelocityY; // Angular Velocity			Y (rad/s)									Y angular velocity
        private float m_angularVelocityZ; // Angular Velocity			Z (rad/s)									Z angular velocity
        /// <summary>
        /// Public instance bytes that start at 255.
        /// </summary>
        public byte m_bestLap_DriverIndex = 255;
        public byte m_bestLap_DriverIndex_old = 255;

        /// <summary>
        /// A per-instance assist byte.
        /// </summary>
        private byte m_brakingAssist; //       assigned multiplayer
        /// <summary>
        /// The long holds any uint without loss, so comparing it with m_buttonStatus works across
        /// the whole uint range.
        /// </summary>
        private long m_buttonStatus_old; //2021

        /// <summary>
        /// Times in whole milliseconds. 28,100 + 30,200 + 25,156 = 83,456 ms, which is 1:23.456.
        /// uint tops out near 49.7 days.
        /// </summary>
        public static int m_tt_session_carIdx;
        public static int m_tt_session_teamId;
        public static uint m_tt_session_lapTimeInMS;
        public static uint m_tt_session_sector1TimeInMS;
        public static uint m_tt_session_sector2TimeInMS;
        public static uint m_tt_session_sector3TimeInMS;
        public static byte m_tt_session_tractionControl;
        public static byte m_tt_session_gearboxAssist;
        public static byte m_tt_session_antiLockBrakes;
        public static byte m_tt_session_equalCarPerf;
        public static byte m_tt_session_customSetup;
        public static byte m_tt_session_valid;

        /// <summary>
        /// The personal set has the same fields as the session set, but its team id is a short.
        /// </summary>
        public static byte m_tt_personal_carIdx;
        public static short m_tt_personal_teamId;
        public static uint m_tt_personal_lapTimeInMS;
        public static uint m_tt_personal_sector1TimeInMS;
        public static uint m_tt_personal_sector2TimeInMS;
        public static uint m_tt_personal_sector3TimeInMS;
        public static byte m_tt_personal_valid;

        /// <summary>
        /// The rival set has the same layout as the personal set.
        /// </summary>
        public static byte m_tt_rival_carIdx;
        public static short m_tt_rival_teamId;
        public static uint m_tt_rival_lapTimeInMS;
        public static uint m_tt_rival_sector1TimeInMS;
        public static uint m_tt_rival_sector2TimeInMS;
        public static uint m_tt_rival_sector3TimeInMS;
        public static byte m_tt_rival_valid;

        /// <summary>
        /// The previous session lap time and an upload trigger.
        /// </summary>
        public static uint m_tt_session_lapTimeInMS_prev;
        public static bool triggerTTBestLapUpload = false;

        /// <summary>
        /// Lap-position count and start lap.
        /// </summary>
        public static byte m_LapPos_numLaps;
        public static byte m_LapPos_lapStart;
        public static bool m_lapPositionsFed;
        /// <summary>
        /// 120000 slots, indexed 0 to 119999.
        /// </summary>
        public static PacketTyreSetsData[] m_car_data12 = new PacketTyreSetsData[maxSample];
        public static CarTelemetry2Data[] m_car_data16 = new CarTelemetry2Data[maxSample]; //changed from 23
        /// <summary>
        /// All three data sets are created once at type initialization and shared by every
        /// instance.
        /// </summary>
        private static TimeTrialDataSet m_playerSessionBestDataSet = new(),  // set up to compare different types of sessions... fastest is not fastest in terms of the session type
                    m_personalBestDataSet = new(), m_rivalDataSet = new();

        /// <summary>
        /// Per-instance assist bytes.
        /// </summary>
        private byte m_DRSAssist;            // assigned multiplayer
        private byte m_dynamicRacingLine;
        private byte m_dynamicRacingLineType;
        private byte m_gameMode;             // Gamemode
        private byte m_ruleSet;              // Ruleset
        /// <summary>
        /// Time of day and session length.
        /// </summary>
        public static long m_timeOfDay;
        public static byte m_sessionLength;
        /// <summary>
        /// Lead and secondary player unit bytes.
        /// </summary>
        public static byte m_speedUnitsLeadPlayer;
        public static byte m_temperatureUnitsLeadPlayer;
        public static byte m_speedUnitsSecondaryPlayer;
        public static byte m_temperatureUnitsSecondaryPlayer;
        /// <summary>
        /// Safety car, virtual safety car and red flag counts.
        /// </summary>
        public static byte m_numSafetyCarPeriods;              // Number of safety cars called during session
        public static byte m_numVirtualSafetyCarPeriods;
        public static byte m_numRedFlagPeriods;

        // car settings - dependent on era

        public static int m_equalCarPerformance;
        /// <summary>
        /// Settings values as ints.
        /// </summary>
        public static int m_recoveryMode;
        public static int m_flashbackLimit;
        public static int m_surfaceType;
        public static int m_lowFuelMode;
        public static int m_raceStarts;
        public static int m_tyreTemperature;
        public static int m_pitLaneTyreSim;
        public static int m_carDamage;//setup issue: changed from byte to int because of carDamage issues at: in settings
        public static int m_carDamageRate;//setup issue: changed from byte to int because of carDamage issues at: in settings
        public static int m_collisions;//setup issue: changed from byte to int because of carDamage issues at: in settings
        public static int m_collisionsOffForFirstLapOnly;
        public static int m_mpUnsafePitRelease;
        public static int m_mpOffForGriefing;//setup issue: changed from byte to int because of carDamage issues at: in settings
        public static int m_cornerCuttingStringency;
        public static int m_parcFermeRules;
        public static int m_pitStopExperience;
        public static int m_safetyCar;
        public static int m_safetyCarExperience;
        public static int m_formationLap;
        public static int m_formationLapExperience;
        public static int m_redFlags;
        public static int m_affectsLicenceLevelSolo;
        public static int m_affectsLicenceLevelMP;
        public static int m_numSessionsInWeekend;
        /// <summary>
        /// 12 slots, indices 0 to 11.
        /// </summary>
        public static int[] m_weekendStructure = new int[12];          // 12 different sessions - arrayfy even if only 8

        /// <summary>
        /// Sector 2 begins at the first distance and sector 3 at the second. With 1600 and 3400, a
        /// lap distance of 1750 lies in sector 2.
        /// </summary>
        public static float m_sector2LapDistanceStart;       // Distance in m around track where sector 2 starts
        public static float m_sector3LapDistanceStart;       // Distance in m around track where sector 3 starts
        /// <summary>
        /// An era byte.
        /// </summary>
        public static byte m_era;
        private byte m_ERSAssist;            // assigned multiplayer
        /// <summary>
        /// 0 means perfect and 1 means approximate, per its comment.
        /// </summary>
        public static byte m_forecastAccuracy; // 0 = Perfect, 1 = Approximate
        private int m_frameIdentifier;
        private byte m_gamePaused;
        private byte m_gearboxAssist;         // assigned multiplayer
        /// <summary>
        /// The leader's id is static, while its index below is per instance.
        /// </summary>
        public static int m_leader_DriverID = 0;
        public int m_leader_DriverIdx = 0;
        private float m_localVelocityX; // 						X velocity	m/s										World space velocity X
        private float m_localVelocityY; // 						Y velocity	m/s										World space velocity Y
        private float m_localVelocityZ; // 						Z velocity	m/s										World space velocity Z
        /// <summary>
        /// 21 slots, the same as _marshalZones.
        /// </summary>
        private static MarshalZone[] m_marshalZone = new MarshalZone[21]; // 2021 array (connected to paccketrec) with packettimestamp!
        /// <summary>
        /// A per-instance byte count.
        /// </summary>
        public byte m_numCarsClassification;        // Number of cars in the data. problem for eSports with 30!

        // Weather
        public const int _maxWeatherSamples = 64;
        /// <summary>
        /// The forecast sample count as a byte.
        /// </summary>
        public static byte m_numWeatherForecastSamples; // number of forecast samples
        /// <summary>
        /// Forecast text.
        /// </summary>
        public static string weatherForecaseRace = "";

        /// <summary>
        /// Per-instance packet bytes.
        /// </summary>
        private byte m_packetId;
        private byte m_packetVersion;   /* Version of this packet type, all start from 1 */
        private byte m_pitAssist;           // assigned multiplayer
        public int m_pitDriverIndex;
        private byte m_pitReleaseAssist;      // assigned multiplayer
        /// <summary>
        /// In km/h: 80 × mph_factor (0.621371) is about 49.7 mph.
        /// </summary>
        private byte m_pitSpeedLimit;      // km/h
        private byte m_pitStopRejoinPosition; // redundant

        /// <summary>
        /// Pit window lap bytes.
        /// </summary>
        private byte m_pitStopWindowIdealLap;// own pitstop window which is updated during running packages
        private byte m_pitStopWindowLatestLap;

        // Subscribed variables use memery position (s_x)
        public static double[] m_s_x, m_s_z;
        /// <summary>
        /// Trace arrays, null until allocated.
        /// </summary>
        public static int[]  m_s_tyresSurfaceTemperature_fl;
        public static double[] m_s_tyresSurface_g_fl;
        public static double[] m_s_gForceLateral;
        public static double[,] m_s_LapDistance;

        /// <summary>
        /// Two traces of 120000 doubles, 960,000 bytes each.
        /// </summary>
        public static double[] m_s_LapDistanceP = new double[maxSample],
                                       m_s_LapDistanceR = new double[maxSample]; // structs with lap distance

        /// <summary>
        /// Best-lap arrays, null until allocated.
        /// </summary>
        public static int[] m_s_zaehlerBestLapTime, m_s_BestLapNum;
        public static bool[] m_s_BestLapAvailable;
        public static double[,] m_s_lapBestTime;
        public static double[,] m_s_BestLapDistance;

        /// <summary>
        /// Per-car values, 50 slots each.
        /// </summary>
        private static double[] m_ForceLateralPlayers = new double[50];
        private static double[] m_gForceLongitudinalPlayers = new double[50];
        private static byte[] m_ersFaultPlayers = new byte[50];
        private static byte[] m_drsFaultPlayers = new byte[50];
        private static byte[] m_drsAllowedPlayers = new byte[50];
        private static byte[] m_drsPlayers = new byte[50];
        private static byte[] m_ersDeployModePlayers = new byte[50];
        private static byte[] m_fuelMixPlayers = new byte[50];
        private static byte[] m_pitLimiterStatusPlayers = new byte[50];
        private static double[] m_appPlayers = new double[50];    // throttle application
        private static double[] m_brkPlayers = new double[50];    // throttle brake
        private static double[] m_steerPlayers = new double[50];    // steering
        private static float[] m_ersStoreEnergyPlayers = new float[50];
        /// <summary>
        /// String entries start null.
        /// </summary>
        private static string[] m_gear_wPlayers = new string[50];

        /// <summary>
        /// Sized by maxSample, not by car count.
        /// </summary>
        public static byte[] m_revLightsPercentPlayers = new byte[maxSample];
        /// <summary>
        /// 50 × 120000 doubles, 48,000,000 bytes.
        /// </summary>
        private static double[,] m_s_app = new double[50, maxSample]; // throttle application
        /// <summary>
        /// Four brake traces of int.
        /// </summary>
        private static int[] m_s_brake_fl = new int[maxSample];
        private static int[] m_s_brake_fr = new int[maxSample];
        private static int[] m_s_brake_rl = new int[maxSample];
        private static int[] m_s_brake_rr = new int[maxSample];
        /// <summary>
        /// An int ERS trace.
        /// </summary>
        private static int[] m_s_ers_deployed = new int[maxSample];
        /// <summary>
        /// readonly fixes the reference only; the elements stay writable.
        /// </summary>
        private static readonly double[,] m_s_brk = new double[50, maxSample]; // throttle application

        /// <summary>
        /// Sample traces of doubles, 960,000 bytes each.
        /// </summary>
        private static readonly double[] m_s_engineSpeed = new double[maxSample];

        private static readonly double[] m_s_gear = new double[maxSample];

        private static readonly double[] m_s_gForceLongitudinal = new double[maxSample];

        private static readonly double[] m_s_gForceVertical = new double[maxSample];

        private static readonly double[] m_s_lapDistanceNew = new double[maxSample];

        /// <summary>
        /// Another [50, 120000] double array, 48 MB.
        /// </summary>
        private static readonly double[,] m_s_lapTime = new double[50, maxSample];

        private static readonly double[] m_s_pitch = new double[maxSample];

        private static readonly double[] m_s_roll = new double[maxSample];

        private static readonly double[] m_s_sector = new double[maxSample];

        /// <summary>
        /// Steering traces, [50, 120000] each.
        /// </summary>
        private static readonly double[,] m_s_steer = new double[50, maxSample];

        private static readonly double[,] m_s_steerVel = new double[50, maxSample];

        /// <summary>
        /// Not readonly, unlike the other three suspension position traces.
        /// </summary>
        private static double[] m_s_susp_pos_fl  = new double[maxSample];

        private static readonly double[] m_s_susp_pos_fr = new double[maxSample];

        private static readonly double[] m_s_susp_pos_rl = new double[maxSample];

        private static readonly double[] m_s_susp_pos_rr = new double[maxSample];
        private static readonly double[] m_s_susp_pos_vel_fl = new double[maxSample];

        private static readonly double[] m_s_susp_pos_vel_fr = new double[maxSample];

        private static readonly double[] m_s_susp_pos_vel_rl = new double[maxSample];

        private static readonly double[] m_s_susp_pos_vel_rr = new double[maxSample];

        /// <summary>
        /// new int() equals 0. As an index into these traces it has to stay below maxSample.
        /// </summary>
        private static int m_s_TeleCnt = new int();

        /// <summary>
        /// Long ticks, 960,000 bytes.
        /// </summary>
        private static long[] m_s_tick = new long[maxSample];

        /// <summary>
        /// Pressure traces for four corners.
        /// </summary>
        private static readonly double[] m_s_tyrePressure_fl = new double[maxSample];
        private static readonly double[] m_s_tyrePressure_fr = new double[maxSample];
        private static readonly double[] m_s_tyrePressure_rl = new double[maxSample];
        private static readonly double[] m_s_tyrePressure_rr = new double[maxSample];

        /// <summary>
        /// Wear traces for four corners.
        /// </summary>
        private static readonly double[] m_s_tyreWear_fl = new double[maxSample]; // calculated value 31.01.2022

        private static readonly double[] m_s_tyreWear_fr = new double[maxSample];

        private static readonly double[] m_s_tyreWear_rl = new double[maxSample];

        private static readonly double[] m_s_tyreWear_rr = new double[maxSample];
        // V4 Online Packets...
        private static readonly float[] m_s_drs = new float[maxSample];

        private static readonly float[] m_s_enginePowerICE = new float[maxSample];
        private static readonly float[] m_s_enginePowerMGUK = new float[maxSample];

        private static readonly float[] m_s_ersStoreEnergy = new float[maxSample];
        private static readonly float[] m_s_ersDeployMode = new float[maxSample];
        //Overtake Mode
        private static readonly float[] m_s_overtakeActive = new float[maxSample];
        private static readonly float[] m_s_ersHarvestedThisLapMGUK = new float[maxSample];

        /// <summary>
        /// Int inner temperatures for four corners.
        /// </summary>
        private static readonly int[] m_s_tyresInnerTemperature_fl = new int[maxSample];
        private static readonly int[] m_s_tyresInnerTemperature_fr = new int[maxSample];
        private static readonly int[] m_s_tyresInnerTemperature_rl = new int[maxSample];
        private static readonly int[] m_s_tyresInnerTemperature_rr = new int[maxSample];

        /// <summary>
        /// The front-left surface trace is declared above as a plain int[] with no initializer.
        /// </summary>
        private static readonly int[] m_s_tyresSurfaceTemperature_fr = new int[maxSample];
        private static readonly int[] m_s_tyresSurfaceTemperature_rl = new int[maxSample];

        private static readonly int[] m_s_tyresSurfaceTemperature_rr = new int[maxSample];
        /// <summary>
        /// Vehicle acceleration and velocity traces.
        /// </summary>
        private static readonly double[] m_s_VehA = new double[maxSample];

        private static readonly double[] m_s_vehv = new double[maxSample];

        /// <summary>
        /// Slip traces for four corners.
        /// </summary>
        private static readonly double[] m_s_wheelSlip_fl = new double[maxSample]; //Slip calculated values

        private static readonly double[] m_s_wheelSlip_fr = new double[maxSample];

        private static readonly double[] m_s_wheelSlip_rl = new double[maxSample];

        private static readonly double[] m_s_wheelSlip_rr = new double[maxSample]; //Slip calculated values

        /// <summary>
        /// Wheel speed traces.
        /// </summary>
        private static readonly double[] m_s_wheelSpeed_fl = new double[maxSample];

        private static readonly double[] m_s_wheelSpeed_fr = new double[maxSample];

        private static readonly double[] m_s_wheelSpeed_rl = new double[maxSample];

        private static readonly double[] m_s_wheelSpeed_rr = new double[maxSample];

        /// <summary>
        /// Yaw and time traces.
        /// </summary>
        private static readonly double[] m_s_yaw = new double[maxSample];

        private static readonly double[] m_s_zeit = new double[maxSample];

        /// <summary>
        /// Safety car status as a byte.
        /// </summary>
        private static byte m_safetyCarStatus;            // 0 = no safety car, 1 = full safety car, 2 = virtual safety car

        // Variable for  comparison with value in LIVE VIEW
        private static short m_sessionDuration;

        /// <summary>
        /// Session time and two previous copies.
        /// </summary>
        private static double m_sessionTime, m_sessionTime_old, m_sessionTime_old2;

        /// <summary>
        /// A per-instance byte.
        /// </summary>
        private byte m_sliProNativeSupport;               // SLI Pro support
        /// <summary>
        /// Starts at 255, while m_playerCarIndex starts at 0.
        /// </summary>
        public static byte m_spectatorCarIndex = 255;  // is assigned in eSports
        private byte m_steeringAssist;        // assigned multiplayer

        /// <summary>
        /// Wheel values are numbered 1 to 4.
        /// </summary>
        public float m_suspensionPosition1;                   // Note: All wheel arrays have the following order:
        private float m_suspensionPosition2;

        private float m_suspensionPosition3;

        private float m_suspensionPosition4;

        private float m_suspensionVelocity1;

        private float m_suspensionVelocity2;

        private float m_suspensionVelocity3;

        private float m_suspensionVelocity4;

        private float m_suspensionAcceleration1;          // RL, RR, FL, FR for the following variables

        private float m_suspensionAcceleration2;

        private float m_suspensionAcceleration3;

        private float m_suspensionAcceleration4;

        /// <summary>
        /// Per-instance wheel floats.
        /// </summary>
        private float m_wheelSpeed1;                          // Speed of each wheel

        private float m_wheelSpeed2;

        private float m_wheelSpeed3;

        private float m_wheelSpeed4;

        private float m_wheelSlip1;                           // Slip ratio for each wheel

        private float m_wheelSlip2;

        private float m_wheelSlip3;

        private float m_wheelSlip4;

        private float m_wheelSlipRatio1;                          // Slip ratio for each wheel

        private float m_wheelSlipRatio2;

        private float m_wheelSlipRatio3;

        private float m_wheelSlipRatio4;

        private float m_wheelSlipAngle1;                          // Slip angle for each wheel

        private float m_wheelSlipAngle2;

        private float m_wheelSlipAngle3;

        private float m_wheelSlipAngle4;

        private float m_wheelLatForce1;                       // Lateral Forces for each wheel

        private float m_wheelLatForce2;

        private float m_wheelLatForce3;

        private float m_wheelLatForce4;

        private float m_wheelLongForce1;                      // Longitudinal Forces for each wheel

        private float m_wheelLongForce2;

        private float m_wheelLongForce3;

        private float m_wheelLongForce4;

        /// <summary>
        /// Per-instance floats.
        /// </summary>
        private float m_heightOfCOGAboveGround;               // Height of centre of gravity above ground

        private float m_frontWheelsAngle;                     // Current front wheels angle in radians

        private float m_wheelVertForce1;                      // New Forces 18 as Vertical forces on each tyre, N

        private float m_wheelVertForce2;

        private float m_wheelVertForce3;

        private float m_wheelVertForce4;

        /// <summary>
        /// Static aero and chassis values.
        /// </summary>
        public static float m_frontAeroHeight;                        // add front and rear

        public static float m_rearAeroHeight;                         // add front and rear

        public static float m_frontRollAngle;                         // add front and rear

        public static float m_rearRollAngle;                          // add front and rear

        public static float m_chassisYaw;

        public static float m_chassisPitch;

        /// <summary>
        /// Camber and camber gain for four wheels.
        /// </summary>
        public static float m_wheelCamber1;

        public static float m_wheelCamber2;

        public static float m_wheelCamber3;

        public static float m_wheelCamber4;

        public static float m_wheelCamberGain1;

        public static float m_wheelCamberGain2;

        public static float m_wheelCamberGain3;

        public static float m_wheelCamberGain4;

        /// <summary>
        /// Weather codes 0 to 5 per its comment, the same byte values that finish_weatherTypes can
        /// collect.
        /// </summary>
        public static byte m_weather;						// weather - 0 = clear, 1 = light cloud, 2 = overcast, 3 = light rain, 4 = heavy rain, 5 = storm

        /// <summary>
        /// Per-instance counters.
        /// </summary>
        private long m1_gesamt;
        private int myChart_cnt;
        private int myChartEngineTemp;
        /// <summary>
        /// Public instance int.
        /// </summary>
        public int numMaxCarIdx;
        private int offset;
        private int offset2023;
        private byte otherVehicleIdx;
        /// <summary>
        /// Per-instance bytes.
        /// </summary>
        private byte penaltyType;
        private byte placesGained;

        // Race start lights
        public static byte numStartLights;
        /// <summary>
        /// Starts false.
        /// </summary>
        public static bool lightsOut;
        /// <summary>
        /// volatile means a write on one thread is seen by reads on another without caching or
        /// reordering. It does not make read-modify-write steps atomic.
        /// </summary>
        public static volatile bool raceStartFreezeActive;
        /// <summary>
        /// If the stored ticks are TimeSpan ticks (10,000,000 per second), the 16-second cap equals
        /// 160,000,000 ticks.
        /// </summary>
        private static long _raceStartLightsFirstSeenTicks;
        private const double RaceStartFreezeMaxSeconds = 16d;

        /// <summary>
        /// Static receiving client, null until created.
        /// </summary>
        private static System.Net.Sockets.UdpClient receivingUdpClient;
        private float speed;
        /// <summary>
        /// Per-instance status fields.
        /// </summary>
        private bool statusData;
        private int counterNoConnection;
        private double tempLastTime;
        private byte time;
        private double timeStampNews;
        /// <summary>
        /// A static trigger.
        /// </summary>
        public static bool triggerButton;
        /// <summary>
        /// Per-instance triggers.
        /// </summary>
        private bool triggerChart;
        private bool triggerMapDisplay;
        private bool triggerNewLap;
        private bool triggerNewS;
        private bool triggerNewLapAllpTab;
        private bool triggerNewLapW1;
        /// <summary>
        /// A static trigger.
        /// </summary>
        public static bool triggerQLapTime;
        private bool triggerQLapTimeStage1;
        private bool triggerTabStat;
        /// <summary>
        /// The static byte trigger sits beside two per-instance bytes.
        /// </summary>
        public static byte triggerW1;
        private byte triggerW1_old;
        private byte triggerW1Display;
        private bool triggerW1SectorDisplay;
        private bool triggerW1SectorDisplayEnemy;
        /// <summary>
        /// Static triggers.
        /// </summary>
        public static bool triggerRivalSelection;
        public static bool triggerPacket4PlayerUpdate;
        /// <summary>
        /// Per-instance fields.
        /// </summary>
        private byte vehicleIdx;
        private bool windowRaceAnim;
        /// <summary>
        /// Settings strings.
        /// </summary>
        public static string telemetryIni;
        public static string telemetryDirectory2024;
        /// <summary>
        /// A shared empty byte list.
        /// </summary>
        private static List<byte> dataStream = new();
        /// <summary>
        /// Instance connection text and a storyboard.
        /// </summary>
        private string connOnlineDatabase;
        private System.Windows.Media.Animation.Storyboard _storyboard;
        /// <summary>
        /// Last lap number measured.
        /// </summary>
        public static int measLastLap;

        // Track map drawing
        public static System.Windows.Shapes.Polyline myPolyline1, myPolyline2, myPolyline3, myPolylineBox;
        /// <summary>
        /// Track polylines and point collections, null until built.
        /// </summary>
        public static PointCollection myPointCollection1, myPointCollection2, myPointCollection3, myPointCollectionBox;
        public static PointCollection myPointCollection;
        public static System.Windows.Point myPoint;
        /// <summary>
        /// Visual hosts, null until created.
        /// </summary>
        public static MyVisualHost hostVisual;
        public static MyVisualHostRival hostVisualRival;

        // Final classification display
        private static int[] fDriverPos;
        /// <summary>
        /// Display arrays, null until assigned.
        /// </summary>
        private static string[] fDriverName;
        private static string[] fDriverTeam;
        private static string[] fDriverGap;
        private static int[] fDriverNation;
        private static int[] fDriverPoints;
        private static int[] fDriverRaceNumber;
        /// <summary>
        /// Public, unlike its private neighbours.
        /// </summary>
        public static string[] fDriverBestLapTime;
        private static int[] fDriverPenaltyTime;
        private static int[] fDriverNumPenalty;
        private static int[] fDriverNumPitStops;
        private static int[] fDriverLastLap;
        private static int[] fDriverGridPos;
        private static string[] fDriverStatus;
        private static int[] fDriverTyreChanged;
        /// <summary>
        /// Eight numbered tyre arrays, each paired with a history array.
        /// </summary>
        private static int[] fDriverTyres1, fDriverTyresHist1;
        private static int[] fDriverTyres2, fDriverTyresHist2;
        private static int[] fDriverTyres3, fDriverTyresHist3;
        private static int[] fDriverTyres4, fDriverTyresHist4;
        private static int[] fDriverTyres5, fDriverTyresHist5;
        private static int[] fDriverTyres6, fDriverTyresHist6;
        private static int[] fDriverTyres7, fDriverTyresHist7;
        private static int[] fDriverTyres8, fDriverTyresHist8;
        /// <summary>
        /// A 2-D change-lap table.
        /// </summary>
        private static int[,] fDriverTyreChangeLaps;
        /// <summary>
        /// Two brush arrays sized FinalSlots, like finalDriverPos.
        /// </summary>
        public static SolidColorBrush[] driverColor = new SolidColorBrush[FinalSlots];
        public static SolidColorBrush[] driverColorText = new SolidColorBrush[FinalSlots];
        /// <summary>
        /// An int selection.
        /// </summary>
        public static int finishSelectDriver;
        /// <summary>
        /// Enumerable.Repeat(true, 50).ToArray() starts all 50 entries true, while the Checked
        /// array below starts all false and the count starts at 0.
        /// </summary>
        public static bool[] infoRaceTrackDriverCheckBox = Enumerable.Repeat(true, _cntRaceDriverSession).ToArray(); // all drivers shown until the race track's selection says otherwise
        public static bool[] infoRaceTrackDriverChecked = new bool[_cntRaceDriverSession];
        public static int cnt_infoRaceTrackDriverChecked;

        /// <summary>
        /// A gen-2 collection count, such as GC.CollectionCount(2), only grows, so subtracting a
        /// stored value gives the collections since that value was stored.
        /// </summary>
        private static long _lastGcLogTicks;
        private static int _lastGen2Count;

        // Language tables
        public static string[,] langMainWindowMenu;
        /// <summary>
        /// Language tables, null until loaded.
        /// </summary>
        public static string[,] langOptions;
        public static string[,] langOptionsGameOverlay;
        public static string[,] langOptionsTabWindow;
        public static string[,] langOptionsDetails;
        public static string[,] langOptionsDatabase;
        public static string[,] langOptionsUDP;
        public static string[,] langOptionsMultiplayer;
        public static string[,] langOptionsUpdate;
        public static string[,] langOptionsAbout;
        public static string[,] langOptionsTabWindowStructure;
        public static string[,] langOptionsTabWindowRaceStrategy;
        public static string[,] langOptionsTabWindowMisc;
        public static string[,] langOptionsTabWindowVehicleStatus;
        public static string[,] langOptionsTabWindowRival;
        public static string[,] langOptionsTabWindowCareer;
        public static string[,] langOptionsTabWindowStatistics;
        public static string[,] langOptionsTabWindowRacePrep;
        public static string[,] langOptionsGeneralmWeather;
        public static string[,] langOptionsGameMechanics;
        public static string[,] langOptionsGameUnits;
        public static string[,] langOptionsRaceTrack;
        public static string[,] langOptionsVehicleStatus;

        // ERS rate calculation for older game versions
        private const double LegacyErsRateMinSampleSeconds = 0.05;
        /// <summary>
        /// Eight arrays of 50 slots keep, per car, the last deployed and recovered values, the tick
        /// of that sample, the derived rates, their maxima and whether a sample exists. A rise from
        /// 100,000 to 120,000 over 0.1 s is a rate of 200,000 per second.
        /// </summary>
        private const double LegacyErsRateResetSeconds = 2d;
        private static readonly double[] _legacyErsLastDeployed = new double[_cntRaceDriverSession];
        private static readonly double[] _legacyErsLastRecovered = new double[_cntRaceDriverSession];
        private static readonly long[] _legacyErsLastTicks = new long[_cntRaceDriverSession];
        private static readonly double[] _legacyErsDeployedRate = new double[_cntRaceDriverSession];
        private static readonly double[] _legacyErsRecoveredRate = new double[_cntRaceDriverSession];
        private static readonly double[] _legacyErsMaxDeployedRate = new double[_cntRaceDriverSession];
        private static readonly double[] _legacyErsMaxRecoveredRate = new double[_cntRaceDriverSession];
        private static readonly bool[] _legacyErsHasSample = new bool[_cntRaceDriverSession];

        // Overtake and battery display brushes and effects
        private static readonly Brush _overtakeUnavailableBrush;
        /// <summary>
        /// static readonly with no initializer, so these fields can be assigned only in a static
        /// constructor. Without one they stay null.
        /// </summary>
        private static readonly Brush _overtakeAvailableBrush;
        private static readonly Brush _overtakeActiveBrush;
        private static readonly Brush _overtakeBoostBrush;
        private static readonly Brush _overtakeMgukAvailableBrush;
        private static readonly Brush _overtakeMgukActiveBrush;
        private static readonly Brush _overtakeMgukDeployMode3Brush;
        private static readonly Brush _overtakeMgukBoostBrush;
        private static readonly System.Windows.Media.Effects.Effect _overtakeDeployMode3GlowEffect;
        private static readonly System.Windows.Media.Effects.Effect _overtakeBoostGlowEffect;
        private static readonly Brush _batteryUsedBrush;
        private static readonly Brush _batteryUnavailableBrush;
        private static readonly Brush _batteryCapBrush;
        private static readonly System.Windows.Media.Effects.Effect _batteryUsedGlowEffect;
        private static readonly System.Windows.Media.Effects.Effect _batteryUnavailableGlowEffect;
        private static readonly System.Windows.Media.Effects.Effect _batteryCapGlowEffect;

        // Main window controls
        internal System.Windows.Controls.Button BtnRaceTrack;
        /// <summary>
        /// Internal control fields, all assigned in InitializeComponent below.
        /// </summary>
        internal System.Windows.Controls.Button BtnBestLapTimings;
        internal System.Windows.Controls.Button BtnRaceTimingTable;
        internal System.Windows.Controls.Button BtnVehicleStatus;
        internal System.Windows.Controls.Button BtnTabWindow;
        internal System.Windows.Controls.Button BtnStreamWindow;
        internal System.Windows.Controls.Button BtnFinalClassification;
        internal System.Windows.Controls.Button BtnDatabase;
        internal System.Windows.Controls.Button BtnHallOfFame;
        internal System.Windows.Controls.Button BtnOptions;
        internal System.Windows.Controls.Button BtnLoadLayout;
        internal System.Windows.Controls.Button BtnReset;
        internal System.Windows.Controls.Button BtnSaveLayout;
        internal System.Windows.Controls.Label LbVersion;
        internal System.Windows.Controls.TextBlock TickerTextBlock;
        internal System.Windows.Controls.PasswordBox PwPassword;
        internal System.Windows.Controls.Label LbThreadStatus;
        internal System.Windows.Controls.Border card_ExpertTools;
        internal System.Windows.Controls.Button BtnMeasurementStart;
        internal System.Windows.Controls.Button BtnDebug;
        internal System.Windows.Controls.Button BtnHelp;
        internal System.Windows.Controls.Button BtnMeasurementStop;

        /// <summary>
        /// Builds 22 controls in code: 13 main buttons, four text controls, and four expert buttons
        /// wrapped in a Border. The 18 top-level elements go into one StackPanel that replaces the
        /// window Content. Setting Name in code does not register it in a WPF name scope, so
        /// FindName does not find these controls. No event handlers are attached here, so clicking
        /// any of these buttons does nothing.
        /// </summary>
        public void InitializeComponent()
        {
            BtnRaceTrack = new System.Windows.Controls.Button { Name = "BtnRaceTrack", Content = "Race Track" };
            BtnBestLapTimings = new System.Windows.Controls.Button { Name = "BtnBestLapTimings", Content = "Best Lap Timings" };
            BtnRaceTimingTable = new System.Windows.Controls.Button { Name = "BtnRaceTimingTable", Content = "Race Timing Table" };
            BtnVehicleStatus = new System.Windows.Controls.Button { Name = "BtnVehicleStatus", Content = "Vehicle Status" };
            BtnTabWindow = new System.Windows.Controls.Button { Name = "BtnTabWindow", Content = "Tab Window" };
            BtnStreamWindow = new System.Windows.Controls.Button { Name = "BtnStreamWindow", Content = "Stream Window" };
            BtnFinalClassification = new System.Windows.Controls.Button { Name = "BtnFinalClassification", Content = "Final Classification" };
            BtnDatabase = new System.Windows.Controls.Button { Name = "BtnDatabase", Content = "Database" };
            BtnHallOfFame = new System.Windows.Controls.Button { Name = "BtnHallOfFame", Content = "Hall of Fame" };
            BtnOptions = new System.Windows.Controls.Button { Name = "BtnOptions", Content = "Options" };
            BtnLoadLayout = new System.Windows.Controls.Button { Name = "BtnLoadLayout", Content = "Load Layout" };
            BtnReset = new System.Windows.Controls.Button { Name = "BtnReset", Content = "Reset" };
            BtnSaveLayout = new System.Windows.Controls.Button { Name = "BtnSaveLayout", Content = "Save Layout" };
            LbVersion = new System.Windows.Controls.Label { Name = "LbVersion" };
            TickerTextBlock = new System.Windows.Controls.TextBlock { Name = "TickerTextBlock" };
            PwPassword = new System.Windows.Controls.PasswordBox { Name = "PwPassword" };
            LbThreadStatus = new System.Windows.Controls.Label { Name = "LbThreadStatus" };
            BtnMeasurementStart = new System.Windows.Controls.Button { Name = "BtnMeasurementStart", Content = "Start Measurement" };
            BtnDebug = new System.Windows.Controls.Button { Name = "BtnDebug", Content = "Debug" };
            BtnHelp = new System.Windows.Controls.Button { Name = "BtnHelp", Content = "Help" };
            BtnMeasurementStop = new System.Windows.Controls.Button { Name = "BtnMeasurementStop", Content = "Stop Measurement" };

            var expertPanel = new System.Windows.Controls.StackPanel();
            expertPanel.Children.Add(BtnMeasurementStart);
            expertPanel.Children.Add(BtnDebug);
            expertPanel.Children.Add(BtnHelp);
            expertPanel.Children.Add(BtnMeasurementStop);
            card_ExpertTools = new System.Windows.Controls.Border { Name = "card_ExpertTools", Child = expertPanel };

            var root = new System.Windows.Controls.StackPanel();
            foreach (System.Windows.UIElement element in new System.Windows.UIElement[]
            {
                BtnRaceTrack, BtnBestLapTimings, BtnRaceTimingTable, BtnVehicleStatus, BtnTabWindow, BtnStreamWindow,
                BtnFinalClassification, BtnDatabase, BtnHallOfFame, BtnOptions, BtnLoadLayout, BtnReset, BtnSaveLayout,
                LbVersion, TickerTextBlock, PwPassword, LbThreadStatus, card_ExpertTools
            })
            {
                root.Children.Add(element);
            }
            Content = root;
        }
    } // end main window
} // eof
