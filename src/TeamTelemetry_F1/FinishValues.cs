/*
 * Holds a driver name, a value and two WPF brushes for each of seven categories: three sectors,
 * lap, theory lap, speed trap and pit stop time. All members are plain auto-properties with no
 * validation or change notification, so whatever fills an instance sets each of the 28 properties
 * by itself.
 */
namespace TeamTelemetry_F1
{
    using System.Windows.Media;

    /// <summary>
    /// Each category is a group of four properties: name, value, fill colour and text colour.
    /// </summary>
    public class FinishValues
    {
        public string DriverNameS1 { get; set; }

        /// <summary>
        /// An unset numeric value stays 0, while names and brushes stay null until assigned.
        /// </summary>
        public double DriverS1 { get; set; }

        public SolidColorBrush DriverS1Color { get; set; }

        public SolidColorBrush DriverS1TextColor { get; set; }

        public string DriverNameS2 { get; set; }

        public double DriverS2 { get; set; }

        public SolidColorBrush DriverS2Color { get; set; }

        public SolidColorBrush DriverS2TextColor { get; set; }

        public string DriverNameS3 { get; set; }

        public double DriverS3 { get; set; }

        public SolidColorBrush DriverS3Color { get; set; }

        public SolidColorBrush DriverS3TextColor { get; set; }

        public string DriverNameLap { get; set; }

        public double DriverLap { get; set; }

        public SolidColorBrush DriverLapColor { get; set; }

        public SolidColorBrush DriverLapTextColor { get; set; }

        public string DriverNameTheoryLap { get; set; }

        /// <summary>
        /// Unlike the other six values, this one is text, so it holds whatever formatting the
        /// caller assigns.
        /// </summary>
        public string DriverTheoryLap { get; set; }

        public SolidColorBrush DriverTheoryLapColor { get; set; }

        public SolidColorBrush DriverTheoryLapTextColor { get; set; }

        public string DriverNameSpeedTrap { get; set; }

        public double DriverSpeedTrap { get; set; }

        public SolidColorBrush DriverSpeedTrapColor { get; set; }

        public SolidColorBrush DriverSpeedTrapTextColor { get; set; }

        public string DriverNamePitStopTime { get; set; }

        public double DriverPitStopTime { get; set; }

        public SolidColorBrush DriverPitStopTimeColor { get; set; }

        public SolidColorBrush DriverPitStopTimeTextColor { get; set; }
    }
}
