/*
 * Keeps the telemetry windows current from shared static state that packet parsing fills in.
 * UpdateText runs once per parsed packet. It creates three timer-driven updaters on first use and
 * starts each one whose target windows are shown. It also throttles the tab, status and debug
 * refreshes to one per UpdateTextIntervalMs unless a trigger flag forces an earlier one. Each
 * updater ticks a DispatcherTimer on the UI thread, stops itself or skips the tick when there is
 * nothing to draw, and builds a snapshot from the arrays for its windows. Small static helpers
 * supply team colours, driver names and tyre colours to every snapshot builder.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using SkiaSharp;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Live refresh of the open windows. UpdateText runs after every parsed packet (Udp2020) and
    /// refreshes the tab window and the debug window; the three updaters refresh the overlay
    /// widgets, the dashboard / speedo and the track maps on timers of the UI thread, from
    /// snapshots of the telemetry state.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Clock for the throttle below. It starts with the window, so ElapsedMilliseconds counts
        /// from near 0.
        /// </summary>
        private readonly Stopwatch _updateTextWatch = Stopwatch.StartNew();
        /// <summary>
        /// Starting at -1000 makes the first call due at once: at now = 0, 0 - (-1000) = 1000,
        /// which is at least 200.
        /// </summary>
        private long _updateTextLastTabMs = -1000;
        /// <summary>Shortest time between two refreshes of the tab window and the debug window.</summary>
        private const int UpdateTextIntervalMs = 200;

        /// <summary>
        /// The null test comes first because a window may never have been created. A created but
        /// hidden window counts as closed, which is what lets the updaters stop themselves.
        /// </summary>
        private static bool IsOpen(Window w) => w != null && w.IsVisible;

        /// <summary>
        /// Refreshes the windows that are open for car <paramref name="playerIndex"/>: the tab
        /// window's strategy and vehicle status tabs and the debug window at most every
        /// UpdateTextIntervalMs (at once when a new lap or a table change is flagged), and starts
        /// the updaters of the overlay widgets, dashboard and track maps that are shown.
        /// </summary>
        private void UpdateText(byte playerIndex)
        {
            // Guards every m_car_data2[playerIndex] read below. An out-of-range index returns
            // before any updater is created or any trigger flag is cleared, so the flags survive
            // to the next valid call.
            if (playerIndex >= m_car_data2.Length)
                return;

            // Created once, on the first call that passes the index check, then reused. Keeping
            // the same instances matters because the IsRunning and IsAlive checks below read these
            // timers' state.
            dashboardOneUpdater ??= new DashboardOneUpdater(this);
            raceTrackUpdater ??= new RaceTrackUpdater(this);
            timingTowerUpdater ??= new Widget2TimingTowerUpdater(this);

            // Starts the timer only when it is stopped. RefreshNow stops it once both widgets are
            // closed, so reopening either one restarts it on the next packet. Start also rereads
            // pW2Update, so a changed interval only takes effect at a restart.
            if ((IsOpen(windowRace2) || IsOpen(windowRace3)) && !timingTowerUpdater.IsRunning)
                timingTowerUpdater.Start();
            // Same pattern for the 50 ms dashboard timer: any one of the three windows is enough
            // to start it, and its Refresh stops it when all three are closed.
            if ((IsOpen(windowRaceDashboardOne) || IsOpen(windowRaceSkiaSpeedo) || IsOpen(windowRace6)) && !dashboardOneUpdater.IsAlive)
                dashboardOneUpdater.Start();
            // Keyed on the saved map settings, not on window visibility. The updater's Refresh
            // checks each map window itself and does not stop its own timer.
            if ((pRaceTrack || pTabTrackMap || pWidget5) && !raceTrackUpdater.IsRunning)
                raceTrackUpdater.Start();
            // A trigger forces an immediate tower rebuild instead of waiting for the next tick.
            // Both flags are then cleared whether or not a widget is open, so one trigger causes
            // at most one forced refresh.
            if (triggerButton || triggerRaceTable)
                timingTowerUpdater.RefreshNow();
            triggerButton = false;
            triggerRaceTable = false;
            SelectTabCycle(); // the wheel's tab button (Udp2020 sets triggerButton2) switches the tab window's tab

            // Due when 200 ms have passed since the last tab refresh, or when a new-lap or table
            // flag forces it. Example: last refresh at 1000 ms; a packet at 1150 gives 150 < 200
            // and, with no flag, returns; a packet at 1210 is due.
            long now = _updateTextWatch.ElapsedMilliseconds;
            bool due = now - _updateTextLastTabMs >= UpdateTextIntervalMs || triggerTabTable || triggerNewLapAllpTab;
            // Returning here also skips the stats, best-lap and debug windows, so all of them
            // follow the same throttle as the tab window.
            if (!due)
                return;
            // Stamped before the work, so a forced refresh also restarts the 200 ms interval.
            _updateTextLastTabMs = now;
            if (IsOpen(windowTab) || IsOpen(windowRaceTimingTable))
                UpdateRaceTimingTable(); // race live-timing rows of the tab window and the race timing table

            // Read once and passed as both lap arguments of the status overload below.
            int lapNum = m_car_data2[playerIndex].m_currentLapNum;
            bool tabShown = IsOpen(windowTab);
            bool bestLapShown = pBestLapTimings && IsOpen(windowBestLapTimings), statusShown = pVehicleStatus && IsOpen(windowVehicleStatus); // the flags are saved settings: the window may not exist
            if (windowTab != null && (tabShown || bestLapShown || statusShown)) // those two windows show what the tab computes, also while it is hidden
            {
                // The two out values are discarded; only the call's effect on the strategy tab is
                // used here.
                if (tabShown && (displayTabCycle == TABWINDOWSTRATEGY || pTabStrategy || pTabRStrategy)) // the tab shown (tab clicks and F2 set displayTabCycle)
                    TabWindowStatus(playerIndex, out string _, out int _);
                if ((tabShown && (displayTabCycle == TABWINDOWSTATUS || pTabVehicleStatus || pTabRVehicleStatus)) || statusShown)
                {
                    // Computed first because the status overload takes both forecast values as
                    // arguments.
                    TyreForecast(playerIndex, out double tyreToGo, out double tyreWearToGo);
                    TabWindowStatus(playerIndex, lapNum, tyreToGo, tyreWearToGo, lapNum, m_playerCarIndex);
                    if (statusShown)
                    {
                        // Order matters: the status and setup values are computed into windowTab
                        // before ShowValues reads them from windowTab, so the vehicle status
                        // window shows this refresh and not the previous one.
                        UpdateWindowTabSetup(m_playerCarIndex); // the setup tab's values, as its tab click shows them
                        windowVehicleStatus.ShowValues(windowTab);
                    }
                }
                // Only checked on a due refresh with windowTab present. Otherwise the flag stays
                // set until such a refresh comes, and both completion flags are cleared together.
                if (triggerQLapTime) // a lap was completed some packets ago: best laps, top speeds, statistics
                {
                    windowTab.UpdateTab();
                    triggerQLapTime = false;
                    triggerQLapTimeStage1 = false;
                }
                if (triggerNewLapTimeRival) // the rival completed a lap, or another rival was picked
                {
                    windowTab.UpdateTabRival(playerIndex);
                    triggerNewLapTimeRival = false;
                }
            }
            triggerTabTable = false; // cleared whatever window is open, else every packet is due
            triggerNewLapAllpTab = false;
            // The flag is cleared only when the stats window is open and windowTab exists. If not,
            // it stays set and the next due refresh with the stats window open handles the lap.
            if (triggerNewLap && IsOpen(windowStats) && windowTab != null) // the driver the stats window shows completed a lap
            {
                triggerNewLap = false;
                windowTab.UpdateStats(statsDriverIdx);
            }
            if (bestLapShown) // the tab's best-lap rows (UpdateTab), the session time left and the cars not in pit or garage (inPit, counted by Udp2020)
            {
                // Shares the tab's item source rather than copying rows. With no windowTab the
                // source becomes null and the list shows nothing.
                windowBestLapTimings.LstBestLapTimings.ItemsSource = windowTab?.lst_BestLapTimings.ItemsSource;
                // Negative time left is clamped to 0. Example: 3725 s left gives "1:02:05".
                windowBestLapTimings.LbSessionTimeLeft.Content = langOptionsTabWindowMisc[1, pLanguage] + ": " + TimeSpan.FromSeconds(Math.Max((int)m_sessionTimeLeft, 0)).ToString(@"h\:mm\:ss");
                // Cars on track = counted cars minus inPit. Example: 20 counted with 3 in pit or
                // garage shows 17.
                windowBestLapTimings.LbCarsOnTrack.Content = langOptionsTabWindowMisc[3, pLanguage] + ": " + (m_num_cars_calc - inPit);
            }
            // Gets the same throttle as the tab window, so it updates at most about five times a
            // second.
            if (IsOpen(windowDebug))
                DebugWindowUpdate(playerIndex, m_driverFront, m_driverBehind, m_car_data2[playerIndex].m_sector);
        }

        /// <summary>
        /// Laps the tyres of car <paramref name="carIndex"/> can still run before the worst wear
        /// reaches the tab window's wear threshold (tyreThresTabWindow, %), at the wear of the last
        /// lap; and the wear left until that threshold. Negative when the threshold is passed,
        /// 0 when there is no wear per lap yet.
        /// </summary>
        private static void TyreForecast(int carIndex, out double tyreToGo, out double tyreWearToGo)
        {
            // Takes the highest of the status packet's worst-wear value and the four damage-packet
            // tyre wears. Example: tyres at 20, 25, 31 and 28 with a worst value of 30 gives 31.
            double wear = Math.Max(m_car_data7[carIndex].m_tyreWearWorst,
                Math.Max(Math.Max(m_car_data10[carIndex].m_tyresWear1, m_car_data10[carIndex].m_tyresWear2), Math.Max(m_car_data10[carIndex].m_tyresWear3, m_car_data10[carIndex].m_tyresWear4)));
            // Wear per lap from the last completed lap. It is 0 until a lap has been measured.
            double perLap = m_car_data10[carIndex].tyreWearLastLap;
            tyreWearToGo = tyreThresTabWindow - wear;
            // Example: threshold 70, wear 31 and 2.6 per lap give 39 wear to go and 15 laps. With
            // no per-lap wear, the laps value is -1 once the threshold is passed and 0 before it.
            tyreToGo = perLap > 0 ? tyreWearToGo / perLap : (tyreWearToGo < 0 ? -1 : 0);
        }

        /// <summary>
        /// Falls back to gray when the colour table is missing, the team id is out of range or the
        /// entry is null, so unknown teams draw in gray instead of throwing.
        /// </summary>
        private static void TeamRgb(int teamId, out byte r, out byte g, out byte b)
        {
            // Gray is the default that survives any failed lookup below.
            Color c = Colors.Gray;
            if (teamColorsArray != null && teamId >= 0 && teamId < teamColorsArray.Length && teamColorsArray[teamId] != null)
                c = teamColorsArray[teamId].Color;
            r = c.R; g = c.G; b = c.B;
        }

        private static string DriverNameOf(int carIndex)
        {
            // Prefers the name table entry for the car's driver id, then the packet's name, then
            // an empty string, so callers never get null.
            int id = m_car_data4[carIndex].m_driverId;
            string name = driverName != null && id < driverName.Length ? driverName[id] : null;
            return string.IsNullOrEmpty(name) ? (m_car_data4[carIndex].m_name ?? string.Empty) : name;
        }

        private static string DriverAbbrOf(int carIndex)
        {
            // Uses the abbreviation table first. If that gives nothing, it takes the first three
            // letters of the resolved name in upper case, for example "Alpha" becomes "ALP". A
            // shorter name is upper-cased whole, and an empty name gives an empty abbreviation.
            int id = m_car_data4[carIndex].m_driverId;
            string abbr = driverAbr != null && id < driverAbr.Length ? driverAbr[id] : null;
            if (string.IsNullOrEmpty(abbr))
            {
                string name = DriverNameOf(carIndex);
                abbr = name.Length > 3 ? name.Substring(0, 3).ToUpperInvariant() : name.ToUpperInvariant();
            }
            return abbr;
        }

        /// <summary>
        /// Takes the larger of the counted cars and the packet's car count, capped at 22. Example:
        /// 20 and 22 give 22; 24 gives 22.
        /// </summary>
        private static int NumCarsShown() => Math.Min(Math.Max((int)m_num_cars_calc, (int)m_numCars), 22);

        private static SKColor TyreColor(int visualCompound)
        {
            // Groups several compound codes per colour. Any code not listed draws gray.
            switch (visualCompound)
            {
                case 16: case 11: case 12: return new SKColor(230, 40, 40);   // soft
                case 17: case 9: case 13: return new SKColor(245, 210, 30);   // medium
                case 18: case 19: case 20: case 14: return SKColors.WhiteSmoke; // hard
                case 7: return new SKColor(60, 190, 70);                      // inter
                case 8: case 10: case 15: return new SKColor(40, 120, 230);   // wet
                default: return SKColors.Gray;
            }
        }

        private static string TyreName(int visualCompound)
        {
            // Uses the name table entry when the code indexes it; otherwise the raw code is shown
            // as text.
            return mTyre != null && visualCompound >= 0 && visualCompound < mTyre.Length ? mTyre[visualCompound] : visualCompound.ToString();
        }

        // ------------------------------------------------------------------ timing tower (widgets 2 and 3)

        /// <summary>One driver row of the timing tower, ordered by position.</summary>
        public struct DriverRowData
        {
            public int Position;
            public string Name;
            public string NameAbbr;
            public int TeamId;
            public byte TeamColorR, TeamColorG, TeamColorB;
            public bool IsPlayer;
            public bool IsTeammate;
            public bool IsFastestLap;
            public int PitStatus;
            public int DriverStatus;
            public int ResultStatus;
            public int Penalties;
            public int NumPitStops;
            public int NumDriveThroughPens;
            public int NumStopGoPens;
            public int TyreCompound;
            public string TyreInfoText;
            public string GapText;
            public string IntervalText;
            public bool HasLastLapDelta;
            public double LastLapDeltaToPlayer;
            /// <summary>
            /// Grid position minus current position, so a positive value means places gained since
            /// the start. It is 0 when the grid position is not known.
            /// </summary>
            public int PosChangeFromGrid;
            /// <summary>
            /// Direction of the most recent position change, copied from the per-car memory and not
            /// from this packet alone.
            /// </summary>
            public bool PosChangeGained;
            /// <summary>Stopwatch timestamp of the last position change; 0 = none.</summary>
            public long PosChangeTimestamp;
        }

        /// <summary>One line of widget 3's highlights (fastest lap, best sectors).</summary>
        public struct Widget3HighlightRowData
        {
            public string Label;
            public string Value;
            public string DriverName;
            public byte TeamColorR, TeamColorG, TeamColorB;
        }

        /// <summary>One of the player's laps in widget 2's lap times view.</summary>
        public struct LapTimeRowData
        {
            public string LapText;
            public string TimeText;
            public bool Invalid;
            public SKColor TyreColor;
            public string TyreText;
            public string WearText;
            public string SpeedText;
        }

        /// <summary>What widgets 2 and 3 draw, taken at one moment.</summary>
        public struct TimingTowerSnapshot
        {
            public int DisplayCycle;
            public byte NumCars;
            public int SafetyCarStatus;
            public bool IsRace, IsQ1, IsQ2;
            /// <summary>
            /// Lap count in a race, session time left in other sessions.
            /// </summary>
            public string LapOrTimeText;
            public DriverRowData[] Drivers;
            /// <summary>
            /// Always ten slots; only the first LapTimesCount entries are filled.
            /// </summary>
            public LapTimeRowData[] LapTimesRows;
            public int LapTimesCount;

            public string Widget3ClockText;
            public string Widget3PlayerPositionText;
            public string Widget3PersonalDriverName;
            public string Widget3LastLapText;
            public string Widget3PersonalBestLapText;
            public string Widget3LapDeltaText;
            /// <summary>
            /// Sign of last lap minus best lap: 1 slower, -1 faster, 0 when equal or when either
            /// time is missing.
            /// </summary>
            public int Widget3LapDeltaState;
            public string Widget3DeltaFrontLabel, Widget3DeltaFrontText;
            /// <summary>
            /// -1 when the gap to the car ahead shrank since the previous snapshot, 1 when it grew.
            /// </summary>
            public int Widget3DeltaFrontState;
            public string Widget3DeltaBehindLabel, Widget3DeltaBehindText;
            /// <summary>
            /// -1 when the gap to the car behind grew since the previous snapshot, 1 when it
            /// shrank, so -1 is the favourable direction in both.
            /// </summary>
            public int Widget3DeltaBehindState;
            public string Widget3WeatherText;
            /// <summary>
            /// Four entries; -1 where there is no forecast sample.
            /// </summary>
            public int[] Widget3WeatherForecast;
            public Widget3HighlightRowData[] Widget3Highlights;
        }

        /// <summary>
        /// Per-car memory that lasts across snapshots, indexed by car index. A 0 means no position
        /// has been seen yet for that car.
        /// </summary>
        private static readonly byte[] _towerLastPosition = new byte[_cntRaceDriver];
        /// <summary>
        /// Stopwatch.GetTimestamp ticks of each car's last position change, not milliseconds; 0
        /// until the first change.
        /// </summary>
        private static readonly long[] _towerPosChangeTs = new long[_cntRaceDriver];
        private static readonly bool[] _towerPosGained = new bool[_cntRaceDriver];
        /// <summary>
        /// Previous gaps, used for the trend signs. There is one value each, not one per car, so
        /// when the car ahead changes, the new gap is compared with the old car's gap.
        /// </summary>
        private static double _towerFrontDeltaOld, _towerBehindDeltaOld;

        /// <summary>
        /// Builds one tower snapshot for RefreshNow. It also updates the static position memory and
        /// the stored gaps, so every call, forced or timed, moves the baseline the next trend is
        /// measured against.
        /// </summary>
        private TimingTowerSnapshot BuildTimingTowerSnapshot()
        {
            int n = NumCarsShown();
            int player = m_playerCarIndex;
            var snap = new TimingTowerSnapshot
            {
                DisplayCycle = displayCycle,
                NumCars = (byte)n,
                SafetyCarStatus = m_safetyCarStatus,
                IsRace = m_sessionTypeR,
                IsQ1 = m_sessionType == 5 || m_sessionType == 10,
                IsQ2 = m_sessionType == 6 || m_sessionType == 11,
                Drivers = new DriverRowData[n],
            };
            // Race example: lap 12 of 57 shows "LAP 12/57". The lap is held to at least 1, so a
            // lap number of 0 shows 1. In other sessions, 754 s left shows "12:34".
            snap.LapOrTimeText = m_sessionTypeR
                ? $"LAP {Math.Max((int)m_car_data2[player].m_currentLapNum, 1)}/{m_totalLaps}"
                : TimeSpan.FromSeconds(Math.Max((int)m_sessionTimeLeft, 0)).ToString(@"m\:ss");

            int playerTeam = m_car_data4[player].m_teamId;
            float playerLast = m_car_data2[player].m_lastLapTime;
            int rows = 0;
            // Walks positions 1 to n through m_Platz, which maps position to car index. Entries
            // whose car does not report that position are skipped, so a mismatched table leaves a
            // missing row instead of a duplicate. That is why rows can end below n.
            for (int pos = 1; pos <= n && pos < m_Platz.Length; pos++)
            {
                int i = m_Platz[pos];
                if (i < 0 || i >= m_car_data2.Length || m_car_data2[i].m_carPosition != pos)
                    continue;
                // A ref into the array, so the lap data struct is read in place without a copy.
                ref LapData lap = ref m_car_data2[i];
                var row = new DriverRowData
                {
                    Position = pos,
                    Name = DriverNameOf(i),
                    NameAbbr = DriverAbbrOf(i),
                    TeamId = m_car_data4[i].m_teamId,
                    IsPlayer = i == player,
                    IsTeammate = i != player && m_car_data4[i].m_teamId == playerTeam,
                    IsFastestLap = i == m_bestLap_DriverIndex,
                    PitStatus = lap.m_pitStatus,
                    DriverStatus = lap.m_driverStatus,
                    ResultStatus = lap.m_resultStatus,
                    Penalties = lap.m_penalties,
                    NumPitStops = lap.m_AnzahlPit,
                    TyreCompound = m_car_data7[i].m_tyreVisualCompound,
                    TyreInfoText = Math.Max(Math.Max(m_car_data10[i].m_tyresWear1, m_car_data10[i].m_tyresWear2), Math.Max(m_car_data10[i].m_tyresWear3, m_car_data10[i].m_tyresWear4)).ToString("0") + "%",
                    PosChangeFromGrid = lap.m_gridPosition > 0 ? lap.m_gridPosition - pos : 0,
                };
                // Fills the three colour bytes through out arguments straight into the row's
                // fields.
                TeamRgb(row.TeamId, out row.TeamColorR, out row.TeamColorG, out row.TeamColorB);

                if (m_sessionTypeR)
                {
                    // Race gap is the car's delta to the leader. The interval subtracts the delta
                    // of the car one position ahead. Example: 12.4 and 10.1 give an interval of
                    // 2.3. With no valid car ahead, the interval repeats the gap.
                    row.GapText = pos == 1 ? "Leader" : timeFormatDelta(lap.m_driverFirstDelta);
                    int ahead = pos > 1 ? m_Platz[pos - 1] : -1;
                    row.IntervalText = ahead >= 0 && ahead < m_car_data2.Length ? timeFormatDelta(lap.m_driverFirstDelta - m_car_data2[ahead].m_driverFirstDelta) : row.GapText;
                }
                else
                {
                    // Outside races, best-lap times outside (0, 999) count as no time and show
                    // empty. The leader shows its own lap time; every other car shows its
                    // difference to temp_FastestLapTime.
                    bool hasTime = lap.m_bestLapTime > 0 && lap.m_bestLapTime < 999;
                    row.GapText = !hasTime ? "" : pos == 1 ? timeFormat(lap.m_bestLapTime) : timeFormatDelta(lap.m_bestLapTime - temp_FastestLapTime);
                    row.IntervalText = row.GapText;
                }
                // Only for other cars, and only when both last laps are in range. Example: 91.2
                // against the player's 90.8 gives +0.4.
                row.HasLastLapDelta = i != player && lap.m_lastLapTime > 0 && lap.m_lastLapTime < 999 && playerLast > 0 && playerLast < 999;
                row.LastLapDeltaToPlayer = row.HasLastLapDelta ? lap.m_lastLapTime - playerLast : 0;

                // A change is recorded only when an earlier position is known, so the first
                // sighting just stores the position. Example: stored 5, now 3, so gained is true
                // and the timestamp is taken now.
                if (_towerLastPosition[i] != 0 && _towerLastPosition[i] != pos)
                {
                    _towerPosGained[i] = pos < _towerLastPosition[i];
                    _towerPosChangeTs[i] = Stopwatch.GetTimestamp();
                }
                // Stored as a byte; positions are at most 22 here.
                _towerLastPosition[i] = (byte)pos;
                row.PosChangeGained = _towerPosGained[i];
                row.PosChangeTimestamp = _towerPosChangeTs[i];
                snap.Drivers[rows++] = row;
            }
            // Shrinks the array so Drivers.Length equals the rows actually filled.
            if (rows < n)
                Array.Resize(ref snap.Drivers, rows);

            // the player's laps, newest first
            int d = m_DriverId[player];
            // Clamped so the loop never indexes past the lap columns of the per-driver tables.
            int lastLap = Math.Min((int)m_car_data2[player].m_car_data_lap_old, data_lapTime.GetLength(1) - 1);
            var lapRows = new LapTimeRowData[10];
            int count = 0;
            // Goes from the newest lap down to lap 1, collecting at most ten laps and skipping
            // laps with no time. A driver id outside the table produces no rows.
            for (int l = lastLap; l >= 1 && count < lapRows.Length && d >= 0 && d < data_lapTime.GetLength(0); l--)
            {
                if (data_lapTime[d, l] <= 0) continue;
                lapRows[count++] = new LapTimeRowData
                {
                    LapText = "L" + l,
                    TimeText = timeFormat(data_lapTime[d, l]),
                    Invalid = data_invalid[d, l] == 1,
                    TyreColor = TyreColor(data_tyres[d, l]),
                    TyreText = TyreName(data_tyres[d, l]),
                    WearText = data_tyresWear[d, l].ToString("0") + "%",
                    SpeedText = data_topSpeed[d, l].ToString("0"),
                };
            }
            snap.LapTimesRows = lapRows;
            snap.LapTimesCount = count;

            // widget 3
            ref LapData me = ref m_car_data2[player];
            // A pClockOnType of 1 shows the wall clock; any other value shows the session time as
            // h:mm:ss, held at 0 or above.
            snap.Widget3ClockText = pClockOnType == 1
                ? DateTime.Now.ToString("HH:mm:ss")
                : TimeSpan.FromSeconds(Math.Max(m_sessionTime, 0)).ToString(@"h\:mm\:ss");
            // The total is the shown car count n, so it matches the tower's row limit.
            snap.Widget3PlayerPositionText = $"P{me.m_carPosition}/{n}";
            snap.Widget3PersonalDriverName = DriverNameOf(player);
            snap.Widget3LastLapText = me.m_lastLapTime > 0 && me.m_lastLapTime < 999 ? timeFormat(me.m_lastLapTime) : "-";
            snap.Widget3PersonalBestLapText = me.m_bestLapTime > 0 && me.m_bestLapTime < 999 ? timeFormat(me.m_bestLapTime) : "-";
            // 0 when either time is missing. Example: last 92.3 and best 91.8 give +0.5 and state
            // 1.
            double lapDelta = me.m_lastLapTime > 0 && me.m_lastLapTime < 999 && me.m_bestLapTime > 0 && me.m_bestLapTime < 999 ? me.m_lastLapTime - me.m_bestLapTime : 0;
            snap.Widget3LapDeltaText = timeFormatDelta(lapDelta);
            snap.Widget3LapDeltaState = Math.Sign(lapDelta);

            int front = m_driverFront, behind = m_driverBehind;
            if (front >= 0 && front < m_car_data2.Length)
            {
                // Both gaps come from the delta-to-leader values. Example: player 8.5 and car
                // ahead 6.0 give 2.5; a stored 2.8 makes the state -1.
                double gap = me.m_driverFirstDelta - m_car_data2[front].m_driverFirstDelta;
                snap.Widget3DeltaFrontLabel = $"AHEAD [{DriverAbbrOf(front)}]";
                snap.Widget3DeltaFrontText = timeFormatDelta(gap);
                snap.Widget3DeltaFrontState = Math.Sign(gap - _towerFrontDeltaOld); // shrinking gap: green
                _towerFrontDeltaOld = gap;
            }
            else
            {
                snap.Widget3DeltaFrontLabel = "AHEAD";
                snap.Widget3DeltaFrontText = "-";
            }
            if (behind >= 0 && behind < m_car_data2.Length)
            {
                // Example: car behind 10.0 and player 8.5 give 1.5; a stored 1.2 gives sign(1.2 -
                // 1.5) = -1.
                double gap = m_car_data2[behind].m_driverFirstDelta - me.m_driverFirstDelta;
                snap.Widget3DeltaBehindLabel = $"BEHIND [{DriverAbbrOf(behind)}]";
                snap.Widget3DeltaBehindText = timeFormatDelta(gap);
                snap.Widget3DeltaBehindState = Math.Sign(_towerBehindDeltaOld - gap); // growing gap: green
                _towerBehindDeltaOld = gap;
            }
            else
            {
                snap.Widget3DeltaBehindLabel = "BEHIND";
                snap.Widget3DeltaBehindText = "-";
            }

            // Shows the raw weather number when the language table is missing or either index
            // falls outside it.
            snap.Widget3WeatherText = langOptionsGeneralmWeather != null && m_weather < langOptionsGeneralmWeather.GetLength(0) && pLanguage < langOptionsGeneralmWeather.GetLength(1)
                ? langOptionsGeneralmWeather[m_weather, pLanguage] : m_weather.ToString();
            snap.Widget3WeatherForecast = WeatherForecastNext(4);

            // Four fixed rows. The fastest lap passes a car index for its team colour; sector
            // bests only have driver ids and take the team from m_teamID.
            var highlights = new Widget3HighlightRowData[4];
            // An out-of-range car index gives driver id -1, and Highlight then finds no team and
            // uses gray.
            highlights[0] = Highlight("FASTEST LAP", temp_FastestLapTime, m_bestLap_DriverIndex < m_car_data4.Length ? m_car_data4[m_bestLap_DriverIndex].m_driverId : -1, m_bestLap_DriverIndex, true);
            highlights[1] = Highlight("BEST S1", temp_verybestS1R, m_bestS1_DriverID, -1, false);
            highlights[2] = Highlight("BEST S2", temp_verybestS2R, m_bestS2_DriverID, -1, false);
            highlights[3] = Highlight("BEST S3", temp_verybestS3R, m_bestS3_DriverID, -1, false);
            snap.Widget3Highlights = highlights;
            return snap;
        }

        /// <summary>
        /// Value stays "-" unless the time is in (0, 999). Lap times use timeFormat, sectors three
        /// decimals, for example 28.456. The team comes from the car index when valid, else from
        /// the driver id's team, else -1, which gives gray.
        /// </summary>
        private static Widget3HighlightRowData Highlight(string label, double time, int driverId, int carIndex, bool lapTime)
        {
            var h = new Widget3HighlightRowData { Label = label, Value = "-", DriverName = "" };
            if (time > 0 && time < 999)
                h.Value = lapTime ? timeFormat(time) : time.ToString("0.000");
            if (driverId >= 0 && driverName != null && driverId < driverName.Length)
                h.DriverName = driverName[driverId] ?? "";
            int teamId = carIndex >= 0 && carIndex < m_car_data4.Length ? m_car_data4[carIndex].m_teamId
                : driverId >= 0 && driverId < m_teamID.Length ? m_teamID[driverId] : -1;
            TeamRgb(teamId, out h.TeamColorR, out h.TeamColorG, out h.TeamColorB);
            return h;
        }

        /// <summary>The weather of the next <paramref name="count"/> forecast samples of the current session (-1 where there is none).</summary>
        private static int[] WeatherForecastNext(int count)
        {
            // Always returns count entries, with -1 beyond the sample count or the array length.
            var result = new int[count];
            for (int k = 0; k < count; k++)
                result[k] = k < m_numWeatherForecastSamples && k < m_weatherForecastSample.Length ? m_weatherForecastSample[k].m_weather : -1;
            return result;
        }

        /// <summary>
        /// Refreshes the timing tower (widget 2) and widget 3 every pW2Update milliseconds
        /// (500 when not set) while one of them is open.
        /// </summary>
        public sealed class Widget2TimingTowerUpdater
        {
            /// <summary>
            /// Kept because BuildTimingTowerSnapshot is an instance method.
            /// </summary>
            private readonly MainWindow _owner;
            private readonly DispatcherTimer _timer;

            public Widget2TimingTowerUpdater(MainWindow owner)
            {
                _owner = owner;
                // Background priority lets input and rendering go first; the timer ticks on the
                // owner's UI dispatcher.
                _timer = new DispatcherTimer(DispatcherPriority.Background, owner.Dispatcher);
                // Timer ticks and forced refreshes from UpdateText go through the same RefreshNow
                // path.
                _timer.Tick += (s, e) => RefreshNow();
            }

            public bool IsRunning => _timer.IsEnabled;

            public void Start()
            {
                // The interval is read at each Start. Example: pW2Update 0 gives 500 ms, and 250
                // gives 250 ms.
                _timer.Interval = TimeSpan.FromMilliseconds(pW2Update > 0 ? pW2Update : 500);
                _timer.Start();
            }

            public void Stop() => _timer.Stop();

            /// <summary>
            /// Stops itself once both widgets are closed. Otherwise it builds one snapshot and
            /// hands the same one to whichever widgets are open, and widget 3 also gets the clock
            /// text.
            /// </summary>
            public void RefreshNow()
            {
                bool w2 = IsOpen(windowRace2), w3 = IsOpen(windowRace3);
                if (!w2 && !w3)
                {
                    Stop();
                    return;
                }
                TimingTowerSnapshot snap = _owner.BuildTimingTowerSnapshot();
                if (w2) windowRace2.UpdateTimingTower(snap);
                if (w3)
                {
                    windowRace3.UpdateTimingTower(snap);
                    windowRace3.UpdateClock(snap.Widget3ClockText);
                }
            }
        }

        // ------------------------------------------------------------------ dashboard, speedo, widget 6

        /// <summary>
        /// Refreshes the dashboard (DashboardOne), the speedo (SkiaSpeedo) and the ERS widget
        /// (Widget6) of the player's car every 50 ms while one of them is open.
        /// </summary>
        public sealed class DashboardOneUpdater
        {
            /// <summary>
            /// No owner is kept; every refresh reads the static telemetry arrays directly.
            /// </summary>
            private readonly DispatcherTimer _timer;
            /// <summary>
            /// -1 cannot match a packet count, so the first tick after creation always draws.
            /// </summary>
            private long _lastCounterUDP = -1;

            public DashboardOneUpdater(MainWindow owner)
            {
                // 50 ms gives up to 20 refreshes a second, fewer when packets arrive more slowly.
                _timer = new DispatcherTimer(DispatcherPriority.Background, owner.Dispatcher) { Interval = TimeSpan.FromMilliseconds(50) };
                _timer.Tick += (s, e) => Refresh();
            }

            /// <summary>True while the refresh runs.</summary>
            public bool IsAlive => _timer.IsEnabled;

            public void Start() => _timer.Start();

            public void Stop() => _timer.Stop();

            private void Refresh()
            {
                bool dash = IsOpen(windowRaceDashboardOne), speedo = IsOpen(windowRaceSkiaSpeedo), w6 = IsOpen(windowRace6);
                if (!dash && !speedo && !w6)
                {
                    Stop();
                    return;
                }
                // Skips the tick when no packet arrived since the last draw, so a slower packet
                // rate does not redraw the same data.
                if (counterUDP == _lastCounterUDP)
                    return; // no new packet
                _lastCounterUDP = counterUDP;
                int i = m_playerCarIndex;
                // Each window gets its own snapshot, built only when that window is open.
                if (speedo) windowRaceSkiaSpeedo.UpdateSpeedo(BuildSpeedoSnapshot(i));
                if (w6) windowRace6.UpdateSnapshot(BuildWidget6Snapshot(i));
                if (dash) UpdateDashboardOne(i);
            }

            /// <summary>
            /// Rounds to a whole number: 42.6 becomes "43%".
            /// </summary>
            private static string Pct(double v) => v.ToString("0") + "%";

            private static void UpdateDashboardOne(int i)
            {
                ref CarStatusData st = ref m_car_data7[i];
                ref CarTelemetryData tel = ref m_car_data6[i];
                // The text is "SC" for 1, "VSC" for 2 and "GREEN" otherwise; the colour is lime
                // only for status 0.
                string track = m_safetyCarStatus == 1 ? "SC" : m_safetyCarStatus == 2 ? "VSC" : "GREEN";
                SKColor trackColor = m_safetyCarStatus == 0 ? SKColors.LimeGreen : SKColors.Gold;
                // Pit status is checked before the limiter, so a car in the pit lane shows "PIT"
                // even with the limiter on.
                string pit = m_car_data2[i].m_pitStatus == 1 ? "PIT" : m_car_data2[i].m_pitStatus == 2 ? "PIT AREA" : st.m_pitLimiterStatus == 1 ? "LIMITER" : "";
                // An open DRS takes precedence over DRS merely being allowed.
                string drs = tel.m_drs == 1 ? "DRS ON" : st.m_drsAllowed == 1 ? "DRS" : "";
                SKColor drsColor = tel.m_drs == 1 ? SKColors.LimeGreen : st.m_drsAllowed == 1 ? SKColors.Gold : SKColors.Gray;
                // Store as a percent of a full store. Example: 2,000,000 J gives 50.
                float ers = (float)(st.m_ersStoreEnergy / ErsStoreMaxJ * 100);
                string gForces = $"{m_car_data0[i].m_gForceLateral:0.0} / {m_car_data0[i].m_gForceLongitudinal:0.0} G";
                windowRaceDashboardOne.UpdateDashboard(track, trackColor, FuelMixName(st.m_fuelMix), SKColors.White, pit, SKColors.LightSkyBlue,
                    drs, drsColor, ErsModeName(st.m_ersDeployMode), SKColors.Gold, tel.m_throttle, tel.m_brake, ers, st.m_fuelInTank,
                    SpeedText(tel.m_speed), tel.m_gear_w ?? tel.m_gear.ToString(), gForces);
                // The best-lap deploy and recover rates feed the diagram.
                var rates = GetLegacyErsRates(i);
                windowRaceDashboardOne.UpdateDiagram((int)tel.m_throttle, (int)tel.m_brake, (int)tel.m_steer, (int)ers,
                    new Point(m_car_data0[i].m_gForceLateral, m_car_data0[i].m_gForceLongitudinal), rates.DeployRateBestLapW, rates.RecoverRateBestLapW);
            }

            /// <summary>Energy the ERS store holds when full, in joules.</summary>
            private const double ErsStoreMaxJ = 4000000.0;

            /// <summary>
            /// Unknown mix codes show as their number.
            /// </summary>
            private static string FuelMixName(byte mix) => mix switch { 0 => "LEAN", 1 => "STANDARD", 2 => "RICH", 3 => "MAX", _ => mix.ToString() };
            private static string ErsModeName(byte mode) => mode switch { 0 => "NONE", 1 => "MEDIUM", 2 => "HOTLAP", 3 => "OVERTAKE", _ => mode.ToString() };
            /// <summary>
            /// Any pSpeed other than 1 converts with mph_factor and rounds to a whole number.
            /// </summary>
            private static string SpeedText(short kph) => pSpeed == 1 ? kph.ToString() : (kph * mph_factor).ToString("0"); // pSpeed 1: km/h

            /// <summary>What the speedo draws.</summary>
            public sealed class SpeedoSnapshot
            {
                /// <summary>
                /// A class, not a struct, so the speedo receives a reference to this one instance.
                /// </summary>
                public double SpeedRawKph; public string SpeedText; public string SpeedUnit;
                public float Rpm; public string RpmText; public byte RevLightsPercent; public string Gear;
                public double Throttle; public double Brake;
                public bool PitLimiterActive; public bool ShowDrs; public string DrsText; public SKColor DrsColor;
                public string OdometerText; public string TopSpeedText; public string LapText; public string DebugText;
                public string FuelMixText; public double FuelFraction; public string FuelInTankText; public string ExtraFuelText;
                public string ErsModeText; public bool ErsBoostActive; public string ErsStorePercentText; public string ErsStoreMjText;
                public string ErsDeployedText; public string ErsHarvestText; public string ErsDeployRateText; public string ErsRecoverRateText;
                public int[] WeatherForecast; public string RainText; public string TrackTempText; public string AirTempText;
                public int TyreFlTemp, TyreFrTemp, TyreRlTemp, TyreRrTemp;
                public string TyreFlText, TyreFrText, TyreRlText, TyreRrText;
                public int TyreFlWear, TyreFrWear, TyreRlWear, TyreRrWear;
                public string TyreFlWearText, TyreFrWearText, TyreRlWearText, TyreRrWearText;
                public int EngineTemperature; public string EngineTempText; public string DiffText; public string BrakeBiasText;
                public int FrontLeftWingDamage, FrontRightWingDamage, RearWingDamage;
                public string FrontLeftWingText, FrontRightWingText, RearWingText;
            }

            /// <summary>
            /// Builds everything the speedo draws for car i in one pass, reading the status,
            /// telemetry, damage and lap data in place.
            /// </summary>
            private static SpeedoSnapshot BuildSpeedoSnapshot(int i)
            {
                ref CarStatusData st = ref m_car_data7[i];
                ref CarTelemetryData tel = ref m_car_data6[i];
                ref CarDamageData dmg = ref m_car_data10[i];
                ref LapData lap = ref m_car_data2[i];
                var rates = GetLegacyErsRates(i);
                double fuelPerLap = st.fuelConsLastLap;
                // Laps left include the current one. Example: 57 total, lap 50 gives 8. It is
                // clamped at 0 after the finish.
                int lapsLeft = Math.Max(m_totalLaps - lap.m_currentLapNum + 1, 0);
                var s = new SpeedoSnapshot
                {
                    SpeedRawKph = tel.m_speed,
                    SpeedText = SpeedText(tel.m_speed),
                    SpeedUnit = pSpeed == 1 ? "KPH" : "MPH",
                    Rpm = tel.m_engineRPM,
                    RpmText = tel.m_engineRPM.ToString(),
                    RevLightsPercent = tel.m_revLightsPercent,
                    Gear = tel.m_gear_w ?? tel.m_gear.ToString(),
                    Throttle = tel.m_throttle,
                    Brake = tel.m_brake,
                    PitLimiterActive = st.m_pitLimiterStatus == 1,
                    ShowDrs = st.m_drsAllowed == 1 || tel.m_drs == 1,
                    DrsText = "DRS",
                    DrsColor = tel.m_drs == 1 ? SKColors.LimeGreen : SKColors.Gold,
                    OdometerText = (lap.m_totalDistance / 1000f).ToString("0.0") + " km",
                    TopSpeedText = "TOP " + SpeedText(tel.top_speed),
                    LapText = $"LAP {lap.m_currentLapNum}/{m_totalLaps}",
                    DebugText = "",
                    FuelMixText = FuelMixName(st.m_fuelMix),
                    FuelFraction = st.m_fuelCapacity > 0 ? Math.Clamp(st.m_fuelInTank / st.m_fuelCapacity, 0, 1) : 0,
                    FuelInTankText = st.m_fuelInTank.ToString("0.0") + " kg",
                    ExtraFuelText = (st.m_fuelRemainingLaps >= 0 ? "+" : "") + st.m_fuelRemainingLaps.ToString("0.0") + " laps",
                    ErsModeText = ErsModeName(st.m_ersDeployMode),
                    ErsBoostActive = st.m_ersDeployMode == 3,
                    ErsStorePercentText = Pct(st.m_ersStoreEnergy / ErsStoreMaxJ * 100),
                    ErsStoreMjText = (st.m_ersStoreEnergy / 1000000.0).ToString("0.00") + " MJ",
                    ErsDeployedText = "DEP " + (st.m_ersDeployedThisLap / 1000000.0).ToString("0.00") + " MJ",
                    ErsHarvestText = "HARV " + ((st.m_ersHarvestedThisLapMGUK + st.m_ersHarvestedThisLapMGUH) / 1000000.0).ToString("0.00") + " MJ",
                    ErsDeployRateText = (rates.DeployRateW / 1000.0).ToString("0") + " kJ/s",
                    ErsRecoverRateText = (rates.RecoverRateW / 1000.0).ToString("0") + " kJ/s",
                    WeatherForecast = WeatherForecastNext(4),
                    RainText = m_weather >= 3 ? "RAIN" : "DRY",
                    TrackTempText = m_trackTemperature + "°",
                    AirTempText = m_airTemperature + "°",
                    TyreFlTemp = tel.m_tyresSurfaceTemperature3, TyreFrTemp = tel.m_tyresSurfaceTemperature4,
                    TyreRlTemp = tel.m_tyresSurfaceTemperature1, TyreRrTemp = tel.m_tyresSurfaceTemperature2,
                    TyreFlWear = dmg.m_tyresWear3, TyreFrWear = dmg.m_tyresWear4, TyreRlWear = dmg.m_tyresWear1, TyreRrWear = dmg.m_tyresWear2,
                    EngineTemperature = tel.m_engineTemperature,
                    EngineTempText = tel.m_engineTemperature + "°",
                    DiffText = m_car_data5[i].m_onThrottle + "%",
                    BrakeBiasText = st.m_frontBrakeBias + "%",
                    FrontLeftWingDamage = dmg.m_frontLeftWingDamage, FrontRightWingDamage = dmg.m_frontRightWingDamage, RearWingDamage = dmg.m_rearWingDamage,
                };
                // When last-lap fuel use is known, the game's remaining-laps value is replaced by
                // fuel in tank divided by use, minus laps left. Example: 12.0 kg at 1.5 per lap
                // gives 8, and minus 8 left shows "+0.0 laps".
                if (fuelPerLap > 0)
                    s.ExtraFuelText = (st.m_fuelInTank / fuelPerLap - lapsLeft).ToString("+0.0;-0.0") + " laps";
                // The texts are filled after the initializer from the numbers it already set,
                // keeping the corner mapping (front left from tyre 3, rear left from tyre 1) in
                // one place.
                s.TyreFlText = s.TyreFlTemp + "°"; s.TyreFrText = s.TyreFrTemp + "°"; s.TyreRlText = s.TyreRlTemp + "°"; s.TyreRrText = s.TyreRrTemp + "°";
                s.TyreFlWearText = Pct(s.TyreFlWear); s.TyreFrWearText = Pct(s.TyreFrWear); s.TyreRlWearText = Pct(s.TyreRlWear); s.TyreRrWearText = Pct(s.TyreRrWear);
                s.FrontLeftWingText = Pct(s.FrontLeftWingDamage); s.FrontRightWingText = Pct(s.FrontRightWingDamage); s.RearWingText = Pct(s.RearWingDamage);
                return s;
            }

            /// <summary>Power shown for a driver in widget 6 (the 2020 layout sends no power values).</summary>
            public struct Widget6PowerState
            {
                /// <summary>
                /// DriverSnapshot sets none of these three, so they stay 0.
                /// </summary>
                public double IcePower, MgukPower, MaxTotalPower;
                public bool OvertakeAvailable, OvertakeActive, DeployMode3, BoostMode;
            }

            /// <summary>ERS store shown for a driver in widget 6.</summary>
            public struct Widget6BatteryState
            {
                /// <summary>
                /// Set equal to TelemetryPublic by DriverSnapshot.
                /// </summary>
                public bool HasData;
                public double StorePercent, StoreFraction, ReachableFraction;
            }

            public struct Widget6DriverSnapshot
            {
                public int CarIndex;
                public string Name;
                public int Position;
                public int TeamId;
                public byte TeamColorR, TeamColorG, TeamColorB;
                public bool TelemetryPublic;
                public double ErsBatteryPercent;
                public Widget6PowerState PowerState;
                public Widget6BatteryState BatteryState;
            }

            public struct Widget6Snapshot
            {
                public bool HasDrivers, HasLeftDriver, HasRightDriver;
                public Widget6DriverSnapshot LeftDriver, RightDriver;
            }

            /// <summary>Most ERS energy a car may deploy in one lap, in joules.</summary>
            private const double ErsDeployPerLapJ = 4000000.0;

            /// <summary>The ERS store of car <paramref name="i"/> as a fraction of a full store, and the part of it that may still be deployed this lap (widget 6, speedo).</summary>
            internal static void ErsFractions(int i, out double store, out double reachable)
            {
                // Example: a 3,000,000 J store gives 0.75. With 2,500,000 J deployed this lap,
                // (4,000,000 - 2,500,000) / 4,000,000 = 0.375, so reachable is min(0.75, 0.375) =
                // 0.375.
                store = Math.Clamp(m_car_data7[i].m_ersStoreEnergy / ErsStoreMaxJ, 0, 1);
                reachable = Math.Min(store, Math.Clamp((ErsDeployPerLapJ - m_car_data7[i].m_ersDeployedThisLap) / ErsStoreMaxJ, 0, 1));
            }

            private static Widget6DriverSnapshot DriverSnapshot(int i)
            {
                ref CarStatusData st = ref m_car_data7[i];
                // The player's own car always counts as public; other cars use their telemetry
                // setting.
                bool pub = i == m_playerCarIndex || m_car_data4[i].m_yourTelemetry == 1;
                ErsFractions(i, out double store, out double reachable);
                var d = new Widget6DriverSnapshot
                {
                    CarIndex = i,
                    Name = DriverNameOf(i),
                    Position = m_car_data2[i].m_carPosition,
                    TeamId = m_car_data4[i].m_teamId,
                    TelemetryPublic = pub,
                    ErsBatteryPercent = store * 100,
                    PowerState = new Widget6PowerState
                    {
                        OvertakeAvailable = pub && st.m_ersStoreEnergy > 0,
                        OvertakeActive = pub && st.m_ersDeployMode == 3,
                        DeployMode3 = st.m_ersDeployMode == 3,
                    },
                    BatteryState = new Widget6BatteryState { HasData = pub, StorePercent = store * 100, StoreFraction = store, ReachableFraction = reachable },
                };
                TeamRgb(d.TeamId, out d.TeamColorR, out d.TeamColorG, out d.TeamColorB);
                return d;
            }

            /// <summary>The player and the car ahead (or behind, with pWidget6LeftShowsBehind) side by side.</summary>
            private static Widget6Snapshot BuildWidget6Snapshot(int i)
            {
                // pWidget6LeftShowsBehind chooses which neighbour fills the left side.
                int other = pWidget6LeftShowsBehind ? m_driverBehind : m_driverFront;
                bool hasOther = other >= 0 && other < m_car_data2.Length;
                // The right side is always the player. The left side is filled only for a valid
                // car index and otherwise stays a default struct with HasLeftDriver false.
                var snap = new Widget6Snapshot
                {
                    HasDrivers = true,
                    HasLeftDriver = hasOther,
                    HasRightDriver = true,
                    RightDriver = DriverSnapshot(i),
                };
                if (hasOther)
                    snap.LeftDriver = DriverSnapshot(other);
                return snap;
            }
        }

        // ------------------------------------------------------------------ track maps

        /// <summary>
        /// Redraws the car positions on the open track maps (race track window, the tab window's
        /// map tab, widget 5) every 100 ms after new packets, while started; with the race track's
        /// Task slider (pRaceTrackTask) above 0 only while Udp2020's triggerMapDisplay is set.
        /// </summary>
        public sealed class RaceTrackUpdater
        {
            /// <summary>
            /// Holds the packet counter of the last drawn tick so repeated ticks without new data
            /// are skipped.
            /// </summary>
            private readonly DispatcherTimer _timer;
            private readonly MainWindow _owner;
            private long _lastCounterUDP = -1;

            public RaceTrackUpdater(MainWindow owner)
            {
                _owner = owner;
                // 100 ms gives up to ten map redraws a second.
                _timer = new DispatcherTimer(DispatcherPriority.Background, owner.Dispatcher) { Interval = TimeSpan.FromMilliseconds(100) };
                _timer.Tick += (s, e) => Refresh();
            }

            public bool IsRunning => _timer.IsEnabled;

            public void Start() => _timer.Start();

            public void Stop() => _timer.Stop();

            public struct TrackDescriptionItem
            {
                public string Text;
                public string Alignment;
                public double ScreenX, ScreenY, OffsetX, OffsetY;
            }

            /// <summary>
            /// CarIndex equals the dot's slot in Drivers, since BuildSnapshot fills by car index.
            /// </summary>
            public struct DriverDot
            {
                public int CarIndex;
                public bool IsVisible, IsPlayer, IsCheckedDetail;
                public double ScreenX, ScreenY;
                public int TeamColorIndex, PlayerTeamColorIndex;
                public int TyreVisualCompound;
                public int Position;
                public string DriverAbbreviation;
                public int CarPenalty;
                public int CarSpeed;
                public double DistanceCOT;
                public double TimeDeltaFirst;
            }

            /// <summary>What RenderRaceTrackFromSnapshot draws.</summary>
            public sealed class RaceTrackSnapshot
            {
                public int NumCars;
                public DriverDot[] Drivers;
                public int NumTrackDescriptions;
                public TrackDescriptionItem[] TrackDescriptions;
                public bool ShowTrackDesc, ShowTrackDescCursor, ShowCircle, ShowTyre, ShowPitStopSim, ShowRivalPitStopSim;
                public bool TeamColorOverwrite, IsRaceSession;
                public int TrackInfo;
                public int RivalPlayerIndex;
                public int CntCheckedDrivers;
                public double TrackDescCursorX, TrackDescCursorY;
                public double PitStopScreenX, PitStopScreenY, RivalPitStopScreenX, RivalPitStopScreenY;
            }

            /// <summary>
            /// Screen position of a world position on the track map of the loaded track: turned by
            /// the map's rotation (trackRotate, as RaceTrack.RotateTrack turns the outline) and
            /// projected like the outline (TrackMapGeometry.ToScreen with the map's flip, origin and
            /// scale).
            /// </summary>
            private static void ToScreen(double x, double z, out double sx, out double sy)
            {
                // Standard 2D rotation by trackRotate radians. Example: at π/2, the point (10, 0)
                // becomes (0, 10).
                double xr = Math.Cos(trackRotate) * x - Math.Sin(trackRotate) * z;
                double zr = Math.Sin(trackRotate) * x + Math.Cos(trackRotate) * z;
                double scale = TrackMapScale();
                // With no outline loaded, the track's saved scale is used, held in hundredths (250
                // gives 2.5), or 1 when none is saved.
                if (scale <= 0) // no track outline loaded: the saved zoom of the track, else a metre per pixel
                {
                    // A track id beyond the scale table falls back to slot 0.
                    int t = m_trackId < track_scale.Length ? m_trackId : 0;
                    scale = track_scale[t] > 0 ? track_scale[t] / 100.0 : 1;
                }
                // The screen position comes back as integers, so the map positions are whole
                // pixels.
                TrackMapGeometry.ToScreen(xr, zr, TrackFlipped(m_trackId), zx_start, zy_start, scale, out int px, out int py);
                sx = px;
                sy = py;
            }

            /// <summary>
            /// Unlike the tower, Drivers is indexed by car index, not position, and holds every car
            /// up to n, visible or not.
            /// </summary>
            private static RaceTrackSnapshot BuildSnapshot()
            {
                int n = NumCarsShown();
                int player = m_playerCarIndex;
                int playerTeam = m_car_data4[player].m_teamId;
                var snap = new RaceTrackSnapshot
                {
                    NumCars = n,
                    Drivers = new DriverDot[n],
                    TrackDescriptions = Array.Empty<TrackDescriptionItem>(),
                    ShowTyre = pTrackShowTyre,
                    ShowCircle = pTrackShowCircle,
                    IsRaceSession = m_sessionTypeR,
                    TrackInfo = trackinfo,
                    RivalPlayerIndex = rivalPlayerIndex,
                    ShowPitStopSim = pPitStopSim,
                    ShowRivalPitStopSim = pRivalPitstopSimulation,
                    TeamColorOverwrite = pTeamColorOverwrite,
                };
                // Splits the ARGB value by shifts. Example: 0xFF1E90FF gives A 255, R 30, G 144, B
                // 255. It replaces the shared myTeamBrush on every build while the override is on.
                if (pTeamColorOverwrite) // pTeamColorHEX is ARGB
                    myTeamBrush = new SolidColorBrush(Color.FromArgb((byte)(pTeamColorHEX >> 24), (byte)(pTeamColorHEX >> 16), (byte)(pTeamColorHEX >> 8), (byte)pTeamColorHEX));
                // The two pit stop simulation markers are projected like the cars, from the
                // position arrays at their indices.
                ToScreen(m_car_x[PitStopSimulationPlayerIndex], m_car_z[PitStopSimulationPlayerIndex], out snap.PitStopScreenX, out snap.PitStopScreenY);
                ToScreen(m_car_x[PitStopSimulationRivalIndex], m_car_z[PitStopSimulationRivalIndex], out snap.RivalPitStopScreenX, out snap.RivalPitStopScreenY);
                for (int i = 0; i < n; i++)
                {
                    var d = new DriverDot
                    {
                        CarIndex = i,
                        IsVisible = m_car_data2[i].m_carPosition > 0 && m_car_data2[i].m_resultStatus != 0 && infoRaceTrackDriverCheckBox[i], // the race track's driver check boxes
                        IsPlayer = i == player,
                        IsCheckedDetail = i < infoRaceTrackDriverChecked.Length && infoRaceTrackDriverChecked[i],
                        TeamColorIndex = Math.Clamp(m_car_data4[i].m_teamId, 0, teamColorsArray.Length - 1),
                        PlayerTeamColorIndex = Math.Clamp(playerTeam, 0, teamColorsArray.Length - 1),
                        TyreVisualCompound = m_car_data7[i].m_tyreVisualCompound,
                        Position = m_car_data2[i].m_carPosition,
                        DriverAbbreviation = DriverAbbrOf(i),
                        CarPenalty = m_car_data2[i].m_penalties,
                        CarSpeed = m_car_data6[i].m_speed,
                        DistanceCOT = m_trackLength > 0 ? Math.Clamp(m_car_data2[i].m_lapDistance / m_trackLength, 0, 1) : 0,
                        TimeDeltaFirst = m_car_data2[i].m_driverFirstDelta,
                    };
                    // Counts the drivers ticked for details, for the renderer.
                    if (d.IsCheckedDetail) snap.CntCheckedDrivers++;
                    ToScreen(m_car_x[i], m_car_z[i], out d.ScreenX, out d.ScreenY);
                    snap.Drivers[i] = d;
                }
                FillTrackDescriptions(snap);
                return snap;
            }

            private void Refresh()
            {
                // Skips the tick when no packet arrived, when the colour table is missing (the dot
                // colour indices below clamp against its length), or when the Task slider is set
                // and no map packet is flagged.
                if (counterUDP == _lastCounterUDP || teamColorsArray == null || (pRaceTrackTask > 0 && !_owner.triggerMapDisplay))
                    return; // nothing new, or not the packet the Task slider asks for
                _lastCounterUDP = counterUDP;
                // Built at most once per tick and shared by every open map; if no map is open,
                // nothing is built.
                RaceTrackSnapshot snap = null;
                if (pRaceTrack && IsOpen(windowRaceTrack))
                    RenderRaceTrackFromSnapshot(snap ??= BuildSnapshot(), windowRaceTrack.myCanvasRaceTrackPosition);
                if (pTabTrackMap && IsOpen(windowTab))
                    RenderRaceTrackFromSnapshot(snap ??= BuildSnapshot(), windowTab.myCanvasRaceTrackPosition);
                if (pWidget5 && IsOpen(windowRace5))
                    RenderRaceTrackFromSnapshot(snap ??= BuildSnapshot(), windowRace5.MyCanvasRaceTrackPosition);
            }
        }

        // ------------------------------------------------------------------ visual hosts

        /// <summary>Holds the drawing of the player's car on a track map canvas (widget 5).</summary>
        public class MyVisualHost : FrameworkElement
        {
            /// <summary>
            /// Created with this element as parent, so added visuals are attached to the host.
            /// </summary>
            private readonly VisualCollection _children;

            public MyVisualHost()
            {
                _children = new VisualCollection(this);
            }

            /// <summary>
            /// The count and indexer below expose the collection so WPF can find, render and
            /// hit-test the children.
            /// </summary>
            protected override int VisualChildrenCount => _children.Count;

            protected override Visual GetVisualChild(int index) => _children[index];
        }
    }

    /// <summary>Type of MainWindow.hostVisualRival; nothing creates one.</summary>
    public class MyVisualHostRival : FrameworkElement
    {
    }

    /// <summary>Puts one finished DrawingVisual (a rendered track map frame) on a canvas.</summary>
    public class SnapshotVisualHost : FrameworkElement
    {
        /// <summary>
        /// The one frame this host shows; it is fixed at construction.
        /// </summary>
        private readonly DrawingVisual _visual;

        public SnapshotVisualHost(DrawingVisual visual)
        {
            _visual = visual;
            // Registers the visual as a child so WPF renders it.
            AddVisualChild(visual);
            // The frame takes no mouse hits.
            IsHitTestVisible = false;
        }

        /// <summary>
        /// 0 children when constructed with null, else exactly one.
        /// </summary>
        protected override int VisualChildrenCount => _visual == null ? 0 : 1;

        protected override Visual GetVisualChild(int index)
        {
            // Only index 0 exists; any other index, or a missing visual, throws as WPF expects of
            // a bad child index.
            if (index != 0 || _visual == null)
                throw new ArgumentOutOfRangeException(nameof(index));
            return _visual;
        }
    }
}
