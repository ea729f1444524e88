namespace TeamTelemetry_F1
{
    public partial class MainWindow
    {
        // Per-car packet arrays: m_car_dataN holds packet N of the 2020 layout (see PacketStructs.cs),
        // indexed by the car index of the packet. They are static like the rest of the telemetry
        // state, since static code (the updaters, the finish and online code) reads them too.
        public static DriverNameData[] m_car_data = new DriverNameData[_cntRaceDriver];
        public static CarMotionData[] m_car_data0 = new CarMotionData[_cntRaceDriver];
        public static LapData[] m_car_data2 = new LapData[_cntRaceDriver];
        public static ParticipantData[] m_car_data4 = new ParticipantData[_cntRaceDriver];
        public static CarSetupData[] m_car_data5 = new CarSetupData[_cntRaceDriver];
        public static CarTelemetryData[] m_car_data6 = new CarTelemetryData[_cntRaceDriver];
        public static CarStatusData[] m_car_data7 = new CarStatusData[_cntRaceDriver];
        public static FinalClassificationData[] m_car_data8 = new FinalClassificationData[_cntRaceDriver];
        public static CarDamageData[] m_car_data10 = new CarDamageData[_cntRaceDriver];
    }
}
