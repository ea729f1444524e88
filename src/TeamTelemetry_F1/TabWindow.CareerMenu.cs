/*
 * Career-history context-menu handlers, race-prep setup and a few small UI handlers for the tab
 * window, all working through static state on MainWindow. The weather handler reads stored
 * forecasts for the selected career sessions from SQLite into the shared forecast buffer and into
 * three per-session-type column arrays. It then derives a race length, selects the matching track
 * and race-length options, switches to the race-prep tab and re-runs the pitstop strategy chain.
 * The track, weekend, season and delete handlers build Career queries and hand them to
 * CareerDatabaseLoad, which refreshes the list. All database work reuses the shared
 * MainWindow.sqlite_conn and MainWindow.sqlite_cmd, so each handler replaces or resets that
 * command before using it.
 */
namespace TeamTelemetry_F1
{
    using LiveCharts;
    using LiveCharts.Wpf;
    using MahApps.Metro.IconPacks;
    using MaterialDesignThemes.Wpf;
    using System;
    using System.Data;
    using System.Data.SQLite;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using System.Windows.Markup;
    using System.Net.Sockets;
    using ClosedXML.Excel;
    using TeamTelemetry.Dialogs.Results;

    /// <summary>
    /// Interaction logic for TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Fills the race-prep weather forecast from CareerWeekendRaceWeather for every distinct
        /// SessionId in the current career selection, then drives the race-prep tab from it. Early
        /// returns (empty selection, database disabled, open failure, no samples) skip everything,
        /// including the UpdateRacePrep call at the end. A caught exception still reaches
        /// UpdateRacePrep.
        /// </summary>
        private void MenuItem_ShowWeather(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.selectedCareerItems == null || this.selectedCareerItems.Count == 0)
                {
                    return;
                }

                // With the local database switched off there is nothing to read, so the user is
                // told and the handler stops.
                if (!MainWindow.pDatabase)
                {
                    MessageBox.Show("Local database is not enabled.", "TeamTelemetry Warning");
                    return;
                }

                try
                {
                    // Reopens the shared connection only when it is missing or not open. If
                    // reopening throws, the handler ends without showing a message box.
                    if (MainWindow.sqlite_conn == null ||
                        MainWindow.sqlite_conn.State != System.Data.ConnectionState.Open)
                    {
                        MainWindow.Datenbank_Laden();
                        MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": Local Database reopened!");
                    }
                }
                catch (Exception dbEx)
                {
                    MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": Can't open local database (Reason: " + dbEx.Message + ").");
                    return;
                }

                // A fresh command on the shared connection is reused for every session query
                // below. That is why its parameters are cleared on each pass.
                MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                // Clears all 64 shared forecast slots so samples from an earlier call cannot
                // remain beyond the new writeIndex.
                for (int clearIndex = 0; clearIndex < 64; clearIndex++)
                {
                    MainWindow.m_weatherForecastSample[clearIndex].m_sessionType = 0;
                    MainWindow.m_weatherForecastSample[clearIndex].m_timeOffset = 0;
                    MainWindow.m_weatherForecastSample[clearIndex].m_weather = 0;
                    MainWindow.m_weatherForecastSample[clearIndex].m_rainPercentage = 0;
                    MainWindow.m_weatherForecastSample[clearIndex].m_airTemperature = 0;
                    MainWindow.m_weatherForecastSample[clearIndex].m_trackTemperature = 0;
                }

                // Initialize outcome display arrays to 0 (no data)
                for (int i = 0; i < 64; i++)
                {
                    weatherType[i] = weatherTimeOffset[i] = weatherRain[i] = weatherAirTemp[i] = weatherTrackTemp[i] = 0;
                    weatherType2[i] = weatherTimeOffset2[i] = weatherRain2[i] = weatherAirTemp2[i] = weatherTrackTemp2[i] = 0;
                    weatherType3[i] = weatherTimeOffset3[i] = weatherRain3[i] = weatherAirTemp3[i] = weatherTrackTemp3[i] = 0;
                }

                // Each weather row stores one column group per offset, such as WeatherAt0 through
                // WeatherAt120. The position in this array is also the column-display index, so
                // offset 90 lands at index 7.
                int[] forecastTimeOffsetsMinutes = new int[] { 0, 5, 10, 15, 30, 45, 60, 90, 120 };
                int writeIndex = 0;

                // Distinct() stops a session from being read twice when several selected rows
                // share a SessionId.
                foreach (long selectedSessionId in selectedCareerItems.Select(x => x.SessionId).Distinct().ToList())
                {
                    string weatherSql = "SELECT * FROM CareerWeekendRaceWeather WHERE SessionId = @sessionId ORDER BY RaceSessionType ASC, Date DESC;";
                    // Clearing is required because the same command object gets the @sessionId
                    // parameter again on every pass.
                    MainWindow.sqlite_cmd.Parameters.Clear();
                    MainWindow.sqlite_cmd.CommandText = weatherSql;
                    MainWindow.sqlite_cmd.Parameters.AddWithValue("@sessionId", selectedSessionId);
                    Log.Info($"[Local Database] {weatherSql} [SessionId={selectedSessionId}]");

                    // A read error is logged and only ends this session's rows. Other selected
                    // sessions are still read.
                    using (SQLiteDataReader weatherReader = MainWindow.sqlite_cmd.ExecuteReader())
                    {
                        try
                        {
                            while (weatherReader.Read())
                            {
                                // Missing or NULL RaceSessionType defaults to 15. Because 15
                                // matches neither 16 nor 17, such rows go to the first array set.
                                int rowRaceSessionType = GetIntByNames(weatherReader, 15, "RaceSessionType");
                                int[] targetType;
                                int[] targetTimeOffset;
                                int[] targetRain;
                                int[] targetAirTemp;
                                int[] targetTrackTemp;

                                // Rows of type 16 fill the second display set, type 17 the third,
                                // and every other type the first. A later row of the same type
                                // overwrites earlier values at each offset it carries. With the
                                // ORDER BY, the oldest row of a type is read last and its values
                                // remain.
                                if (rowRaceSessionType == 16)
                                {
                                    targetType = weatherType2;
                                    targetTimeOffset = weatherTimeOffset2;
                                    targetRain = weatherRain2;
                                    targetAirTemp = weatherAirTemp2;
                                    targetTrackTemp = weatherTrackTemp2;
                                }
                                else if (rowRaceSessionType == 17)
                                {
                                    targetType = weatherType3;
                                    targetTimeOffset = weatherTimeOffset3;
                                    targetRain = weatherRain3;
                                    targetAirTemp = weatherAirTemp3;
                                    targetTrackTemp = weatherTrackTemp3;
                                }
                                else
                                {
                                    targetType = weatherType;
                                    targetTimeOffset = weatherTimeOffset;
                                    targetRain = weatherRain;
                                    targetAirTemp = weatherAirTemp;
                                    targetTrackTemp = weatherTrackTemp;
                                }

                                for (int offsetIdx = 0; offsetIdx < forecastTimeOffsetsMinutes.Length; offsetIdx++)
                                {
                                    int offsetMinutes = forecastTimeOffsetsMinutes[offsetIdx];
                                    string minuteSuffix = offsetMinutes.ToString();
                                    // Lookups use a default of -1, so a missing, NULL or
                                    // unconvertible WeatherAt column skips that offset entirely.
                                    int weatherAt = GetIntByNames(weatherReader, -1, "WeatherAt" + minuteSuffix);
                                    int rainAt = GetIntByNames(weatherReader, -1, "RainAt" + minuteSuffix);
                                    int airTempAt = GetIntByNames(weatherReader, -1, "AirTempAt" + minuteSuffix);
                                    int trackTempAt = GetIntByNames(weatherReader, -1, "TrackTempAt" + minuteSuffix);

                                    // Rain and temperatures are clamped to at least 0 before
                                    // storing, so a missing column (-1) is stored as 0 rather than
                                    // negative.
                                    if (weatherAt >= 0)
                                    {
                                        // Add to forecast sample
                                        if (writeIndex < 64)
                                        {
                                            MainWindow.m_weatherForecastSample[writeIndex].m_sessionType = (byte)rowRaceSessionType;
                                            MainWindow.m_weatherForecastSample[writeIndex].m_timeOffset = (byte)offsetMinutes;
                                            MainWindow.m_weatherForecastSample[writeIndex].m_weather = (byte)weatherAt;
                                            MainWindow.m_weatherForecastSample[writeIndex].m_rainPercentage = (byte)Math.Max(0, rainAt);
                                            MainWindow.m_weatherForecastSample[writeIndex].m_airTemperature = (byte)Math.Max(0, airTempAt);
                                            MainWindow.m_weatherForecastSample[writeIndex].m_trackTemperature = (byte)Math.Max(0, trackTempAt);
                                            writeIndex++;
                                        }
                                        // Store for column display
                                        if (offsetIdx < targetType.Length)
                                        {
                                            targetType[offsetIdx] = weatherAt;
                                            targetTimeOffset[offsetIdx] = offsetMinutes;
                                            targetRain[offsetIdx] = Math.Max(0, rainAt);
                                            targetAirTemp[offsetIdx] = Math.Max(0, airTempAt);
                                            targetTrackTemp[offsetIdx] = Math.Max(0, trackTempAt);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception readEx)
                        {
                            Log.Info($"[ShowWeather] Exception reading CareerWeekendRaceWeather for SessionId={selectedSessionId}: {readEx.Message}");
                            MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": ShowWeather reader error: " + readEx.Message);
                        }
                    }
                }

                // weatherAvailable is true as soon as one sample was written, even if it came from
                // a non-race session type.
                MainWindow.weatherAvailable = writeIndex > 0;
                Log.Info($"[ShowWeather] writeIndex={writeIndex}, weatherAvailable={MainWindow.weatherAvailable}");

                // Compute race length: find the max timeOffset among race-type samples (SessionType 15-17)
                MainWindow.weatherRaceLengthMinutes = 0;
                // Example: race-type samples at offsets 0, 60 and 120 give 120. Since 120 is the
                // largest offset in the list, this value never exceeds 120.
                for (int ri = 0; ri < writeIndex; ri++)
                {
                    if (MainWindow.m_weatherForecastSample[ri].m_sessionType >= 15 &&
                        MainWindow.m_weatherForecastSample[ri].m_sessionType <= 17 &&
                        MainWindow.m_weatherForecastSample[ri].m_timeOffset > MainWindow.weatherRaceLengthMinutes)
                    {
                        MainWindow.weatherRaceLengthMinutes = MainWindow.m_weatherForecastSample[ri].m_timeOffset;
                    }
                }
                Log.Info($"[ShowWeather] weatherRaceLengthMinutes={MainWindow.weatherRaceLengthMinutes}");

                if (!MainWindow.weatherAvailable)
                {
                    Log.Info("[ShowWeather] No weather data found — aborting.");
                    return;
                }

                // The track is taken from the first selected item only, even when several sessions
                // were selected.
                String careerTrackName = this.selectedCareerItems.FirstOrDefault()?.Track;
                Log.Info("[ShowWeather] careerTrackName='" + careerTrackName + "'");
                if (!string.IsNullOrEmpty(careerTrackName))
                {
                    // The lookup is reversed from name to key. When no name matches,
                    // FirstOrDefault returns a default pair whose Value is null, which the next
                    // check catches.
                    var trackEntry = MainWindow.trackDict.FirstOrDefault(x => x.Value == careerTrackName);
                    Log.Info($"[ShowWeather] trackDict lookup => Key={trackEntry.Key}, Value='{trackEntry.Value}'");
                    if (trackEntry.Value != null && MainWindow.trackDict.ContainsKey(trackEntry.Key))
                    {
                        // The found key is stored both as the race-prep track id, which
                        // GetRaceLengthLap reads, and as MainWindow.m_trackId, before LoadTrack
                        // runs.
                        racePrepTrackId = (Int32)trackEntry.Key;
                        MainWindow.m_trackId = (Byte)racePrepTrackId;

                        Log.Info($"[ShowWeather] racePrepTrackId set to {racePrepTrackId}, calling LoadTrack.");
                        MainWindow.LoadTrack(racePrepTrackId);

                        // The combobox index is the key's position in trackDict.Keys enumeration.
                        // It is correct only while cmb_trackRacePrep lists tracks in that same
                        // order.
                        int selectedIndex = 0;
                        foreach (int key in MainWindow.trackDict.Keys)
                        {
                            if (key == racePrepTrackId)
                            {
                                break;
                            }
                            selectedIndex++;
                        }
                        Log.Info($"[ShowWeather] cmb_trackRacePrep.SelectedIndex will be set to {selectedIndex}, tabStrategyByShowWeather=true.");
                        cmb_trackRacePrep.SelectedIndex = selectedIndex;
                        // The flag is raised before the tab switch below, so race-prep code
                        // reacting to the switch can see that the selection came from this
                        // handler.
                        MainWindow.tabStrategyByShowWeather = true;
                    }
                    else
                    {
                        Log.Info("[ShowWeather] Track '" + careerTrackName + "' not found in trackDictOld or not present in trackDict — combobox not updated.");
                    }
                }
                else
                {
                    Log.Info("[ShowWeather] careerTrackName is empty — no career items selected or Track field is null.");
                }

                Log.Info($"[ShowWeather] tabStrategyByShowWeather={MainWindow.tabStrategyByShowWeather} before switching to RacePrep tab.");
                tab_info.SelectedItem = tb_racePrep;
                MainWindow.displayTabCycle = 9;

                // Calc Racelength (based on forecast)
                if (MainWindow.weatherRaceLengthMinutes > 0)
                {
                    // GetRaceLengthLap also sets MainWindow.weatherRaceLengthFactor, so it must
                    // run before the factor is mapped to a session-length index here.
                    raceLapLength = GetRaceLengthLap(MainWindow.weatherRaceLengthMinutes);
                    tb_PrepRaceLength.Text = raceLapLength.ToString("0");
                    // The factor maps to cmb_SessionLength positions 7 down to 2 (100, 50, 35, 25,
                    // 5, 3). Any other factor clears the selection with -1.
                    if (MainWindow.weatherRaceLengthFactor == 100)      // 100%
                    {
                        cmb_SessionLength.SelectedIndex = 7;
                    }
                    else if (MainWindow.weatherRaceLengthFactor == 50)  // 50%
                    {
                        cmb_SessionLength.SelectedIndex = 6;
                    }
                    else if (MainWindow.weatherRaceLengthFactor == 35)  // 35%
                    {
                        cmb_SessionLength.SelectedIndex = 5;
                    }
                    else if (MainWindow.weatherRaceLengthFactor == 25)  // 25%
                    {
                        cmb_SessionLength.SelectedIndex = 4;
                    }
                    else if (MainWindow.weatherRaceLengthFactor == 5)   // 5%
                    {
                        cmb_SessionLength.SelectedIndex = 3;
                    }
                    else if (MainWindow.weatherRaceLengthFactor == 3)   // 3%
                    {
                        cmb_SessionLength.SelectedIndex = 2;
                    }
                    else                                                // Error
                    {
                        cmb_SessionLength.SelectedIndex = -1;
                    }
                }
                else
                {
                    Log.Info($"[ShowWeather] Race laps not calculated: weatherRaceLengthMinutes={MainWindow.weatherRaceLengthMinutes}");
                }

                // Runs the pitstop chain in the order its later steps depend on: preparation,
                // stint count, values, scenario, simulation, then a simulated strategy-button
                // click with this window as sender.
                MainWindow.UpdateEngineerTalk();
                this.UpdatePitstopStrategyPreparation();
                this.UpdatePitstopStrategyNumStints();
                this.PitstopValueUpdate();
                this.UpdatePitStopScenario();
                this.PitstopSimulation();
                this.BtnPitstopStrategy_Click(this, new RoutedEventArgs());
            }
            catch (Exception ex)
            {
                MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": MenuItem_ShowWeather failed. Reason: " + ex.Message);
                MessageBox.Show("Could not load weather data from local database.\n" + ex.Message, "TeamTelemetry Warning");
            }

            this.UpdateRacePrep();
        }

        /// <summary>
        /// Turns a forecast race duration into a lap count using the full lap count stored in
        /// trackInformation[racePrepTrackId, 0]. The thresholds are applied to
        /// MainWindow.weatherRaceLengthMinutes, and the chosen percentage is stored in
        /// MainWindow.weatherRaceLengthFactor. Example with 58 laps: 60 minutes gives Ceiling(29.0)
        /// = 29 at 50%. 45 gives Ceiling(20.3) = 21 at 35%. 30 gives Ceiling(14.5) = 15 at 25%. 10
        /// to 29 gives 5 laps, and anything lower gives 3.
        /// </summary>
        public static int GetRaceLengthLap(int weatherRaceLengthMinutes)
        {
            // Convert.ToInt16 throws if the stored value does not fit in a 16-bit integer.
            Int32 lapCount = Convert.ToInt16(MainWindow.trackInformation[racePrepTrackId, 0]);
            int resultLap;

            // Set race factor in terms of minutes
            int s_RaceLengthMinutes = MainWindow.weatherRaceLengthMinutes;

            if (s_RaceLengthMinutes >= 120)
            {
                resultLap = lapCount;
                MainWindow.weatherRaceLengthFactor = 100;       // 100%
            }
            else if (s_RaceLengthMinutes >= 60)
            {
                resultLap = (int)Math.Ceiling(lapCount * 0.5);
                MainWindow.weatherRaceLengthFactor = 50;        // 50%
            }
            else if (s_RaceLengthMinutes >= 45)
            {
                resultLap = (int)Math.Ceiling(lapCount * 0.35);
                MainWindow.weatherRaceLengthFactor = 35;        // 35%
            }
            else if (s_RaceLengthMinutes >= 30)
            {
                resultLap = (int)Math.Ceiling(lapCount * 0.25);
                MainWindow.weatherRaceLengthFactor = 25;        // 25%
            }
            else if (s_RaceLengthMinutes >= 10)
            {
                resultLap = 5;
                MainWindow.weatherRaceLengthFactor = 5;         // 5%
            }
            else
            {
                resultLap = 3;
                MainWindow.weatherRaceLengthFactor = 3;         // 3%
            }
            // Whatever branch ran, the result is never below 3 laps. This matters when a short
            // track table makes a percentage round down to 1 or 2.
            return Math.Max(3, resultLap);
        }

        /// <summary>
        /// Returns the first of the given column names that exists (case-insensitively), is not
        /// NULL and converts to Int32 with invariant culture. Conversion errors fall through to the
        /// next name. If no name qualifies, defaultValue is returned, so callers pick a default
        /// that marks "absent".
        /// </summary>
        private static Int32 GetIntByNames(SQLiteDataReader reader, Int32 defaultValue, params String[] names)
        {
            foreach (String name in names)
            {
                Int32 ordinal = TryGetOrdinal(reader, name);
                if (ordinal >= 0 && !reader.IsDBNull(ordinal))
                {
                    try
                    {
                        return Convert.ToInt32(reader.GetValue(ordinal), CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                    }
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Linear case-insensitive search over the reader's columns, returning -1 instead of
        /// throwing when the column is absent. It is called once per column per row, so cost grows
        /// with column count.
        /// </summary>
        private static Int32 TryGetOrdinal(SQLiteDataReader reader, String columnName)
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (String.Equals(reader.GetName(i), columnName, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Lists all Career rows for a track. Only the query built for the last selected item is
        /// passed to CareerDatabaseLoad. Single quotes are doubled so the name stays inside the SQL
        /// string literal.
        /// </summary>
        private void MenuItem_ShowTrack(object sender, RoutedEventArgs e)
        {
            String selectedTrack = "";
            String sql = "";
            foreach (CareerHistory careerHistory in selectedCareerItems)
            {
                selectedTrack = careerHistory.Track.ToString().Replace("'", "''");
                // The database is reloaded and a new shared command is created on every loop pass.
                MainWindow.Datenbank_Laden();
                MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                sql = "SELECT * FROM Career WHERE Track = '" + selectedTrack + "' ORDER BY Date DESC;";
                Console.WriteLine(sql);
                MainWindow.sqlite_cmd.CommandText = sql;
                MainWindow.sqlite_cmd.ExecuteNonQuery();
            }
            CareerDatabaseLoad(sql);

        }

        /// <summary>
        /// Same pattern as the track filter, keyed on WeekEndId. When several items are selected,
        /// the last one decides which weekend is shown.
        /// </summary>
        private void MenuItem_ShowWeekend(object sender, RoutedEventArgs e)
        {

            String selectedEvent = "";
            String sql = "";
            foreach (CareerHistory careerHistory in selectedCareerItems)
            {
                selectedEvent = careerHistory.WeekEndId.ToString().Replace("'", "''");
                MainWindow.Datenbank_Laden();
                MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                sql = "SELECT * FROM Career WHERE WeekEndId = '" + selectedEvent + "' ORDER BY Date DESC;";
                Console.WriteLine(sql);
                MainWindow.sqlite_cmd.CommandText = sql;
                MainWindow.sqlite_cmd.ExecuteNonQuery();
            }
            CareerDatabaseLoad(sql);
        }

        /// <summary>
        /// Deletion goes ahead unless the user answers No. Each selected item's Id text is matched
        /// against the Career Date column through a parameter. The reload afterwards runs even when
        /// the user declined.
        /// </summary>
        private void MenuItem_DeleteEntry(object sender, RoutedEventArgs e)
        {
            String delete = "";
            if (MessageBox.Show("Do you really want to delete these items?", "Question",
            MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.No)
            {
                foreach (CareerHistory careerHistory in selectedCareerItems)
                {
                    delete = careerHistory.Id.ToString();
                    Console.WriteLine("DELETE FROM Career WHERE Date = '" + delete + "';");
                    MainWindow.Datenbank_Laden();
                    MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                    MainWindow.sqlite_cmd.CommandText = "DELETE FROM Career WHERE Date = @date;";
                    MainWindow.sqlite_cmd.Parameters.AddWithValue("@date", delete);
                    MainWindow.sqlite_cmd.ExecuteNonQuery();
                }
            }
            // Reloading with lastSQLCommand keeps whatever filter the list showed before the
            // delete.
            CareerDatabaseLoad(lastSQLCommand);
        }

        /// <summary>
        /// Loads "key;value" lines from the season-id file into MainWindow.CareerSessionIdTable.
        /// Lines with fewer than two fields are skipped and fields after the second are ignored.
        /// The first occurrence of a key wins, so calling this again adds only new keys. Any
        /// failure shows a warning, and entries added before the failure stay in the table.
        /// </summary>
        public static void getSeasonIdTable()
        {
            try
            {
                // FileShare.ReadWrite lets the file be read while another handle has it open for
                // writing.
                using (StreamReader sr = new StreamReader(new FileStream(MainWindow.pathCareerSeasonIDTable, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default))
                {
                    String line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        string[] items = line.Split(';');
                        if (items.Length < 2)
                        {
                            continue;
                        }
                        Console.WriteLine("{0}:{1}", items[0], items[1]);
                        if (!MainWindow.CareerSessionIdTable.ContainsKey(items[0]))
                        {
                            MainWindow.CareerSessionIdTable.Add(items[0].ToString(), items[1].ToString());
                        }
                    }
                    sr.Close();
                }
            }
            catch
            {
                MessageBox.Show("Can't read file \n" + MainWindow.pathCareerSeasonIDTable, "TeamTelemetry Warning");
            }
        }

        /// <summary>
        /// "*" is added before the file is read, so the file cannot redefine it. The combobox then
        /// shows the table's display values, not the keys.
        /// </summary>
        private void cmb_CareerSeasonID_Loaded(object sender, RoutedEventArgs e)
        {
            // ADD ALL-ENTRY
            if (!MainWindow.CareerSessionIdTable.ContainsKey("*"))
            {
                MainWindow.CareerSessionIdTable.Add("*", "All");
            }

            // LOAD SEASONID'S
            getSeasonIdTable();
            var seasonNames = MainWindow.CareerSessionIdTable.Values.ToList();
            (sender as ComboBox).ItemsSource = seasonNames;
        }

        /// <summary>
        /// Maps the chosen display name back to its key. If two keys share a name, the first match
        /// is used. "*" loads every Career row; any other key filters by SeasonId with quotes
        /// doubled. The query is remembered even when the database is disabled, but it is only run
        /// when the database is enabled.
        /// </summary>
        private void cmb_CareerSessionId_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            String selectedItem = cb.SelectedItem as String;
            String selectedSessionId = MainWindow.CareerSessionIdTable.FirstOrDefault(x => x.Value == selectedItem).Key;

            if (selectedSessionId == "*")
            {
                tempCareerSessionSelection = "SELECT * FROM Career ORDER BY Date DESC;";
            }
            else
            {
                tempCareerSessionSelection = "SELECT * FROM Career WHERE SeasonId = '" + selectedSessionId?.Replace("'", "''") + "' ORDER BY Date DESC;";
            }

            if (MainWindow.pDatabase)
            {
                CareerDatabaseLoad(tempCareerSessionSelection);
            }
        }

        /// <summary>
        /// Empties both series of the GPU usage, GPU power, CPU usage and FPS charts and all four
        /// temperature/fan series, then redraws each chart. The series collections must already
        /// hold these indexes, or the indexer throws.
        /// </summary>
        private void Click_Clear(object sender, RoutedEventArgs e)
        {
            // CLEAR
            if (SeriesCollectionGPUUsage[0].Values.Count > 0)
            {
                SeriesCollectionGPUUsage[0].Values.Clear();
            }

            if (SeriesCollectionGPUPower[0].Values.Count > 0)
            {
                SeriesCollectionGPUPower[0].Values.Clear();
            }

            if (SeriesCollectionCPUUsage[0].Values.Count > 0)
            {
                SeriesCollectionCPUUsage[0].Values.Clear();
            }

            if (SeriesCollectionFPS[0].Values.Count > 0)
            {
                SeriesCollectionFPS[0].Values.Clear();
            }

            if (SeriesCollectionGPUUsage[1].Values.Count > 0)
            {
                SeriesCollectionGPUUsage[1].Values.Clear();
            }

            if (SeriesCollectionGPUPower[1].Values.Count > 0)
            {
                SeriesCollectionGPUPower[1].Values.Clear();
            }

            if (SeriesCollectionCPUUsage[1].Values.Count > 0)
            {
                SeriesCollectionCPUUsage[1].Values.Clear();
            }

            if (SeriesCollectionFPS[1].Values.Count > 0)
            {
                SeriesCollectionFPS[1].Values.Clear();
            }

            if (SeriesCollectionTempFan[0].Values.Count > 0)
            {
                SeriesCollectionTempFan[0].Values.Clear();
            }

            if (SeriesCollectionTempFan[1].Values.Count > 0)
            {
                SeriesCollectionTempFan[1].Values.Clear();
            }

            if (SeriesCollectionTempFan[2].Values.Count > 0)
            {
                SeriesCollectionTempFan[2].Values.Clear();
            }

            if (SeriesCollectionTempFan[3].Values.Count > 0)
            {
                SeriesCollectionTempFan[3].Values.Clear();
            }

            chart_CPUUsage.Update();
            chart_GPUUsage.Update();
            chart_GPUPower.Update();
            chart_FPS.Update();
            chart_TempFan.Update();
        }

        /// <summary>
        /// sessionIdSelected ends up holding the SeasonId of the last selected item, which the save
        /// window is then shown for and brought to the front.
        /// </summary>
        private void MenuItem_SaveSeason(object sender, RoutedEventArgs e)
        {
            foreach (CareerHistory careerHistory in selectedCareerItems)
            {
                Console.WriteLine(careerHistory.SeasonId);
                sessionIdSelected = careerHistory.SeasonId.ToString();
            }
            windowSaveSeasonId.Show();
            windowSaveSeasonId.Activate();
        }

        /// <summary>
        /// Recomputes race prep first, then the pitstop steps that build on it. Value update and
        /// simulation are not part of this refresh.
        /// </summary>
        private void TabRacePrep_RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            UpdateRacePrep();
            UpdatePitstopStrategyPreparation();
            UpdatePitstopStrategyNumStints();
            UpdatePitStopScenario();
        }

        private void WarningsCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pWarningsFilter = false;
        }

        private void WarningsCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pWarningsFilter = true;
        }

        private void Cmd_RivalSelection_Loaded(object sender, RoutedEventArgs e)
        {
            cmd_RivalSelection.SelectedItem = 0;
        }

        /// <summary>
        /// If the selection is not a Driver, the rival falls back to car index 1 and no tab update
        /// happens. Otherwise the car index and driver id are stored, a new rival lap time is
        /// requested, and the rival tab is redrawn against the player's car.
        /// </summary>
        private void Cmd_Rival_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(cmd_RivalSelection.SelectedItem is Driver selectedDriver))
            {
                MainWindow.rivalPlayerIndex = 1;
                return;
            }

            // KEY = DRIVER-ID && IDX = CARINDEX
            MainWindow.rivalPlayerIndex = selectedDriver.Idx;
            MainWindow.rivalPlayerKey = selectedDriver.ID;
            MainWindow.triggerNewLapTimeRival = true;

            UpdateTabRival(MainWindow.m_playerCarIndex); // player and rival labels, best times and their differences
        }

        /// <summary>
        /// Binds the lap-choice list to this combobox when it loads.
        /// </summary>
        private void Cmd_RivalLapSelection_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as ComboBox).ItemsSource = rivalLapSelection;
            cmd_RivalLapSelection.SelectedItem = 0;
        }

        /// <summary>
        /// The combobox is bound to the shared collection before it is filled, so the refresh shows
        /// up through the binding. Items display their Name, and SelectedValue returns their ID.
        /// </summary>
        private void cmd_RivalSelection_Loaded_1(object sender, RoutedEventArgs e)
        {
            cmd_RivalSelection.ItemsSource = MainWindow.RivalNameItems;
            RefreshRivalNameItems(); // nothing else fills MainWindow.RivalNameItems
            cmd_RivalSelection.DisplayMemberPath = "Name";
            cmd_RivalSelection.SelectedValuePath = "ID";
        }

        /// <summary>
        /// Reads the rival driver combobox, not the lap combobox, and updates the rival index and
        /// key with the same fallback to car index 1. Unlike the driver handler, it neither
        /// requests a new lap time nor redraws the rival tab.
        /// </summary>
        private void cmd_RivalLapSelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(cmd_RivalSelection.SelectedItem is Driver selectedDriver))
            {
                MainWindow.rivalPlayerIndex = 1;
                return;
            }

            // KEY = DRIVER-ID && IDX = CARINDEX
            MainWindow.rivalPlayerIndex = selectedDriver.Idx;
            MainWindow.rivalPlayerKey = selectedDriver.ID;
        }
    }
}
