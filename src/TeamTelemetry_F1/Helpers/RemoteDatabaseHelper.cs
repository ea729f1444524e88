/*
 * Reads driver, team and league data from the online racing MySQL database and keeps the results
 * in a static cache. Each public query opens its own connection, runs parameterised SQL keyed by
 * the TeamTelemetry ID, and maps the rows into plain result classes. ReadLeague reads the seven
 * league columns the league queries share, and PointsJsonParser turns stored points lists into int
 * arrays. OnlineRacingCache.Refresh calls the short forms in turn (registration, driver summary,
 * manageable leagues) and keeps their results for later readers. The remaining classes hold data
 * for lap uploads and for upload and sync results.
 */
using MySqlConnector;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace TeamTelemetry_F1.Helpers
{
    /// <summary>
    /// The online racing database (MainWindow.connOnlineRacingString, database
    /// MainWindow.databaseOnlineRacing): drivers, their roles, teams and leagues. Tables: Drivers,
    /// Roles, DriverRoles, Teams, TeamMembers, Leagues, LeagueEntries, LeagueManagers
    /// (Database/teamtelemetry_mysql.sql). A driver is found by his TeamTelemetry ID (ttId).
    /// Every call has an overload that takes the connection string and the ttId and touches no
    /// MainWindow field; the short forms use MainWindow.connOnlineRacingString and MainWindow.ttId.
    /// </summary>
    public static class RemoteDatabaseHelper
    {
        /// <summary>
        /// True if the online racing database answers with the connection string given and holds
        /// the Drivers table; false on any error (then the splash sets pOfflineOnlineRacingDatabase).
        /// </summary>
        public static bool DatabaseOnlineRacingCheck(string connString)
        {
            try
            {
                using (var conn = new MySqlConnection(connString))
                {
                    conn.Open();
                    using (var cmd = new MySqlCommand("SELECT COUNT(*) FROM Drivers;", conn))
                    {
                        // The count is discarded; the call only proves that the connection opens
                        // and the Drivers table can be queried.
                        cmd.ExecuteScalar();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Online Racing database not reachable: " + ex.Message);
                // Every exception, including a malformed connection string, ends up here and is
                // reported as false instead of being thrown.
                return false;
            }
        }

        public static bool IsDriverRegistered()
        {
            return IsDriverRegistered(MainWindow.connOnlineRacingString, MainWindow.ttId);
        }

        /// <summary>
        /// True if a driver with this TeamTelemetry ID is in Drivers. Errors are passed on to the
        /// caller (OnlineRacingCache.Refresh catches them).
        /// </summary>
        public static bool IsDriverRegistered(string connString, ulong ttId)
        {
            // A ttId of 0 counts as no driver, and the database is not contacted.
            if (ttId == 0)
                return false;

            using (var conn = new MySqlConnection(connString))
            {
                conn.Open();
                using (var cmd = new MySqlCommand("SELECT COUNT(*) FROM Drivers WHERE TeamTelemetryId = @ttId;", conn))
                {
                    cmd.Parameters.AddWithValue("@ttId", ttId);
                    // Convert.ToInt64 reads the COUNT(*) result whatever boxed integer type the
                    // reader returns.
                    return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
                }
            }
        }

        public static DriverSummary GetDriverSummary()
        {
            return GetDriverSummary(MainWindow.connOnlineRacingString, MainWindow.ttId);
        }

        /// <summary>
        /// Id, name, role names, teams (with level), league entries and the leagues the driver
        /// owns. An unknown driver gives an empty DriverSummary.
        /// </summary>
        public static DriverSummary GetDriverSummary(string connString, ulong ttId)
        {
            DriverSummary summary = new DriverSummary();
            if (ttId == 0)
                return summary;

            // All five queries share this connection and run one after another; each reader is
            // disposed before the next command, since a MySQL connection carries only one open
            // reader at a time.
            using (var conn = new MySqlConnection(connString))
            {
                conn.Open();

                using (var cmd = new MySqlCommand("SELECT DriverId, DriverName FROM Drivers WHERE TeamTelemetryId = @ttId;", conn))
                {
                    cmd.Parameters.AddWithValue("@ttId", ttId);
                    using (MySqlDataReader rdr = cmd.ExecuteReader())
                    {
                        // For an unknown driver this returns with DriverId 0 and empty lists, and
                        // the remaining queries are skipped.
                        if (!rdr.Read())
                            return summary;
                        summary.DriverId = rdr.GetInt32(0);
                        // A NULL name becomes an empty string, so DriverName is never null here.
                        summary.DriverName = rdr.IsDBNull(1) ? "" : rdr.GetString(1);
                    }
                }

                using (var cmd = new MySqlCommand("SELECT r.RoleName FROM DriverRoles dr JOIN Roles r ON r.RoleId = dr.RoleId " +
                                                  "WHERE dr.DriverId = @driverId ORDER BY r.RoleName;", conn))
                {
                    cmd.Parameters.AddWithValue("@driverId", summary.DriverId);
                    using (MySqlDataReader rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                            summary.Roles.Add(rdr.GetString(0));
                    }
                }

                // Sorted by level first, so a Team Principal (level 1) comes before an Engineer
                // (level 3), then by team name.
                using (var cmd = new MySqlCommand("SELECT t.TeamName, tm.TeamLevel FROM TeamMembers tm JOIN Teams t ON t.TeamId = tm.TeamId " +
                                                  "WHERE tm.DriverId = @driverId ORDER BY tm.TeamLevel, t.TeamName;", conn))
                {
                    cmd.Parameters.AddWithValue("@driverId", summary.DriverId);
                    using (MySqlDataReader rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                            summary.Teams.Add(new TeamEntry { TeamName = rdr.GetString(0), TeamLevel = rdr.GetInt32(1) });
                    }
                }

                // The LEFT JOIN keeps entries without a team; for those column 7 is NULL and
                // TeamName stays null, and CarNumber is null when no number is stored.
                using (var cmd = new MySqlCommand("SELECT l.LeagueName, l.Season, l.Status, l.RacePoints, l.SprintPoints, l.FastestLapPoint, l.LeagueCode, " +
                                                  "t.TeamName, e.CarNumber FROM LeagueEntries e JOIN Leagues l ON l.LeagueId = e.LeagueId " +
                                                  "LEFT JOIN Teams t ON t.TeamId = e.TeamId WHERE e.DriverId = @driverId ORDER BY l.Season DESC, l.LeagueName;", conn))
                {
                    cmd.Parameters.AddWithValue("@driverId", summary.DriverId);
                    using (MySqlDataReader rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            LeagueEntry league = ReadLeague(rdr);
                            league.TeamName = rdr.IsDBNull(7) ? null : rdr.GetString(7);
                            league.CarNumber = rdr.IsDBNull(8) ? null : rdr.GetInt32(8);
                            summary.Leagues.Add(league);
                        }
                    }
                }

                // Only leagues whose OwnerDriverId is this driver are read here; grants through
                // LeagueManagers are read in GetManageableLeagues.
                using (var cmd = new MySqlCommand("SELECT l.LeagueName, l.Season, l.Status, l.RacePoints, l.SprintPoints, l.FastestLapPoint, l.LeagueCode " +
                                                  "FROM Leagues l WHERE l.OwnerDriverId = @driverId ORDER BY l.Season DESC, l.LeagueName;", conn))
                {
                    cmd.Parameters.AddWithValue("@driverId", summary.DriverId);
                    using (MySqlDataReader rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                            summary.ManagedLeagues.Add(ReadLeague(rdr));
                    }
                }
            }
            return summary;
        }

        public static List<LeagueEntry> GetManageableLeagues()
        {
            return GetManageableLeagues(MainWindow.connOnlineRacingString, MainWindow.ttId);
        }

        /// <summary>
        /// The leagues the driver may manage: those he owns (IsProxy false) and those another
        /// driver has handed to him in LeagueManagers (IsProxy true, GrantedByName = that driver).
        /// </summary>
        public static List<LeagueEntry> GetManageableLeagues(string connString, ulong ttId)
        {
            List<LeagueEntry> leagues = new List<LeagueEntry>();
            if (ttId == 0)
                return leagues;

            using (var conn = new MySqlConnection(connString))
            {
                conn.Open();
                // Both branches return the same nine columns, the first seven in ReadLeague's
                // order; the closing ORDER BY sorts the combined rows with the newest season
                // first, then by league name.
                string query =
                    "SELECT l.LeagueName, l.Season, l.Status, l.RacePoints, l.SprintPoints, l.FastestLapPoint, l.LeagueCode, 0 AS IsProxy, NULL AS GrantedByName " +
                    "FROM Leagues l JOIN Drivers d ON d.DriverId = l.OwnerDriverId WHERE d.TeamTelemetryId = @ttId " +
                    "UNION ALL " +
                    "SELECT l.LeagueName, l.Season, l.Status, l.RacePoints, l.SprintPoints, l.FastestLapPoint, l.LeagueCode, 1 AS IsProxy, g.DriverName AS GrantedByName " +
                    "FROM LeagueManagers m JOIN Leagues l ON l.LeagueId = m.LeagueId JOIN Drivers d ON d.DriverId = m.DriverId " +
                    "LEFT JOIN Drivers g ON g.DriverId = m.GrantedByDriverId WHERE d.TeamTelemetryId = @ttId " +
                    "ORDER BY Season DESC, LeagueName;";
                using (var cmd = new MySqlCommand(query, conn))
                {
                    cmd.Parameters.AddWithValue("@ttId", ttId);
                    using (MySqlDataReader rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            LeagueEntry league = ReadLeague(rdr);
                            // The literal 0 or 1 column may come back as any integer type, so it
                            // is converted rather than read with GetInt32.
                            league.IsProxy = Convert.ToInt32(rdr[7]) != 0;
                            // Because of the LEFT JOIN, this is null when the grant has no
                            // GrantedByDriverId or that id has no row in Drivers.
                            league.GrantedByName = rdr.IsDBNull(8) ? null : rdr.GetString(8);
                            leagues.Add(league);
                        }
                    }
                }
            }
            return leagues;
        }

        /// <summary>
        /// Columns 0..6 of the league queries: LeagueName, Season, Status, RacePoints,
        /// SprintPoints, FastestLapPoint, LeagueCode.
        /// </summary>
        private static LeagueEntry ReadLeague(MySqlDataReader rdr)
        {
            // NULL columns become "", 0 or, for the two points columns, the 24 zeros
            // PointsJsonParser returns; a stored list keeps its own length, so the arrays are not
            // always 24 long.
            return new LeagueEntry
            {
                LeagueName = rdr.IsDBNull(0) ? "" : rdr.GetString(0),
                Season = rdr.IsDBNull(1) ? 0 : rdr.GetInt32(1),
                Status = rdr.IsDBNull(2) ? "" : rdr.GetString(2),
                RacePoints = PointsJsonParser.Parse(rdr.IsDBNull(3) ? null : rdr.GetString(3)),
                SprintPoints = PointsJsonParser.Parse(rdr.IsDBNull(4) ? null : rdr.GetString(4)),
                FastestLapPoint = rdr.IsDBNull(5) ? 0 : rdr.GetInt32(5),
                LeagueCode = rdr.IsDBNull(6) ? "" : rdr.GetString(6)
            };
        }
    }

    public class DriverRoleInfo
    {
        public string RoleName { get; set; }
        public string Description { get; set; }
        public string Color { get; set; }
        public string Icon { get; set; }
    }

    public class DriverSummary
    {
        public int DriverId { get; set; }
        public string DriverName { get; set; } = "";
        public List<string> Roles { get; set; } = new List<string>();
        public List<TeamEntry> Teams { get; set; } = new List<TeamEntry>();
        public List<LeagueEntry> Leagues { get; set; } = new List<LeagueEntry>();
        public List<LeagueEntry> ManagedLeagues { get; set; } = new List<LeagueEntry>();
    }

    public class TeamEntry
    {
        public string TeamName { get; set; }
        public int TeamLevel { get; set; }  // 1=Team Principal, 3=Engineer, sonst=Driver
        /// <summary>
        /// Every level other than 1 and 3, including 0 and 2, reads as "Driver".
        /// </summary>
        public string LevelName => TeamLevel switch
        {
            1 => "Team Principal",
            3 => "Engineer",
            _ => "Driver"
        };
    }

    public class LeagueEntry
    {
        public string LeagueName { get; set; }
        public int Season { get; set; }
        public string Status { get; set; }
        public string TeamName { get; set; }
        public int? CarNumber { get; set; }
        /// <summary>
        /// These 24-element defaults only remain on entries not built by ReadLeague, which replaces
        /// them with the parsed arrays.
        /// </summary>
        public int[] RacePoints { get; set; } = new int[24];    // 24 race positions
        public int[] SprintPoints { get; set; } = new int[24];  // 24 sprint positions
        public int FastestLapPoint { get; set; }
        public string LeagueCode { get; set; }
        public bool IsProxy { get; set; }
        public string GrantedByName { get; set; }
    }

    internal static class PointsJsonParser
    {
        internal static int[] Parse(string json)
        {
            // Null, empty or blank text gives 24 zeros.
            if (string.IsNullOrWhiteSpace(json)) return new int[24];
            try
            {
                // Strips brackets and spaces from both ends, splits on commas and parses each
                // piece, with 0 for anything unparseable: "[25, 18, x]" gives [25, 18, 0]; the
                // length follows the text, and "[]" gives the one-element [0].
                return json.Trim(['[', ']', ' '])
                            .Split(',')
                            .Select(s => int.TryParse(s.Trim(), out int v) ? v : 0)
                            .ToArray();
            }
            catch { return new int[24]; }
        }

        /// <summary>
        /// Null or all-zero arrays give "default"; otherwise the leading run of positive values is
        /// joined with dashes, stopping at the first zero or negative, so [25, 18, 0, 5] gives
        /// "25-18".
        /// </summary>
        internal static string Format(int[] pts) =>
            pts == null || pts.All(p => p == 0) ? "default"
            : string.Join("-", pts.TakeWhile(p => p > 0));
    }

    /// <summary>
    /// The nullable setup fields stay null when no value is assigned to them.
    /// </summary>
    public class LapUploadData
    {
        public int DriverId { get; set; }
        public int TrackId { get; set; }
        public double LapTime { get; set; }
        public double S1 { get; set; }
        public double S2 { get; set; }
        public double S3 { get; set; }
        public double TopSpeed { get; set; }
        public int TyreType { get; set; }
        public string Car { get; set; }
        public int GameYear { get; set; }
        public int SessionType { get; set; }
        public double FuelLoad { get; set; }
        public double TyreWear { get; set; }
        public int DrsUsed { get; set; }
        public string SessionId { get; set; }
        public string SetupHashKey   { get; set; }
        public string SetupSessionId { get; set; }
        public int? FrontWing             { get; set; }
        public int? RearWing              { get; set; }
        public int? OnThrottle            { get; set; }
        public int? OffThrottle           { get; set; }
        public double? FrontCamber        { get; set; }
        public double? RearCamber         { get; set; }
        public double? FrontToe           { get; set; }
        public double? RearToe            { get; set; }
        public int? FrontSuspension       { get; set; }
        public int? RearSuspension        { get; set; }
        public int? FrontAntiRollBar      { get; set; }
        public int? RearAntiRollBar       { get; set; }
        public int? FrontRideHeight       { get; set; }
        public int? RearRideHeight        { get; set; }
        public int? BrakePressure         { get; set; }
        public double? BrakeBias           { get; set; }
        public double? TyrePressureFL       { get; set; }
        public double? TyrePressureFR       { get; set; }
        public double? TyrePressureRL       { get; set; }
        public double? TyrePressureRR       { get; set; }
        public int? Ballast                { get; set; }
        public double? SetupFuelLoad       { get; set; }
    }

    public class DatabaseUploadResult
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
        public int DeletedCount { get; set; }
        public int InsertedCount { get; set; }
        public List<string> DeletedRecords { get; set; } = new List<string>();
        public List<string> InsertedRecords { get; set; } = new List<string>();
        /// <summary>
        /// Starts as the shared gray brush from System.Windows.Media.Brushes until a caller assigns
        /// another.
        /// </summary>
        public System.Windows.Media.SolidColorBrush LEDColor { get; set; } = System.Windows.Media.Brushes.Gray;
    }

    /// <summary>
    /// Refresh assigns new objects instead of changing the old ones, so a reader holding an earlier
    /// Summary or list keeps that earlier data.
    /// </summary>
    public static class OnlineRacingCache
    {
        public static bool IsLoaded { get; private set; }
        public static bool IsDbOnline { get; private set; }
        public static bool IsRegistered { get; private set; }
        public static DriverSummary Summary { get; private set; } = new DriverSummary();
        public static List<LeagueEntry> ManageableLeagues { get; private set; } = new List<LeagueEntry>();

        public static void Refresh()
        {
            // IsLoaded is false while a refresh runs and is set true on both exit paths, even
            // after a failed query.
            IsLoaded = false;
            // Relies on the offline flag set earlier instead of probing the database again.
            IsDbOnline = !MainWindow.pOfflineOnlineRacingDatabase;
            if (!IsDbOnline)
            {
                IsRegistered = false;
                Summary = new DriverSummary();
                ManageableLeagues = new List<LeagueEntry>();
                IsLoaded = true;
                Log.Info("[OnlineRacingCache] DB offline — cache cleared.");
                return;
            }
            Log.Info($"[OnlineRacingCache] Refreshing for ttId={MainWindow.ttId}");
            // The three reads run in order and each result is stored as soon as it arrives; if a
            // later one throws, the earlier properties already hold new values, the rest keep what
            // the previous refresh left, and the error is only logged.
            try
            {
                IsRegistered      = RemoteDatabaseHelper.IsDriverRegistered();
                Summary           = RemoteDatabaseHelper.GetDriverSummary();
                ManageableLeagues = RemoteDatabaseHelper.GetManageableLeagues();
            }
            catch (Exception ex) { Log.Info("[OnlineRacingCache] Refresh failed: " + ex.Message); }
            IsLoaded = true;
            Log.Info($"[OnlineRacingCache] Done — registered={IsRegistered}, roles={Summary.Roles.Count}, leagues={Summary.Leagues.Count}, manageable={ManageableLeagues.Count}");
        }
    }

    public class DatabaseSyncResult
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
        public int RecordsFound { get; set; }
        public int RenamedCount { get; set; }
        public int NoChangeCount { get; set; }
        public string FinalSummary { get; set; }
    }
}
