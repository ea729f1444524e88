/*
 * Holds one driver's final race result as settable properties with no logic of its own: positions,
 * points, penalties and stops are integers, while the gap and best lap time are kept as ready-made
 * text.
 */
using MySqlConnector;
using System;
using TeamTelemetry_F1;
using static TeamTelemetry_F1.MainWindow;

namespace TeamTelemetry_F1
{
    public class FinalClass
    {
        public int DriverPos { get; set; }
        public string DriverName { get; set; }
        public string DriverTeam { get; set; }
        /// <summary>
        /// The nation is stored as a Uri, a location, rather than as a name.
        /// </summary>
        public Uri DriverNation { get; set; }
        public int DriverRaceNumber { get; set; }
        public string DriverGap { get; set; }
        public int DriverPoints { get; set; }
        public string DriverBestLapTime { get; set; }
        public int DriverPenaltyTime { get; set; }
        public int DriverNumPenalty { get; set; }
        public int DriverNumPitStops { get; set; }
        public int DriverGridPos { get; set; }
        /// <summary>
        /// Tyres1 to Tyres8 are eight numbered slots, each Uri paired with the TyresHist string of
        /// the same number; slots never assigned stay null.
        /// </summary>
        public Uri DriverTyres1 { get; set; }
        public string DriverTyresHist1 { get; set; }
        public Uri DriverTyres2 { get; set; }
        public string DriverTyresHist2 { get; set; }
        public Uri DriverTyres3 { get; set; }
        public string DriverTyresHist3 { get; set; }
        public Uri DriverTyres4 { get; set; }
        public string DriverTyresHist4 { get; set; }
        public Uri DriverTyres5 { get; set; }
        public string DriverTyresHist5 { get; set; }
        public Uri DriverTyres6 { get; set; }
        public string DriverTyresHist6 { get; set; }
        public Uri DriverTyres7 { get; set; }
        public string DriverTyresHist7 { get; set; }
        public Uri DriverTyres8 { get; set; }
        public string DriverTyresHist8 { get; set; }
        public string DriverStatus { get; set; }
        /// <summary>
        /// Defaults to false until a caller sets it.
        /// </summary>
        public bool IsFastestLap { get; set; }
    }
}
