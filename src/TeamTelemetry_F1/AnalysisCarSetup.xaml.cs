using System;

namespace TeamTelemetry_F1 {
    /// <summary>
    /// Track Information på Main Window
    /// </summary>
    internal class Track {
        /// <summary>
        /// Unique ID
        /// </summary>
        public int TrackID { get; set; }
        /// <summary>
        /// Track Name
        /// </summary>
        public String Name { get; set; }
        /// <summary>
        /// Length of Track in Km
        /// </summary>
        public float TrackLength { get; set; }
        /// <summary>
        /// Image of Track
        /// </summary>
        public string Image { get; set; }
        /// <summary>
        /// F1
        /// </summary>
        public string Game { get; set; }
        /// <summary>
        /// Track Country
        /// </summary>
        public string Country { get; set; }
    }

    /// <summary>
    /// For the Track List in Main Window
    /// </summary>
    public class TrackList {
        /// <summary>
        /// Name of Track
        /// </summary>
        public String TrackName { get; set; }
        /// <summary>
        /// The full Name of a Track
        /// </summary>
        public String TrackNameToolTip { get; set; }
        /// <summary>
        /// Nation of Track for flag
        /// </summary>
        public Uri TrackNation { get; set; }
        /// <summary>
        /// Location of Track
        /// </summary>
        public String TrackLocation { get; set; }
        /// <summary>
        /// Track Time
        /// </summary>
        public String TrackTime1 { get; set; }
        /// <summary>
        /// Color of time Blue, Yellow, Purple
        /// </summary>
        public System.Windows.Media.SolidColorBrush TrackTime1Color { get; set; }
        /// <summary>
        /// Track Time
        /// </summary>
        public String TrackTime2 { get; set; }
        /// <summary>
        /// Color of time Blue, Yellow, Purple
        /// </summary>
        public System.Windows.Media.SolidColorBrush TrackTime2Color { get; set; }
        /// <summary>
        /// Difference between the 2 times
        /// </summary>
        public String TrackDelta { get; set; }
        /// <summary>
        /// Difference between the 2 times
        /// </summary>
        public double TrackRecDelta { get; set; }
        /// <summary>
        /// Difference between the 2 times
        /// </summary>
        public System.Windows.Media.SolidColorBrush TrackRecDeltaColor { get; set; }
    }
}
