using System;
using System.Diagnostics;
using System.Windows;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Members the UDP parser (Udp2020, src/GarbeRel/MainWindow.xaml.cs) calls: session reset,
    /// name reading, radio messages, DRS reaction, per-lap data and the legacy ERS rates.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>Time since the last parsed packet; restarted at the end of every Udp2020 call.</summary>
        public static Stopwatch udpStopWatch = Stopwatch.StartNew();

        /// <summary>Session type of the previous packet.</summary>
        public static byte m_sessionType_old;

        /// <summary>Fastest lap of the session as the final classification takes it over.</summary>
        public static double temp_FastestLapTime_finish = 0;

        /// <summary>Fastest lap when the participants were last read (shown by the debug window).</summary>
        private double temp_FastestLapTime_old = 0;

        /// <summary>Car index of another driver who has just set the fastest lap (for widget 1).</summary>
        public static int triggerW1SectorDisplayEnemyIndex = -1;

        /// <summary>Number of fuel values put into the fuel chart, per car index.</summary>
        public static int[] myChartFuel = new int[_cntRaceDriver];

        /// <summary>
        /// Starts the UDP state over. When the game has begun another session (its session UID
        /// differs from the one the participants were read for; the Reset button forgets that one)
        /// the per-car packet data and sample counters, the session bests, the finish window's
        /// colours and abbreviations and the radio messages are cleared and the participants are
        /// read again with the next packet 4. Either way the reset is stamped and resetStatus is
        /// set, so the periodic check of Udp2020 waits until the receive loop sees the next session UID.
        /// </summary>
        private void ResetUDPData()
        {
            if (m_sessionUID != m_sessionUID_old)
            {
                getNamesReady = false;
                getNamesReadyRead = false;
                getBestTimesReady = false;
                Array.Clear(m_car_data0);
                Array.Clear(m_car_data2);
                Array.Clear(m_car_data5);
                Array.Clear(m_car_data6);
                Array.Clear(m_car_data7);
                Array.Clear(m_car_data8);
                Array.Clear(m_car_data10);
                Array.Clear(myChartFuel);
                Array.Clear(m_zaehler);
                Array.Clear(driverColor);
                Array.Clear(driverColorText);
                Array.Clear(finalDriverNameAbrv);
                Array.Clear(temp_bestLap);
                Array.Clear(temp_bestLap_old);
                RadioMessages.Clear();
                data_maxRunde = 0;
                counterUDP_atLastReset = counterUDP;
            }
            m_sessionType_old_Renaming = m_sessionType;
            m_trackId_old_Renaming = m_trackId;
            temp_FastestLapTime = 999.9;
            triggerW1SectorDisplayEnemyIndex = -1;
            reset++;
            resetTimeStamp = DateTime.Now;
            resetStatus = true;
        }

        /// <summary>Reads a zero-terminated UTF-8 name of a fixed-size field (see <see cref="UdpText.ReadUtf8Name"/>).</summary>
        private static string ReadUdpUtf8Name(byte[] data, int offset, int length, bool keepWhitespace)
        {
            return UdpText.ReadUtf8Name(data, offset, length, keepWhitespace);
        }

        /// <summary>The part of a multiplayer name after a filtered tag (see <see cref="UdpText.Between"/>).</summary>
        public static string getBetween(string strSource, string strMarker)
        {
            return UdpText.Between(strSource, strMarker);
        }

        /// <summary>Formats a total race time (see <see cref="UdpText.FormatRaceTime"/>).</summary>
        public static string timeRemaining(double seconds)
        {
            return UdpText.FormatRaceTime(seconds);
        }

        /// <summary>
        /// Keeps a race control / pit message: it goes into RadioMessages (the finish window takes
        /// them over) and, when the tab window is open, into its radio list.
        /// type: 1 race control, 3 black flag, 4 pit; lap: the leader's or the driver's lap.
        /// </summary>
        private void AddRadioMessage(string text, int type, int lap, string time)
        {
            var message = new RadioMessage { Text = text, Type = type, Lap = lap, Time = time };
            RadioMessages.Add(message);
            if (windowTab != null)
            {
                windowTab.lb_radioMsg.Items.Add(message.ToString());
                windowTab.lb_radioMsg.SelectedIndex = windowTab.lb_radioMsg.Items.Count - 1;
                windowTab.lb_radioMsg.ScrollIntoView(windowTab.lb_radioMsg.SelectedItem);
            }
        }

        /// <summary>
        /// Measures the player's DRS reaction time: from the moment DRS becomes allowed to the
        /// moment the flap opens. A zone left without opening counts as missed. The reaction
        /// times are summed per sector of the current lap (m_drsN_sum, reset at the lap start).
        /// m_drs_status: 0 not allowed, 1 allowed but closed, 2 open.
        /// </summary>
        private void DRS_Reaction()
        {
            int idx = m_playerCarIndex;
            int status = m_car_data7[idx].m_drsAllowed == 0 ? 0 : (m_car_data6[idx].m_drs == 1 ? 2 : 1);
            if (m_car_data6[idx].m_drs == 1 && m_car_data7[idx].m_drsAllowed == 0)
                status = 2; // still open after the zone has ended

            if (status == 1 && m_drs_status != 1 && m_drs_status != 2)
            {
                driverDRSreacT1 = m_sessionTime;
                driverDRStrigger = true;
                driverDRStriggerOff = false;
                driver_numDRSAllowed++;
            }
            else if (status == 2 && driverDRStrigger)
            {
                driverDRSreaction = m_sessionTime - driverDRSreacT1;
                driverDRSreacT1Session = driverDRSreaction;
                driverDRStrigger = false;
                driver_sumDRS += driverDRSreaction;
                int reactions = driver_numDRSAllowed - driver_numDRSMissed;
                driver_avrgDRS = reactions > 0 ? driver_sumDRS / reactions : driverDRSreaction;
                driver_minDRS = Math.Min(driver_minDRS, driverDRSreaction);
                driver_maxDRS = Math.Max(driver_maxDRS, driverDRSreaction);
                switch (m_car_data2[idx].m_sector)
                {
                    case 0: m_drs1_sum += driverDRSreaction; break;
                    case 1: m_drs2_sum += driverDRSreaction; break;
                    default: m_drs3_sum += driverDRSreaction; break;
                }
                m_drs_counter++;
            }
            else if (status == 0 && driverDRStrigger)
            {
                driverDRStrigger = false;
                driverDRStriggerOff = true;
                driver_numDRSMissed++;
            }
            driverDRStriggerOff2 = status == 0 && m_drs_status == 2;
            m_drs_status = status;
        }

        /// <summary>
        /// Stores the lap car <paramref name="i"/> has just completed (lap m_car_data_lap_old) in the
        /// per-lap data_* arrays of its driver row m_DriverId[i]: times, validity, tyres and wear,
        /// top speed, fuel, position, ERS, and the share of the lap at full throttle, coasting and
        /// with a steady steering wheel; then the field's averages and bests of those shares.
        /// </summary>
        private void FillDataContent(int i)
        {
            int d = m_DriverId[i];
            int lap = m_car_data2[i].m_car_data_lap_old;
            if (d < 0 || d >= data_lapTime.GetLength(0) || lap < 0 || lap >= data_lapTime.GetLength(1))
                return;

            data_lapTime[d, lap] = m_car_data2[i].m_lastLapTime < 999 ? m_car_data2[i].m_lastLapTime : 0;
            data_s1[d, lap] = m_car_data2[i].m_sector1_time_old;
            data_s2[d, lap] = m_car_data2[i].m_sector2_time_old;
            data_s3[d, lap] = m_car_data2[i].m_sector3Time;
            data_invalid[d, lap] = m_car_data2[i].m_currentLapInvalid_old;
            data_positon[d, lap] = m_car_data2[i].m_carPosition;
            data_tyres[d, lap] = m_car_data7[i].m_tyreVisualCompound;
            data_topSpeed[d, lap] = m_car_data6[i].top_speedLap;

            float wear = Math.Max(m_car_data7[i].m_tyreWearWorst,
                Math.Max(Math.Max(m_car_data10[i].m_tyresWear1, m_car_data10[i].m_tyresWear2), Math.Max(m_car_data10[i].m_tyresWear3, m_car_data10[i].m_tyresWear4)));
            data_tyresWear[d, lap] = wear;
            double wearDelta = lap > 0 && wear >= data_tyresWear[d, lap - 1] ? wear - data_tyresWear[d, lap - 1] : 0;
            data_tyresWearDelta[d, lap] = wearDelta;
            m_car_data10[i].tyreWearLastLap = (float)wearDelta;

            data_fuel[d, lap] = m_car_data7[i].m_fuelInTank;
            float fuelBegin = data_fuel_begin[d, lap];
            m_car_data7[i].fuelConsLastLap = fuelBegin > 0 && fuelBegin >= m_car_data7[i].m_fuelInTank ? fuelBegin - m_car_data7[i].m_fuelInTank : 0;
            data_ersDeployed[d, lap] = m_car_data7[i].m_ersDeployedThisLap;
            data_ersStorage[d, lap] = m_car_data7[i].m_ersStoreEnergy;

            // Throttle, brake and steering samples are recorded for the first 50 car indices.
            int samples = i < m_s_app.GetLength(0) && m_zaehler != null && i < m_zaehler.Length ? (int)Math.Min(m_zaehler[i], m_s_app.GetLength(1) - 1) : 0;
            if (samples > 1)
            {
                long start = Stopwatch.GetTimestamp();
                int fullLoad = 0, coasting = 0, steady = 0;
                for (int j = 1; j <= samples; j++)
                {
                    if (m_s_app[i, j] >= 99) fullLoad++;
                    if (m_s_app[i, j] <= 0 && m_s_brk[i, j] <= 0) coasting++;
                    if (Math.Abs(m_s_steer[i, j] - m_s_steer[i, j - 1]) < 1) steady++;
                }
                data_fullLoad[d, lap] = 100f * fullLoad / samples;
                data_coasting[d, lap] = 100f * coasting / samples;
                data_KPIsteer[d, lap] = 100d * steady / samples;
                data_KPICollected += samples;
                data_KPITimeElasped += Stopwatch.GetTimestamp() - start;
            }

            // field averages and bests of the last completed laps
            double sumFull = 0, sumCoast = 0, sumKpi = 0;
            int n = 0;
            data_fullLoadBest = 0; data_coastingBest = 0; data_KPIsteerBest = 0;
            for (int c = 0; c < m_num_cars_calc && c < m_car_data2.Length; c++)
            {
                int cd = m_DriverId[c];
                int cl = m_car_data2[c].m_car_data_lap_old;
                if (c == i) cl = lap;
                if (cd < 0 || cd >= data_fullLoad.GetLength(0) || cl < 0 || cl >= data_fullLoad.GetLength(1) || data_lapTime[cd, cl] <= 0)
                    continue;
                n++;
                sumFull += data_fullLoad[cd, cl];
                sumCoast += data_coasting[cd, cl];
                sumKpi += data_KPIsteer[cd, cl];
                if (data_fullLoad[cd, cl] > data_fullLoadBest) { data_fullLoadBest = data_fullLoad[cd, cl]; data_fullLoadBestIdx = c; }
                if (data_coasting[cd, cl] > data_coastingBest) { data_coastingBest = data_coasting[cd, cl]; data_coastingBestIdx = c; }
                if (data_KPIsteer[cd, cl] > data_KPIsteerBest) { data_KPIsteerBest = data_KPIsteer[cd, cl]; data_KPIsteerBestIdx = c; }
            }
            if (n > 0)
            {
                data_fullLoadAvrg = sumFull / n;
                data_coastingAvrg = sumCoast / n;
                data_KPIsteerAvrg = sumKpi / n;
            }
        }

        /// <summary>ERS deploy and recover rates of one car, in watts (J/s).</summary>
        public readonly struct LegacyErsRates
        {
            public double DeployRateW { get; init; }
            public double RecoverRateW { get; init; }
            public double DeployRateBestLapW { get; init; }
            public double RecoverRateBestLapW { get; init; }
        }

        /// <summary>
        /// Works out the ERS deploy and recover rates of car <paramref name="carIndex"/> for games
        /// that send only per-lap energy totals: the change of ERS deployed this lap and of
        /// MGU-K + MGU-H harvested this lap since the previous call, divided by the time between
        /// the calls. Samples closer than LegacyErsRateMinSampleSeconds keep the last rates; a gap
        /// above LegacyErsRateResetSeconds or falling totals (a new lap) start the measurement
        /// over. The highest rates seen are kept as maxima.
        /// </summary>
        private static LegacyErsRates GetLegacyErsRates(int carIndex)
        {
            if (carIndex < 0 || carIndex >= _legacyErsLastTicks.Length || carIndex >= m_car_data7.Length)
                return default;

            double deployed = m_car_data7[carIndex].m_ersDeployedThisLap;
            double recovered = m_car_data7[carIndex].m_ersHarvestedThisLapMGUK + m_car_data7[carIndex].m_ersHarvestedThisLapMGUH;
            long now = Stopwatch.GetTimestamp();

            if (!_legacyErsHasSample[carIndex])
            {
                _legacyErsHasSample[carIndex] = true;
            }
            else
            {
                double seconds = (now - _legacyErsLastTicks[carIndex]) / (double)Stopwatch.Frequency;
                bool newLap = deployed < _legacyErsLastDeployed[carIndex] || recovered < _legacyErsLastRecovered[carIndex];
                if (seconds > LegacyErsRateResetSeconds || newLap)
                {
                    _legacyErsDeployedRate[carIndex] = 0;
                    _legacyErsRecoveredRate[carIndex] = 0;
                }
                else if (seconds < LegacyErsRateMinSampleSeconds)
                {
                    // too close to the last sample: keep the last rates and the last sample
                    return CurrentLegacyErsRates(carIndex);
                }
                else
                {
                    _legacyErsDeployedRate[carIndex] = (deployed - _legacyErsLastDeployed[carIndex]) / seconds;
                    _legacyErsRecoveredRate[carIndex] = (recovered - _legacyErsLastRecovered[carIndex]) / seconds;
                    _legacyErsMaxDeployedRate[carIndex] = Math.Max(_legacyErsMaxDeployedRate[carIndex], _legacyErsDeployedRate[carIndex]);
                    _legacyErsMaxRecoveredRate[carIndex] = Math.Max(_legacyErsMaxRecoveredRate[carIndex], _legacyErsRecoveredRate[carIndex]);
                }
            }
            _legacyErsLastDeployed[carIndex] = deployed;
            _legacyErsLastRecovered[carIndex] = recovered;
            _legacyErsLastTicks[carIndex] = now;
            return CurrentLegacyErsRates(carIndex);
        }

        private static LegacyErsRates CurrentLegacyErsRates(int carIndex)
        {
            return new LegacyErsRates
            {
                DeployRateW = _legacyErsDeployedRate[carIndex],
                RecoverRateW = _legacyErsRecoveredRate[carIndex],
                DeployRateBestLapW = _legacyErsMaxDeployedRate[carIndex],
                RecoverRateBestLapW = _legacyErsMaxRecoveredRate[carIndex],
            };
        }
    }
}
