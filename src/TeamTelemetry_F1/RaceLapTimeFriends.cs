using System.Windows.Media;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// One row of the Hall of Fame lists (the driver's own best lap or a friend's lap for the
    /// chosen track and session). Times are formatted text; the brushes colour the lap and sector
    /// cells (best = purple, set by HallOfFame.MarkBestTimes before the grid is bound).
    /// </summary>
    public class RaceLapTimeFriends
    {
        public string friendName { get; set; }
        public string friendDate { get; set; }
        public string friendLapTime { get; set; }
        public string friendDelta { get; set; }
        public string friendS1 { get; set; }
        public string friendS2 { get; set; }
        public string friendS3 { get; set; }
        public string friendSession { get; set; }
        public string friendCar { get; set; }
        public Brush friendLapTimeBrush { get; set; }
        public Brush friendS1Brush { get; set; }
        public Brush friendS2Brush { get; set; }
        public Brush friendS3Brush { get; set; }
    }
}
