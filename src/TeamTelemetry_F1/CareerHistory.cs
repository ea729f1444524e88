using System;
using System.Collections.Generic;
using System.Globalization;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// One session of the career list (TabWindow.LstCareerHistory, a row of table Career).
    /// The first twenty properties are the list's columns in order (their headers come from
    /// langOptionsTabWindowCareer[28..47]); Id is the row key (column Date), the link ids select
    /// the weekend, season and race weather of a row.
    /// </summary>
    public class CareerHistory
    {
        // columns 0..19 of the list
        public string Date { get; set; }
        public string Track { get; set; }
        public string Session { get; set; }
        public int Position { get; set; }
        public int GridPosition { get; set; }
        public int Points { get; set; }
        public int NumLaps { get; set; }
        public string BestLapTime { get; set; }
        public string RaceTime { get; set; }
        public int PitStops { get; set; }
        public int Penalties { get; set; }
        public string Result { get; set; }
        public string FuelConsumption { get; set; }
        public string TyreWearSoft { get; set; }
        public string TyreWearMedium { get; set; }
        public string TyreWearHard { get; set; }
        public int AiDifficulty { get; set; }
        public long SeasonId { get; set; }
        public long WeekEndId { get; set; }
        public long SessionId { get; set; }

        // not shown as columns
        /// <summary>Row key: the Date column as stored (yyyyMMddHHmmss).</summary>
        public string Id { get; set; }
        public int TrackId { get; set; }
        public int SessionType { get; set; }
        public int FormulaType { get; set; }
        public int ResultStatus { get; set; }
        public bool FastestLap { get; set; }
        public int Overtakes { get; set; }
        public int LeadershipLaps { get; set; }
        public int TrackLength { get; set; }
        public int PenaltiesTime { get; set; }
        public double EngineICEWear { get; set; }
        public double EngineMGUKWear { get; set; }
        public double EngineMGUHWear { get; set; }
        public double EngineESWear { get; set; }
        public double EngineTCWear { get; set; }
        public double EngineCEWear { get; set; }
        public double GearBoxWear { get; set; }

        /// <summary>"20250307143005" → "2025-03-07 14:30"; other text is returned unchanged.</summary>
        public static string FormatDate(string stamp)
        {
            if (stamp != null && stamp.Length >= 12 && DateTime.TryParseExact(stamp.Substring(0, 12), "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d))
                return d.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
            return stamp ?? "";
        }

        /// <summary>Session groups as the lap list uses them: practice 1-4, qualifying 5-14, race 15-17.</summary>
        public bool IsRace => SessionType >= 15 && SessionType < 18;
        public bool IsQualifying => SessionType >= 5 && SessionType < 15;
    }

    /// <summary>Career figures over a list of sessions (the labels of the career tab).</summary>
    public class CareerStatistics
    {
        public int Poles, Q3Achieved, Wins, Podiums, BestResult, FastestLaps, Overtakes, Starts;
        public int DnF, Retirements, Disqualifications, PenaltySum, LeadershipLaps, Points, LapsDriven;
        public double AvgQualPos, AvgRacePos, LeadershipDistanceKm;

        /// <summary>
        /// Result status as the program names it (MainWindow.mResultStatus): 4 disqualified,
        /// 5 not classified (did not finish), 6 and 7 retired.
        /// Pole = qualifying won; Q3 = session type 7 reached.
        /// </summary>
        public static CareerStatistics From(IEnumerable<CareerHistory> rows)
        {
            var st = new CareerStatistics();
            int qCnt = 0, qSum = 0, rCnt = 0, rSum = 0;
            foreach (CareerHistory r in rows)
            {
                st.Points += r.Points;
                st.LapsDriven += r.NumLaps;
                st.PenaltySum += r.PenaltiesTime;
                st.Overtakes += r.Overtakes;
                st.LeadershipLaps += r.LeadershipLaps;
                st.LeadershipDistanceKm += r.LeadershipLaps * r.TrackLength / 1000.0;
                if (r.IsQualifying && r.Position > 0)
                {
                    qCnt++;
                    qSum += r.Position;
                    if (r.Position == 1) st.Poles++;
                    if (r.SessionType == 7) st.Q3Achieved++;
                }
                if (r.IsRace)
                {
                    st.Starts++;
                    if (r.ResultStatus == 5) st.DnF++;
                    if (r.ResultStatus == 4) st.Disqualifications++;
                    if (r.ResultStatus == 6 || r.ResultStatus == 7) st.Retirements++;
                    if (r.FastestLap) st.FastestLaps++;
                    if (r.Position > 0)
                    {
                        rCnt++;
                        rSum += r.Position;
                        if (r.Position == 1) st.Wins++;
                        if (r.Position <= 3) st.Podiums++;
                        if (st.BestResult == 0 || r.Position < st.BestResult) st.BestResult = r.Position;
                    }
                }
            }
            st.AvgQualPos = qCnt > 0 ? (double)qSum / qCnt : 0;
            st.AvgRacePos = rCnt > 0 ? (double)rSum / rCnt : 0;
            return st;
        }
    }
}
