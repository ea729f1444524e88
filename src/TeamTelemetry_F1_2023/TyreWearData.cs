/*
 * Plain data holder whose four properties are all strings, including those that sound numeric.
 */
using MySqlConnector;

namespace TeamTelemetry_F1
{
    public class TyreWearData
    {
        public string SessionType { get; set; }
        public string TyreType { get; set; }
        public string TyreWearAvg { get; set; }
        public string DataCount { get; set; }
    }
}
