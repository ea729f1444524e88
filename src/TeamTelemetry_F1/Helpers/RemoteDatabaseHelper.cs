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
        /// The defaults hold 24 zeros, but arrays from PointsJsonParser.Parse may be shorter or
        /// longer.
        /// </summary>
        public int[] RacePoints { get; set; } = new int[24];    // 24 race positions
        public int[] SprintPoints { get; set; } = new int[24];  // 24 sprint positions
        public int FastestLapPoint { get; set; }
        public string LeagueCode { get; set; }
        public bool IsProxy { get; set; }
        public string GrantedByName { get; set; }
    }

    /// <summary>
    /// Converts points tables between bracketed list text and int arrays.
    /// </summary>
    internal static class PointsJsonParser
    {
        internal static int[] Parse(string json)
        {
            // Null, empty or whitespace input gives 24 zeros, the same as the LeagueEntry
            // defaults.
            if (string.IsNullOrWhiteSpace(json)) return new int[24];
            try
            {
                // The output length follows the entry count, not 24. "[25, 18, 15]" gives {25, 18,
                // 15}, and "[]" gives a single 0. Entries that are not integers become 0 instead
                // of failing the parse.
                return json.Trim(['[', ']', ' '])
                            .Split(',')
                            .Select(s => int.TryParse(s.Trim(), out int v) ? v : 0)
                            .ToArray();
            }
            catch { return new int[24]; }
        }

        /// <summary>
        /// Builds a short label for a points table. Null, empty or all-zero gives "default".
        /// Otherwise it joins the leading positive values up to the first zero, so {25, 18, 15, 0,
        /// 8} gives "25-18-15".
        /// </summary>
        internal static string Format(int[] pts) =>
            pts == null || pts.All(p => p == 0) ? "default"
            : string.Join("-", pts.TakeWhile(p => p > 0));
    }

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
        /// <summary>
        /// The setup fields are nullable so a missing setup value stays distinct from a real zero.
        /// </summary>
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
        /// Stays gray until the result sets a status colour.
        /// </summary>
        public System.Windows.Media.SolidColorBrush LEDColor { get; set; } = System.Windows.Media.Brushes.Gray;
    }

    public static class OnlineRacingCache
    {
        public static bool IsLoaded { get; private set; }
        public static bool IsDbOnline { get; private set; }
        public static bool IsRegistered { get; private set; }
        public static DriverSummary Summary { get; private set; } = new DriverSummary();
        public static List<LeagueEntry> ManageableLeagues { get; private set; } = new List<LeagueEntry>();

        public static void Refresh()
        {
            // IsLoaded stays false while the remote calls run. It is set true on every path,
            // including failure.
            IsLoaded = false;
            IsDbOnline = !MainWindow.pOfflineOnlineRacingDatabase;
            // Offline mode swaps in empty instances rather than null, so the final log line and
            // readers can use Count directly.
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
            // The three values are assigned in order. If a later call throws, the earlier ones
            // hold new data and the rest keep the values from the previous refresh.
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
