/*
 * Mirrors the seven categories of FinishValues, each with a name, a value and two brushes. Every
 * value here is a string, so numbers arrive already formatted by whoever fills the instance. There
 * are 28 plain auto-properties and no logic, so nothing converts or checks the text, and no change
 * is announced.
 */
namespace TeamTelemetry_F1
{
    using System.Windows.Media;

    public class FinishValues2
    {
        public string DriverNameS1 { get; set; }

        /// <summary>
        /// Unset strings and brushes stay null, so an instance shows no default text or colour.
        /// </summary>
        public string DriverS1 { get; set; }

        public SolidColorBrush DriverS1Color { get; set; }

        public SolidColorBrush DriverS1TextColor { get; set; }

        public string DriverNameS2 { get; set; }

        public string DriverS2 { get; set; }

        public SolidColorBrush DriverS2Color { get; set; }

        public SolidColorBrush DriverS2TextColor { get; set; }

        public string DriverNameS3 { get; set; }

        public string DriverS3 { get; set; }

        public SolidColorBrush DriverS3Color { get; set; }

        public SolidColorBrush DriverS3TextColor { get; set; }

        public string DriverNameLap { get; set; }

        public string DriverLap { get; set; }

        /// <summary>
        /// Each category has a colour brush and a text-colour brush, set separately.
        /// </summary>
        public SolidColorBrush DriverLapColor { get; set; }

        public SolidColorBrush DriverLapTextColor { get; set; }

        public string DriverNameTheoryLap { get; set; }

        public string DriverTheoryLap { get; set; }

        public SolidColorBrush DriverTheoryLapColor { get; set; }

        public SolidColorBrush DriverTheoryLapTextColor { get; set; }

        public string DriverNameSpeedTrap { get; set; }

        public string DriverSpeedTrap { get; set; }

        public SolidColorBrush DriverSpeedTrapColor { get; set; }

        public SolidColorBrush DriverSpeedTrapTextColor { get; set; }

        public string DriverNamePitStopTime { get; set; }

        /// <summary>
        /// Pit stop time closes the group, in the same order as FinishValues.
        /// </summary>
        public string DriverPitStopTime { get; set; }

        public SolidColorBrush DriverPitStopTimeColor { get; set; }

        public SolidColorBrush DriverPitStopTimeTextColor { get; set; }
    }
}
