namespace TeamTelemetry_F1
{
    /// <summary>
    /// One row of the race-prep tyre history grid (DataGridTyreWear): the averages of one
    /// compound for the selected track and era, race sessions against the whole weekend. The
    /// class name keeps the spelling the code uses.
    /// </summary>
    public class SessionHistortyData
    {
        public string FormulaType { get; set; }
        public string TyreType { get; set; }
        public string TyreWearRaceAvg { get; set; }
        public string TyreWearWeekendAvg { get; set; }
        public string LapTimeRaceAvg { get; set; }
        public string LapTimeWeekendAvg { get; set; }
        /// <summary>Number of laps behind the averages, "race / weekend".</summary>
        public string DataCount { get; set; }
    }

    /// <summary>
    /// One row of the race-prep fuel history grid (DataGridFuel): the average fuel use per lap.
    /// </summary>
    public class SessionHistoryDataFuel
    {
        public string FormulaType { get; set; }
        public string FuelRaceAvg { get; set; }
        public string FuelWeekendAvg { get; set; }
        /// <summary>Number of laps behind the averages, "race / weekend".</summary>
        public string DataCount { get; set; }
    }
}
