/*
 * Fills the Career tab from table Career. CareerDatabaseLoad runs a query on the shared SQLite
 * connection under its lock and maps column names to ordinals, so that CareerRow can read each
 * column by name. The typed helpers give 0 or empty text for a missing or NULL column instead of
 * throwing. After reading, the same row list feeds the session list, the statistics labels
 * (through CareerStatistics.From and CareerStatisticsShow) and the seven-series engine wear chart,
 * in that order.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Career tab: fills the session list (careerHistoryData / LstCareerHistory), the career
    /// figures and the engine wear chart from a query on table Career.
    /// </summary>
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Runs the given SELECT on table Career (the callers build it: all, season, weekend,
        /// track) and shows its rows. The query is kept in lastSQLCommand, so the list can be
        /// reloaded after a delete.
        /// </summary>
        public void CareerDatabaseLoad(string query)
        {
            // An empty or blank query falls back to every session, newest first, so callers can
            // pass null to reload everything.
            if (string.IsNullOrWhiteSpace(query))
            {
                query = "SELECT * FROM Career ORDER BY Date DESC;";
            }
            // The query is stored before the database check, so a later reload repeats it even if
            // this run read nothing.
            this.lastSQLCommand = query;
            careerHistoryData.Clear();

            // With the database switched off, no rows are read. The list, the statistics and the
            // chart are still refreshed below and show an empty career.
            if (MainWindow.pDatabase)
            {
                try
                {
                    // The connection is shared with other code, so opening it and reading from it
                    // both happen under the same lock.
                    lock (MainWindow.sqlite_conn_lock)
                    {
                        MainWindow.Datenbank_Laden();
                        using (SQLiteCommand cmd = MainWindow.sqlite_conn.CreateCommand())
                        {
                            cmd.CommandText = query;
                            using (SQLiteDataReader reader = cmd.ExecuteReader())
                            {
                                // Names are matched case-insensitively. If a result set has two
                                // columns with the same name, the first one is used.
                                var ordinals = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                                for (int i = 0; i < reader.FieldCount; i++)
                                {
                                    if (!ordinals.ContainsKey(reader.GetName(i)))
                                        ordinals.Add(reader.GetName(i), i);
                                }
                                while (reader.Read())
                                {
                                    careerHistoryData.Add(CareerRow(reader, ordinals));
                                }
                            }
                        }
                    }
                    Log.Info("[Local Database] Career: " + careerHistoryData.Count + " sessions <= " + query);
                }
                catch (Exception ex)
                {
                    // Any failure ends the read. Rows added before the failure stay in the list
                    // and are still shown below.
                    MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": Career / can't load history data. Reason: " + ex.Message);
                }
            }

            // The binding, the statistics and the chart run even after an error or with the
            // database off, so the labels never keep the figures of an earlier query.
            LstCareerHistory.ItemsSource = careerHistoryData;
            CareerStatisticsShow(CareerStatistics.From(careerHistoryData));
            CareerEngineWearChart();
        }

        /// <summary>
        /// Returns null both for a column the query did not select and for a NULL value, so the
        /// helpers treat the two cases the same.
        /// </summary>
        private static object CareerValue(SQLiteDataReader reader, Dictionary<string, int> ordinals, string name)
        {
            if (ordinals.TryGetValue(name, out int i) && !reader.IsDBNull(i))
                return reader.GetValue(i);
            return null;
        }

        private static long CareerLong(SQLiteDataReader reader, Dictionary<string, int> ordinals, string name)
        {
            object v = CareerValue(reader, ordinals, name);
            // Text that is not a number, such as "abc", gives 0 instead of stopping the load.
            try { return v == null ? 0 : Convert.ToInt64(v, CultureInfo.InvariantCulture); } catch (FormatException) { return 0; }
        }

        private static double CareerDouble(SQLiteDataReader reader, Dictionary<string, int> ordinals, string name)
        {
            object v = CareerValue(reader, ordinals, name);
            try { return v == null ? 0 : Convert.ToDouble(v, CultureInfo.InvariantCulture); } catch (FormatException) { return 0; }
        }

        private static string CareerText(SQLiteDataReader reader, Dictionary<string, int> ordinals, string name)
        {
            object v = CareerValue(reader, ordinals, name);
            return v == null ? "" : Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Falls back to the index as text when the table is null, the index is out of range or the
        /// entry is null. For example, status 9 with a seven-entry table shows "9".
        /// </summary>
        private static string CareerLookup(string[] table, long index)
        {
            if (table != null && index >= 0 && index < table.Length && table[index] != null)
                return table[index];
            return index.ToString(CultureInfo.InvariantCulture);
        }

        private static CareerHistory CareerRow(SQLiteDataReader r, Dictionary<string, int> o)
        {
            string date = CareerText(r, o, "Date");
            int sessionType = (int)CareerLong(r, o, "SessionType");
            int status = (int)CareerLong(r, o, "ResultStatus");
            double best = CareerDouble(r, o, "BestLapTime");
            double total = CareerDouble(r, o, "TotalRaceTime");
            object fuel = CareerValue(r, o, "FuelConsumption");
            object soft = CareerValue(r, o, "TyreWearSoft");
            object medium = CareerValue(r, o, "TyreWearMedium");
            object hard = CareerValue(r, o, "TyreWearHard");
            // Formats a wear or fuel value to two decimals in the current culture, so 1.234
            // becomes "1.23" and NULL becomes an empty cell.
            string F(object v) => v == null ? "" : Convert.ToDouble(v, CultureInfo.InvariantCulture).ToString("0.00");

            // Id keeps the raw Date text. The chart sorts by it, while Date holds the formatted
            // form for display.
            return new CareerHistory
            {
                Id = date,
                Date = CareerHistory.FormatDate(date),
                Track = CareerText(r, o, "Track"),
                TrackId = (int)CareerLong(r, o, "TrackId"),
                SessionType = sessionType,
                Session = CareerLookup(MainWindow.mSession4, sessionType),
                FormulaType = (int)CareerLong(r, o, "FormulaType"),
                Position = (int)CareerLong(r, o, "Position"),
                GridPosition = (int)CareerLong(r, o, "GridPosition"),
                Points = (int)CareerLong(r, o, "Points"),
                NumLaps = (int)CareerLong(r, o, "NumLaps"),
                BestLapTime = best > 0 && best < 999 ? MainWindow.timeFormat(best) : "",
                RaceTime = total > 0 ? MainWindow.timeFormat(total) : "",
                PitStops = (int)CareerLong(r, o, "PitStops"),
                Penalties = (int)CareerLong(r, o, "NumPenalties"),
                PenaltiesTime = (int)CareerLong(r, o, "PenaltiesTime"),
                ResultStatus = status,
                Result = CareerLookup(MainWindow.mResultStatus, status),
                FuelConsumption = F(fuel),
                TyreWearSoft = F(soft),
                TyreWearMedium = F(medium),
                TyreWearHard = F(hard),
                AiDifficulty = (int)CareerLong(r, o, "AiDifficulty"),
                SeasonId = CareerLong(r, o, "SeasonId"),
                WeekEndId = CareerLong(r, o, "WeekendId"),
                SessionId = CareerLong(r, o, "SessionId"),
                FastestLap = CareerLong(r, o, "FastestLap") == 1,
                Overtakes = (int)CareerLong(r, o, "Overtakes"),
                LeadershipLaps = (int)CareerLong(r, o, "LeadershipLaps"),
                TrackLength = (int)CareerLong(r, o, "TrackLength"),
                EngineICEWear = CareerDouble(r, o, "EngineICEWear"),
                EngineMGUKWear = CareerDouble(r, o, "EngineMGUKWear"),
                EngineMGUHWear = CareerDouble(r, o, "EngineMGUHWear"),
                EngineESWear = CareerDouble(r, o, "EngineESWear"),
                EngineTCWear = CareerDouble(r, o, "EngineTCWear"),
                EngineCEWear = CareerDouble(r, o, "EngineCEWear"),
                GearBoxWear = CareerDouble(r, o, "GearBoxWear"),
            };
        }

        /// <summary>
        /// Reads row index and column pLanguage of the caption table. An index outside the table or
        /// a null entry gives an empty caption, so the label shows only the figure.
        /// </summary>
        private static string CareerCaption(int index)
        {
            var table = MainWindow.langOptionsTabWindowCareer;
            if (table != null && index < table.GetLength(0) && MainWindow.pLanguage < table.GetLength(1))
                return table[index, MainWindow.pLanguage] ?? "";
            return "";
        }

        /// <summary>Writes the figures behind the captions of the career labels (caption entries 9..27).</summary>
        private void CareerStatisticsShow(CareerStatistics st)
        {
            lb_Pole.Content = CareerCaption(9) + " " + st.Poles.ToString();
            lb_AvgQualPos.Content = CareerCaption(10) + " " + st.AvgQualPos.ToString("0.0");
            lb_Q3Achieved.Content = CareerCaption(11) + " " + st.Q3Achieved.ToString();
            lb_Wins.Content = CareerCaption(13) + " " + st.Wins.ToString();
            lb_Podiums.Content = CareerCaption(14) + " " + st.Podiums.ToString();
            lb_AvgRacePos.Content = CareerCaption(15) + " " + st.AvgRacePos.ToString("0.0");
            // A best result of 0 means no classified result and is shown as "-".
            lb_BestResult.Content = CareerCaption(16) + " " + (st.BestResult > 0 ? st.BestResult.ToString() : "-");
            lb_FastestLaps.Content = CareerCaption(17) + " " + st.FastestLaps.ToString();
            lb_Overtakes.Content = CareerCaption(18) + " " + st.Overtakes.ToString();
            lb_Starts.Content = CareerCaption(19) + " " + st.Starts.ToString();
            lb_DnF.Content = CareerCaption(20) + " " + st.DnF.ToString();
            lb_Retirements.Content = CareerCaption(21) + " " + st.Retirements.ToString();
            lb_Disqualifications.Content = CareerCaption(22) + " " + st.Disqualifications.ToString();
            // The penalty sum is shown in seconds.
            lb_PenSum.Content = CareerCaption(23) + " " + st.PenaltySum.ToString() + " s";
            lb_LeadershipDistance.Content = CareerCaption(24) + " " + st.LeadershipDistanceKm.ToString("0.0") + " km";
            lb_LeadershipLaps.Content = CareerCaption(25) + " " + st.LeadershipLaps.ToString();
            lb_Points.Content = CareerCaption(26) + " " + st.Points.ToString();
            lb_LapsDriven.Content = CareerCaption(27) + " " + st.LapsDriven.ToString();
        }

        /// <summary>
        /// Engine wear per session, oldest first, into the seven series of the career chart
        /// (ICE, MGU-K, MGU-H, ES, TC, CE, gearbox).
        /// </summary>
        private void CareerEngineWearChart()
        {
            // The chart needs at least seven series, one per wear value. With fewer, or none, it
            // is left untouched.
            if (SeriesCollectionCareerHistory == null || SeriesCollectionCareerHistory.Count < 7)
                return;
            for (int s = 0; s < 7; s++)
            {
                SeriesCollectionCareerHistory[s].Values.Clear();
            }
            // Rows are sorted by an ordinal comparison of the raw Date text, so the chart runs in
            // time order only as far as the stored text sorts that way. This sort is independent
            // of the query's own ORDER BY.
            foreach (CareerHistory row in careerHistoryData.OrderBy(x => x.Id, StringComparer.Ordinal))
            {
                // Series 0 to 6 take ICE, MGU-K, MGU-H, ES, TC, CE and gearbox wear, in that
                // order. Each row adds one point to every series, so all seven stay the same
                // length.
                SeriesCollectionCareerHistory[0].Values.Add(row.EngineICEWear);
                SeriesCollectionCareerHistory[1].Values.Add(row.EngineMGUKWear);
                SeriesCollectionCareerHistory[2].Values.Add(row.EngineMGUHWear);
                SeriesCollectionCareerHistory[3].Values.Add(row.EngineESWear);
                SeriesCollectionCareerHistory[4].Values.Add(row.EngineTCWear);
                SeriesCollectionCareerHistory[5].Values.Add(row.EngineCEWear);
                SeriesCollectionCareerHistory[6].Values.Add(row.GearBoxWear);
            }
        }
    }
}
