/*
 * Holds one driver's best-lap timing row as plain settable properties with no logic: times, gap
 * and lap count are strings, most paired with a WPF brush for coloring, and tyres are a Uri.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace TeamTelemetry_F1
{
    public class BestLapTimingsClass
    {
        public int DriverPos { get; set; }
        public string DriverName { get; set; }
        public SolidColorBrush ColorDriverName { get; set; }
        public SolidColorBrush ColorTeam { get; set; }
        
        /// <summary>
        /// Each sector string has its own brush, so sectors are colored independently.
        /// </summary>
        public string DriverS1 { get; set; }
        public SolidColorBrush ColorS1 { get; set; }
        public string DriverS2 { get; set; }
        public SolidColorBrush ColorS2 { get; set; }
        public string DriverS3 { get; set; }
        public SolidColorBrush ColorS3 { get; set; }
        public string DriverBestLap { get; set; }
        public string DriverDiff { get; set; }
        public string DriverLaps { get; set; }
        public SolidColorBrush ColorBestLap { get; set; }
        public Uri DriverTyres { get; set; }
        public string DriverStatus { get; set; }
    }
}
