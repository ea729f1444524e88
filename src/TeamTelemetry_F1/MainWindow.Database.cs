/*
 * Opens, checks and writes the local SQLite database that holds lap rows and session rows.
 * LocalDatabaseFile resolves the path once. EnsureLocalDatabaseOpen keeps the shared sqlite_conn
 * on that file under sqlite_conn_lock and builds the tables only in a newly created file;
 * Datenbank_Test brings an existing file up to the current schema. Datenbank_RundeSpeichern,
 * called at each lap end, inserts one lap row and adds the lap's fuel and worst-wheel wear to
 * static sums keyed by the session UID. Datenbank_SessionSpeichern later averages those sums into
 * the Career row, so the laps of a session must be stored before the session itself. Every insert
 * goes through LocalDatabaseWrite on a short-lived connection of its own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Local SQLite database (option pDatabase): open / create (Datenbank_Laden,
    /// EnsureLocalDatabaseOpen), check and patch (Datenbank_Test), and the writers of the lap rows
    /// (table database) and session rows (tables Career and CareerWeekendRaceWeather). The schema
    /// itself is in LocalDatabaseSchema.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Path the shared connection was opened on; comparing it with LocalDatabaseFile() lets
        /// EnsureLocalDatabaseOpen reopen when the resolved path differs.
        /// </summary>
        private static string sqlite_openedFile;

        // per-session sums of the player's laps for the Career row (tyre wear and fuel per lap)
        private static ulong careerAccuSessionUID;
        /// <summary>
        /// Indexed by the result of CareerTyreGroup; each slot holds the summed worst-wheel wear of
        /// that group's valid laps, and the matching careerWearCnt slot holds their count.
        /// </summary>
        private static readonly double[] careerWearSum = new double[6]; // soft, medium, hard, super-soft, inter, wet
        private static readonly int[] careerWearCnt = new int[6];
        /// <summary>
        /// Fuel used on valid laps of the current session; the count is also written as
        /// NumValidLaps in the Career row.
        /// </summary>
        private static double careerFuelSum;
        private static int careerFuelCnt;
        /// <summary>
        /// UID of the last session whose Career write finished without an exception; a repeated
        /// call for that UID returns early.
        /// </summary>
        private static ulong careerSavedSessionUID;
        /// <summary>
        /// Together with dbLastLap, the key of the last lap written; dbLastLap starts at -1 so a
        /// first lap 0 is not taken for a repeat.
        /// </summary>
        private static ulong dbLastLapSessionUID;
        private static int dbLastLap = -1;

        /// <summary>
        /// The database file: pathDatabaseFile, else the settings path pDatabasePath, else
        /// Database\TeamTelemetry_2025.db under the user folder.
        /// </summary>
        public static string LocalDatabaseFile()
        {
            // The path is resolved only while pathDatabaseFile is empty; after that the cached
            // value is returned, even if pDatabasePath or pathDatabase change later.
            if (string.IsNullOrEmpty(pathDatabaseFile))
            {
                if (!string.IsNullOrEmpty(pDatabasePath))
                {
                    pathDatabaseFile = pDatabasePath;
                }
                else
                {
                    // With no folder configured the file goes to
                    // UserProfile\TeamTelemetry_2025\Database\TeamTelemetry_2025.db.
                    string folder = string.IsNullOrEmpty(pathDatabase)
                        ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "TeamTelemetry_2025", "Database")
                        : pathDatabase;
                    pathDatabaseFile = Path.Combine(folder, "TeamTelemetry_2025.db");
                }
            }
            return pathDatabaseFile;
        }

        /// <summary>
        /// Opens the local database into sqlite_conn / sqlite_cmd. A missing file is created with
        /// all tables when allowCreate is set; otherwise false is returned. An open connection to
        /// the same file is kept.
        /// </summary>
        public static bool EnsureLocalDatabaseOpen(bool allowCreate)
        {
            // C# locks are reentrant, so Datenbank_Test and LocalDatabaseWrite can call this while
            // already holding sqlite_conn_lock without deadlocking.
            lock (sqlite_conn_lock)
            {
                string file = LocalDatabaseFile();
                // An open connection to the same path is reused; a closed one or one to another
                // path falls through and is replaced.
                if (sqlite_conn != null && sqlite_conn.State == ConnectionState.Open && sqlite_openedFile == file)
                {
                    return true;
                }
                // The existence check must come before Open, because opening a missing file makes
                // SQLite create an empty one, and isNew decides whether tables are built.
                bool isNew = !File.Exists(file);
                if (isNew && !allowCreate)
                {
                    return false;
                }
                // SQLite creates the file but not its folder, so the folder is made first.
                string folder = Path.GetDirectoryName(file);
                if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                // Errors on closing the old connection are swallowed so a broken connection does
                // not block opening the new one.
                if (sqlite_conn != null)
                {
                    try { sqlite_conn.Close(); } catch (Exception) { }
                }
                // The path is inserted into the connection string as it is.
                sqlite_conn = new SQLiteConnection("Data Source =" + file + ";Version=3;New=True;Compress=True;");
                sqlite_conn.Open();
                sqlite_openedFile = file;
                // Only a file created here gets its tables; an existing file is left to
                // Datenbank_Test for checking and patching.
                if (isNew)
                {
                    LocalDatabaseSchema.CreateTables(sqlite_conn);
                    // After CreateTables the file's user_version is 701, and all the per-table
                    // levels take that value.
                    SetPatchLevels(LocalDatabaseSchema.GetPatchLevel(sqlite_conn));
                    SimpleDebugText(DateTime.Now.ToString() + ": Local database created: " + file);
                }
                // sqlite_cmd is recreated for every new connection so it does not stay bound to
                // the closed one.
                sqlite_cmd = sqlite_conn.CreateCommand();
                return true;
            }
        }

        private static void SetPatchLevels(int level)
        {
            databasePatchLevel = level;
            careerPatchLevel = level;
            tyredataPatchLevel = level;
            setupsPatchLevel = level;
            careerWeekendRaceWeatherPatchLevel = level;
        }

        /// <summary>
        /// Opens the local database; with the database option on, a missing file is created first.
        /// With the option off and no file there is nothing to load (nothing is created).
        /// </summary>
        public static void Datenbank_Laden()
        {
            // With the option off, allowCreate is false and a missing file just yields false with
            // no action; an existing file is still opened.
            if (!EnsureLocalDatabaseOpen(allowCreate: pDatabase) && pDatabase)
            {
                throw new IOException("Local database " + pathDatabaseFile + " can't be opened.");
            }
        }

        /// <summary>
        /// Checks the open database: creates missing tables, appends missing columns and sets the
        /// patch level. Each change is listed in the preferences' database list and sets
        /// <see cref="patched"/>; the findings are returned.
        /// </summary>
        public static List<string> Datenbank_Test()
        {
            lock (sqlite_conn_lock)
            {
                // Only an existing file is checked; a missing one throws FileNotFoundException
                // instead of being created.
                if (!EnsureLocalDatabaseOpen(allowCreate: false))
                {
                    throw new FileNotFoundException("Local database not found.", pathDatabaseFile);
                }
                // Example: user_version 0 with no tables (an empty file) skips the
                // previous-version branch, and PatchTables creates all three tables and sets 701,
                // giving four messages.
                int level = LocalDatabaseSchema.GetPatchLevel(sqlite_conn);
                bool anyTable = LocalDatabaseSchema.TableExists(sqlite_conn, LocalDatabaseSchema.LapTable)
                    || LocalDatabaseSchema.TableExists(sqlite_conn, LocalDatabaseSchema.CareerTable)
                    || LocalDatabaseSchema.TableExists(sqlite_conn, LocalDatabaseSchema.WeatherTable);
                List<string> messages;
                // The file's level counts as old only when it is below 701 and some table exists.
                if (level < LocalDatabaseSchema.DatabasePatchLevel && anyTable)
                {
                    // a database of the previous version: its columns sit at other positions, so it is
                    // left as it is (the splash screen asks for a new one)
                    SetPatchLevels(level);
                    messages = new List<string> { "Database " + pathDatabaseFile + " has patch level " + level + " (previous version). Please create a new database in Options/Database." };
                }
                else
                {
                    messages = LocalDatabaseSchema.PatchTables(sqlite_conn);
                    SetPatchLevels(LocalDatabaseSchema.GetPatchLevel(sqlite_conn));
                }
                // Row counts are logged only for tables that exist, which in the previous-version
                // branch may be fewer than three.
                foreach (string table in new[] { LocalDatabaseSchema.LapTable, LocalDatabaseSchema.CareerTable, LocalDatabaseSchema.WeatherTable })
                {
                    if (!LocalDatabaseSchema.TableExists(sqlite_conn, table))
                        continue;
                    using (SQLiteCommand cmd = sqlite_conn.CreateCommand())
                    {
                        cmd.CommandText = "SELECT count(*) FROM \"" + table + "\";";
                        Log.Info("[Databasel Local] " + table + ": " + Convert.ToString(cmd.ExecuteScalar()) + " rows");
                    }
                }
                // In the previous-version branch there is always one message, so patched is set
                // there as well.
                if (messages.Count > 0)
                {
                    patched = true;
                    foreach (string m in messages)
                    {
                        SimpleDebugText(DateTime.Now.ToString() + ": Local database patched: " + m);
                        // When the preferences window is not open, the messages reach only the
                        // debug text.
                        if (windowPreferences != null)
                            windowPreferences.lb_database.Items.Add(DateTime.Now.ToString() + " " + m);
                    }
                }
                return messages;
            }
        }

        /// <summary>
        /// Runs a write on a connection of its own: the writers run on the telemetry thread while
        /// the tab window reads through the shared sqlite_conn on the UI thread.
        /// </summary>
        private static void LocalDatabaseWrite(Action<SQLiteConnection> write)
        {
            // The lock covers only making sure the file and tables exist; a missing file is
            // created here whatever the database option says.
            lock (sqlite_conn_lock)
            {
                if (!EnsureLocalDatabaseOpen(allowCreate: true))
                    return;
            }
            // pathDatabaseFile has been set by the LocalDatabaseFile call above, and the write
            // itself runs outside the lock on this connection. Default Timeout sets a five-second
            // default command timeout.
            using (var conn = new SQLiteConnection("Data Source =" + pathDatabaseFile + ";Version=3;Default Timeout=5;"))
            {
                // Exceptions from Open or from the write pass to the caller; the connection is
                // disposed after every write.
                conn.Open();
                write(conn);
            }
        }

        /// <summary>Tyre group of a visual compound: 0 soft, 1 medium, 2 hard, 3 super-soft, 4 inter, 5 wet, -1 other.</summary>
        public static int CareerTyreGroup(int visualCompound)
        {
            // Example: visual 20 maps to group 0, so that lap's wear goes into careerWearSum[0];
            // any unlisted compound gives -1 and the lap is not summed.
            switch (visualCompound)
            {
                case 16: case 20: return 0;
                case 17: case 21: return 1;
                case 18: case 22: return 2;
                case 19: return 3;
                case 7: return 4;
                case 8: return 5;
                default: return -1;
            }
        }

        /// <summary>Session id of the database rows: the game's link id, else (no link ids in the 2020 format) a number from the session UID, as the lap list computes it.</summary>
        public static long LocalSessionId()
        {
            // the 2020 packets carry no link ids; there m_sessionLinkIdentifier only holds what the lap list last loaded
            if (m_sessionLinkIdentifier != 0 && m_packetFormat > 2020)
                return m_sessionLinkIdentifier;
            // The hash is cast to long before Math.Abs, so int.MinValue cannot overflow; the
            // result lies between 0 and 2147483648.
            return Math.Abs((long)m_sessionUID.GetHashCode());
        }

        private static string TrackInfoName(int trackId)
        {
            // Both dimensions are checked and a null entry is rejected; otherwise TrackNameOf
            // supplies the name.
            if (trackInformation != null && trackId >= 0 && trackId < trackInformation.GetLength(0) && trackInformation.GetLength(1) > 6 && trackInformation[trackId, 6] != null)
                return trackInformation[trackId, 6];
            return TrackNameOf(trackId);
        }

        /// <summary>
        /// Writes the player's finished lap into table database (called from messungStoppen at the
        /// lap end) and adds its fuel and tyre wear to the session sums of the Career row.
        /// </summary>
        private void Datenbank_RundeSpeichern(string file, int lap, double lapTime, bool lapValid, double s1, double s2, double s3)
        {
            int p = m_playerCarIndex;
            // a lap is written once
            if (dbLastLapSessionUID == m_sessionUID && dbLastLap == lap)
                return;
            // The key is stored before the insert, so a lap whose insert fails is not tried again
            // for the same session and lap.
            dbLastLapSessionUID = m_sessionUID;
            dbLastLap = lap;
            // The sums restart on the first lap of a new session UID and span all later laps with
            // that UID.
            if (careerAccuSessionUID != m_sessionUID)
            {
                careerAccuSessionUID = m_sessionUID;
                Array.Clear(careerWearSum, 0, careerWearSum.Length);
                Array.Clear(careerWearCnt, 0, careerWearCnt.Length);
                careerFuelSum = 0;
                careerFuelCnt = 0;
            }

            // Wheel order RL, RR, FL, FR, the same order as the WheelsWear columns.
            double[] wear =
            {
                m_car_data10[p].m_tyresWear1, m_car_data10[p].m_tyresWear2, m_car_data10[p].m_tyresWear3, m_car_data10[p].m_tyresWear4
            };
            double wearLap = 0;
            double fuelUsed = 0;
            // Without a start-of-lap snapshot, wearLap and fuelUsed stay 0. Example: start wear
            // 10, 12, 9, 11 and end wear 11.5, 13.8, 9.6, 11.9 give deltas 1.5, 1.8, 0.6, 0.9, so
            // wearLap is 1.8.
            if (measLapStartValid)
            {
                for (int w = 0; w < 4; w++)
                    wearLap = Math.Max(wearLap, wear[w] - measLapStartWear[w]);
                // Fuel used is the tank at lap start minus the tank now; a refuel makes it
                // negative.
                fuelUsed = measLapStartFuel - m_car_data7[p].m_fuelInTank;
            }
            int visual = m_car_data7[p].m_tyreVisualCompound;
            // Invalid laps still get a row (Penalties "1") but add nothing to the Career averages.
            if (lapValid)
            {
                int group = CareerTyreGroup(visual);
                // Wear counts only for a known compound, with a snapshot, when no wheel's wear
                // went down since the lap start, and when the lap's worst delta is below 10.
                if (group >= 0 && measLapStartValid && Enumerable.Range(0, 4).All(w => wear[w] >= measLapStartWear[w]) && wearLap < 10)
                {
                    careerWearSum[group] += wearLap;
                    careerWearCnt[group]++;
                }
                // Fuel values of 0 or less, or of 10 or more, are left out of the average.
                if (fuelUsed > 0 && fuelUsed < 10)
                {
                    careerFuelSum += fuelUsed;
                    careerFuelCnt++;
                }
            }

            double best = m_car_data2[p].m_bestLapTime;
            // negative = slower than the best lap: the pit stop scenario plots -TimeDelta (ms lost) over the worst wheel wear
            int timeDelta = (best > 0 && best < 999) ? (int)Math.Round((best - lapTime) * 1000.0) : 0;
            string team = "";
            // The team name is read only when the id is inside mTeam's first dimension; otherwise
            // an empty name is stored.
            if (mTeam != null && m_car_data4[p].m_teamId >= 0 && m_car_data4[p].m_teamId < mTeam.GetLength(0))
                team = mTeam[m_car_data4[p].m_teamId, 0];

            // Keys must be names from LapColumns, matched without regard to case, or Insert
            // throws; Id is left out so AUTOINCREMENT assigns it, and the list order does not
            // matter because Insert names each column.
            var row = new List<KeyValuePair<string, object>>
            {
                new("Date", DateTime.Now.ToString("yyyyMMddHHmmss")),
                new("Session", SafeLookup(mSession4, m_sessionType)),
                new("Track", TrackInfoName(m_trackId)),
                new("Car", team),
                new("SessionType", (int)m_sessionType),
                new("LapTime", Math.Round(lapTime, 3)),
                new("S1", Math.Round(s1, 3)),
                new("S2", Math.Round(s2, 3)),
                new("S3", Math.Round(s3, 3)),
                new("file", file ?? ""),
                new("Penalties", lapValid ? "0" : "1"),
                new("TyreActual", (int)m_car_data7[p].m_actualTyreCompound),
                new("TyreVisual", visual),
                new("TyreAge", (int)m_car_data7[p].m_tyresAgeLaps),
                new("FuelInTank", (double)m_car_data7[p].m_fuelInTank),
                new("FuelMix", (int)m_car_data7[p].m_fuelMix),
                new("AirTemp", (int)m_airTemperature),
                new("TrackTemp", (int)m_trackTemperature),
                new("Weather", (int)m_weather),
                new("TopSpeed", (int)m_car_data6[p].top_speedLap),
                new("Comment", setupComment ?? ""),
                new("DriverName", m_car_data4[p].m_name ?? ""),
                new("TeamId", m_car_data4[p].m_teamId),
                new("ErsDeployed", (double)m_car_data7[p].m_ersDeployedThisLap),
                new("ErsHarvested", (double)(m_car_data7[p].m_ersHarvestedThisLapMGUK + m_car_data7[p].m_ersHarvestedThisLapMGUH)),
                new("FuelUsed", Math.Round(fuelUsed, 4)),
                new("TyreWear", Math.Round(wearLap, 4)),
                new("TyreInnerTemp", (m_car_data6[p].m_tyresInnerTemp1CurrLap + m_car_data6[p].m_tyresInnerTemp2CurrLap + m_car_data6[p].m_tyresInnerTemp3CurrLap + m_car_data6[p].m_tyresInnerTemp4CurrLap) / 4.0),
                new("EngineTemp", (int)m_car_data6[p].m_engineTemperature),
                new("FormulaType", (int)m_era),
                new("SeasonId", m_seasonLinkIdentifier),
                new("WeekendId", m_weekendLinkIdentifier),
                new("SessionId", LocalSessionId()),
                new("SessionUID", m_sessionUID.ToString()),
                new("Position", (int)m_car_data2[p].m_carPosition),
                new("PitStops", m_car_data2[p].m_AnzahlPit),
                new("PitstopSim1", pPitStopSim ? "1" : "0"),
                new("WheelsWearRL", wear[0]),
                new("WheelsWearRR", wear[1]),
                new("WheelsWearFL", wear[2]),
                new("WheelsWearFR", wear[3]),
                new("AiDifficulty", (int)m_aiDifficulty),
                new("TimeDelta", timeDelta),
                new("TrackLength", (int)m_trackLength),
                new("PacketFormat", (int)m_packetFormat),
                new("ErsDeployMode", (int)m_car_data7[p].m_ersDeployMode),
                new("LapNumber", lap),
            };
            // The insert runs on the calling thread through its own connection; exceptions are not
            // caught in this method.
            LocalDatabaseWrite(conn => LocalDatabaseSchema.Insert(conn, LocalDatabaseSchema.LapTable, row));
        }

        /// <summary>
        /// Called when the final classification arrived: writes the player's session into table
        /// Career (once per session) and, for a race, the race weather into
        /// CareerWeekendRaceWeather.
        /// </summary>
        public void Datenbank_SessionSpeichern()
        {
            // With the database option off, no session row is written.
            if (!pDatabase)
                return;
            try
            {
                int p = m_playerCarIndex;
                // An out-of-range player index or session type 0 ends the call with nothing
                // written.
                if (p >= m_car_data8.Length || m_sessionType == 0)
                    return;
                string uid = m_sessionUID.ToString();
                int sessionType = m_sessionType;
                // A UID of 0 is never skipped here; for that UID only the CareerSessionExists
                // check inside the write prevents a duplicate.
                if (careerSavedSessionUID == m_sessionUID && m_sessionUID != 0)
                    return;

                // Cars without a lap (best time 0) are ignored. Example: 0, 88.1 and 87.9 give
                // 87.9; if no car has a lap the value becomes 0.
                double sessionBest = double.MaxValue;
                for (int i = 0; i < m_numCarsClassification && i < m_car_data8.Length; i++)
                {
                    if (m_car_data8[i].m_bestLapTime > 0 && m_car_data8[i].m_bestLapTime < sessionBest)
                        sessionBest = m_car_data8[i].m_bestLapTime;
                }
                if (sessionBest == double.MaxValue)
                    sessionBest = 0;
                double playerBest = m_car_data8[p].m_bestLapTime;

                string stints = "";
                byte[] visual =
                {
                    m_car_data8[p].m_tyreStintsVisual1, m_car_data8[p].m_tyreStintsVisual2, m_car_data8[p].m_tyreStintsVisual3, m_car_data8[p].m_tyreStintsVisual4,
                    m_car_data8[p].m_tyreStintsVisual5, m_car_data8[p].m_tyreStintsVisual6, m_car_data8[p].m_tyreStintsVisual7, m_car_data8[p].m_tyreStintsVisual8,
                };
                // Stints are joined with "-" and capped at the eight slots. Example: three stints
                // 16, 17, 16 give "16-17-16".
                for (int s = 0; s < m_car_data8[p].m_numTyreStints && s < visual.Length; s++)
                    stints += (s > 0 ? "-" : "") + visual[s].ToString();

                string team = "";
                if (mTeam != null && m_car_data4[p].m_teamId >= 0 && m_car_data4[p].m_teamId < mTeam.GetLength(0))
                    team = mTeam[m_car_data4[p].m_teamId, 0];

                // An average is NULL when the sums belong to another session or that group has no
                // lap. Example: a sum of 4.2 over 3 laps gives 1.4.
                object Avg(int g) => careerAccuSessionUID == m_sessionUID && careerWearCnt[g] > 0 ? careerWearSum[g] / careerWearCnt[g] : (object)DBNull.Value;
                object fuel = careerAccuSessionUID == m_sessionUID && careerFuelCnt > 0 ? careerFuelSum / careerFuelCnt : (object)DBNull.Value;
                string date = DateTime.Now.ToString("yyyyMMddHHmmss");
                // Computed once so the Career row, the weather row and WeatherRowExists all use
                // the same id.
                long sessionId = LocalSessionId();
                // The weather row is built for every session type but inserted only for types 15
                // to 17.
                List<KeyValuePair<string, object>> weather = CareerWeatherRow(date, sessionId, sessionType);

                // Keys must match CareerColumns. FastestLap is 1 when the player's best equals or
                // beats the session best, so a tie also counts.
                var row = new List<KeyValuePair<string, object>>
                {
                    new("Date", date),
                    new("Track", TrackNameOf(m_trackId)),
                    new("TrackId", (int)m_trackId),
                    new("FormulaType", (int)m_era),
                    new("SessionType", sessionType),
                    new("SeasonId", m_seasonLinkIdentifier),
                    new("WeekendId", m_weekendLinkIdentifier),
                    new("SessionId", sessionId),
                    new("SessionUID", uid),
                    new("GameMode", (int)m_gameMode),
                    new("AiDifficulty", (int)m_aiDifficulty),
                    new("Team", team),
                    new("GridPosition", (int)m_car_data8[p].m_gridPosition),
                    new("Position", (int)m_car_data8[p].m_position),
                    new("Points", (int)m_car_data8[p].m_points),
                    new("NumLaps", (int)m_car_data8[p].m_numLaps),
                    new("BestLapTime", Math.Round((double)playerBest, 3)),
                    new("TotalRaceTime", Math.Round(m_car_data8[p].m_totalRaceTime, 3)),
                    new("PitStops", (int)m_car_data8[p].m_numPitStops),
                    new("NumPenalties", (int)m_car_data8[p].m_numPenalties),
                    new("PenaltiesTime", (int)m_car_data8[p].m_penaltiesTime),
                    new("TyreWearSoft", Avg(0)),
                    new("TyreWearMedium", Avg(1)),
                    new("TyreWearHard", Avg(2)),
                    new("TyreWearSuperSoft", Avg(3)),
                    new("FuelConsumption", fuel),
                    new("ResultStatus", (int)m_car_data8[p].m_resultStatus),
                    new("FastestLap", playerBest > 0 && playerBest <= sessionBest ? 1 : 0),
                    new("Overtakes", m_car_data2[p].m_overtake),
                    new("Overtaken", m_car_data2[p].m_overtaken),
                    new("LeadershipLaps", m_car_data2[p].LeadershipLaps),
                    new("DistanceDriven", (double)m_car_data2[p].m_totalDistance),
                    new("TopSpeed", (int)m_car_data6[p].top_speed),
                    new("Weather", (int)m_weather),
                    new("AirTemp", (int)m_airTemperature),
                    new("TrackTemp", (int)m_trackTemperature),
                    new("EngineICEWear", (double)m_car_data10[p].m_engineICEWear),
                    new("EngineMGUKWear", (double)m_car_data10[p].m_engineMGUKWear),
                    new("EngineMGUHWear", (double)m_car_data10[p].m_engineMGUHWear),
                    new("EngineESWear", (double)m_car_data10[p].m_engineESWear),
                    new("EngineTCWear", (double)m_car_data10[p].m_engineTCWear),
                    new("EngineCEWear", (double)m_car_data10[p].m_engineCEWear),
                    new("GearBoxWear", (double)m_car_data10[p].m_gearBoxDamage),
                    new("NumTyreStints", (int)m_car_data8[p].m_numTyreStints),
                    new("TyreStints", stints),
                    new("DriverName", m_car_data4[p].m_name ?? ""),
                    new("NumCars", (int)m_numCarsClassification),
                    new("TrackLength", (int)m_trackLength),
                    new("Comment", ""),
                    new("PacketFormat", (int)m_packetFormat),
                    new("SessionFastestLap", Math.Round(sessionBest, 3)),
                    new("NetworkGame", (int)m_networkGame),
                    new("TotalLaps", (int)m_totalLaps),
                    new("NumValidLaps", careerAccuSessionUID == m_sessionUID ? careerFuelCnt : 0),
                    new("TyreWearInter", Avg(4)),
                    new("TyreWearWet", Avg(5)),
                };

                // The duplicate checks run inside the write on the same connection: a Career row
                // by UID and session type, a weather row by SessionId and race session type.
                LocalDatabaseWrite(conn =>
                {
                    if (!LocalDatabaseSchema.CareerSessionExists(conn, uid, sessionType))
                    {
                        LocalDatabaseSchema.Insert(conn, LocalDatabaseSchema.CareerTable, row);
                        Log.Info("[Local Database] Career session saved: " + TrackNameOf(m_trackId) + " " + SafeLookup(mSession4, sessionType));
                    }
                    if (sessionType >= 15 && sessionType < 18 && !LocalDatabaseSchema.WeatherRowExists(conn, sessionId, sessionType))
                    {
                        LocalDatabaseSchema.Insert(conn, LocalDatabaseSchema.WeatherTable, weather);
                    }
                });
                // This is reached only when the write returned normally; after an exception the
                // field keeps its old value, so a later call tries again.
                careerSavedSessionUID = m_sessionUID;
            }
            catch (Exception ex)
            {
                // Any exception from building or writing the rows is reported in the debug text
                // and goes no further.
                SimpleDebugText(DateTime.Now.ToString() + ": Career session could not be saved. Reason: " + ex.Message);
            }
        }

        /// <summary>The forecast samples of this race session at 0, 5, …, 120 minutes (NULL where the game sent none).</summary>
        private static List<KeyValuePair<string, object>> CareerWeatherRow(string date, long sessionId, int sessionType)
        {
            // Five key columns come first, then four columns for each of the nine offsets: 41
            // values, matching WeatherColumns.
            var row = new List<KeyValuePair<string, object>>
            {
                new("Date", date),
                new("SessionId", sessionId),
                new("WeekendId", m_weekendLinkIdentifier),
                new("RaceSessionType", sessionType),
                new("Track", TrackNameOf(m_trackId)),
            };
            foreach (int offset in LocalDatabaseSchema.WeatherOffsets)
            {
                int found = -1;
                // The first sample with this session type and offset is taken; the scan is bounded
                // by both the sample count and the array length.
                for (int i = 0; i < m_numWeatherForecastSamples && i < m_weatherForecastSample.Length; i++)
                {
                    if (m_weatherForecastSample[i].m_sessionType == sessionType && m_weatherForecastSample[i].m_timeOffset == offset)
                    {
                        found = i;
                        break;
                    }
                }
                string suffix = offset.ToString();
                if (found >= 0)
                {
                    row.Add(new("WeatherAt" + suffix, (int)m_weatherForecastSample[found].m_weather));
                    row.Add(new("RainAt" + suffix, (int)m_weatherForecastSample[found].m_rainPercentage));
                    row.Add(new("AirTempAt" + suffix, (int)m_weatherForecastSample[found].m_airTemperature));
                    row.Add(new("TrackTempAt" + suffix, (int)m_weatherForecastSample[found].m_trackTemperature));
                }
                else
                {
                    // With no sample for this offset, all four columns are stored as NULL.
                    row.Add(new("WeatherAt" + suffix, DBNull.Value));
                    row.Add(new("RainAt" + suffix, DBNull.Value));
                    row.Add(new("AirTempAt" + suffix, DBNull.Value));
                    row.Add(new("TrackTempAt" + suffix, DBNull.Value));
                }
            }
            return row;
        }
    }
}
