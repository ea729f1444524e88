using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace TeamTelemetry_F1
{
    /// <summary>Row of the timing list (MainWindow.listOfDrivers, raceData_temp); DriverPos indexes m_Platz.</summary>
    public class RaceData
    {
        public int DriverPos { get; set; }
        public string DriverName { get; set; }
        public string DriverTeam { get; set; }
        public string DriverLap { get; set; }
        public string DriverS1 { get; set; }
        public string DriverS2 { get; set; }
        public string DriverLastLap { get; set; }
        public string DriverDelta { get; set; }
        public string DriverGap { get; set; }
        public string DriverTyre { get; set; }
        public string DriverStops { get; set; }
    }

    /// <summary>One lap of a driver in the statistics window (MainWindow.raceStats).</summary>
    public class RaceStats
    {
        public int lap { get; set; }
        public string t_S1 { get; set; }
        public SolidColorBrush ColorS1 { get; set; }
        public string t_S2 { get; set; }
        public SolidColorBrush ColorS2 { get; set; }
        public string t_S3 { get; set; }
        public SolidColorBrush ColorS3 { get; set; }
        public string t_lapTime { get; set; }
        public SolidColorBrush ColorLapTime { get; set; }
        public Uri tyres { get; set; }
        public int tyresWidth { get; set; }
        public string wear { get; set; }
        public string fuel { get; set; }
        public string ers { get; set; }
        public string fullLoad { get; set; }
        public string coasting { get; set; }
        public string KPIsteer { get; set; }
        public string topSpeed { get; set; }
    }

    /// <summary>Entry of the rival selection (MainWindow.RivalNameItems): ID is the driver id, Idx the car index.</summary>
    public class Driver
    {
        public int ID { get; set; }
        public int Idx { get; set; }
        public string Name { get; set; }

        public override string ToString() => Name;
    }

    /// <summary>A race control or pit message (MainWindow.RadioMessages, finishRadioMessages).</summary>
    public class RadioMessage
    {
        public string Text { get; set; }
        /// <summary>1 race control, 3 black flag, 4 pit.</summary>
        public int Type { get; set; }
        public int Lap { get; set; }
        public string Time { get; set; }

        public override string ToString() => $"{Time}  L{Lap}: {Text}";
    }

    /// <summary>Best time of a session (fastest lap or sector) and who set it.</summary>
    public class SessionBestTime
    {
        // no member of it is read or written yet
    }

    /// <summary>One forecast point of the last race weather forecast (MainWindow.lastRaceWeatherForecast).</summary>
    public class RaceWeatherPoint
    {
        // no member of it is read or written yet
    }

    /// <summary>A time trial lap (player session best, personal best, rival).</summary>
    public class TimeTrialDataSet
    {
        // no member of it is read or written yet
    }

    /// <summary>One driver of the JSON export (JsonExport.json).</summary>
    public class Json_Driver
    {
        public string DriverName { get; set; }
        public int DriverID { get; set; }
        public int TeamID { get; set; }
        public int RacePosition { get; set; }
        public string Penalties { get; set; }
        public int Points { get; set; }
        public string RaceStatus { get; set; }
        public string FastestLap { get; set; }
        public int RaceID { get; set; }
        public int RaceStops { get; set; }
        public string Gap { get; set; }
        public int FrontWing { get; set; }
        public int RearWing { get; set; }
        public int OnThrottle { get; set; }
        public int OffThrottle { get; set; }
        public float FrontCamber { get; set; }
        public float RearCamber { get; set; }
        public float FrontToe { get; set; }
        public float RearToe { get; set; }
        public int FrontSuspension { get; set; }
        public int RearSuspension { get; set; }
        public int FrontAntiRollBar { get; set; }
        public int RearAntiRollBar { get; set; }
        public int FrontSuspensionHeight { get; set; }
        public int RearSuspensionHeight { get; set; }
        public int BrakePressure { get; set; }
        public int BrakeBias { get; set; }
        public float RearLeftTyrePressure { get; set; }
        public float RearRightTyrePressure { get; set; }
        public float FrontLeftTyrePressure { get; set; }
        public float FrontRightTyrePressure { get; set; }
        public int Ballast { get; set; }
        public float FuelLoad { get; set; }
    }

    /// <summary>Session block of the JSON export.</summary>
    public class JsonSessionInfo
    {
        public string Track { get; set; }
        public byte TrackTemperature { get; set; }
    }

    /// <summary>Root of the JSON export.</summary>
    public class JsonExport
    {
        public JsonSessionInfo SessionInfo { get; set; }
        public List<Json_Driver> Driver { get; set; }
    }
}
