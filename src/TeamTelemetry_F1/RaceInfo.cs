/*
 * A property bag for one driver row, holding position, name and info text with their brushes and
 * font sizes. It also holds a sort key, a position-change symbol URI and its height, and the pit
 * stop text. It has no logic, so the code that fills it sets every value.
 */
using System.Windows.Media;

namespace TeamTelemetry_F1;

public class RaceInfo
{
    public string DriverPos { get; set; }
    public SolidColorBrush? DriverPosColorForeground { get; set; }
    public SolidColorBrush? DriverPosColor { get; set; }
    public Brush? DriverTeamColor { get; set; }
    public double DriverTeamHeight { get; set; }
    public string DriverName { get; set; }
    public SolidColorBrush? DriverNameColor { get; set; }
    public double DriverNameFontSize { get; set; }
    public string DriverInfo { get; set; }
    public double DriverInfoFontSize { get; set; }
    public double DriverSort { get; set; }
    public Uri? DriverPosSymbol { get; set; }
    public double DriverPosSymbolHeight { get; set; }
    public string DriverPosChange { get; set; }
    public string DriverStops { get; set; }
}
