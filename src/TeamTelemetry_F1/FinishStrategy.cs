/*
 * Carries a driver's name with integer stop and tyre values.
 */
namespace TeamTelemetry_F1
{
    public class FinishStrategy
    {
        public string DriverName { get; set; }

        public int DriverStop { get; set; }

        public int DriverTyre { get; set; }
    }
}
