namespace TeamTelemetry_F1
{
    // Element types of the per-car packet arrays m_car_data, m_car_data0 ... m_car_data10 and of the
    // other packet arrays declared on MainWindow. The field types are those the UDP parser
    // (Udp2020, src/GarbeRel/MainWindow.xaml.cs) writes and the windows read. Fields named *_old,
    // *Show, *Hist*, counterCurrentLap and the like are the program's own bookkeeping that it keeps
    // next to the packet values of the same car. All are structs: the parser writes them in place
    // (m_car_data2[i].m_lastLapTime = ...), so a fresh array already holds one zeroed entry per car.

    /// <summary>Names of a car's driver as the program shows them (m_car_data).</summary>
    public struct DriverNameData
    {
        public string m_name;
        public string m_nameAbrv;
    }

    /// <summary>Packet 0 (motion), 60 bytes per car in the 2020 layout, plus the g-force maxima of the current lap.</summary>
    public struct CarMotionData
    {
        public float m_worldPositionX;
        public float m_worldPositionY;
        public float m_worldPositionZ;
        public float m_worldVelocityX;
        public float m_worldVelocityY;
        public float m_worldVelocityZ;
        public short m_worldForwardDirX;
        public short m_worldForwardDirY;
        public short m_worldForwardDirZ;
        public short m_worldRightDirX;
        public short m_worldRightDirY;
        public short m_worldRightDirZ;
        public float m_gForceLateral;
        public float m_gForceLongitudinal;
        public float m_gForceVertical;
        public float m_yaw;
        public float m_pitch;
        public float m_roll;
        public int m_gForceLateralMax;
        public int m_gForceLongitudinalMax;
    }

    /// <summary>Packet 2 (lap data), 53 bytes per car in the 2020 layout, plus the lap bookkeeping of the program.</summary>
    public struct LapData
    {
        // from the packet
        public float m_lastLapTime;
        public float m_currentLapTime;
        public float m_sector1Time;
        public float m_sector2Time;
        public double m_bestLapTime;
        public byte m_bestLapNum;
        public double m_bestLapS1;
        public double m_bestLapS2;
        public double m_bestLapS3;
        public float m_bestLapSector1TimeInMS;
        public float m_bestLapSector2TimeInMS;
        public float m_bestOverallSector1TimeInMS;
        public byte m_bestOverallSector1LapNum;
        public float m_bestOverallSector2TimeInMS;
        public byte m_bestOverallSector2LapNum;
        public float m_bestOverallSector3TimeInMS;
        public byte m_bestOverallSector3LapNum;
        public float m_lapDistance;
        public float m_totalDistance;
        public float m_safetyCarDelta;
        public byte m_carPosition;
        public byte m_currentLapNum;
        public byte m_pitStatus;
        public byte m_numPitStops;
        public byte m_sector;
        public byte m_currentLapInvalid;
        public byte m_penalties;
        public int m_driverWarnings;
        public byte m_gridPosition;
        public byte m_driverStatus;
        public byte m_resultStatus;
        public byte m_sector1TimeMinutes;

        // bookkeeping of the program
        public byte m_car_data_lap_old;
        public byte m_carPosition_old;
        public byte m_currentLapInvalid_old;
        public byte m_driverStatus_old;
        public byte m_penalties_old;
        public byte m_pitStatus_old;
        public byte m_sector_old;
        public float m_lapDistance_old;
        public float m_sector1_time_old;
        public float m_sector2_time_old;
        public double m_sector1TimeShow;
        public double m_sector2TimeShow;
        public double m_sector3Time;
        public double m_bestLapTime_old;
        public double m_bestLapS1Q;
        public double m_bestLapS2Q;
        public double m_bestLapS3Q;
        public int m_bestLapTyre;
        public int m_AnzahlPit;
        public double m_TS_pit;
        public double m_TS_pitArea;
        public double m_TS_inPitCM;
        public double m_TS_inPitAreaCM;
        public double m_time_inPit;
        public double m_time_inPitArea;
        public double m_timer;
        public double m_driverFirstDelta;
        public double m_timeDistance;
        public float m_sessionDistance;
        public int m_overtake;
        public int m_overtaken;
        public bool m_triggerOvertake;
        public bool m_triggerOvertaken;
        public bool m_OvertakeTimerRunning;
        public bool m_OvertakenTimerRunning;
        public bool m_triggerNewLap;
        public int LeadershipLaps;
        public int LeadershipLaps_old;
    }

    /// <summary>Packet 4 (participants), 54 bytes per car in the 2020 layout.</summary>
    public struct ParticipantData
    {
        public byte m_aiControlled;
        public byte m_driverId;
        public byte m_networkId;
        public int m_teamId;
        public byte m_raceNumber;
        public byte m_nationality;
        public string m_name;
        public byte m_yourTelemetry;
    }

    /// <summary>Packet 5 (car setups), 49 bytes per car in the 2020 layout.</summary>
    public struct CarSetupData
    {
        public byte m_frontWing;
        public byte m_rearWing;
        public byte m_onThrottle;
        public byte m_offThrottle;
        public float m_frontCamber;
        public float m_rearCamber;
        public float m_frontToe;
        public float m_rearToe;
        public byte m_frontSuspension;
        public byte m_rearSuspension;
        public byte m_frontAntiRollBar;
        public byte m_rearAntiRollBar;
        public byte m_frontSuspensionHeight;
        public byte m_rearSuspensionHeight;
        public byte m_brakePressure;
        public byte m_brakeBias;
        public float m_rearLeftTyrePressure;
        public float m_rearRightTyrePressure;
        public float m_frontLeftTyrePressure;
        public float m_frontRightTyrePressure;
        public byte m_ballast;
        public float m_fuelLoad;
    }

    /// <summary>
    /// Packet 6 (car telemetry), 58 bytes per car in the 2020 layout. Throttle, steer and brake are
    /// kept in percent (the parser multiplies the packet's 0..1 values by 100). Wheel suffixes 1..4
    /// are RL, RR, FL, FR as in the packet.
    /// </summary>
    public struct CarTelemetryData
    {
        public short m_speed;
        public float m_throttle;
        public float m_steer;
        public float m_brake;
        public byte m_clutch;
        public byte m_gear;
        public short m_engineRPM;
        public byte m_drs;
        public byte m_revLightsPercent;
        public short m_brakesTemperature1;
        public short m_brakesTemperature2;
        public short m_brakesTemperature3;
        public short m_brakesTemperature4;
        public byte m_tyresSurfaceTemperature1;
        public byte m_tyresSurfaceTemperature2;
        public byte m_tyresSurfaceTemperature3;
        public byte m_tyresSurfaceTemperature4;
        public byte m_tyresInnerTemperature1;
        public byte m_tyresInnerTemperature2;
        public byte m_tyresInnerTemperature3;
        public byte m_tyresInnerTemperature4;
        public short m_engineTemperature;
        public float m_tyresPressure1;
        public float m_tyresPressure2;
        public float m_tyresPressure3;
        public float m_tyresPressure4;
        public byte m_surfaceType1;
        public byte m_surfaceType2;
        public byte m_surfaceType3;
        public byte m_surfaceType4;

        // bookkeeping of the program
        public string m_gear_w;
        public short m_speed_old;
        public short speed_trap;
        public short top_speed;
        public int top_speedLap;
        public int counterCurrentLap;
        public int m_tyresInnerTemp1SumLastLap;
        public int m_tyresInnerTemp2SumLastLap;
        public int m_tyresInnerTemp3SumLastLap;
        public int m_tyresInnerTemp4SumLastLap;
        public int m_tyresInnerTemp1CurrLap;
        public int m_tyresInnerTemp2CurrLap;
        public int m_tyresInnerTemp3CurrLap;
        public int m_tyresInnerTemp4CurrLap;
    }

    /// <summary>Packet 7 (car status), 60 bytes per car in the 2020 layout, plus the tyre history the program keeps.</summary>
    public struct CarStatusData
    {
        public byte m_tractionControl;
        public byte m_antiLockBrakes;
        public byte m_fuelMix;
        public byte m_frontBrakeBias;
        public byte m_pitLimiterStatus;
        public float m_fuelInTank;
        public float m_fuelCapacity;
        public float m_fuelRemainingLaps;
        public short m_maxRPM;
        public short m_idleRPM;
        public byte m_maxGears;
        public byte m_drsAllowed;
        public short m_drsActivationDistance;
        public float m_tyresWear1;
        public float m_tyresWear2;
        public float m_tyresWear3;
        public float m_tyresWear4;
        public byte m_actualTyreCompound;
        public int m_tyreVisualCompound;
        public byte m_tyresAgeLaps;
        public int m_vehicleFiaFlags;
        public float m_ersStoreEnergy;
        public byte m_ersDeployMode;
        public float m_ersHarvestedThisLapMGUK;
        public float m_ersHarvestedThisLapMGUH;
        public float m_ersDeployedThisLap;
        public int m_enginePowerMax;

        // bookkeeping of the program
        public float m_tyresWear1_old;
        public float m_tyreWearWorst;
        public float m_ersStoreEnergy_old;
        public float m_ersDeployedThisLap_old;
        public float fuelConsLastLap;
        public bool m_tyreVisualCompoundSoft;
        public bool m_tyreVisualCompoundMedium;
        public bool m_tyreVisualCompoundHard;
        public bool m_tyreVisualCompoundInter;
        public bool m_tyreVisualCompoundWet;
        public bool m_tyreVisualCompoundSuperSoft;
        // laps run on the 1st..8th set of tyres, and the visual compound of each set
        public int m_TyreHist1, m_TyreHist2, m_TyreHist3, m_TyreHist4, m_TyreHist5, m_TyreHist6, m_TyreHist7, m_TyreHist8;
        public int m_TypTyreHist1, m_TypTyreHist2, m_TypTyreHist3, m_TypTyreHist4, m_TypTyreHist5, m_TypTyreHist6, m_TypTyreHist7, m_TypTyreHist8;
    }

    /// <summary>Packet 8 (final classification), 37 bytes per car in the 2020 layout.</summary>
    public struct FinalClassificationData
    {
        public byte m_position;
        public byte m_numLaps;
        public byte m_gridPosition;
        public byte m_points;
        public byte m_numPitStops;
        public byte m_resultStatus;
        public float m_bestLapTime;
        public double m_totalRaceTime;
        public byte m_penaltiesTime;
        public byte m_numPenalties;
        public byte m_numTyreStints;
        public byte m_tyreStintsActual1, m_tyreStintsActual2, m_tyreStintsActual3, m_tyreStintsActual4, m_tyreStintsActual5, m_tyreStintsActual6, m_tyreStintsActual7, m_tyreStintsActual8;
        public byte m_tyreStintsVisual1, m_tyreStintsVisual2, m_tyreStintsVisual3, m_tyreStintsVisual4, m_tyreStintsVisual5, m_tyreStintsVisual6, m_tyreStintsVisual7, m_tyreStintsVisual8;
    }

    /// <summary>
    /// Packet 10 (car damage). In the 2020 layout there is no damage packet: the car status packet
    /// carries the tyre wear, tyre damage and wing/engine/gearbox damage, and the parser puts them here.
    /// </summary>
    public struct CarDamageData
    {
        public byte m_tyresWear1;
        public byte m_tyresWear2;
        public byte m_tyresWear3;
        public byte m_tyresWear4;
        public byte m_tyresDamage1;
        public byte m_tyresDamage2;
        public byte m_tyresDamage3;
        public byte m_tyresDamage4;
        public byte m_brakesDamage1;
        public byte m_brakesDamage2;
        public byte m_brakesDamage3;
        public byte m_brakesDamage4;
        public byte m_frontLeftWingDamage;
        public byte m_frontRightWingDamage;
        public byte m_rearWingDamage;
        public byte m_floorDamage;
        public byte m_diffuserDamage;
        public byte m_sidepodDamage;
        public byte m_drsFault;
        public byte m_ersFault;
        public byte m_gearBoxDamage;
        public byte m_engineDamage;
        public byte m_engineMGUHWear;
        public byte m_engineESWear;
        public byte m_engineCEWear;
        public byte m_engineICEWear;
        public byte m_engineMGUKWear;
        public byte m_engineTCWear;

        // bookkeeping of the program
        public float tyreWearLastLap;
    }

    /// <summary>One tyre set of the tyre sets packet.</summary>
    public struct TyreSetData
    {
        public byte m_actualTyreCompound;
        public byte m_visualTyreCompound;
        public byte m_wear;
        public byte m_available;
        public byte m_recommendedSession;
        public byte m_lifeSpan;
        public byte m_usableLife;
        public short m_lapDeltaTime;
    }

    /// <summary>
    /// Tyre sets packet of one car (m_car_data12). The set list is made on first use, so every
    /// element of a fresh array can be read without a null check.
    /// </summary>
    public struct PacketTyreSetsData
    {
        /// <summary>Number of tyre sets a car has (13 dry + 7 wet).</summary>
        public const int cs_maxTyreSets = 20;

        private TyreSetData[] _tyreSetData;

        public TyreSetData[] m_tyreSetData
        {
            get => _tyreSetData ??= new TyreSetData[cs_maxTyreSets];
            set => _tyreSetData = value;
        }

        public byte m_fittedIdx;
    }

    /// <summary>Extra car telemetry of one car (m_car_data16).</summary>
    public struct CarTelemetry2Data
    {
        public byte m_2026Regulations;
    }

    /// <summary>One weather forecast sample of the session packet (5 bytes in the 2020 layout).</summary>
    public struct WeatherForecastSample
    {
        public byte m_sessionType;
        public byte m_timeOffset;
        public byte m_weather;
        public byte m_trackTemperature;
        public sbyte m_trackTemperatureChange;
        public byte m_airTemperature;
        public sbyte m_airTemperatureChange;
        public byte m_rainPercentage;
    }

    /// <summary>One marshal zone of the session packet (5 bytes in the 2020 layout).</summary>
    public struct MarshalZone
    {
        public float m_zoneStart;
        public byte m_zoneFlag;
    }

    /// <summary>A DRS zone of the lap (MainWindow.m_drsZones); no packet of the 2020 layout fills it.</summary>
    public struct DRSZone
    {
    }

    /// <summary>An active aero zone of the lap (MainWindow.m_activeAeroZones*); no packet of the 2020 layout fills it.</summary>
    public struct ActiveAeroZone
    {
    }
}
