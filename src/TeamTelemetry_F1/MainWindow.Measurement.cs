using System;
using System.Collections.Generic;
using System.IO;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Measurement recorder: the parser stores the player's samples of the running lap in the
    /// m_s_* arrays at index m_zaehler[m_playerCarIndex] (lap data packet: distance, lap time,
    /// throttle, brake, steer, position, sector, suspension, surface temperatures, g-forces);
    /// MeasurementSample() adds the car-telemetry / motion / status channels at the same index.
    /// messungStoppen() writes the lap (or the manual measurement) as a measurement file and,
    /// with the database option on, the lap row into the local database.
    /// </summary>
    public partial class MainWindow
    {
        // values at the start of the running lap of the player (fuel and tyre wear per lap)
        private static float measLapStartFuel = -1;
        private static readonly double[] measLapStartWear = new double[4];
        private static bool measLapStartValid;

        /// <summary>
        /// Called on every car-telemetry packet (after the parser filled m_car_data6): copies the
        /// player's channels that the lap data packet does not record into the sample arrays.
        /// </summary>
        public void MeasurementSample()
        {
            if (!(pMeasurement || pDatabase || messungManuell))
                return;
            if (m_zaehler == null || m_playerCarIndex >= m_zaehler.Length || m_playerCarIndex >= m_car_data6.Length)
                return;
            long k = m_zaehler[m_playerCarIndex] - 1; // the slot the lap data packet filled last
            if (k < 0 || k >= maxSample)
                return;
            int p = m_playerCarIndex;

            // wheel order of the game: 1 = RL, 2 = RR, 3 = FL, 4 = FR
            m_s_engineSpeed[k] = m_car_data6[p].m_engineRPM;
            m_s_gear[k] = m_car_data6[p].m_gear == 255 ? -1 : m_car_data6[p].m_gear;
            m_s_vehv[k] = m_car_data6[p].m_speed;
            m_s_brake_rl[k] = m_car_data6[p].m_brakesTemperature1;
            m_s_brake_rr[k] = m_car_data6[p].m_brakesTemperature2;
            m_s_brake_fl[k] = m_car_data6[p].m_brakesTemperature3;
            m_s_brake_fr[k] = m_car_data6[p].m_brakesTemperature4;
            m_s_tyresInnerTemperature_rl[k] = m_car_data6[p].m_tyresInnerTemperature1;
            m_s_tyresInnerTemperature_rr[k] = m_car_data6[p].m_tyresInnerTemperature2;
            m_s_tyresInnerTemperature_fl[k] = m_car_data6[p].m_tyresInnerTemperature3;
            m_s_tyresInnerTemperature_fr[k] = m_car_data6[p].m_tyresInnerTemperature4;
            m_s_tyrePressure_rl[k] = m_car_data6[p].m_tyresPressure1;
            m_s_tyrePressure_rr[k] = m_car_data6[p].m_tyresPressure2;
            m_s_tyrePressure_fl[k] = m_car_data6[p].m_tyresPressure3;
            m_s_tyrePressure_fr[k] = m_car_data6[p].m_tyresPressure4;
            m_s_drs[k] = m_car_data6[p].m_drs;

            // motion packet (player only extras)
            m_s_susp_pos_vel_rl[k] = m_suspensionVelocity1;
            m_s_susp_pos_vel_rr[k] = m_suspensionVelocity2;
            m_s_susp_pos_vel_fl[k] = m_suspensionVelocity3;
            m_s_susp_pos_vel_fr[k] = m_suspensionVelocity4;
            m_s_wheelSlip_rl[k] = m_wheelSlip1;
            m_s_wheelSlip_rr[k] = m_wheelSlip2;
            m_s_wheelSlip_fl[k] = m_wheelSlip3;
            m_s_wheelSlip_fr[k] = m_wheelSlip4;
            m_s_wheelSpeed_rl[k] = m_wheelSpeed1;
            m_s_wheelSpeed_rr[k] = m_wheelSpeed2;
            m_s_wheelSpeed_fl[k] = m_wheelSpeed3;
            m_s_wheelSpeed_fr[k] = m_wheelSpeed4;
            if (p < m_car_data0.Length)
            {
                m_s_gForceVertical[k] = m_car_data0[p].m_gForceVertical;
                m_s_yaw[k] = m_car_data0[p].m_yaw;
                m_s_pitch[k] = m_car_data0[p].m_pitch;
                m_s_roll[k] = m_car_data0[p].m_roll;
            }

            // status and damage packets
            if (p < m_car_data7.Length)
            {
                m_s_ers_deployed[k] = (int)m_car_data7[p].m_ersDeployedThisLap;
                m_s_ersStoreEnergy[k] = m_car_data7[p].m_ersStoreEnergy;
                m_s_ersDeployMode[k] = m_car_data7[p].m_ersDeployMode;
                m_s_ersHarvestedThisLapMGUK[k] = m_car_data7[p].m_ersHarvestedThisLapMGUK;
            }
            if (p < m_car_data10.Length)
            {
                m_s_tyreWear_rl[k] = m_car_data10[p].m_tyresWear1;
                m_s_tyreWear_rr[k] = m_car_data10[p].m_tyresWear2;
                m_s_tyreWear_fl[k] = m_car_data10[p].m_tyresWear3;
                m_s_tyreWear_fr[k] = m_car_data10[p].m_tyresWear4;
            }
        }

        /// <summary>
        /// Measurement Start (menu): a manual measurement records from now on, across lap ends,
        /// until messungStoppen() is called.
        /// </summary>
        public void messungStarten()
        {
            if (m_zaehler != null && m_playerCarIndex < m_zaehler.Length)
                m_zaehler[m_playerCarIndex] = 0;
            messungManuell = true;
            MeasurementLapStartCapture();
            SimpleDebugText(DateTime.Now.ToString() + ": Measurement started.");
        }

        /// <summary>
        /// Measurement Stop (menu) and automatic lap end (parser, when the player completed a lap):
        /// writes the recorded samples as a measurement file (option Measurement, or a manual
        /// measurement) and the lap into the local database (option Database).
        /// </summary>
        public void messungStoppen()
        {
            bool manual = messungManuell;
            messungManuell = false;
            try
            {
                int p = m_playerCarIndex;
                if (m_zaehler == null || p >= m_zaehler.Length || p >= m_car_data2.Length)
                    return;
                long count = Math.Min(m_zaehler[p], (long)maxSample);

                // in the parser's lap end block the finished lap is still in the *_old fields
                int lap = manual ? m_car_data2[p].m_currentLapNum : m_car_data2[p].m_car_data_lap_old;
                double lapTime = m_car_data2[p].m_lastLapTime;
                bool lapValid = (manual ? m_car_data2[p].m_currentLapInvalid : m_car_data2[p].m_currentLapInvalid_old) == 0;
                double s1 = m_car_data2[p].m_sector1_time_old;
                double s2 = m_car_data2[p].m_sector2_time_old;
                double s3 = m_car_data2[p].m_sector3Time;

                string file = "";
                bool storeLap = pDatabase && !manual && lapTime > 0 && lapTime < 999;
                if ((pMeasurement || manual || storeLap) && count > 1)
                {
                    file = MeasurementWriteFile((int)count, lap, lapTime, lapValid, s1, s2, s3);
                }
                if (storeLap)
                {
                    Datenbank_RundeSpeichern(file, lap, lapTime, lapValid, s1, s2, s3);
                }
                if (manual)
                {
                    m_zaehler[p] = 0;
                    SimpleDebugText(DateTime.Now.ToString() + ": Measurement stopped. " + file);
                }
            }
            catch (Exception ex)
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Measurement could not be saved. Reason: " + ex.Message);
            }
            finally
            {
                MeasurementLapStartCapture();
            }
        }

        /// <summary>Keeps fuel and tyre wear at the start of the next lap.</summary>
        private void MeasurementLapStartCapture()
        {
            int p = m_playerCarIndex;
            if (p < m_car_data7.Length && p < m_car_data10.Length)
            {
                measLapStartFuel = m_car_data7[p].m_fuelInTank;
                measLapStartWear[0] = m_car_data10[p].m_tyresWear1;
                measLapStartWear[1] = m_car_data10[p].m_tyresWear2;
                measLapStartWear[2] = m_car_data10[p].m_tyresWear3;
                measLapStartWear[3] = m_car_data10[p].m_tyresWear4;
                measLapStartValid = true;
            }
        }

        private static string SafeLookup(string[] table, int index)
        {
            if (table == null || index < 0 || index >= table.Length || table[index] == null)
                return index.ToString();
            return table[index];
        }

        private static string TrackNameOf(int trackId)
        {
            if (mTrack != null && mTrack.TryGetValue(trackId, out string name) && name != null)
                return name;
            return "Track" + trackId.ToString();
        }

        private static double SampleOf(double[] arr, long j) => arr != null && j < arr.Length ? arr[j] : 0.0;
        private static double SampleOf(int[] arr, long j) => arr != null && j < arr.Length ? arr[j] : 0.0;
        private static double SampleOf(float[] arr, long j) => arr != null && j < arr.Length ? arr[j] : 0.0;
        private static double SampleOf(double[,] arr, int car, long j) =>
            arr != null && car < arr.GetLength(0) && j < arr.GetLength(1) ? arr[car, j] : 0.0;

        /// <summary>Builds the 62 channel values of sample j (row order of MeasurementFile.ChannelNames).</summary>
        private double[] MeasurementRow(int p, long j)
        {
            return new double[]
            {
                SampleOf(m_s_lapDistanceNew, j), SampleOf(m_s_lapTime, p, j), SampleOf(m_s_engineSpeed, j), SampleOf(m_s_gear, j),
                SampleOf(m_s_vehv, j), SampleOf(m_s_app, p, j), SampleOf(m_s_brk, p, j), SampleOf(m_s_x, j), SampleOf(m_s_z, j),
                SampleOf(m_s_sector, j),
                SampleOf(m_s_susp_pos_rl, j), SampleOf(m_s_susp_pos_rr, j), SampleOf(m_s_susp_pos_fl, j), SampleOf(m_s_susp_pos_fr, j),
                SampleOf(m_s_susp_pos_vel_rl, j), SampleOf(m_s_susp_pos_vel_rr, j), SampleOf(m_s_susp_pos_vel_fl, j), SampleOf(m_s_susp_pos_vel_fr, j),
                SampleOf(m_s_gForceLateral, j), SampleOf(m_s_gForceLongitudinal, j), SampleOf(m_s_gForceVertical, j),
                SampleOf(m_s_yaw, j), SampleOf(m_s_pitch, j), SampleOf(m_s_roll, j),
                SampleOf(m_s_tyresSurfaceTemperature_rl, j), SampleOf(m_s_tyresSurfaceTemperature_rr, j), SampleOf(m_s_tyresSurfaceTemperature_fl, j), SampleOf(m_s_tyresSurfaceTemperature_fr, j),
                SampleOf(m_s_tyresInnerTemperature_rl, j), SampleOf(m_s_tyresInnerTemperature_rr, j), SampleOf(m_s_tyresInnerTemperature_fl, j), SampleOf(m_s_tyresInnerTemperature_fr, j),
                SampleOf(m_s_brake_rl, j), SampleOf(m_s_brake_rr, j), SampleOf(m_s_brake_fl, j), SampleOf(m_s_brake_fr, j),
                SampleOf(m_s_wheelSlip_rl, j), SampleOf(m_s_wheelSlip_rr, j), SampleOf(m_s_wheelSlip_fl, j), SampleOf(m_s_wheelSlip_fr, j),
                SampleOf(m_s_steer, p, j), m_airTemperature,
                SampleOf(m_s_wheelSpeed_rl, j), SampleOf(m_s_wheelSpeed_rr, j), SampleOf(m_s_wheelSpeed_fl, j), SampleOf(m_s_wheelSpeed_fr, j),
                SampleOf(m_s_tyrePressure_rl, j), SampleOf(m_s_tyrePressure_rr, j), SampleOf(m_s_tyrePressure_fl, j), SampleOf(m_s_tyrePressure_fr, j),
                SampleOf(m_s_ers_deployed, j),
                SampleOf(m_s_tyreWear_rl, j), SampleOf(m_s_tyreWear_rr, j), SampleOf(m_s_tyreWear_fl, j), SampleOf(m_s_tyreWear_fr, j),
                SampleOf(m_s_drs, j),
                SampleOf(m_s_enginePowerICE, j), SampleOf(m_s_enginePowerMGUK, j), SampleOf(m_s_ersStoreEnergy, j), SampleOf(m_s_ersDeployMode, j),
                SampleOf(m_s_ersHarvestedThisLapMGUK, j), SampleOf(m_s_overtakeActive, j),
            };
        }

        /// <summary>
        /// Writes samples 0..count-1 of the player into Measurements\yyyyMMdd_HHmmss_Lap&lt;n&gt;_&lt;session&gt;_&lt;track&gt;.csv
        /// (gzip-compressed to .csv.gz with the zip option or the database option, since the
        /// database lap list opens "&lt;file&gt;.gz"). Returns the path without ".gz".
        /// </summary>
        private string MeasurementWriteFile(int count, int lap, double lapTime, bool lapValid, double s1, double s2, double s3)
        {
            int p = m_playerCarIndex;
            string folder = string.IsNullOrEmpty(pathMeasString)
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "TeamTelemetry_2025", "Measurements")
                : pathMeasString;
            DateTime now = DateTime.Now;
            string session = SafeLookup(mSession4, m_sessionType);
            string track = TrackNameOf(m_trackId);
            string path = Path.Combine(folder, MeasurementFile.FileName(now, lap, session, track));

            string team = "";
            if (p < m_car_data4.Length && mTeam != null && m_car_data4[p].m_teamId >= 0 && m_car_data4[p].m_teamId < mTeam.GetLength(0))
                team = mTeam[m_car_data4[p].m_teamId, 0];

            var header = new MeasurementFile.Header
            {
                Track = track,
                Date = now.ToString("yyyy-MM-dd HH:mm:ss"),
                Weather = (langOptionsGeneralmWeather != null && m_weather < langOptionsGeneralmWeather.GetLength(0) && pLanguage < langOptionsGeneralmWeather.GetLength(1))
                    ? langOptionsGeneralmWeather[m_weather, pLanguage] : m_weather.ToString(),
                AirTemp = m_airTemperature,
                TrackTemp = m_trackTemperature,
                Car = team,
                LapNumber = lap,
                LapTime = timeFormat(lapTime),
                LapValid = lapValid,
                Sector1 = s1,
                Sector2 = s2,
                Sector3 = s3,
                Tyre = SafeLookup(mTyreLong, m_car_data7[p].m_tyreVisualCompound),
                TyreCompound = SafeLookup(mTyreCompound, m_car_data7[p].m_actualTyreCompound),
                SessionType = m_sessionType,
                Session = session,
                TrackId = m_trackId,
            };
            var setup = new MeasurementFile.Setup
            {
                Name = setupName ?? "",
                FrontWing = frontWing[p],
                RearWing = rearWing[p],
                OnThrottle = onThrottle[p],
                OffThrottle = offThrottle[p],
                EngineBraking = engineBraking[p],
                FrontCamber = frontCamber[p],
                RearCamber = rearCamber[p],
                FrontToe = frontToe[p],
                RearToe = rearToe[p],
                FrontSuspension = frontSuspension[p],
                RearSuspension = rearSuspension[p],
                FrontAntiRollBar = frontAntiRollBar[p],
                RearAntiRollBar = rearAntiRollBar[p],
                FrontRideHeight = frontSuspensionHeight[p],
                RearRideHeight = rearSuspensionHeight[p],
                BrakePressure = brakePressure[p],
                BrakeBias = brakeBias[p],
                FrontRightTyrePressure = frontRightTyrePressure[p],
                FrontLeftTyrePressure = frontLeftTyrePressure[p],
                RearRightTyrePressure = rearRightTyrePressure[p],
                RearLeftTyrePressure = rearLeftTyrePressure[p],
                Ballast = ballast[p],
                FuelLoad = (int)Math.Round(fuelLoad[p]),
                Comment = setupComment ?? "",
            };

            var rows = new List<double[]>(count);
            for (long j = 0; j < count; j++)
            {
                rows.Add(MeasurementRow(p, j));
            }
            MeasurementFile.WriteFile(path, header, setup, rows);
            if (pZipMeasurement || pDatabase)
            {
                MeasurementFile.Compress(path);
            }
            measLastLap = lap;
            return path;
        }
    }
}
