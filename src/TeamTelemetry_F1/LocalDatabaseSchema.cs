using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Schema of the local SQLite database (file MainWindow.pathDatabaseFile) and the plain
    /// row writers. The readers in the tab window take most columns BY POSITION with typed
    /// getters (GetString / GetDouble / GetInt16 / GetInt32 / GetInt64), so the order and the
    /// declared types below are part of the format:
    ///   database: 1 Date TEXT, 2 Session TEXT, 3 Track TEXT, 5 SessionType INTEGER, 6 LapTime REAL,
    ///             10 file TEXT, 11 Penalties TEXT ("0" = valid), 13 TyreVisual INTEGER, 21 Comment TEXT,
    ///             26 FuelUsed REAL, 27 TyreWear REAL, 30 FormulaType INTEGER, 32 WeekendId INTEGER,
    ///             33 SessionId INTEGER, 37 PitstopSim1 TEXT, 38-41 WheelsWear RL/RR/FL/FR REAL,
    ///             43 TimeDelta INTEGER, 47 LapNumber INTEGER
    ///   Career:   21-24 tyre wear per lap soft/medium/hard/super-soft REAL, 25 fuel per lap REAL,
    ///             54/55 inter/wet wear REAL; Track, FormulaType, SessionType, SeasonId, WeekendId,
    ///             SessionId and Date by name
    ///   CareerWeekendRaceWeather: read by name only.
    /// This class touches no MainWindow field, so it can run against any connection.
    /// </summary>
    public static class LocalDatabaseSchema
    {
        /// <summary>Patch level of a database created or patched by this version (the splash
        /// screen treats anything below 701 as a database of the previous version).</summary>
        public const int DatabasePatchLevel = 701;

        public const string LapTable = "database";
        public const string CareerTable = "Career";
        public const string WeatherTable = "CareerWeekendRaceWeather";

        /// <summary>Minute offsets of the weather columns (WeatherAt0 … WeatherAt120).</summary>
        public static readonly int[] WeatherOffsets = { 0, 5, 10, 15, 30, 45, 60, 90, 120 };

        /// <summary>One lap per row, columns in reader order (index = position).</summary>
        public static readonly (string Name, string Type)[] LapColumns =
        {
            ("Id", "INTEGER PRIMARY KEY AUTOINCREMENT"), // 0
            ("Date", "TEXT"),                 // 1 yyyyMMddHHmmss
            ("Session", "TEXT"),              // 2 session name
            ("Track", "TEXT"),                // 3 track name (trackInformation[id, 6])
            ("Car", "TEXT"),                  // 4 team name
            ("SessionType", "INTEGER"),       // 5 1..18
            ("LapTime", "REAL"),              // 6 seconds
            ("S1", "REAL"),                   // 7 sector times in seconds
            ("S2", "REAL"),                   // 8
            ("S3", "REAL"),                   // 9
            ("file", "TEXT"),                 // 10 measurement file without ".gz"
            ("Penalties", "TEXT"),            // 11 "0" = valid lap
            ("TyreActual", "INTEGER"),        // 12
            ("TyreVisual", "INTEGER"),        // 13
            ("TyreAge", "INTEGER"),           // 14
            ("FuelInTank", "REAL"),           // 15
            ("FuelMix", "INTEGER"),           // 16
            ("AirTemp", "INTEGER"),           // 17
            ("TrackTemp", "INTEGER"),         // 18
            ("Weather", "INTEGER"),           // 19
            ("TopSpeed", "INTEGER"),          // 20
            ("Comment", "TEXT"),              // 21
            ("DriverName", "TEXT"),           // 22
            ("TeamId", "INTEGER"),            // 23
            ("ErsDeployed", "REAL"),          // 24
            ("ErsHarvested", "REAL"),         // 25
            ("FuelUsed", "REAL"),             // 26 fuel used on this lap
            ("TyreWear", "REAL"),             // 27 worst wheel wear on this lap
            ("TyreInnerTemp", "REAL"),        // 28 average inner tyre temperature
            ("EngineTemp", "INTEGER"),        // 29
            ("FormulaType", "INTEGER"),       // 30 era
            ("SeasonId", "INTEGER"),          // 31
            ("WeekendId", "INTEGER"),         // 32
            ("SessionId", "INTEGER"),         // 33
            ("SessionUID", "TEXT"),           // 34
            ("Position", "INTEGER"),          // 35
            ("PitStops", "INTEGER"),          // 36
            ("PitstopSim1", "TEXT"),          // 37
            ("WheelsWearRL", "REAL"),         // 38
            ("WheelsWearRR", "REAL"),         // 39
            ("WheelsWearFL", "REAL"),         // 40
            ("WheelsWearFR", "REAL"),         // 41
            ("AiDifficulty", "INTEGER"),      // 42
            ("TimeDelta", "INTEGER"),         // 43 best lap minus this lap in ms (negative = slower)
            ("TrackLength", "INTEGER"),       // 44
            ("PacketFormat", "INTEGER"),      // 45
            ("ErsDeployMode", "INTEGER"),     // 46
            ("LapNumber", "INTEGER"),         // 47
        };

        /// <summary>One session per row, columns in reader order.</summary>
        public static readonly (string Name, string Type)[] CareerColumns =
        {
            ("Date", "TEXT"),                 // 0 yyyyMMddHHmmss, also the row key
            ("Track", "TEXT"),                // 1 track name (mTrack[id])
            ("TrackId", "INTEGER"),           // 2
            ("FormulaType", "INTEGER"),       // 3
            ("SessionType", "INTEGER"),       // 4
            ("SeasonId", "INTEGER"),          // 5
            ("WeekendId", "INTEGER"),         // 6
            ("SessionId", "INTEGER"),         // 7
            ("SessionUID", "TEXT"),           // 8
            ("GameMode", "INTEGER"),          // 9
            ("AiDifficulty", "INTEGER"),      // 10
            ("Team", "TEXT"),                 // 11
            ("GridPosition", "INTEGER"),      // 12
            ("Position", "INTEGER"),          // 13
            ("Points", "INTEGER"),            // 14
            ("NumLaps", "INTEGER"),           // 15
            ("BestLapTime", "REAL"),          // 16
            ("TotalRaceTime", "REAL"),        // 17
            ("PitStops", "INTEGER"),          // 18
            ("NumPenalties", "INTEGER"),      // 19
            ("PenaltiesTime", "INTEGER"),     // 20
            ("TyreWearSoft", "REAL"),         // 21 per lap
            ("TyreWearMedium", "REAL"),       // 22
            ("TyreWearHard", "REAL"),         // 23
            ("TyreWearSuperSoft", "REAL"),    // 24
            ("FuelConsumption", "REAL"),      // 25 per lap
            ("ResultStatus", "INTEGER"),      // 26
            ("FastestLap", "INTEGER"),        // 27 1 = fastest lap of the session
            ("Overtakes", "INTEGER"),         // 28
            ("Overtaken", "INTEGER"),         // 29
            ("LeadershipLaps", "INTEGER"),    // 30
            ("DistanceDriven", "REAL"),       // 31 m
            ("TopSpeed", "INTEGER"),          // 32
            ("Weather", "INTEGER"),           // 33
            ("AirTemp", "INTEGER"),           // 34
            ("TrackTemp", "INTEGER"),         // 35
            ("EngineICEWear", "REAL"),        // 36
            ("EngineMGUKWear", "REAL"),       // 37
            ("EngineMGUHWear", "REAL"),       // 38
            ("EngineESWear", "REAL"),         // 39
            ("EngineTCWear", "REAL"),         // 40
            ("EngineCEWear", "REAL"),         // 41
            ("GearBoxWear", "REAL"),          // 42
            ("NumTyreStints", "INTEGER"),     // 43
            ("TyreStints", "TEXT"),           // 44 visual compounds, e.g. "16-17"
            ("DriverName", "TEXT"),           // 45
            ("NumCars", "INTEGER"),           // 46
            ("TrackLength", "INTEGER"),       // 47
            ("Comment", "TEXT"),              // 48
            ("PacketFormat", "INTEGER"),      // 49
            ("SessionFastestLap", "REAL"),    // 50
            ("NetworkGame", "INTEGER"),       // 51
            ("TotalLaps", "INTEGER"),         // 52 scheduled laps
            ("NumValidLaps", "INTEGER"),      // 53 laps that went into the averages
            ("TyreWearInter", "REAL"),        // 54
            ("TyreWearWet", "REAL"),          // 55
        };

        /// <summary>Weather of a race session (read by column name).</summary>
        public static (string Name, string Type)[] WeatherColumns
        {
            get
            {
                var list = new List<(string, string)>
                {
                    ("Date", "TEXT"),
                    ("SessionId", "INTEGER"),
                    ("WeekendId", "INTEGER"),
                    ("RaceSessionType", "INTEGER"),
                    ("Track", "TEXT"),
                };
                foreach (string prefix in new[] { "WeatherAt", "RainAt", "AirTempAt", "TrackTempAt" })
                {
                    foreach (int offset in WeatherOffsets)
                    {
                        list.Add((prefix + offset.ToString(), "INTEGER"));
                    }
                }
                return list.ToArray();
            }
        }

        public static (string Name, string Type)[] ColumnsOf(string table)
        {
            if (string.Equals(table, LapTable, StringComparison.OrdinalIgnoreCase)) return LapColumns;
            if (string.Equals(table, CareerTable, StringComparison.OrdinalIgnoreCase)) return CareerColumns;
            if (string.Equals(table, WeatherTable, StringComparison.OrdinalIgnoreCase)) return WeatherColumns;
            throw new ArgumentException("Unknown table " + table);
        }

        public static string CreateTableSql(string table)
        {
            var cols = ColumnsOf(table).Select(c => "\"" + c.Name + "\" " + c.Type);
            return "CREATE TABLE IF NOT EXISTS \"" + table + "\" (" + string.Join(", ", cols) + ");";
        }

        /// <summary>Creates the three tables when they are missing and stamps the patch level.</summary>
        public static void CreateTables(SQLiteConnection conn)
        {
            using (var tr = conn.BeginTransaction())
            {
                foreach (string table in new[] { LapTable, CareerTable, WeatherTable })
                {
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.Transaction = tr;
                        cmd.CommandText = CreateTableSql(table);
                        cmd.ExecuteNonQuery();
                    }
                }
                using (var cmd = conn.CreateCommand())
                {
                    cmd.Transaction = tr;
                    cmd.CommandText = "CREATE INDEX IF NOT EXISTS idx_database_session ON \"database\" (SessionId, WeekendId, Track);";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "CREATE INDEX IF NOT EXISTS idx_career_date ON \"Career\" (Date);";
                    cmd.ExecuteNonQuery();
                }
                tr.Commit();
            }
            if (GetPatchLevel(conn) < DatabasePatchLevel)
            {
                SetPatchLevel(conn, DatabasePatchLevel);
            }
        }

        public static bool TableExists(SQLiteConnection conn, string table)
        {
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name = @name;";
                cmd.Parameters.AddWithValue("@name", table);
                return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
            }
        }

        public static List<string> GetColumnNames(SQLiteConnection conn, string table)
        {
            var names = new List<string>();
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "PRAGMA table_info(\"" + ColumnsOfName(table) + "\");";
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        names.Add(Convert.ToString(reader["name"]));
                    }
                }
            }
            return names;
        }

        private static string ColumnsOfName(string table)
        {
            // only the three known tables, so the name is safe to put into PRAGMA text
            ColumnsOf(table);
            return table;
        }

        /// <summary>
        /// Checks an existing file: creates missing tables and appends missing columns (so an
        /// older file keeps its positions for the columns it already has). Returns one message per
        /// change; an empty list means the database was already complete.
        /// </summary>
        public static List<string> PatchTables(SQLiteConnection conn)
        {
            var messages = new List<string>();
            foreach (string table in new[] { LapTable, CareerTable, WeatherTable })
            {
                if (!TableExists(conn, table))
                {
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = CreateTableSql(table);
                        cmd.ExecuteNonQuery();
                    }
                    messages.Add("Table " + table + " created.");
                    continue;
                }
                var present = new HashSet<string>(GetColumnNames(conn, table), StringComparer.OrdinalIgnoreCase);
                foreach (var col in ColumnsOf(table))
                {
                    if (present.Contains(col.Name))
                        continue;
                    // ALTER TABLE cannot add a PRIMARY KEY column
                    string type = col.Type.StartsWith("INTEGER PRIMARY", StringComparison.OrdinalIgnoreCase) ? "INTEGER" : col.Type;
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = "ALTER TABLE \"" + table + "\" ADD COLUMN \"" + col.Name + "\" " + type + ";";
                        cmd.ExecuteNonQuery();
                    }
                    messages.Add("Table " + table + ": column " + col.Name + " added.");
                }
            }
            if (GetPatchLevel(conn) < DatabasePatchLevel)
            {
                SetPatchLevel(conn, DatabasePatchLevel);
                messages.Add("Patch level set to " + DatabasePatchLevel + ".");
            }
            return messages;
        }

        public static int GetPatchLevel(SQLiteConnection conn)
        {
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "PRAGMA user_version;";
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        public static void SetPatchLevel(SQLiteConnection conn, int level)
        {
            using (var cmd = conn.CreateCommand())
            {
                // PRAGMA takes no parameters; the value is an int.
                cmd.CommandText = "PRAGMA user_version = " + level.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";";
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts one row. Only names of the table's own column list are accepted; every value
        /// goes in as a parameter. Returns the number of rows written.
        /// </summary>
        public static int Insert(SQLiteConnection conn, string table, IEnumerable<KeyValuePair<string, object>> values)
        {
            var known = ColumnsOf(table).Select(c => c.Name).ToList();
            var names = new List<string>();
            using (var cmd = conn.CreateCommand())
            {
                int n = 0;
                foreach (var kv in values)
                {
                    string name = known.FirstOrDefault(k => string.Equals(k, kv.Key, StringComparison.OrdinalIgnoreCase));
                    if (name == null)
                        throw new ArgumentException("Unknown column " + kv.Key + " in table " + table);
                    names.Add(name);
                    cmd.Parameters.AddWithValue("@p" + n.ToString(), kv.Value ?? DBNull.Value);
                    n++;
                }
                cmd.CommandText = "INSERT INTO \"" + table + "\" (" + string.Join(", ", names.Select(x => "\"" + x + "\""))
                    + ") VALUES (" + string.Join(", ", Enumerable.Range(0, n).Select(i => "@p" + i.ToString())) + ");";
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>True when the Career table already holds a row of this session.</summary>
        public static bool CareerSessionExists(SQLiteConnection conn, string sessionUid, int sessionType)
        {
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT count(*) FROM Career WHERE SessionUID = @uid AND SessionType = @type;";
                cmd.Parameters.AddWithValue("@uid", sessionUid);
                cmd.Parameters.AddWithValue("@type", sessionType);
                return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
            }
        }

        /// <summary>True when the weather of this race session is stored already.</summary>
        public static bool WeatherRowExists(SQLiteConnection conn, long sessionId, int raceSessionType)
        {
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT count(*) FROM CareerWeekendRaceWeather WHERE SessionId = @sessionId AND RaceSessionType = @type;";
                cmd.Parameters.AddWithValue("@sessionId", sessionId);
                cmd.Parameters.AddWithValue("@type", raceSessionType);
                return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
            }
        }
    }
}
