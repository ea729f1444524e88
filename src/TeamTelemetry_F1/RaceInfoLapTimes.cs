/*
 * A property bag for one lap entry, holding the lap number, top speed, lap time, tyre image URI,
 * tyre wear and font size.
 */
namespace TeamTelemetry_F1;

public class RaceInfoLapTimes
{
    public int DriverLap { get; set; }
    public string DriverTopSpeed { get; set; }
    public string DriverLapTime { get; set; }
    public Uri? DriverTyre { get; set; }
    public string DriverTyreWear { get; set; }
    public double DriverInfoFontSize { get; set; }
}
