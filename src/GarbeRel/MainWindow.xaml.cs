/*
 * Decodes one UDP datagram laid out in the 2020 packet format and folds it into the window's
 * shared per-car state, branching on the m_packetId value read before the call. Motion, session,
 * setup, telemetry, status and classification branches copy fixed byte offsets into the
 * m_car_dataN arrays. The lap-data branch then combines those values from whichever packets
 * arrived last: it detects edges against cached _old fields (pit entry and exit, overtakes, new
 * laps, sectors), keeps best-lap and best-sector records, and builds per-metre time tables for
 * gaps to the leader. The participants branch resolves driver names once per naming cycle, and the
 * classification branch fills the finish tables. After any packet, packet counters drive periodic
 * work: text-file and JSON export, resets, map and text refreshes, and the multiplayer name fetch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace TeamTelemetry_F1
{
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    public partial class MainWindow : Window
    {
        // ======================================================================
        // F1 2020 UDP PACKET PARSER
        // ======================================================================
        private void Udp2020(byte[] receiveBytes)
        {
            // Motion branch. The 24-byte header is followed by 22 car entries of 60 bytes each, so
            // car i starts at byte 24 + 60*i. offset holds only the 60*i part, and each read adds
            // the header bias; for car 2, position X is read at 120 + 24 = 144.
            if (m_packetId == 0)
            {
                // --- Packet 0: Motion ---
                offset = 0;
                // The loop always reads 22 entries, whatever m_numCars says, so the datagram must
                // reach at least byte 24 + 22*60 = 1344, which is exactly where the player-only
                // block below begins.
                for (int i = 0; i < 22; i++)
                {
                    // Position and velocity are six floats at entry bytes 0 to 20. BitConverter
                    // reads in host byte order, which is little-endian on the Windows platform
                    // this class is tied to.
                    m_car_data0[i].m_worldPositionX = BitConverter.ToSingle(receiveBytes, offset + 24);
                    m_car_data0[i].m_worldPositionY = BitConverter.ToSingle(receiveBytes, offset + 28);
                    m_car_data0[i].m_worldPositionZ = BitConverter.ToSingle(receiveBytes, offset + 32);
                    m_car_data0[i].m_worldVelocityX = BitConverter.ToSingle(receiveBytes, offset + 36);
                    m_car_data0[i].m_worldVelocityY = BitConverter.ToSingle(receiveBytes, offset + 40);
                    m_car_data0[i].m_worldVelocityZ = BitConverter.ToSingle(receiveBytes, offset + 44);
                    // The forward and right direction components are kept as the raw 16-bit
                    // integers from the packet. No scaling to a unit vector happens here, so any
                    // reader of these fields has to apply one itself.
                    m_car_data0[i].m_worldForwardDirX = BitConverter.ToInt16(receiveBytes, offset + 48);
                    m_car_data0[i].m_worldForwardDirY = BitConverter.ToInt16(receiveBytes, offset + 50);
                    m_car_data0[i].m_worldForwardDirZ = BitConverter.ToInt16(receiveBytes, offset + 52);
                    m_car_data0[i].m_worldRightDirX = BitConverter.ToInt16(receiveBytes, offset + 54);
                    m_car_data0[i].m_worldRightDirY = BitConverter.ToInt16(receiveBytes, offset + 56);
                    m_car_data0[i].m_worldRightDirZ = BitConverter.ToInt16(receiveBytes, offset + 58);
                    // The g-forces and the yaw, pitch and roll angles follow as six floats at
                    // entry bytes 36 to 56, completing the 60-byte entry.
                    m_car_data0[i].m_gForceLateral = BitConverter.ToSingle(receiveBytes, offset + 60);
                    m_car_data0[i].m_gForceLongitudinal = BitConverter.ToSingle(receiveBytes, offset + 64);
                    m_car_data0[i].m_gForceVertical = BitConverter.ToSingle(receiveBytes, offset + 68);
                    m_car_data0[i].m_yaw = BitConverter.ToSingle(receiveBytes, offset + 72);
                    m_car_data0[i].m_pitch = BitConverter.ToSingle(receiveBytes, offset + 76);
                    m_car_data0[i].m_roll = BitConverter.ToSingle(receiveBytes, offset + 80);
                    // Only X and Z are copied into m_car_x and m_car_z, giving a flat ground-plane
                    // position; the Y height is dropped. The lap branch later overwrites the
                    // PitStopSimulationPlayerIndex slot of the same arrays with a replayed player
                    // position.
                    m_car_x[i] = m_car_data0[i].m_worldPositionX;
                    m_car_z[i] = m_car_data0[i].m_worldPositionZ;
                    // Moves to the next car entry. Leaving it out would make all 22 slots read car
                    // 0.
                    offset += 60;
                }

                // Suspension data (Packet 0 - player only)
                m_suspensionPosition1 = BitConverter.ToSingle(receiveBytes, 1344);
                // The player-only block uses absolute offsets starting at 1344, straight after the
                // car entries. Each quantity has four wheels numbered 1 to 4; the per-sample
                // recording in the lap branch stores positions 1, 2, 3 and 4 as rear-left,
                // rear-right, front-left and front-right.
                m_suspensionPosition2 = BitConverter.ToSingle(receiveBytes, 1348);
                m_suspensionPosition3 = BitConverter.ToSingle(receiveBytes, 1352);
                m_suspensionPosition4 = BitConverter.ToSingle(receiveBytes, 1356);
                m_suspensionVelocity1 = BitConverter.ToSingle(receiveBytes, 1360);
                m_suspensionVelocity2 = BitConverter.ToSingle(receiveBytes, 1364);
                m_suspensionVelocity3 = BitConverter.ToSingle(receiveBytes, 1368);
                m_suspensionVelocity4 = BitConverter.ToSingle(receiveBytes, 1372);
                m_suspensionAcceleration1 = BitConverter.ToSingle(receiveBytes, 1376);
                m_suspensionAcceleration2 = BitConverter.ToSingle(receiveBytes, 1380);
                m_suspensionAcceleration3 = BitConverter.ToSingle(receiveBytes, 1384);
                m_suspensionAcceleration4 = BitConverter.ToSingle(receiveBytes, 1388);
                // Wheel speeds, then wheel slips, are four floats each, covering bytes 1392 to
                // 1423.
                m_wheelSpeed1 = BitConverter.ToSingle(receiveBytes, 1392);
                m_wheelSpeed2 = BitConverter.ToSingle(receiveBytes, 1396);
                m_wheelSpeed3 = BitConverter.ToSingle(receiveBytes, 1400);
                m_wheelSpeed4 = BitConverter.ToSingle(receiveBytes, 1404);
                m_wheelSlip1 = BitConverter.ToSingle(receiveBytes, 1408);
                m_wheelSlip2 = BitConverter.ToSingle(receiveBytes, 1412);
                m_wheelSlip3 = BitConverter.ToSingle(receiveBytes, 1416);
                m_wheelSlip4 = BitConverter.ToSingle(receiveBytes, 1420);
                // Local velocity, angular velocity and angular acceleration are three floats each,
                // followed by the front wheel angle at 1460. That last read needs the datagram to
                // be at least 1464 bytes long.
                m_localVelocityX = BitConverter.ToSingle(receiveBytes, 1424);
                m_localVelocityY = BitConverter.ToSingle(receiveBytes, 1428);
                m_localVelocityZ = BitConverter.ToSingle(receiveBytes, 1432);
                m_angularVelocityX = BitConverter.ToSingle(receiveBytes, 1436);
                m_angularVelocityY = BitConverter.ToSingle(receiveBytes, 1440);
                m_angularVelocityZ = BitConverter.ToSingle(receiveBytes, 1444);
                m_angularAccelerationX = BitConverter.ToSingle(receiveBytes, 1448);
                m_angularAccelerationY = BitConverter.ToSingle(receiveBytes, 1452);
                m_angularAccelerationZ = BitConverter.ToSingle(receiveBytes, 1456);
                m_frontWheelsAngle = BitConverter.ToSingle(receiveBytes, 1460);

                // Records suspension velocity 3 (front-left under the wheel mapping above) into a
                // table indexed by [player's current lap, sample count]. The lap number comes from
                // the latest lap-data packet, so a motion packet that arrives before any lap data
                // uses lap 0.
                try
                {
                    // m_s_TeleCnt stays below 9999. Once it reaches 9999, the next motion packet
                    // sets it to 0 and the increment below makes it 1, so that packet stores no
                    // sample. The lap branch also sets it to 0 when the player starts a new lap.
                    if (m_s_TeleCnt < 9999)
                    {
                        // IsWithinGrid skips the write instead of letting an out-of-range lap
                        // number or counter throw IndexOutOfRangeException.
                        if (IsWithinGrid(m_s_suspension3Velocity, m_car_data2[m_playerCarIndex].m_currentLapNum, m_s_TeleCnt))
                            m_s_suspension3Velocity[m_car_data2[m_playerCarIndex].m_currentLapNum, m_s_TeleCnt] = m_suspensionVelocity3;
                    }
                    else
                    {
                        m_s_TeleCnt = 0;
                    }
                    // The increment runs on every motion packet, including the one that wrapped
                    // the counter, so recording resumes at index 1 after a wrap.
                    m_s_TeleCnt++;
                }
                catch (Exception)
                {
                    throw;
                }
                // Counts motion packets only. The refresh logic at the end of the method takes
                // this count modulo pRaceTrackTask to decide when to set triggerMapDisplay.
                counterUDP_DisplayMap++;
            }

            // Session branch. Single bytes and 16-bit values sit at fixed positions after the
            // 24-byte header, then come up to 21 marshal zones, then weather forecast samples.
            if (m_packetId == 1)
            {
                // --- Packet 1: Session Data ---
                m_weather = receiveBytes[24];
                m_trackTemperature = receiveBytes[25];
                m_airTemperature = receiveBytes[26];
                m_totalLaps = receiveBytes[27];
                // Track length is a signed 16-bit value. It scales the fractional zone starts into
                // metres below and is used as the end marker after the last zone.
                m_trackLength = BitConverter.ToInt16(receiveBytes, 28);
                // The raw session byte is first converted into the newer numbering, and every flag
                // below is derived from that converted number: 1 to 4 practice, 5 to 14
                // qualifying, 15 to 17 race, 18 time trial. A value of 0 sets none of them. For
                // example, a converted 10 sets m_sessionTypeQ and m_sessionTypePQ.
                m_sessionType = (byte)ConvertSessionType2020ToModern(receiveBytes[30]);
                m_sessionTypeR = m_sessionType >= 15 && m_sessionType < 18;
                m_sessionTypeQ = m_sessionType >= 5 && m_sessionType < 15;
                m_sessionTypeP = m_sessionType > 0 && m_sessionType < 5;
                m_sessionTypePQ = m_sessionType > 0 && m_sessionType < 15;
                m_sessionTypeT = m_sessionType == 18;
                m_trackId = receiveBytes[31];
                m_era = receiveBytes[32];
                // Time left and duration are 16-bit values at odd offsets 33 and 35. BitConverter
                // accepts unaligned start indexes, so no padding is involved.
                m_sessionTimeLeft = BitConverter.ToInt16(receiveBytes, 33);
                m_sessionDuration = BitConverter.ToInt16(receiveBytes, 35);
                m_pitSpeedLimit = receiveBytes[37];
                m_gamePaused = receiveBytes[38];
                m_isSpectating = receiveBytes[39];
                m_spectatorCarIndex = receiveBytes[40];
                m_sliProNativeSupport = receiveBytes[41];
                m_numMarshalZones = receiveBytes[42];
                // The session packet holds at most 21 marshal zones (bytes 43 to 147)
                if (m_numMarshalZones > 21) m_numMarshalZones = 21;

                // Each marshal zone is 5 bytes starting at byte 43: a float giving the start as a
                // fraction of the lap, then a flag byte. With the cap of 21 zones the last one
                // ends at byte 147, just before the safety car status at 148.
                int zoneOffset = 0;
                for (int j = 0; j < m_numMarshalZones; j++)
                {
                    m_marshalZone[j].m_zoneStart = BitConverter.ToSingle(receiveBytes, 43 + zoneOffset);
                    m_marshalZone[j].m_zoneFlag = receiveBytes[47 + zoneOffset];
                    // m_zoneFlag is overwritten on every iteration. After the loop it holds the
                    // flag of the last zone read (0 if that zone shows none), not the flag of any
                    // earlier zone.
                    if (m_marshalZone[j].m_zoneFlag > 0) m_zoneFlag = m_marshalZone[j].m_zoneFlag;
                    else m_zoneFlag = 0;
                    m_track_zoneStart[j] = m_marshalZone[j].m_zoneStart;
                    m_track_zoneFlag[j] = m_marshalZone[j].m_zoneFlag;
                    // Converts the lap fraction to metres. On a 5000 m track, a zone start of 0.25
                    // gives 1250.
                    m_zoneStartM[j] = m_trackLength * m_track_zoneStart[j];
                    zoneOffset += 5;
                }
                // Stores track length plus one metre after the zone entries, at index zone count +
                // 1, as an end marker that lies past any real lap distance.
                m_zoneStartM[m_numMarshalZones + 1] = m_trackLength + 1;
                m_safetyCarStatus = receiveBytes[148];
                m_networkGame = receiveBytes[149];
                m_numWeatherForecastSamples = receiveBytes[150];

                // The weather change stamp and the session-boundary indexes are reset on every
                // session packet, so they always describe the current forecast. weatherArrayStamp
                // -1 means no change was found, and 0 in a weatherArraySession field means that
                // boundary was not found.
                int sampleOffset = 0;
                weatherArrayStamp = -1;
                weatherArraySession2 = 0;
                weatherArraySession3 = 0;
                weatherArraySession4 = 0;
                weatherArraySession5 = 0;
                // The loop stops at whichever limit comes first: the reported sample count, the
                // capacity of m_weatherForecastSample, or a sample whose last byte (155 + offset)
                // would fall outside the datagram. A short datagram therefore yields fewer samples
                // instead of an exception.
                for (int sampleIndex = 0; sampleIndex < m_numWeatherForecastSamples && sampleIndex < m_weatherForecastSample.Length && 155 + sampleOffset < receiveBytes.Length; sampleIndex++)
                {
                    // Each forecast sample is 5 bytes from byte 151: session type (converted like
                    // the main one), time offset, weather, track temperature and air temperature.
                    m_weatherForecastSample[sampleIndex].m_sessionType = (byte)ConvertSessionType2020ToModern(receiveBytes[151 + sampleOffset]);
                    m_weatherForecastSample[sampleIndex].m_timeOffset = receiveBytes[152 + sampleOffset];
                    m_weatherForecastSample[sampleIndex].m_weather = receiveBytes[153 + sampleOffset];
                    m_weatherForecastSample[sampleIndex].m_trackTemperature = receiveBytes[154 + sampleOffset];
                    m_weatherForecastSample[sampleIndex].m_airTemperature = receiveBytes[155 + sampleOffset];

                    // Splits weather values into two groups, below 3 and 3 or above; the
                    // weather.txt export below words the upper group as rain. The first sample
                    // whose group differs from sample 0 is recorded, stamp 1 when moving into the
                    // upper group and stamp 2 when leaving it. The == -1 test keeps the first
                    // change only. For example, weathers 1, 1, 4 with offsets 0, 5, 10 give stamp
                    // 1, time 10 and type 4.
                    if (m_weatherForecastSample[0].m_weather < 3 && m_weatherForecastSample[sampleIndex].m_weather >= 3 && weatherArrayStamp == -1)
                    {
                        weatherTimeStamp = m_weatherForecastSample[sampleIndex].m_timeOffset;
                        weatherTypeStamp = m_weatherForecastSample[sampleIndex].m_weather;
                        weatherArrayStamp = 1;
                    }
                    else if (m_weatherForecastSample[0].m_weather >= 3 && m_weatherForecastSample[sampleIndex].m_weather < 3 && weatherArrayStamp == -1)
                    {
                        weatherTimeStamp = m_weatherForecastSample[sampleIndex].m_timeOffset;
                        weatherTypeStamp = m_weatherForecastSample[sampleIndex].m_weather;
                        weatherArrayStamp = 2;
                    }

                    // The offset advances before the session-boundary checks. Those checks use
                    // only sampleIndex, so the order does not matter for them.
                    sampleOffset += 5;
                    // Finds where the session type changes along the forecast:
                    // weatherArraySession2 is the first index that differs from sample 0, Session3
                    // the first that differs from Session2's sample, and so on. Trace for types A,
                    // A, B, B, C: index 2 sets Session2 = 2 and index 4 sets Session3 = 4. The
                    // Session2 < Session3 and Session3 < Session4 guards stop the later indexes
                    // from being set while the earlier ones are still 0.
                    if (m_weatherForecastSample[sampleIndex].m_sessionType != m_weatherForecastSample[0].m_sessionType && weatherArraySession2 == 0)
                        weatherArraySession2 = sampleIndex;
                    if (m_weatherForecastSample[sampleIndex].m_sessionType != m_weatherForecastSample[weatherArraySession2].m_sessionType && weatherArraySession3 == 0)
                        weatherArraySession3 = sampleIndex;
                    if (m_weatherForecastSample[sampleIndex].m_sessionType != m_weatherForecastSample[weatherArraySession3].m_sessionType && weatherArraySession4 == 0 && weatherArraySession2 < weatherArraySession3)
                        weatherArraySession4 = sampleIndex;
                    if (m_weatherForecastSample[sampleIndex].m_sessionType != m_weatherForecastSample[weatherArraySession4].m_sessionType && weatherArraySession5 == 0 && weatherArraySession3 < weatherArraySession4)
                        weatherArraySession5 = sampleIndex;
                }
            }

            // Lap-data branch. Entries are 53 bytes from byte 24, and only the first
            // m_num_cars_calc slots are processed; the participants branch sets that count. inPit
            // is recounted from zero on every packet.
            if (m_packetId == 2)
            {
                // --- Packet 2: Lap Data ---
                inPit = 0;
                offset = 24; // CarLapData starts at offset 24 in F1 2020
                for (int i = 0; i < m_num_cars_calc; i++)
                {
                    // A last lap time of 0 is replaced by 999.9 to mark it as missing, so later
                    // checks such as lastLapTime < 999 exclude it from best-lap updates.
                    m_car_data2[i].m_lastLapTime = BitConverter.ToSingle(receiveBytes, offset);
                    if (m_car_data2[i].m_lastLapTime == 0)
                        m_car_data2[i].m_lastLapTime = 999.9f;
                    m_car_data2[i].m_currentLapTime = BitConverter.ToSingle(receiveBytes, offset + 4);
                    // Sector times arrive as unsigned 16-bit milliseconds and are divided by 1000
                    // into seconds; for example, 32456 becomes 32.456.
                    m_car_data2[i].m_sector1Time = BitConverter.ToUInt16(receiveBytes, offset + 8) / 1000f;
                    m_car_data2[i].m_sector2Time = BitConverter.ToUInt16(receiveBytes, offset + 10) / 1000f;
                    m_car_data2[i].m_bestLapTime = BitConverter.ToSingle(receiveBytes, offset + 12);
                    if (m_car_data2[i].m_bestLapTime == 0)
                        m_car_data2[i].m_bestLapTime = 999.9f;
                    m_car_data2[i].m_bestLapNum = receiveBytes[offset + 16];
                    m_car_data2[i].m_bestLapS1 = Convert.ToDouble((BitConverter.ToUInt16(receiveBytes, offset + 17) / 1000.0f).ToString("0.###"));
                    m_car_data2[i].m_bestLapS2 = Convert.ToDouble((BitConverter.ToUInt16(receiveBytes, offset + 19) / 1000.0f).ToString("0.###"));
                    m_car_data2[i].m_bestLapS3 = Convert.ToDouble((BitConverter.ToUInt16(receiveBytes, offset + 21) / 1000.0f).ToString("0.###"));
                    // These two fields are read from the same bytes, +8 and +10, as m_sector1Time
                    // and m_sector2Time, so they hold the current lap's sectors as well.
                    m_car_data2[i].m_bestLapSector1TimeInMS = BitConverter.ToUInt16(receiveBytes, offset + 8) / 1000f;
                    m_car_data2[i].m_bestLapSector2TimeInMS = BitConverter.ToUInt16(receiveBytes, offset + 10) / 1000f;
                    // The best overall sectors come as three groups of a 16-bit millisecond time
                    // plus a lap-number byte, from +23 to +31.
                    m_car_data2[i].m_bestOverallSector1TimeInMS = BitConverter.ToUInt16(receiveBytes, offset + 23) / 1000f;
                    m_car_data2[i].m_bestOverallSector1LapNum = receiveBytes[offset + 25];
                    m_car_data2[i].m_bestOverallSector2TimeInMS = BitConverter.ToUInt16(receiveBytes, offset + 26) / 1000f;
                    m_car_data2[i].m_bestOverallSector2LapNum = receiveBytes[offset + 28];
                    m_car_data2[i].m_bestOverallSector3TimeInMS = BitConverter.ToUInt16(receiveBytes, offset + 29) / 1000f;
                    m_car_data2[i].m_bestOverallSector3LapNum = receiveBytes[offset + 31];
                    m_car_data2[i].m_lapDistance = BitConverter.ToSingle(receiveBytes, offset + 32);
                    m_car_data2[i].m_totalDistance = BitConverter.ToSingle(receiveBytes, offset + 36);
                    m_car_data2[i].m_safetyCarDelta = BitConverter.ToSingle(receiveBytes, offset + 40);
                    // m_Platz maps a race position to a car slot, and m_Platz_ID maps it to a
                    // driver id. The bounds check drops positions beyond either array. Positions
                    // start at 1, so index 0 is not written here. The driver id comes from the
                    // participants packet, so before that packet arrives the stored id is whatever
                    // the slot held.
                    m_car_data2[i].m_carPosition = receiveBytes[offset + 44];
                    if (m_car_data2[i].m_carPosition < m_Platz.Length && m_car_data2[i].m_carPosition < m_Platz_ID.Length)
                    {
                        m_Platz[m_car_data2[i].m_carPosition] = i;
                        m_Platz_ID[m_car_data2[i].m_carPosition] = m_car_data4[i].m_driverId;
                    }
                    m_car_data2[i].m_currentLapNum = receiveBytes[offset + 45];
                    m_car_data2[i].m_pitStatus = receiveBytes[offset + 46];
                    data_pitStatus[i] = m_car_data2[i].m_pitStatus;
                    m_car_data2[i].m_sector = receiveBytes[offset + 47];
                    m_car_data2[i].m_currentLapInvalid = receiveBytes[offset + 48];
                    m_car_data2[i].m_penalties = receiveBytes[offset + 49];
                    m_car_data2[i].m_gridPosition = receiveBytes[offset + 50];
                    m_car_data2[i].m_driverStatus = receiveBytes[offset + 51];
                    // Unlike most arrays here, m_car_status and m_result_status are indexed by the
                    // driver id from m_DriverId rather than by car slot i.
                    m_car_status[m_DriverId[i]] = m_car_data2[i].m_driverStatus;
                    m_car_data2[i].m_resultStatus = receiveBytes[offset + 52];
                    m_result_status[m_DriverId[i]] = m_car_data2[i].m_resultStatus;
                    m_car_penalty[i] = m_car_data2[i].m_penalties;
                    // Moves to the next car entry. 53 bytes cover fields +0 to +52.
                    offset += 53; // LapData size for 2020

                    m_position[i] = m_car_data2[i].m_carPosition;
                    // A car counts as in the pits when its pit status is non-zero or its driver
                    // status is 0.
                    if (m_car_data2[i].m_pitStatus > 0 || m_car_data2[i].m_driverStatus == 0) inPit++;

                    // Pit entry is the edge from pit status 0 to non-zero, ignored while driver
                    // status is 0. It records the session time of entry and which car entered; the
                    // text and radio message below read that car through m_pitDriverIndex.
                    if (m_car_data2[i].m_pitStatus > 0 && m_car_data2[i].m_pitStatus_old == 0 && m_car_data2[i].m_driverStatus != 0)
                    {
                        m_car_data2[i].m_TS_pit = m_sessionTime;
                        m_pitDriverIndex = i;
                        // m_speed comes from the latest telemetry packet. If it exceeds the pit
                        // limit, the previous telemetry speed is stored as the speed-trap value
                        // and both values are converted with mph_factor for the text, which is not
                        // built when pSpeed is 1. Otherwise a normal entry message with an HH:mm
                        // wall-clock stamp goes to the radio log.
                        if (m_car_data6[i].m_speed > m_pitSpeedLimit)
                        {
                            m_car_data6[i].speed_trap = m_car_data6[i].m_speed_old;
                            triggerW1 = 35;
                            if (pSpeed != 1)
                            {
                                m_penalty_Text = $"{driverName[m_car_data4[m_pitDriverIndex].m_driverId]} - Pit Speedtrap {(m_car_data6[m_pitDriverIndex].speed_trap * mph_factor):##} / {(m_pitSpeedLimit * mph_factor):##} mph allowed";
                            }
                        }
                        else
                        {
                            triggerW1 = 30;
                            string pitTime = $"{DateTime.Now.Hour:00}:{DateTime.Now.Minute:00}";
                            m_penalty_Text = $"{driverName[m_car_data4[m_pitDriverIndex].m_driverId]} is entering Pit  ";
                            AddRadioMessage(m_penalty_Text, 4, m_car_data2[m_pitDriverIndex].m_car_data_lap_old, pitTime);
                        }

                        // On pit entry, one lap is credited to the stint whose number equals the
                        // stops made so far (four buckets here, eight on lap change). Then the
                        // stop count rises, and the current wear of tyre 1 is saved so the exit
                        // check can compare against it.
                        if (m_car_data2[i].m_AnzahlPit == 0) m_car_data7[i].m_TyreHist1++;
                        if (m_car_data2[i].m_AnzahlPit == 1) m_car_data7[i].m_TyreHist2++;
                        if (m_car_data2[i].m_AnzahlPit == 2) m_car_data7[i].m_TyreHist3++;
                        if (m_car_data2[i].m_AnzahlPit > 2) m_car_data7[i].m_TyreHist4++;
                        m_car_data2[i].m_AnzahlPit++;
                        triggerRaceTable = true;
                        triggerQLapTime = true;
                        m_car_data7[i].m_tyresWear1_old = m_car_data10[i].m_tyresWear1;
                    }
                    // Pit status moving from 1 to a higher value stamps the time the car entered
                    // the area; moving back from 2 to 1 measures the time spent inside that area.
                    if (m_car_data2[i].m_pitStatus > 1 && m_car_data2[i].m_pitStatus_old == 1)
                        m_car_data2[i].m_TS_pitArea = m_sessionTime;
                    if (m_car_data2[i].m_pitStatus == 1 && m_car_data2[i].m_pitStatus_old == 2)
                        m_car_data2[i].m_time_inPitArea = m_sessionTime - m_car_data2[i].m_TS_pitArea;
                    // Pit exit is the edge from 1 to 0. The total pit time is the session time now
                    // minus the entry stamp.
                    if (m_car_data2[i].m_pitStatus == 0 && m_car_data2[i].m_pitStatus_old == 1)
                    {
                        m_car_data2[i].m_time_inPit = m_sessionTime - m_car_data2[i].m_TS_pit;
                        m_pitDriverIndex = i;
                        triggerW1 = 31;
                        m_penalty_Text = $"{driverName[m_car_data4[m_pitDriverIndex].m_driverId]} is leaving Pit on {mTyreLong[m_car_data7[m_pitDriverIndex].m_tyreVisualCompound]} ({m_car_data2[m_pitDriverIndex].m_time_inPit:0.##} / {m_car_data2[m_pitDriverIndex].m_time_inPitArea:0.##})  ";
                        // In practice or qualifying, a stop is taken back when tyre 1 wear changed
                        // by less than 3, because no new tyres are assumed. For example, wear 20
                        // at entry and 21 at exit gives a difference of 1: m_AnzahlPit drops by
                        // one and a different exit message (using the CM timing fields) is logged.
                        if (Math.Abs(m_car_data7[i].m_tyresWear1_old - m_car_data10[i].m_tyresWear1) < 3 && m_car_data2[i].m_AnzahlPit > 0 && m_sessionTypePQ)
                        {
                            m_car_data2[i].m_AnzahlPit--;
                            string pitTime = $"{DateTime.Now.Hour:00}:{DateTime.Now.Minute:00}";
                            m_penalty_Text = $"{driverName[m_DriverId[m_pitDriverIndex]]} is leaving Pit on {mTyreLong[m_car_data7[m_pitDriverIndex].m_tyreVisualCompound]} ({m_car_data2[m_pitDriverIndex].m_TS_inPitCM:0.##} / {m_car_data2[m_pitDriverIndex].m_TS_inPitAreaCM:0.##})";
                            AddRadioMessage(m_penalty_Text, 4, m_car_data2[m_pitDriverIndex].m_car_data_lap_old, pitTime);
                        }
                        // Stores the compound fitted for the new stint. Index 1 is filled by the
                        // participants branch at session start.
                        if (m_car_data2[i].m_AnzahlPit == 1) m_car_data7[i].m_TypTyreHist2 = m_car_data7[i].m_tyreVisualCompound;
                        if (m_car_data2[i].m_AnzahlPit == 2) m_car_data7[i].m_TypTyreHist3 = m_car_data7[i].m_tyreVisualCompound;
                        if (m_car_data2[i].m_AnzahlPit > 2) m_car_data7[i].m_TypTyreHist4 = m_car_data7[i].m_tyreVisualCompound;
                        // Sets this car's timer from the leader's time table at its current lap
                        // and metre, when that cell exists.
                        if (m_car_data2[i].m_lapDistance > 0 && IsWithinGrid(m_s_time_deltaFirst, m_car_data2[i].m_currentLapNum, (int)m_car_data2[i].m_lapDistance))
                            m_car_data2[i].m_timer = m_sessionTime - m_s_time_deltaFirst[m_car_data2[i].m_currentLapNum, (int)m_car_data2[i].m_lapDistance];
                        triggerRaceTable = true;
                        triggerQLapTime = true;
                    }
                    m_car_data2[i].m_numPitStops = (byte)m_car_data2[i].m_AnzahlPit; // format 2020 sends no stop count: the parser counts them

                    // Remembers the last car whose penalty total changed since m_penalties_old was
                    // last set.
                    if (m_car_data2[i].m_penalties != m_car_data2[i].m_penalties_old)
                        m_penalty_DriverIndex = i;
                    // A lower position number than before means places were gained, so the
                    // overtake counter runs. Otherwise the overtaken counter runs. Each case
                    // clears the opposite trigger and timer flag so only one animation state is
                    // active.
                    if (m_car_data2[i].m_carPosition != m_car_data2[i].m_carPosition_old)
                    {
                        triggerRaceTable = true;
                        if (m_car_data2[i].m_carPosition < m_car_data2[i].m_carPosition_old)
                        {
                            m_car_data2[i].m_overtake++;
                            m_car_data2[i].m_triggerOvertake = true;
                            m_car_data2[i].m_triggerOvertaken = false;
                            m_car_data2[i].m_OvertakenTimerRunning = false;
                        }
                        else
                        {
                            m_car_data2[i].m_overtaken++;
                            m_car_data2[i].m_triggerOvertaken = true;
                            m_car_data2[i].m_triggerOvertake = false;
                            m_car_data2[i].m_OvertakeTimerRunning = false;
                        }
                        m_car_data2[i].m_carPosition_old = m_car_data2[i].m_carPosition;
                    }
                    // Pit status is cached only after every pit edge check above, because each of
                    // those checks compares against the value from the previous packet.
                    if (m_car_data2[i].m_pitStatus != m_car_data2[i].m_pitStatus_old)
                        triggerRaceTable = true;
                    m_car_data2[i].m_pitStatus_old = m_car_data2[i].m_pitStatus;

                    // Telemetry recording
                    m_s_app[i, m_zaehler[i]] = m_car_data6[i].m_throttle;
                    // Telemetry samples are stored per car at index m_zaehler[i]. Throttle, brake
                    // and steer come from the latest telemetry packet, already scaled to percent,
                    // and the lap distance column is the x-axis used when a best lap is copied.
                    m_s_brk[i, m_zaehler[i]] = m_car_data6[i].m_brake;
                    m_s_steer[i, m_zaehler[i]] = m_car_data6[i].m_steer;
                    m_s_lapTime[i, m_zaehler[i]] = m_car_data2[i].m_currentLapTime;
                    m_s_LapDistance[i, m_zaehler[i]] = m_car_data2[i].m_lapDistance; // the distance axis of the best-lap trace (m_s_BestLapDistance)
                    // Steering rate is the change in steer divided by the change in lap time,
                    // taken from the third sample onward. It is 0 when lap time did not advance
                    // (paused, or a new lap wrapped the time). For example, steer 10 to 25 over
                    // 0.05 s gives 300 per second.
                    if (m_zaehler[i] > 1)
                    {
                        double aktSteer = m_s_steer[i, m_zaehler[i]];
                        double lastSteer = m_s_steer[i, m_zaehler[i] - 1];
                        double aktLapTime = m_s_lapTime[i, m_zaehler[i]];
                        double lastLapTime = m_s_lapTime[i, m_zaehler[i] - 1];
                        double value = aktLapTime > lastLapTime ? (aktSteer - lastSteer) / (aktLapTime - lastLapTime) : 0;
                        m_s_steerVel[i, m_zaehler[i]] = value;
                    }

                    // The sample counter falls below its previous value only right after a reset
                    // (new lap, wrap, or leaving driver status 3). m_car_data_lap_old was already
                    // moved to the new lap at the end of the previous packet, so this stores the
                    // fuel at the start of the lap that is now running.
                    if (m_zaehler[i] < m_zaehler_old[i])
                        data_fuel_begin[m_DriverId[i], m_car_data2[i].m_car_data_lap_old] = m_car_data7[i].m_fuelInTank;

                    m_zaehler_old[i] = m_zaehler[i];

                    // New-lap detection. Everything in this block runs once per car per lap
                    // change, while m_car_data_lap_old still holds the lap number that was just
                    // completed.
                    if (m_car_data2[i].m_currentLapNum > m_car_data2[i].m_car_data_lap_old)
                    {
                        // data_maxRunde is the highest completed lap seen for any car, and
                        // data_maxRunde_old is one above it once any lap is done.
                        if (m_car_data2[i].m_car_data_lap_old > data_maxRunde)
                            data_maxRunde = m_car_data2[i].m_car_data_lap_old;
                        if (data_maxRunde > 0)
                            data_maxRunde_old = data_maxRunde + 1;
                        // Credits the completed lap to the current stint's lap counter, which is
                        // selected by stops made, with eight buckets and the last one taking every
                        // later stint.
                        if (m_car_data2[i].m_AnzahlPit == 0) m_car_data7[i].m_TyreHist1++;
                        if (m_car_data2[i].m_AnzahlPit == 1) m_car_data7[i].m_TyreHist2++;
                        if (m_car_data2[i].m_AnzahlPit == 2) m_car_data7[i].m_TyreHist3++;
                        if (m_car_data2[i].m_AnzahlPit == 3) m_car_data7[i].m_TyreHist4++;
                        if (m_car_data2[i].m_AnzahlPit == 4) m_car_data7[i].m_TyreHist5++;
                        if (m_car_data2[i].m_AnzahlPit == 5) m_car_data7[i].m_TyreHist6++;
                        if (m_car_data2[i].m_AnzahlPit == 6) m_car_data7[i].m_TyreHist7++;
                        if (m_car_data2[i].m_AnzahlPit > 6) m_car_data7[i].m_TyreHist8++;
                        // Sector 3 is worked out as the last lap time minus the sector 1 and 2
                        // times cached from the previous packet, because the current packet has
                        // already reset them for the new lap. For example, 90.5 - 28.2 - 31.1 =
                        // 31.2, rounded to three decimals.
                        if (m_car_data2[i].m_sector1_time_old > 0 && m_car_data2[i].m_sector2_time_old > 0)
                            m_car_data2[i].m_sector3Time = Math.Round(Convert.ToDouble((m_car_data2[i].m_lastLapTime - m_car_data2[i].m_sector1_time_old - m_car_data2[i].m_sector2_time_old).ToString("0.000")), 3);
                        m_car_data2[i].m_sector_old = m_car_data2[i].m_sector;
                        // FillDataContent runs after sector 3 is known and before the per-lap
                        // maxima below are cleared, so it still sees the completed lap's values.
                        FillDataContent(i);

                        m_car_data6[i].top_speedLap = 0;
                        m_car_data0[i].m_gForceLongitudinalMax = 0;
                        m_car_data0[i].m_gForceLateralMax = 0;
                        m_car_data2[i].LeadershipLaps_old = m_car_data2[i].LeadershipLaps;
                        // The completed lap's sector 3 can improve this car's best, and then the
                        // session best, only if the lap was valid, driver names are loaded and the
                        // time is positive. A new session best records the driver and requests the
                        // sector display.
                        if (m_car_data2[i].m_sector3Time < temp_bestS3R[i] && m_car_data2[i].m_currentLapInvalid_old != 1 && getNamesReady && m_car_data2[i].m_sector3Time > 0)
                        {
                            temp_bestS3R[i] = m_car_data2[i].m_sector3Time;
                            if (m_car_data2[i].m_sector3Time < temp_verybestS3R)
                            {
                                temp_verybestS3R = m_car_data2[i].m_sector3Time;
                                m_bestS3_DriverID = m_car_data4[i].m_driverId;
                                triggerW1SectorDisplay = true;
                            }
                        }
                        // Personal best lap, keyed by driver id. It applies when the driver has no
                        // best yet (0) or matched or beat it, the time is real (above 0 and below
                        // 999), both shown sectors are set, and the completed lap was valid.
                        if ((temp_bestLap[m_DriverId[i]] == 0 || m_car_data2[i].m_lastLapTime <= temp_bestLap[m_DriverId[i]]) && m_car_data2[i].m_lastLapTime > 0 && m_car_data2[i].m_lastLapTime < 999 && m_car_data2[i].m_sector1TimeShow > 0 && m_car_data2[i].m_sector2TimeShow > 0 && m_car_data2[i].m_currentLapInvalid_old == 0)
                        {
                            m_car_data2[i].m_bestLapTime = Math.Round(m_car_data2[i].m_lastLapTime, 3);
                            temp_bestLap[m_DriverId[i]] = m_car_data2[i].m_bestLapTime;
                            if (m_car_data2[i].m_bestLapTime == 0)
                            { var nowTime = DateTime.Now; SimpleDebugText(nowTime.ToString() + ": Hier stimmt was nicht."); }
                            m_s_BestLapNum[i] = m_car_data2[i].m_car_data_lap_old;
                            m_s_BestLapAvailable[i] = true;
                            // When the lap had real distance, copies the completed lap's samples 0
                            // to m_zaehler-1 into the best-lap trace. The next index holds the
                            // final lap time as the closing point, and distance 0 forces the trace
                            // to begin at the line. m_zaehler has not yet been reset at this
                            // point, so it still counts the lap's samples.
                            if ((int)m_car_data2[i].m_lapDistance_old > 0)
                            {
                                for (int j = 0; j < m_zaehler[i]; j++)
                                {
                                    m_s_lapBestTime[i, j] = m_s_lapTime[i, j];
                                    m_s_BestLapDistance[i, j] = m_s_LapDistance[i, j];
                                }
                                m_s_lapBestTime[i, m_zaehler[i]] = m_car_data2[i].m_bestLapTime;
                                m_s_zaehlerBestLapTime[i] = (int)m_zaehler[i];
                                m_s_BestLapDistance[i, 0] = 0;
                            }
                            m_car_data2[i].m_bestLapS1Q = m_car_data2[i].m_sector1TimeShow;
                            m_car_data2[i].m_bestLapS2Q = m_car_data2[i].m_sector2TimeShow;
                            m_car_data2[i].m_bestLapS3Q = m_car_data2[i].m_sector3Time;
                            m_car_data2[i].m_bestLapTyre = m_car_data7[i].m_tyreVisualCompound;
                            data_bestLapTyre[m_car_data4[i].m_driverId] = m_car_data7[i].m_tyreVisualCompound;
                            triggerQLapTime = true;
                            triggerRaceTable = true;
                        }
                        // m_bestLapTime_old is the rounded best from the previous lap change.
                        // Array.Copy treats the two-dimensional m_s_time_t as one flat row-major
                        // array, so row i starts at i times the column count, and copying
                        // m_lapDistance_old elements takes one value per metre covered.
                        if (m_car_data2[i].m_bestLapTime < m_car_data2[i].m_bestLapTime_old && m_car_data2[i].m_bestLapTime > 0 && m_car_data2[i].m_currentLapInvalid_old != 1)
                        {
                            if (i == m_playerCarIndex)
                            {
                                if (m_car_data2[i].m_lapDistance_old > 0 && data_lapTime[i, m_car_data2[i].m_car_data_lap_old] == m_car_data2[i].m_bestLapTime)
                                    bestPersonalTimeOnShow = true;
                                bestPersonalDriver = m_playerCarIndex;
                            }
                            if ((int)m_car_data2[i].m_lapDistance_old > 0 && (int)m_car_data2[i].m_lapDistance_old <= m_s_time_t.GetLength(1))
                                Array.Copy(m_s_time_t, i * m_s_time_t.GetLength(1), m_s_time_tS, i * m_s_time_t.GetLength(1), (int)m_car_data2[i].m_lapDistance_old);
                        }
                        // The player's lap change stops an automatic measurement if more than 20
                        // samples were recorded, and resets the DRS counter.
                        if (i == m_playerCarIndex && m_isSpectating == 0 && m_zaehler[m_playerCarIndex] > 20)
                        {
                            if (pMeasurement || pDatabase)
                                if (!messungManuell)
                                    messungStoppen();
                            m_drs_counter = 0;
                        }
                        // Sample counters restart for every car except the player during a manual
                        // measurement while not spectating, whose trace keeps growing across laps.
                        if (!messungManuell || i != m_playerCarIndex || m_isSpectating != 0)
                            m_zaehler[i] = 0;
                        // Setting this counter to 0 makes the next telemetry packet clear the
                        // per-lap tyre temperature sums.
                        m_car_data6[i].counterCurrentLap = 0;
                        triggerRaceTable = true;
                        triggerTabTable = true;
                        triggerQLapTimeStage1 = true;
                        triggerNewLapAllpTab = true;
                        // triggerNewLap fires only for the car selected as drvIndex, and only when
                        // pStats is on.
                        if (triggerQLapTimeStage1 && drvIndex == i && pStats)
                            triggerNewLap = true;
                        m_car_data2[i].m_triggerNewLap = true;
                        // Rival and player bookkeeping use the completed lap number, because
                        // m_car_data_lap_old is only advanced at the end of this iteration.
                        if (rivalPlayerIndex == i)
                        {
                            triggerNewLapTimeRival = true;
                            data_actualLapRival = m_car_data2[i].m_car_data_lap_old;
                            data_lap[rivalPlayerIndex] = m_car_data2[i].m_car_data_lap_old;
                        }
                        if (m_playerCarIndex == i)
                        {
                            triggerNewLapTimePersonal = true;
                            data_actualLapPersonal = m_car_data2[i].m_car_data_lap_old;
                            data_lap[m_playerCarIndex] = m_car_data2[i].m_car_data_lap_old;
                            m_drs1_sum = 0; m_drs2_sum = 0; m_drs3_sum = 0;
                            // Only a fuel use between 0 and 10 for the last lap is added to the
                            // fuel chart. windowTab may be null, and the null-conditional operator
                            // then skips the add.
                            if (m_car_data7[m_playerCarIndex].fuelConsLastLap > 0 && m_car_data7[m_playerCarIndex].fuelConsLastLap < 10)
                            {
                                myChartFuel[m_playerCarIndex]++;
                                windowTab?.SeriesCollectionFuel[0].Values.Add((double)m_car_data7[m_playerCarIndex].fuelConsLastLap);
                                triggerChart = true;
                            }
                            // When myChart_cnt is above 20, it is lowered by one and the oldest
                            // fuel point is removed, if the chart exists and has points.
                            if (myChart_cnt > 20)
                            {
                                myChart_cnt--;
                                if (windowTab != null && windowTab.SeriesCollectionFuel[0].Values.Count > 0)
                                    windowTab.SeriesCollectionFuel[0].Values.RemoveAt(0);
                            }
                            triggerChart = true;
                            // Stores the lap's mean inner tyre temperatures. The source order 3,
                            // 4, 1, 2 maps to front-left, front-right, rear-left, rear-right under
                            // the wheel numbering used for suspension, so the four data_tyreTemp
                            // arrays hold FL, FR, RL, RR.
                            if (m_car_data6[m_playerCarIndex].m_tyresInnerTemp3CurrLap > 0)
                            {
                                data_tyreTemp0[m_playerCarIndex, data_lap[m_playerCarIndex]] = m_car_data6[m_playerCarIndex].m_tyresInnerTemp3CurrLap;
                                data_tyreTemp1[m_playerCarIndex, data_lap[m_playerCarIndex]] = m_car_data6[m_playerCarIndex].m_tyresInnerTemp4CurrLap;
                                data_tyreTemp2[m_playerCarIndex, data_lap[m_playerCarIndex]] = m_car_data6[m_playerCarIndex].m_tyresInnerTemp1CurrLap;
                                data_tyreTemp3[m_playerCarIndex, data_lap[m_playerCarIndex]] = m_car_data6[m_playerCarIndex].m_tyresInnerTemp2CurrLap;
                            }
                            // Adds the lap's peak engine power divided by 1000 to the chart, then
                            // clears the peak so the next lap starts fresh.
                            if (m_car_data7[m_playerCarIndex].m_enginePowerMax > 0)
                            {
                                windowTab?.SeriesCollectionEnginePower[0].Values.Add(m_car_data7[m_playerCarIndex].m_enginePowerMax / 1000.0);
                                m_car_data7[m_playerCarIndex].m_enginePowerMax = 0;
                            }
                        }
                        // data_lap is also written keyed by driver id. The snapshot of the rounded
                        // best lap feeds the improvement check on the next lap change.
                        int cIdx = m_DriverId[i];
                        data_lap[cIdx] = m_car_data2[i].m_car_data_lap_old;
                        m_car_data2[i].m_bestLapTime_old = Math.Round(m_car_data2[i].m_bestLapTime, 3);
                        double bLapTime = m_car_data2[i].m_bestLapTime;
                        // Session fastest lap, updated only with a positive, valid best once names
                        // are loaded. The lap number comes from data_lap, the enemy sector display
                        // is requested for cars other than the player, and the _finish copies
                        // carry the record to the classification screen.
                        if (bLapTime < temp_FastestLapTime && bLapTime > 0 && m_car_data2[i].m_currentLapInvalid_old != 1 && getNamesReady)
                        {
                            temp_FastestLapTime = bLapTime;
                            m_car_data2[i].m_bestLapNum = (byte)data_lap[cIdx];
                            if (i != m_playerCarIndex)
                            {
                                triggerW1SectorDisplayEnemy = true;
                                triggerW1SectorDisplayEnemyIndex = i;
                            }
                            m_bestLap_DriverID = m_car_data4[i].m_driverId;
                            m_bestLap_DriverID_finish = m_bestLap_DriverID;
                            temp_FastestLapTime_finish = temp_FastestLapTime;
                            temp_FastestLapTimeLap_finish = temp_FastestLapTimeLap;
                            m_bestLap_DriverIndex = (byte)i;
                            fastestTimeOnShow = true;
                            triggerRaceTable = true;
                        }
                        cIdx = m_DriverId[i];
                        // After a valid lap, every best-time record is copied into its _old twin.
                        // This saved state is what the next check restores.
                        if (m_car_data2[i].m_currentLapInvalid_old == 0 && m_car_data2[i].m_bestLapTime > 0)
                        {
                            temp_bestLap_old[cIdx] = temp_bestLap[cIdx];
                            temp_FastestLapTimeOld = temp_FastestLapTime;
                            m_bestLap_DriverID_old = m_bestLap_DriverID;
                            m_bestLap_DriverIndex_old = m_bestLap_DriverIndex;
                            temp_bestS1R_old[i] = temp_bestS1R[i];
                            temp_bestS2R_old[i] = temp_bestS2R[i];
                            temp_bestS3R_old[i] = temp_bestS3R[i];
                            m_bestS1Lap_old = m_bestS1Lap;
                            m_bestS2Lap_old = m_bestS2Lap;
                            m_bestS3Lap_old = m_bestS3Lap;
                            temp_verybestS1R_old = temp_verybestS1R;
                            m_bestS1_DriverID_old = m_bestS1_DriverID;
                            temp_verybestS2R_old = temp_verybestS2R;
                            m_bestS2_DriverID_old = m_bestS2_DriverID;
                            temp_verybestS3R_old = temp_verybestS3R;
                            m_bestS3_DriverID_old = m_bestS3_DriverID;
                            triggerRaceTable = true;
                        }
                        // If data_invalid marks the completed lap as invalid, every best-time
                        // record is rolled back to the _old copies. Because the copy above only
                        // runs for valid laps, the rollback returns to the state after the last
                        // valid lap.
                        if (data_invalid[cIdx, m_car_data2[i].m_car_data_lap_old] == 1)
                        {
                            temp_bestLap[cIdx] = temp_bestLap_old[cIdx];
                            temp_FastestLapTime = temp_FastestLapTimeOld;
                            m_bestLap_DriverID = m_bestLap_DriverID_old;
                            m_bestLap_DriverIndex = m_bestLap_DriverIndex_old;
                            m_car_data2[i].m_bestLapTime = temp_bestLap_old[cIdx];
                            temp_bestS1R[i] = temp_bestS1R_old[i];
                            temp_bestS2R[i] = temp_bestS2R_old[i];
                            temp_bestS3R[i] = temp_bestS3R_old[i];
                            m_bestS1Lap = m_bestS1Lap_old;
                            m_bestS2Lap = m_bestS2Lap_old;
                            m_bestS3Lap = m_bestS3Lap_old;
                            temp_verybestS1R = temp_verybestS1R_old;
                            m_bestS1_DriverID = m_bestS1_DriverID_old;
                            temp_verybestS2R = temp_verybestS2R_old;
                            m_bestS2_DriverID = m_bestS2_DriverID_old;
                            temp_verybestS3R = temp_verybestS3R_old;
                            m_bestS3_DriverID = m_bestS3_DriverID_old;
                            triggerRaceTable = true;
                        }
                        // For the player, the number of motion samples recorded in the lap is kept
                        // as the maximum, and recording restarts at 0 for the new lap.
                        if (i == m_playerCarIndex)
                        {
                            m_s_TeleCntMax = m_s_TeleCnt;
                            m_s_TeleCnt = 0;
                            triggerW1Display = 1;
                        }
                    }
                    // When m_sector becomes 1, coming from 0 or 2, sector 1's time is final.
                    // Sector 2 and 3 displays are cleared for the new lap.
                    if (m_car_data2[i].m_sector == 1)
                    {
                        if (m_car_data2[i].m_sector_old == 0 || m_car_data2[i].m_sector_old == 2)
                        {
                            if (m_playerCarIndex == i) triggerW1Display = 2;
                            // The "#.000" round trip fixes the shown time to three decimals.
                            m_car_data2[i].m_sector1TimeShow = Convert.ToDouble(m_car_data2[i].m_sector1Time.ToString("#.000"));
                            m_car_data2[i].m_sector2TimeShow = 0;
                            m_car_data2[i].m_sector3Time = 0;
                            // A personal sector-1 best needs a time above 8 seconds, a valid lap
                            // and result status 2; the 8-second floor rejects partial readings. A
                            // new session best stores the driver id and requests the sector
                            // display.
                            if (m_car_data2[i].m_sector1TimeShow < temp_bestS1R[i] && m_car_data2[i].m_sector1TimeShow > 8 && m_car_data2[i].m_currentLapInvalid != 1 && m_car_data2[i].m_resultStatus == 2)
                            {
                                temp_bestS1R[i] = Convert.ToDouble(m_car_data2[i].m_sector1TimeShow.ToString("#.000"));
                                if (temp_bestS1R[i] < temp_verybestS1R)
                                {
                                    temp_verybestS1R = temp_bestS1R[i];
                                    m_bestS1_DriverID = m_car_data4[i].m_driverId;
                                    triggerW1SectorDisplay = true;
                                }
                                if (i == m_playerCarIndex) triggerW1 = 1;
                            }
                            triggerRaceTable = true;
                            var nowTime = DateTime.Now;
                            DebugText(nowTime + ": " + driverName[m_car_data4[i].m_driverId] + " S1TimeShow: " + m_car_data2[i].m_sector1TimeShow + " m_bestOverallSector1TimeInMS: " + m_car_data2[i].m_bestOverallSector1TimeInMS);
                            m_car_data2[i].m_sector_old = m_car_data2[i].m_sector;
                        }
                    }
                    // Sector 2 is final on the edge from 1 to 2, and only if the packet already
                    // carries a non-zero sector 2 time, so a packet without it is retried on the
                    // next one.
                    if (m_car_data2[i].m_sector == 2 && m_car_data2[i].m_sector_old == 1 && m_car_data2[i].m_sector2Time > 0)
                    {
                        if (m_playerCarIndex == i) triggerW1Display = 3;
                        m_car_data2[i].m_sector1TimeShow = Convert.ToDouble(m_car_data2[i].m_sector1Time.ToString("#.000"));
                        m_car_data2[i].m_sector2TimeShow = Convert.ToDouble(m_car_data2[i].m_sector2Time.ToString("#.000"));
                        m_car_data2[i].m_sector3Time = 0;
                        if (m_car_data2[i].m_sector2TimeShow < temp_bestS2R[i] && m_car_data2[i].m_sector2TimeShow > 8 && m_car_data2[i].m_currentLapInvalid != 1 && m_car_data2[i].m_resultStatus == 2)
                        {
                            temp_bestS2R[i] = Convert.ToDouble(m_car_data2[i].m_sector2TimeShow.ToString("#.000"));
                            if (temp_bestS2R[i] < temp_verybestS2R)
                            {
                                temp_verybestS2R = temp_bestS2R[i];
                                m_bestS2_DriverID = m_car_data4[i].m_driverId;
                                triggerW1SectorDisplay = true;
                            }
                            if (i == m_playerCarIndex) triggerW1 = 2;
                        }
                        triggerRaceTable = true;
                        var nowTime = DateTime.Now;
                        DebugText(nowTime + ": " + driverName[m_car_data4[i].m_driverId] + " S2TimeShow: " + m_car_data2[i].m_sector2TimeShow + " m_bestOverallSector2TimeInMS: " + m_car_data2[i].m_bestOverallSector2TimeInMS);
                        m_car_data2[i].m_sector_old = m_car_data2[i].m_sector;
                    }
                    // Catch-up path for a car found in sector 1 with no shown time, for example
                    // after the participants branch has refilled that field. It has no 8-second
                    // floor, only a non-zero check.
                    if (m_car_data2[i].m_sector == 1 && m_car_data2[i].m_sector1TimeShow == 0)
                    {
                        m_car_data2[i].m_sector1TimeShow = Convert.ToDouble(m_car_data2[i].m_sector1Time.ToString("#.000"));
                        m_car_data2[i].m_sector_old = m_car_data2[i].m_sector;
                        if (m_car_data2[i].m_sector1TimeShow < temp_bestS1R[i] && m_car_data2[i].m_sector1TimeShow != 0 && m_car_data2[i].m_currentLapInvalid != 1 && m_car_data2[i].m_resultStatus == 2)
                        {
                            temp_bestS1R[i] = m_car_data2[i].m_sector1TimeShow;
                            if (temp_bestS1R[i] < temp_verybestS1R)
                            {
                                temp_verybestS1R = temp_bestS1R[i];
                                m_bestS1_DriverID = m_car_data4[i].m_driverId;
                                triggerW1SectorDisplay = true;
                            }
                            if (i == m_playerCarIndex) triggerW1 = 1;
                        }
                        triggerRaceTable = true;
                        m_car_data2[i].m_sector_old = m_car_data2[i].m_sector;
                    }

                    // For the race leader, m_s_time_deltaFirst[lap, metre] stores the session time
                    // at which the leader passed that metre. It is written only when the new and
                    // previous leader distances both fall inside the table.
                    if (m_car_data2[i].m_carPosition == 1 && m_sessionTypeR)
                    {
                        m_leader_DriverID = m_DriverId[i];
                        if (m_car_data2[i].m_lapDistance > 0 && m_driverFirstLapDistanceOld > 0
                            && IsWithinGrid(m_s_time_deltaFirst, m_car_data2[i].m_currentLapNum, (int)m_car_data2[i].m_lapDistance)
                            && IsWithinGrid(m_s_time_deltaFirst, m_car_data2[i].m_currentLapNum, (int)m_driverFirstLapDistanceOld))
                        {
                            m_s_time_deltaFirst[m_car_data2[i].m_currentLapNum, (int)m_car_data2[i].m_lapDistance] = m_sessionTime;
                            // Metres skipped between two packets are filled by linear
                            // interpolation. For example, previous distance 100 at 50.0 s and now
                            // 104 at 50.4 s gives 0.1 s per metre, so metres 101 to 103 get 50.1,
                            // 50.2 and 50.3.
                            if ((int)m_car_data2[i].m_lapDistance - (int)m_driverFirstLapDistanceOld > 1)
                            {
                                int from = (int)m_driverFirstLapDistanceOld; int till = (int)m_car_data2[i].m_lapDistance;
                                double growth = (m_sessionTime - m_s_time_deltaFirst[m_car_data2[i].m_currentLapNum, (int)m_driverFirstLapDistanceOld]) / ((int)m_car_data2[i].m_lapDistance - m_driverFirstLapDistanceOld);
                                double stepwidth = 1;
                                for (int j = from + 1; j < till; j++) { m_s_time_deltaFirst[m_car_data2[i].m_currentLapNum, j] = m_s_time_deltaFirst[m_car_data2[i].m_currentLapNum, (int)m_driverFirstLapDistanceOld] + stepwidth * growth; stepwidth++; }
                            }
                        }
                        // At a new lap the leader's metre 0 is stamped with the current session
                        // time, then the flag is cleared so this happens once per lap.
                        if (m_car_data2[i].m_triggerNewLap) { if (IsWithinGrid(m_s_time_deltaFirst, m_car_data2[i].m_currentLapNum, 0)) m_s_time_deltaFirst[m_car_data2[i].m_currentLapNum, 0] = m_sessionTime; m_car_data2[i].m_triggerNewLap = false; }
                        m_driverFirstLapDistanceOld = m_car_data2[i].m_lapDistance;
                        // The player's gap to the leader is the time now minus the time the leader
                        // passed the player's current lap and metre.
                        if (m_car_data2[m_playerCarIndex].m_lapDistance > 0 && IsWithinGrid(m_s_time_deltaFirst, m_car_data2[m_playerCarIndex].m_currentLapNum, (int)m_car_data2[m_playerCarIndex].m_lapDistance))
                            m_driverFirstDelta = m_sessionTime - m_s_time_deltaFirst[m_car_data2[m_playerCarIndex].m_currentLapNum, (int)m_car_data2[m_playerCarIndex].m_lapDistance];
                    }
                    // Every car gets the same style of gap from the leader table. Both values need
                    // a cell the leader has already written for that lap and metre.
                    if (m_car_data2[i].m_lapDistance > 0 && IsWithinGrid(m_s_time_deltaFirst, m_car_data2[i].m_currentLapNum, (int)m_car_data2[i].m_lapDistance))
                    {
                        m_car_data2[i].m_driverFirstDelta = m_sessionTime - m_s_time_deltaFirst[m_car_data2[i].m_currentLapNum, (int)m_car_data2[i].m_lapDistance];
                    }
                    if (m_sessionTypeR && m_car_data2[i].m_lapDistance > 0 && IsWithinGrid(m_s_time_deltaFirst, m_car_data2[i].m_currentLapNum, (int)m_car_data2[i].m_lapDistance))
                    {
                        m_car_data2[i].m_timer = m_sessionTime - m_s_time_deltaFirst[m_car_data2[i].m_currentLapNum, (int)m_car_data2[i].m_lapDistance];
                        time_deltaFirst[i] = m_car_data2[i].m_driverFirstDelta;
                    }

                    // In practice and qualifying the gap is the best lap minus the fastest best.
                    // The fastest is taken from the car in position 1. For example, 81.2 - 80.9
                    // gives 0.3.
                    if (m_sessionTypePQ)
                    {
                        if (m_car_data2[i].m_carPosition == 1 && m_car_data2[i].m_bestLapTime != 0)
                        {
                            temp_FastestLapTime = m_car_data2[i].m_bestLapTime;
                            m_bestLap_DriverID = m_car_data4[i].m_driverId;
                            m_bestLap_DriverID_finish = m_bestLap_DriverID;
                            temp_FastestLapTime_finish = temp_FastestLapTime;
                            m_bestLap_DriverIndex = (byte)i;
                            fastestTimeOnShow = true;
                        }
                        m_car_data2[i].m_timer = m_car_data2[i].m_bestLapTime - temp_FastestLapTime;
                        m_car_data2[i].m_driverFirstDelta = m_car_data2[i].m_timer;
                    }

                    // Records the player's current lap time at each metre in m_s_time_t_oldF1,
                    // with the same interpolation across skipped metres. The block sits inside the
                    // per-car loop, so it runs once per car. After the player's own iteration
                    // updates m_lapDistance_old, the two distances match and only the current
                    // metre is written again.
                    if (m_car_data2[m_playerCarIndex].m_lapDistance > 0 && m_car_data2[m_playerCarIndex].m_lapDistance_old > 0
                        && (int)m_car_data2[m_playerCarIndex].m_lapDistance < m_s_time_t_oldF1.Length
                        && (int)m_car_data2[m_playerCarIndex].m_lapDistance_old < m_s_time_t_oldF1.Length)
                    {
                        m_s_time_t_oldF1[(int)m_car_data2[m_playerCarIndex].m_lapDistance] = m_car_data2[m_playerCarIndex].m_currentLapTime;
                        if ((int)m_car_data2[m_playerCarIndex].m_lapDistance - (int)m_car_data2[m_playerCarIndex].m_lapDistance_old > 1)
                        {
                            int from = (int)m_car_data2[m_playerCarIndex].m_lapDistance_old;
                            int till = (int)m_car_data2[m_playerCarIndex].m_lapDistance;
                            double growth = 0;
                            if ((int)m_car_data2[m_playerCarIndex].m_lapDistance_old > 0)
                            {
                                growth = (m_car_data2[m_playerCarIndex].m_currentLapTime - m_s_time_t_oldF1[(int)m_car_data2[m_playerCarIndex].m_lapDistance_old]) / (m_car_data2[m_playerCarIndex].m_lapDistance - m_car_data2[m_playerCarIndex].m_lapDistance_old);
                                double stepwidth = 1;
                                for (int j = from + 1; j < till; j++) { m_s_time_t_oldF1[j] = m_s_time_t_oldF1[(int)m_car_data2[m_playerCarIndex].m_lapDistance_old] + stepwidth * growth; stepwidth++; }
                            }
                        }
                    }
                    // These caches are updated last in the iteration, because every edge check
                    // above compares the new packet against them.
                    m_car_data2[i].m_lapDistance_old = m_car_data2[i].m_lapDistance;
                    m_car_data2[i].m_car_data_lap_old = m_car_data2[i].m_currentLapNum;
                    m_car_data2[i].m_currentLapInvalid_old = m_car_data2[i].m_currentLapInvalid;
                    m_car_data2[i].m_sector1_time_old = m_car_data2[i].m_sector1Time;
                    m_car_data2[i].m_sector2_time_old = m_car_data2[i].m_sector2Time;

                    // Player-only traces are indexed by the same sample counter as the throttle
                    // and brake arrays, so all these arrays line up by sample.
                    if (i == m_playerCarIndex)
                    {
                        m_s_lapDistanceNew[m_zaehler[m_playerCarIndex]] = m_car_data2[m_playerCarIndex].m_lapDistance;
                        m_s_x[m_zaehler[m_playerCarIndex]] = m_car_data0[m_playerCarIndex].m_worldPositionX;
                        m_s_z[m_zaehler[m_playerCarIndex]] = m_car_data0[m_playerCarIndex].m_worldPositionZ;
                        m_s_susp_pos_rl[m_zaehler[m_playerCarIndex]] = m_suspensionPosition1;
                        m_s_susp_pos_rr[m_zaehler[m_playerCarIndex]] = m_suspensionPosition2;
                        m_s_susp_pos_fl[m_zaehler[m_playerCarIndex]] = m_suspensionPosition3;
                        m_s_susp_pos_fr[m_zaehler[m_playerCarIndex]] = m_suspensionPosition4;
                        m_s_tyresSurfaceTemperature_rl[m_zaehler[m_playerCarIndex]] = m_car_data6[m_playerCarIndex].m_tyresSurfaceTemperature1;
                        m_s_tyresSurfaceTemperature_rr[m_zaehler[m_playerCarIndex]] = m_car_data6[m_playerCarIndex].m_tyresSurfaceTemperature2;
                        m_s_tyresSurfaceTemperature_fl[m_zaehler[m_playerCarIndex]] = m_car_data6[m_playerCarIndex].m_tyresSurfaceTemperature3;
                        m_s_tyresSurfaceTemperature_fr[m_zaehler[m_playerCarIndex]] = m_car_data6[m_playerCarIndex].m_tyresSurfaceTemperature4;
                        m_s_gForceLateral[m_zaehler[m_playerCarIndex]] = m_car_data0[m_playerCarIndex].m_gForceLateral;
                        m_s_gForceLongitudinal[m_zaehler[m_playerCarIndex]] = m_car_data0[m_playerCarIndex].m_gForceLongitudinal;
                        // For each front-left surface temperature value (the byte used as index, 0
                        // to 255), the highest absolute lateral g seen at that temperature is
                        // kept. At temperature value 95, a lateral g of -3.1 replaces a stored
                        // 2.8.
                        if (Math.Abs(m_s_gForceLateral[m_zaehler[m_playerCarIndex]]) > m_s_tyresSurface_g_fl[m_s_tyresSurfaceTemperature_fl[m_zaehler[m_playerCarIndex]]])
                            m_s_tyresSurface_g_fl[m_s_tyresSurfaceTemperature_fl[m_zaehler[m_playerCarIndex]]] = Math.Abs(m_s_gForceLateral[m_zaehler[m_playerCarIndex]]);
                        m_s_sector[m_zaehler[m_playerCarIndex]] = m_car_data2[m_playerCarIndex].m_sector;
                    }
                    // The counter restarts when it reaches 119999, or when driver status leaves 3.
                    // It is then incremented, so the next packet writes its first samples at index
                    // 1.
                    if (m_zaehler[i] == 119999 || (m_car_data2[i].m_driverStatus_old == 3 && m_car_data2[i].m_driverStatus != 3))
                        m_zaehler[i] = 0;
                    m_zaehler[i]++;
                    m_car_data2[i].m_driverStatus_old = m_car_data2[i].m_driverStatus;
                }
                // Marks that lap data has been seen. The participants branch waits for this before
                // resolving names.
                getBestTimesReady = true;
                // The car ahead is the slot at the player's position minus one. In a race from P2
                // down, the session time is stamped at that car's lap and metre in
                // m_s_time_deltaFront. Otherwise m_driverFront is -1.
                if (m_car_data2[m_playerCarIndex].m_carPosition > 0 && m_car_data2[m_playerCarIndex].m_carPosition - 1 < m_Platz.Length)
                    m_driverFront = m_Platz[m_car_data2[m_playerCarIndex].m_carPosition - 1];
                if (m_car_data2[m_playerCarIndex].m_carPosition > 1 && m_sessionTypeR && m_driverFront >= 0)
                {
                    if (IsWithinGrid(m_s_time_deltaFront, m_car_data2[m_driverFront].m_currentLapNum, (int)m_car_data2[m_driverFront].m_lapDistance))
                        m_s_time_deltaFront[m_car_data2[m_driverFront].m_currentLapNum, (int)m_car_data2[m_driverFront].m_lapDistance] = m_sessionTime;
                    if (m_driverFrontLapDistanceOld < 0) m_driverFrontLapDistanceOld = 0;
                }
                else m_driverFront = -1;
                // The car behind is the slot at the player's position plus one. It is -1 when the
                // player is last (position at or above m_numCars), outside a race, or when no slot
                // is found.
                m_driverBehind = m_car_data2[m_playerCarIndex].m_carPosition + 1 < m_Platz.Length ? m_Platz[m_car_data2[m_playerCarIndex].m_carPosition + 1] : -1;
                if (m_car_data2[m_playerCarIndex].m_carPosition >= m_numCars || !m_sessionTypeR || m_driverBehind < 0) m_driverBehind = -1;
                // Logs the player's position ten times per session second: session time 123.45
                // maps to index 1234.
                int timeIndex = (int)(m_sessionTime * 10);
                if (timeIndex >= 0 && timeIndex < m_s_xP.Length && timeIndex < m_s_zP.Length)
                {
                    m_s_xP[timeIndex] = m_car_data0[m_playerCarIndex].m_worldPositionX;
                    m_s_zP[timeIndex] = m_car_data0[m_playerCarIndex].m_worldPositionZ;
                }
                // Replays an earlier player position into the PitStopSimulationPlayerIndex slot:
                // the one from a lap time plus pitStopDur ago. For example, session time 600, last
                // lap 90 and pitStopDur 22 give index (600 - 90 - 22) * 10 = 4880, the position
                // logged at 488.0 s. tempLastTime is refreshed only while the player is out of the
                // pits, so it stays fixed during a stop.
                if ((int)m_sessionTime > pitStopDur && (m_sessionTime - m_car_data2[m_playerCarIndex].m_lastLapTime) * 10 - (pitStopDur * 10) > 0)
                {
                    if (m_car_data2[m_playerCarIndex].m_pitStatus == 0)
                        tempLastTime = m_car_data2[m_playerCarIndex].m_lastLapTime;

                    int index = (int)((m_sessionTime - tempLastTime) * 10 - (pitStopDur * 10));
                    if (index >= 0 && index < m_s_xP.Length && index < m_s_zP.Length)
                    {
                        m_car_x[PitStopSimulationPlayerIndex] = m_s_xP[index];
                        m_car_z[PitStopSimulationPlayerIndex] = m_s_zP[index];
                    }
                }
            }

            // Event branch. A 4-byte event code at byte 24 is followed by event-specific details
            // from byte 28.
            if (m_packetId == 3)
            {
                // --- Packet 3: Event ---
                byte[] dynEvent = new byte[4];
                byte[] dynEvent2 = new byte[4];
                offset = 24;
                int p = 0;
                for (int i = 0; i < 4; i++)
                {
                    dynEvent[i] = receiveBytes[offset + i];
                    // Code bytes of 123 or above are dropped and the remaining ones are packed to
                    // the front, so the decoded string can be shorter than four characters.
                    if (dynEvent[i] < 123)
                    {
                        dynEvent2[p] = dynEvent[i];
                        p++;
                    }
                }
                byte[] eventId = new byte[p];
                Array.Copy(dynEvent2, eventId, p);
                string eventStr = System.Text.Encoding.UTF8.GetString(eventId);
                offset = 28;

                var currentTime = DateTime.Now;
                string evTime = "";
                // Every event except BUTN and an empty code gets an HH:mm wall-clock stamp for the
                // radio log.
                if (eventStr != "BUTN" && eventStr != "")
                    evTime = $"{currentTime.Hour:00}:{currentTime.Minute:00}";

                // Speed trap: car index at 28 and a float speed at 29. The index is checked
                // against m_car_data4 before it is used to look up the name.
                if (eventStr == "SPTP" && receiveBytes[offset] < m_car_data4.Length)
                {
                    vehicleIdx = receiveBytes[offset];
                    speed = BitConverter.ToSingle(receiveBytes, offset + 1);
                    m_penalty_Text = $"Speed trap {driverName[m_car_data4[vehicleIdx].m_driverId]}   {speed} km/h";
                    m_car_topSpeedF1[vehicleIdx] = speed;
                    triggerW1 = 20;
                }
                if (eventStr == "SSTA") { m_penalty_Text = "Session started."; triggerW1 = 20; }
                // The session end message is logged with the lap of the car in first place, read
                // through m_Platz[1].
                if (eventStr == "SEND") { m_penalty_Text = "Session ended."; AddRadioMessage(m_penalty_Text, 1, m_car_data2[m_Platz[1]].m_car_data_lap_old, evTime); triggerW1 = 20; }
                if (eventStr == "FTLP") { vehicleIdx = receiveBytes[offset]; }
                if (eventStr == "RTMT") { vehicleIdx = receiveBytes[offset]; }
                // These messages log the leader's lap through data_lap[m_leader_DriverID], which
                // the lap branch sets only during races.
                if (eventStr == "DRSE") { m_penalty_Text = "DRS enabled"; AddRadioMessage(m_penalty_Text, 1, data_lap[m_leader_DriverID], evTime); triggerW1 = 20; }
                if (eventStr == "DRSD") { m_penalty_Text = "DRS disabled"; AddRadioMessage(m_penalty_Text, 1, data_lap[m_leader_DriverID], evTime); triggerW1 = 20; }
                if (eventStr == "TMPT") { vehicleIdx = receiveBytes[offset]; m_penalty_Text = $"TeamMate in Pits"; AddRadioMessage(m_penalty_Text, 4, m_car_data2[m_playerCarIndex].m_currentLapNum, evTime); triggerW1 = 20; }
                if (eventStr == "CHQF") { m_penalty_Text = "Chequered flag"; AddRadioMessage(m_penalty_Text, 1, data_lap[m_leader_DriverID], evTime); triggerW1 = 20; }
                if (eventStr == "RCWN" && receiveBytes[offset] < m_car_data4.Length) { vehicleIdx = receiveBytes[offset]; m_penalty_Text = $"RaceWinner: {driverName[m_DriverId[vehicleIdx]]}"; AddRadioMessage(m_penalty_Text, 1, data_lap[m_leader_DriverID], evTime); triggerW1 = 20; }
                // Penalty event: seven bytes giving penalty type, infringement type, car, other
                // car, time, lap and places gained. Only the main car index is range-checked here.
                // The other car is checked only when it is used.
                if (eventStr == "PENA" && receiveBytes[offset + 2] < m_car_data4.Length)
                {
                    int pType = 1;
                    penaltyType = receiveBytes[offset];
                    infringementType = receiveBytes[offset + 1];
                    vehicleIdx = receiveBytes[offset + 2];
                    otherVehicleIdx = receiveBytes[offset + 3];
                    time = receiveBytes[offset + 4];
                    lapNum = receiveBytes[offset + 5];
                    placesGained = receiveBytes[offset + 6];
                    m_penalty_Text = $"{driverName[m_car_data4[vehicleIdx].m_driverId]} - {mPenaltyType[penaltyType]} - {mInfringementType[infringementType]}";
                    // A time of 255 is excluded from the time text. The running sum adds the new
                    // seconds to the car's penalty total from the lap data.
                    if (time > 0 && time < 255)
                        m_penalty_Text += " (" + time + " secs / in sum " + (m_car_data2[vehicleIdx].m_penalties + time) + ")";
                    string ev_Text = "";
                    // ev_Text is assigned in order, so the last matching rule wins. Warnings (type
                    // 5) are counted and worded first, an infringement of 3 or 4 replaces that
                    // with the other car's name, and any penalty type from 0 to 17 except 5 then
                    // replaces it again with its own sentence.
                    if (penaltyType == 5) { m_car_data2[vehicleIdx].m_driverWarnings++; if (m_car_data2[vehicleIdx].m_driverWarnings == 1) ev_Text = "\n" + driverName[m_car_data4[vehicleIdx].m_driverId] + " has now " + "1 warning."; else ev_Text = "\n" + driverName[m_car_data4[vehicleIdx].m_driverId] + " has now " + m_car_data2[vehicleIdx].m_driverWarnings + " warnings."; }
                    if ((infringementType == 3 || infringementType == 4) && otherVehicleIdx < m_car_data4.Length) { ev_Text = $" Involving {driverName[m_car_data4[otherVehicleIdx].m_driverId]}"; }
                    if (penaltyType == 0) { ev_Text = "\n          " + driverName[m_DriverId[vehicleIdx]] + " has been given a Drive Through penalty"; }
                    if (penaltyType == 1) { ev_Text = "\n          " + driverName[m_DriverId[vehicleIdx]] + " has been given a Stop Go penalty"; }
                    if (penaltyType == 2) { ev_Text = "\n          " + driverName[m_DriverId[vehicleIdx]] + " has been given a Grid penalty"; }
                    if (penaltyType == 3) { ev_Text = "\n          " + driverName[m_DriverId[vehicleIdx]] + " has been given a Penalty Reminder"; }
                    if (penaltyType == 4) { ev_Text = "\n          " + driverName[m_DriverId[vehicleIdx]] + " has been given a " + time + " seconds time penalty"; }
                    if (penaltyType == 6) { ev_Text = "\n          " + driverName[m_DriverId[vehicleIdx]] + " is now disqualified"; }
                    if (penaltyType == 7) { ev_Text = "\n          " + driverName[m_DriverId[vehicleIdx]] + " is removed from formation lap"; }
                    if (penaltyType == 8) { ev_Text = "\n          " + driverName[m_DriverId[vehicleIdx]] + " has parked too long"; }
                    if (penaltyType == 9) { ev_Text = "\n          " + driverName[m_DriverId[vehicleIdx]] + " has violated tyre regulations"; }
                    if (penaltyType == 10) { ev_Text = "\n          " + driverName[m_DriverId[vehicleIdx]] + " this lap invalidated"; }
                    if (penaltyType == 11) { ev_Text = "\n          " + driverName[m_DriverId[vehicleIdx]] + " this lap invalidated without reason"; }
                    if (penaltyType == 12) { ev_Text = "\n          " + driverName[m_DriverId[vehicleIdx]] + " This lap invalidated without reason"; }
                    if (penaltyType == 13) { ev_Text = "\n          " + driverName[m_DriverId[vehicleIdx]] + " this and next lap invalidated without reason"; }
                    if (penaltyType == 14) { ev_Text = "\n          " + driverName[m_DriverId[vehicleIdx]] + " this and previous lap invalidated -"; }
                    if (penaltyType == 15) { ev_Text = "\n          " + driverName[m_DriverId[vehicleIdx]] + " this and previous lap invalidated without reason"; }
                    if (penaltyType == 16) { ev_Text = "\n          " + driverName[m_DriverId[vehicleIdx]] + " has retired"; }
                    // Type 17 is logged with message category 3 instead of the default 1.
                    if (penaltyType == 17) { pType = 3; ev_Text = "\n          " + driverName[m_DriverId[vehicleIdx]] + " black flag timer"; }
                    m_penalty_Text = m_penalty_Text + ev_Text;
                    AddRadioMessage(m_penalty_Text, pType, data_lap[m_leader_DriverID], evTime);
                    triggerW1 = 20;
                }
            }

            // Participants branch. The car count is at byte 24 and the slot entries start at 25.
            // Names are resolved only while getNamesReady is false and after lap data has been
            // seen.
            if (m_packetId == 4)
            {
                // --- Packet 4: Participants ---
                m_numCars = receiveBytes[24];
                m_numCarsMyCalc = 0;

                if (!getNamesReady && getBestTimesReady)
                {
                    offset = 25;
                    SimpleDebugText($"{DateTime.Now}: Session {mSession2[m_sessionType]} started | Network: {m_networkGame}");

                    // Rebuilds the abbreviation and name tables from the default lists before any
                    // per-slot overrides, so names from an earlier session do not carry over.
                    foreach (var kvp in driverAbrModern)
                        driverAbr[kvp.Key] = kvp.Value;
                    foreach (var kvp in mDriversNameModern)
                        driverName[kvp.Key] = kvp.Value;

                    var racenumbers = new int[23];
                    // 22 entries of 54 bytes: AI flag, driver id, team id, race number,
                    // nationality, a 48-byte name at +5, and the telemetry flag at +53.
                    for (int i = 0; i < 22; i++)
                    {
                        m_car_data4[i].m_aiControlled = receiveBytes[offset];
                        m_car_data4[i].m_driverId = receiveBytes[offset + 1];
                        m_DriverId[i] = m_car_data4[i].m_driverId;
                        m_car_data4[i].m_teamId = receiveBytes[offset + 2];
                        // Team id 255 is replaced by _maxTracks before it indexes m_teamID and
                        // mTeam.
                        if (m_car_data4[i].m_teamId == 255) m_car_data4[i].m_teamId = _maxTracks;
                        m_teamID[m_car_data4[i].m_driverId] = m_car_data4[i].m_teamId;
                        m_car_data4[i].m_raceNumber = receiveBytes[offset + 3];
                        // A slot counts as occupied when it has a race number or a driver id. The
                        // count becomes m_num_cars_calc at the end of this branch and limits the
                        // lap-data loop.
                        if (m_car_data4[i].m_raceNumber > 0 || m_car_data4[i].m_driverId > 0)
                        {
                            m_numCarsMyCalc++;
                            m_racenumber[m_car_data4[i].m_driverId] = m_car_data4[i].m_raceNumber;
                        }
                        m_car_data4[i].m_nationality = receiveBytes[offset + 4];
                        m_driverNation[m_car_data4[i].m_driverId] = receiveBytes[offset + 4];
                        m_car_data4[i].m_yourTelemetry = receiveBytes[offset + 53];

                        // Only slots with m_driverRen[i] still 0 are named in this pass.
                        if (!getNamesReady && m_driverRen[i] == 0)
                        {
                            // F1 2020 Name is 48 bytes
                            string driverNameString = ReadUdpUtf8Name(receiveBytes, offset + 5, 48, false);

                            // Pads the name to 15 characters and the id to 3 for an aligned debug
                            // line. Longer values are left as they are, because those loops then
                            // run zero times.
                            string debugName = "";
                            string paddedNameString = driverNameString;
                            for (int cnt = 0; cnt < 15 - driverNameString.Length; cnt++)
                                paddedNameString += " ";

                            string driverIDString = m_car_data4[i].m_driverId.ToString();
                            for (int cnt = 0; cnt < 3 - driverIDString.Length; cnt++)
                                driverIDString += " ";
                            racenumbers[i] = m_car_data4[i].m_raceNumber;
                            debugName = paddedNameString + "\t  ID: " + driverIDString + "\t TeamId: " + m_car_data4[i].m_teamId + "\t   RaceNumber: " + m_car_data4[i].m_raceNumber + "\t    Pos: " + m_car_data2[i].m_carPosition + "\t     i: " + i + "\t    Tyre: " + m_car_data7[i].m_tyreVisualCompound;
                            if (pDebugInfo)
                            {
                                using (StreamWriter w = File.AppendText(debugfile))
                                {
                                    w.WriteLine(debugName);
                                }
                            }
                            m_car_data4[i].m_name = driverNameString;
                            m_driverIdAbr[i] = m_car_data4[i].m_driverId;

                            // && binds tighter than ||, so an empty name counts only together with
                            // a position above 0 and an online game, while each listed default
                            // name qualifies on its own.
                            if (m_car_data4[i].m_name == "Player" || m_car_data4[i].m_name == "Spieler" || (m_car_data4[i].m_name == "" && m_car_data2[i].m_carPosition > 0 && m_networkGame == 1 || m_car_data4[i].m_name == "Joueur" || m_car_data4[i].m_name == "Giocatore" || m_car_data4[i].m_name == "Jogador"))
                            {
                                if (multiplayerRenamingAllowance)
                                {
                                    string _car = "%car%";
                                    string _driverid = "%driverid%";
                                    string _team = "%team%";
                                    string _racenumber = "%racenumber%";

                                    // Builds the name from the pMultiPlayerCreator template. %car%
                                    // and %team% take columns 1 and 0 of mTeam for the team id,
                                    // and %driverid% and %racenumber% take the numbers. For
                                    // example, "%team% #%racenumber%" with number 44 becomes that
                                    // team's name followed by " #44".
                                    string _constructedName = pMultiPlayerCreator;
                                    bool hasCar = _constructedName.Contains(_car);
                                    bool hasDriverId = _constructedName.Contains(_driverid);
                                    bool hasTeamName = _constructedName.Contains(_team);
                                    bool hasRaceNumber = _constructedName.Contains(_racenumber);

                                    if (hasCar) _constructedName = _constructedName.Replace(_car, mTeam[m_car_data4[i].m_teamId, 1]);
                                    if (hasDriverId) _constructedName = _constructedName.Replace(_driverid, m_car_data4[i].m_driverId.ToString());
                                    if (hasTeamName) _constructedName = _constructedName.Replace(_team, mTeam[m_car_data4[i].m_teamId, 0]);
                                    if (hasRaceNumber) _constructedName = _constructedName.Replace(_racenumber, m_car_data4[i].m_raceNumber.ToString());

                                    m_car_data4[i].m_name = _constructedName;
                                    if (_constructedName == "")
                                        Console.WriteLine("Danger");

                                    driverName[m_car_data4[i].m_driverId] = m_car_data4[i].m_name;
                                }
                            }
                            // Online names have tabs and line breaks turned into spaces, then all
                            // spaces removed. Each multiFilter entry is tried with getBetween, and
                            // a result longer than one character replaces the name. The
                            // abbreviation is the first 8 characters, and an empty name calls
                            // ResetUDPData.
                            if (m_car_data4[i].m_name.Length > 0 && m_networkGame == 1 && multiplayerRenamingAllowance)
                            {
                                string subDriverString = m_car_data4[i].m_name;
                                driverName[m_car_data4[i].m_driverId] = m_car_data4[i].m_name;

                                string cleanedName = System.Text.RegularExpressions.Regex.Replace(subDriverString, @"[\n\r\t]", " ").Replace(" ", string.Empty);
                                foreach (var blackListItem in multiFilter)
                                {
                                    if (getBetween(cleanedName, blackListItem).Length > 1)
                                        m_car_data4[i].m_name = getBetween(cleanedName, blackListItem);
                                }
                                driverAbr[m_car_data4[i].m_driverId] = m_car_data4[i].m_name.Substring(0, Math.Min(8, m_car_data4[i].m_name.Length));

                                if (m_car_data4[i].m_name.Length == 0)
                                    ResetUDPData();
                            }
                            // For online AI cars, a name found in either multiplayer name table is
                            // replaced by the default name stored under the same key, together
                            // with its abbreviation.
                            if (m_networkGame == 1 && m_car_data4[i].m_aiControlled == 1)
                            {
                                foreach (var kvp in mDriversNameModernMulti)
                                {
                                    int modernNumber = kvp.Key;
                                    if (kvp.Value == m_car_data4[i].m_name)
                                    {
                                        m_car_data4[i].m_name = mDriversNameModern[modernNumber];
                                        driverAbr[m_car_data4[i].m_driverId] = driverAbrModern[modernNumber];
                                        driverName[m_car_data4[i].m_driverId] = mDriversNameModern[modernNumber];
                                    }
                                }
                                foreach (var kvp in mDriversNameModernLongMulti)
                                {
                                    int modernNumber = kvp.Key;
                                    if (kvp.Value == m_car_data4[i].m_name)
                                    {
                                        m_car_data4[i].m_name = mDriversNameModern[modernNumber];
                                        driverAbr[m_car_data4[i].m_driverId] = driverAbrModern[modernNumber];
                                        driverName[m_car_data4[i].m_driverId] = mDriversNameModern[modernNumber];
                                    }
                                }
                            }
                            else if (i == m_playerCarIndex && pTakeOver && m_isSpectating == 0)
                            {
                                // The player's own slot takes the configured names when pTakeOver
                                // is on and the player is not spectating.
                                driverAbr[m_car_data4[i].m_driverId] = pDriversAbrName;
                                driverName[m_car_data4[i].m_driverId] = pDriversName;
                                mDriversNameModernLong[m_car_data4[i].m_driverId] = pDriversNameLong;
                                m_car_data4[i].m_name = pDriversName;
                                m_car_data[i].m_name = pDriversName;
                                m_car_data[i].m_nameAbrv = pDriversAbrName;
                            }
                            else if (m_networkGame == 0 && m_sessionType != 12)
                            {
                                // Offline, outside session type 12, the name comes from the
                                // default table by driver id. If the lookup throws, the packet
                                // name is used for both name and abbreviation.
                                try
                                {
                                    m_car_data4[i].m_name = mDriversNameModern[m_car_data4[i].m_driverId];
                                }
                                catch
                                {
                                    Log.Info($"[UDP] Packet {m_packetId}: Drivers name not found");
                                    driverAbr[m_car_data4[i].m_driverId] = m_car_data4[i].m_name;
                                    driverName[m_car_data4[i].m_driverId] = m_car_data4[i].m_name;
                                }
                            }
                            if (m_isSpectating == 0)
                                if (i == m_playerCarIndex)
                                    global_driverID = m_car_data4[i].m_driverId;
                            // Set once any slot has been named. It turns into getNamesReady after
                            // the loop.
                            getNamesReadyRead = true;
                        }
                        offset += 54;
                    }

                    // Compares every pair of slots once (j < i). Race number 0 is ignored, and so
                    // are slots skipped in this pass, whose entries in racenumbers stay 0.
                    int sameRaceNumbers = 0;
                    for (int i = 0; i < 22; i++)
                    {
                        for (int j = 0; j < i; j++)
                        {
                            if (racenumbers[i] == racenumbers[j] && i != j && racenumbers[i] != 0)
                            {
                                sameRaceNumbers++;
                                SimpleDebugText($"{driverName[m_car_data4[i].m_driverId]} has same racenumber ({racenumbers[i]}) as {driverName[m_car_data4[j].m_driverId]}");
                            }
                        }
                    }
                    SimpleDebugText("Found " + sameRaceNumbers + " duplicate race number assignments");

                    // Publishes the player's identity once per session through a parameterised
                    // INSERT. multiPublish is cleared before connecting, so a failed attempt is
                    // not retried, and any exception only writes a console line.
                    if (m_networkGame == 1 && pMultiSQL && !getNamesReady && multiPublish && m_isSpectating == 0 && !pOffline)
                    {
                        multiPublish = false;
                        Console.WriteLine("Connecting to Database.");
                        try
                        {
                            using (var connection = new MySqlConnector.MySqlConnection(connTeamOnlineServicesString))
                            {
                                connection.Open();
                                Console.WriteLine("Connected.");
                                var myrace = new MySqlConnector.MySqlCommand("INSERT INTO Multiplayer_V2 (session, dateEntered, racenumber, nation, driverID, driverAbrv, driverName) VALUES (@session, now(), @racenumber, @nation, @driverID, @driverAbrv, @driverName);", connection);
                                myrace.Parameters.AddWithValue("@session", m_sessionUID_private.ToString());
                                myrace.Parameters.AddWithValue("@racenumber", m_car_data4[m_playerCarIndex].m_raceNumber.ToString());
                                myrace.Parameters.AddWithValue("@nation", m_car_data4[m_playerCarIndex].m_nationality.ToString());
                                myrace.Parameters.AddWithValue("@driverID", m_car_data4[m_playerCarIndex].m_driverId.ToString());
                                myrace.Parameters.AddWithValue("@driverAbrv", pDriversAbrName);
                                myrace.Parameters.AddWithValue("@driverName", pDriversName);
                                myrace.ExecuteNonQuery();
                                Console.WriteLine("Success - driver name publish on Server.");
                                connection.Close();
                            }
                        }
                        catch { Console.WriteLine("Can't connect to mysql database (Multiplayer_V2 publish)"); }
                    }
                    // Once getNamesReady is true, this branch is skipped until something clears it
                    // again.
                    if (getNamesReadyRead)
                        getNamesReady = true;
                    m_sessionUID_old = m_sessionUID;
                    triggerRivalSelection = true;
                    triggerPacket4PlayerUpdate = true;
                    ResetUDPData();
                    // Unless getNamesReset is set, the session-wide sector bests restart at 999.9
                    // so that any real time beats them.
                    if (!getNamesReset)
                    {
                        temp_verybestS1 = 999.9f;
                        temp_verybestS2 = 999.9f;
                        temp_verybestS3 = 999.9f;
                        temp_verybestS1R = 999.9f;
                        temp_verybestS2R = 999.9f;
                        temp_verybestS3R = 999.9f;
                        temp_verybestS1Q = 999.9f;
                        temp_verybestS2Q = 999.9f;
                        temp_verybestS3Q = 999.9f;
                    }
                    // Runs over the previous m_num_cars_calc, because the new count is assigned
                    // only after these loops.
                    for (int i = 0; i < m_num_cars_calc; i++)
                    {
                        if (!getNamesReset)
                        {
                            // Clears each car's per-lap history up to _maxRunde laps. data_fuel is
                            // keyed by driver id, unlike the arrays around it.
                            for (int j = 0; j < _maxRunde; j++)
                            {
                                data_invalid[i, j] = 0;
                                data_s1[i, j] = 0; data_s2[i, j] = 0; data_s3[i, j] = 0;
                                data_lapTime[i, j] = 0; data_tyres[i, j] = 0;
                                data_tyresWear[i, j] = 0;
                                data_topSpeed[i, j] = 0;
                                data_fuel[m_DriverId[i], j] = 0;
                                data_positon[i, j] = 0;
                                data_ersDeployed[i, j] = 0;
                                data_fullLoad[i, j] = 0;
                                data_coasting[i, j] = 0;
                                data_KPIsteer[i, j] = 0;
                            }
                            // Seeds the current lap's history entries with the latest known
                            // values, so the tables are not empty until the next lap change.
                            data_lapTime[i, m_car_data2[i].m_car_data_lap_old] = m_car_data2[i].m_lastLapTime;
                            data_fuel[m_DriverId[i], m_car_data2[i].m_car_data_lap_old] = m_car_data7[i].m_fuelInTank;
                            data_positon[i, m_car_data2[i].m_car_data_lap_old] = m_car_data2[i].m_carPosition;
                            data_ersDeployed[i, m_car_data2[i].m_car_data_lap_old] = m_car_data7[i].m_ersDeployedThisLap;
                            data_tyresWear[m_DriverId[i], m_car_data2[i].m_car_data_lap_old] = m_car_data7[i].m_tyreWearWorst;
                            data_lap[i] = 0;
                            m_car_data6[i].top_speedLap = 0;
                            m_car_data2[i].m_sector1TimeShow = Convert.ToDouble(m_car_data2[i].m_sector1Time.ToString("0.###"));
                            m_car_data2[i].m_sector2TimeShow = Convert.ToDouble(m_car_data2[i].m_sector2Time.ToString("0.###"));
                            m_car_data7[i].m_TyreHist1 = 0;
                            m_car_data7[i].m_TyreHist2 = 0;
                            m_car_data7[i].m_TyreHist3 = 0;
                            m_car_data7[i].m_TyreHist4 = 0;
                            m_car_data7[i].m_TypTyreHist1 = m_car_data7[i].m_tyreVisualCompound;
                            m_car_data7[i].m_TypTyreHist2 = 0;
                            m_car_data7[i].m_TypTyreHist3 = 0;
                            m_car_data7[i].m_TypTyreHist4 = 0;
                        }
                        // Reloads best sectors from the game-reported bests, so a restart of the
                        // reader keeps the session's records. Each value is rounded to three
                        // decimals through a string round trip.
                        if (m_car_data2[i].m_bestOverallSector1TimeInMS > 0) temp_bestS1R[i] = Convert.ToDouble(m_car_data2[i].m_bestOverallSector1TimeInMS.ToString("0.###"));
                        if (m_car_data2[i].m_bestOverallSector2TimeInMS > 0) temp_bestS2R[i] = Convert.ToDouble(m_car_data2[i].m_bestOverallSector2TimeInMS.ToString("0.###"));
                        if (m_car_data2[i].m_bestOverallSector3TimeInMS > 0) temp_bestS3R[i] = Convert.ToDouble(m_car_data2[i].m_bestOverallSector3TimeInMS.ToString("0.###"));
                        if (m_car_data2[i].m_bestLapS1 > 0) { temp_bestS1[i] = Convert.ToDouble(m_car_data2[i].m_bestLapS1.ToString("0.###")); m_car_data2[i].m_bestLapS1Q = m_car_data2[i].m_bestLapS1; }
                        if (m_car_data2[i].m_bestLapS2 > 0) { temp_bestS2[i] = Convert.ToDouble(m_car_data2[i].m_bestLapS2.ToString("0.###")); m_car_data2[i].m_bestLapS2Q = m_car_data2[i].m_bestLapS2; }
                        if (m_car_data2[i].m_bestLapS3 > 0) { temp_bestS3[i] = Convert.ToDouble(m_car_data2[i].m_bestLapS3.ToString("0.###")); m_car_data2[i].m_bestLapS3Q = m_car_data2[i].m_bestLapS3; }
                        // The fastest lap is rebuilt from the reported best laps. It starts from
                        // the value held in temp_FastestLapTime, which this branch does not reset.
                        if (m_car_data2[i].m_bestLapTime < temp_FastestLapTime && m_car_data2[i].m_bestLapTime != 0)
                        {
                            temp_FastestLapTime = m_car_data2[i].m_bestLapTime;
                            m_bestLap_DriverID = m_car_data4[i].m_driverId;
                            m_bestLap_DriverID_finish = m_bestLap_DriverID;
                            temp_FastestLapTimeLap = m_car_data2[i].m_bestLapNum;
                            m_bestLap_DriverIndex = (byte)i;
                            fastestTimeOnShow = true;
                        }
                        if (m_car_data2[i].m_bestLapS1 < temp_verybestS1 && m_car_data2[i].m_bestLapS1 > 0) temp_verybestS1 = Convert.ToDouble(m_car_data2[i].m_bestLapS1.ToString("0.###"));
                        if (m_car_data2[i].m_bestLapS2 < temp_verybestS2 && m_car_data2[i].m_bestLapS2 > 0) temp_verybestS2 = Convert.ToDouble(m_car_data2[i].m_bestLapS2.ToString("0.###"));
                        if (m_car_data2[i].m_bestLapS3 < temp_verybestS3 && m_car_data2[i].m_bestLapS3 > 0) temp_verybestS3 = Convert.ToDouble(m_car_data2[i].m_bestLapS3.ToString("0.###"));
                        if (m_car_data2[i].m_bestOverallSector1TimeInMS < temp_verybestS1R && m_car_data2[i].m_bestOverallSector1TimeInMS > 0)
                        {
                            temp_verybestS1R = Convert.ToDouble(m_car_data2[i].m_bestOverallSector1TimeInMS.ToString("0.###"));
                            m_bestS1_DriverID = m_car_data4[i].m_driverId;
                        }
                        if (m_car_data2[i].m_bestOverallSector2TimeInMS < temp_verybestS2R && m_car_data2[i].m_bestOverallSector2TimeInMS > 0)
                        {
                            temp_verybestS2R = Convert.ToDouble(m_car_data2[i].m_bestOverallSector2TimeInMS.ToString("0.###"));
                            m_bestS2_DriverID = m_car_data4[i].m_driverId;
                        }
                        if (m_car_data2[i].m_bestOverallSector3TimeInMS < temp_verybestS3R && m_car_data2[i].m_bestOverallSector3TimeInMS > 0)
                        {
                            temp_verybestS3R = Convert.ToDouble(m_car_data2[i].m_bestOverallSector3TimeInMS.ToString("0.###"));
                            m_bestS3_DriverID = m_car_data4[i].m_driverId;
                        }
                    }
                    // Each qualifying sector best starts again at 999.9 and is recomputed from all
                    // cars' stored best-lap sectors, ignoring zeros.
                    temp_verybestS1Q = 999.9;
                    for (int i = 0; i < m_num_cars_calc; i++)
                        if (m_car_data2[i].m_bestLapS1Q < temp_verybestS1Q && m_car_data2[i].m_bestLapS1Q > 0) temp_verybestS1Q = m_car_data2[i].m_bestLapS1Q;
                    temp_verybestS2Q = 999.9;
                    for (int i = 0; i < m_num_cars_calc; i++)
                        if (m_car_data2[i].m_bestLapS2Q < temp_verybestS2Q && m_car_data2[i].m_bestLapS2Q > 0) temp_verybestS2Q = m_car_data2[i].m_bestLapS2Q;
                    temp_verybestS3Q = 999.9;
                    for (int i = 0; i < m_num_cars_calc; i++)
                        if (m_car_data2[i].m_bestLapS3Q < temp_verybestS3Q && m_car_data2[i].m_bestLapS3Q > 0) temp_verybestS3Q = m_car_data2[i].m_bestLapS3Q;
                    triggerRaceTable = true;
                    triggerTabStat = true;
                    // The new occupied-slot count is assigned only here, after the loops above
                    // have used the old one.
                    m_num_cars_calc = m_numCarsMyCalc;
                    temp_FastestLapTime_old = temp_FastestLapTime;
                    triggerW1SectorDisplay = true;
                    showFinish = false;
                    getNamesReset = false;
                    var dTime1 = DateTime.Now; SimpleDebugText(dTime1.ToString() + ": Driver names received and processed.");
                }
            }

            // Setup branch. Entries are 49 bytes from byte 24. Each field is kept in m_car_data5
            // and also copied into a flat per-car array of its own.
            if (m_packetId == 5)
            {
                // --- Packet 5: Car Setups ---
                offset = 24;
                for (int i = 0; i < 22; i++)
                {
                    m_car_data5[i].m_frontWing = receiveBytes[offset];
                    m_car_data5[i].m_rearWing = receiveBytes[offset + 1];
                    m_car_data5[i].m_onThrottle = receiveBytes[offset + 2];
                    m_car_data5[i].m_offThrottle = receiveBytes[offset + 3];
                    m_car_data5[i].m_frontCamber = BitConverter.ToSingle(receiveBytes, offset + 4);
                    m_car_data5[i].m_rearCamber = BitConverter.ToSingle(receiveBytes, offset + 8);
                    m_car_data5[i].m_frontToe = BitConverter.ToSingle(receiveBytes, offset + 12);
                    m_car_data5[i].m_rearToe = BitConverter.ToSingle(receiveBytes, offset + 16);
                    m_car_data5[i].m_frontSuspension = receiveBytes[offset + 20];
                    m_car_data5[i].m_rearSuspension = receiveBytes[offset + 21];
                    m_car_data5[i].m_frontAntiRollBar = receiveBytes[offset + 22];
                    m_car_data5[i].m_rearAntiRollBar = receiveBytes[offset + 23];
                    m_car_data5[i].m_frontSuspensionHeight = receiveBytes[offset + 24];
                    m_car_data5[i].m_rearSuspensionHeight = receiveBytes[offset + 25];
                    m_car_data5[i].m_brakePressure = receiveBytes[offset + 26];
                    m_car_data5[i].m_brakeBias = receiveBytes[offset + 27];
                    m_car_data5[i].m_rearLeftTyrePressure = BitConverter.ToSingle(receiveBytes, offset + 28);
                    m_car_data5[i].m_rearRightTyrePressure = BitConverter.ToSingle(receiveBytes, offset + 32);
                    m_car_data5[i].m_frontLeftTyrePressure = BitConverter.ToSingle(receiveBytes, offset + 36);
                    m_car_data5[i].m_frontRightTyrePressure = BitConverter.ToSingle(receiveBytes, offset + 40);
                    m_car_data5[i].m_ballast = receiveBytes[offset + 44];
                    // Fuel load is a float at +45, the last field of the 49-byte entry.
                    m_car_data5[i].m_fuelLoad = BitConverter.ToSingle(receiveBytes, offset + 45);

                    frontWing[i] = m_car_data5[i].m_frontWing;
                    rearWing[i] = m_car_data5[i].m_rearWing;
                    onThrottle[i] = m_car_data5[i].m_onThrottle;
                    offThrottle[i] = m_car_data5[i].m_offThrottle;
                    frontCamber[i] = m_car_data5[i].m_frontCamber;
                    rearCamber[i] = m_car_data5[i].m_rearCamber;
                    frontToe[i] = m_car_data5[i].m_frontToe;
                    rearToe[i] = m_car_data5[i].m_rearToe;
                    frontSuspension[i] = m_car_data5[i].m_frontSuspension;
                    rearSuspension[i] = m_car_data5[i].m_rearSuspension;
                    frontAntiRollBar[i] = m_car_data5[i].m_frontAntiRollBar;
                    rearAntiRollBar[i] = m_car_data5[i].m_rearAntiRollBar;
                    frontSuspensionHeight[i] = m_car_data5[i].m_frontSuspensionHeight;
                    rearSuspensionHeight[i] = m_car_data5[i].m_rearSuspensionHeight;
                    brakePressure[i] = m_car_data5[i].m_brakePressure;
                    brakeBias[i] = m_car_data5[i].m_brakeBias;
                    rearLeftTyrePressure[i] = m_car_data5[i].m_rearLeftTyrePressure;
                    rearRightTyrePressure[i] = m_car_data5[i].m_rearRightTyrePressure;
                    frontLeftTyrePressure[i] = m_car_data5[i].m_frontLeftTyrePressure;
                    frontRightTyrePressure[i] = m_car_data5[i].m_frontRightTyrePressure;
                    ballast[i] = m_car_data5[i].m_ballast;
                    fuelLoad[i] = m_car_data5[i].m_fuelLoad;

                    offset += 49; // CarSetupData size for F1 2020
                }
            }

            // Telemetry branch. Entries are 58 bytes from byte 24.
            if (m_packetId == 6)
            {
                // --- Packet 6: Car Telemetry ---
                offset = 24; // CarTelemetryData starts at offset 24 in F1 2020
                {
                    for (int i = 0; i < 22; i++)
                    {
                        m_car_data6[i].m_speed = (BitConverter.ToInt16(receiveBytes, offset));
                        // Throttle, steer and brake arrive as floats and are multiplied by 100;
                        // for example, 0.75 becomes 75.
                        m_car_data6[i].m_throttle = (BitConverter.ToSingle(receiveBytes, offset + 2)) * 100f;
                        m_car_data6[i].m_steer = (BitConverter.ToSingle(receiveBytes, offset + 6)) * 100f;
                        m_car_data6[i].m_brake = (BitConverter.ToSingle(receiveBytes, offset + 10)) * 100f;
                        m_car_data6[i].m_clutch = receiveBytes[offset + 14];
                        m_car_data6[i].m_gear = receiveBytes[offset + 15];
                        m_car_data6[i].m_engineRPM = BitConverter.ToInt16(receiveBytes, offset + 16);
                        m_car_data6[i].m_drs = receiveBytes[offset + 18];
                        m_car_data6[i].m_revLightsPercent = receiveBytes[offset + 19];
                        m_car_data6[i].m_brakesTemperature1 = BitConverter.ToInt16(receiveBytes, offset + 20);
                        m_car_data6[i].m_brakesTemperature2 = BitConverter.ToInt16(receiveBytes, offset + 22);
                        m_car_data6[i].m_brakesTemperature3 = BitConverter.ToInt16(receiveBytes, offset + 24);
                        m_car_data6[i].m_brakesTemperature4 = BitConverter.ToInt16(receiveBytes, offset + 26);
                        m_car_data6[i].m_tyresSurfaceTemperature1 = receiveBytes[offset + 28];
                        m_car_data6[i].m_tyresSurfaceTemperature2 = receiveBytes[offset + 29];
                        m_car_data6[i].m_tyresSurfaceTemperature3 = receiveBytes[offset + 30];
                        m_car_data6[i].m_tyresSurfaceTemperature4 = receiveBytes[offset + 31];
                        m_car_data6[i].m_tyresInnerTemperature1 = receiveBytes[offset + 32];
                        m_car_data6[i].m_tyresInnerTemperature2 = receiveBytes[offset + 33];
                        m_car_data6[i].m_tyresInnerTemperature3 = receiveBytes[offset + 34];
                        m_car_data6[i].m_tyresInnerTemperature4 = receiveBytes[offset + 35];
                        m_car_data6[i].m_engineTemperature = BitConverter.ToInt16(receiveBytes, offset + 36);
                        m_car_data6[i].m_tyresPressure1 = BitConverter.ToSingle(receiveBytes, offset + 38);
                        m_car_data6[i].m_tyresPressure2 = BitConverter.ToSingle(receiveBytes, offset + 42);
                        m_car_data6[i].m_tyresPressure3 = BitConverter.ToSingle(receiveBytes, offset + 46);
                        m_car_data6[i].m_tyresPressure4 = BitConverter.ToSingle(receiveBytes, offset + 50);
                        m_car_data6[i].m_surfaceType1 = receiveBytes[offset + 54];
                        m_car_data6[i].m_surfaceType2 = receiveBytes[offset + 55];
                        m_car_data6[i].m_surfaceType3 = receiveBytes[offset + 56];
                        m_car_data6[i].m_surfaceType4 = receiveBytes[offset + 57];

                        m_car_speed[i] = m_car_data6[i].m_speed;
                        offset += 58;

                        // Speeds of 380 or more are ignored for both the session and per-lap top
                        // speed. The per-lap value is cleared by the lap branch on every lap
                        // change.
                        if (m_car_data6[i].m_speed > m_car_data6[i].top_speed && m_car_data6[i].m_speed < 380)
                        {
                            m_car_data6[i].top_speed = (m_car_data6[i].m_speed);
                            m_car_topSpeed[i] = (m_car_data6[i].m_speed);
                        }
                        if (m_car_data6[i].m_speed > m_car_data6[i].top_speedLap && m_car_data6[i].m_speed < 380)
                            m_car_data6[i].top_speedLap = m_car_data6[i].m_speed;
                        int gear = m_car_data6[i].m_gear;
                        m_car_data6[i].m_gear_w = gear.ToString();
                        // Gear byte 255 is shown as R and 0 as N; any other value is shown as its
                        // number.
                        if (gear == 255) m_car_data6[i].m_gear_w = "R";
                        if (gear == 0) m_car_data6[i].m_gear_w = "N";
                        // Kept so the lap branch can report the speed from the previous telemetry
                        // packet as the pit-entry speed trap.
                        m_car_data6[i].m_speed_old = m_car_data6[i].m_speed;

                        // Running mean of inner tyre temperature over the lap. The sums are
                        // cleared when the lap branch has set the counter to 0, and each packet
                        // adds its value and divides by the sample count. For example, 90, 92 and
                        // 94 give a mean of 92.
                        if (m_car_data6[i].counterCurrentLap == 0)
                        { m_car_data6[i].m_tyresInnerTemp1SumLastLap = 0; m_car_data6[i].m_tyresInnerTemp2SumLastLap = 0; m_car_data6[i].m_tyresInnerTemp3SumLastLap = 0; m_car_data6[i].m_tyresInnerTemp4SumLastLap = 0; }
                        m_car_data6[i].counterCurrentLap++;
                        m_car_data6[i].m_tyresInnerTemp1SumLastLap = m_car_data6[i].m_tyresInnerTemp1SumLastLap + m_car_data6[i].m_tyresInnerTemperature1;
                        m_car_data6[i].m_tyresInnerTemp1CurrLap = m_car_data6[i].m_tyresInnerTemp1SumLastLap / m_car_data6[i].counterCurrentLap;
                        m_car_data6[i].m_tyresInnerTemp2SumLastLap = m_car_data6[i].m_tyresInnerTemp2SumLastLap + m_car_data6[i].m_tyresInnerTemperature2;
                        m_car_data6[i].m_tyresInnerTemp2CurrLap = m_car_data6[i].m_tyresInnerTemp2SumLastLap / m_car_data6[i].counterCurrentLap;
                        m_car_data6[i].m_tyresInnerTemp3SumLastLap = m_car_data6[i].m_tyresInnerTemp3SumLastLap + m_car_data6[i].m_tyresInnerTemperature3;
                        m_car_data6[i].m_tyresInnerTemp3CurrLap = m_car_data6[i].m_tyresInnerTemp3SumLastLap / m_car_data6[i].counterCurrentLap;
                        m_car_data6[i].m_tyresInnerTemp4SumLastLap = m_car_data6[i].m_tyresInnerTemp4SumLastLap + m_car_data6[i].m_tyresInnerTemperature4;
                        m_car_data6[i].m_tyresInnerTemp4CurrLap = m_car_data6[i].m_tyresInnerTemp4SumLastLap / m_car_data6[i].counterCurrentLap;
                    }
                }

                // Runs after all 22 cars are updated, so the sample sees one consistent telemetry
                // packet.
                MeasurementSample();
                // Button status for F1 2020
                m_buttonStatus = BitConverter.ToUInt32(receiveBytes, 1300);
                // The button bit field is at byte 1300, directly after the 22 telemetry entries
                // (24 + 22*58). Only a press from an all-released state counts, so holding a
                // button does not repeat the action.
                if (m_buttonStatus != m_buttonStatus_old && m_buttonStatus > 0 && m_buttonStatus_old == 0)
                {
                    // The sequential ifs let one press skip several disabled views in a row. In
                    // practice and qualifying, views 1, 2 and 5 are always skipped, and values
                    // above 6 wrap to 0. For example, from 0 with pW2Interval on, the cycle goes
                    // 1, 2, then stops at 3.
                    if (m_buttonStatus == pButton1)
                    {
                        if (m_sessionTypePQ)
                        {
                            displayCycle++;
                            if (displayCycle == 1) displayCycle++;
                            if (displayCycle == 2) displayCycle++;
                            if (displayCycle == 3 && !pW2Interval) displayCycle++;
                            if (displayCycle == 4 && !pW2LastLapTimes) displayCycle++;
                            if (displayCycle == 5) displayCycle++;
                            if (displayCycle > 6) displayCycle = 0;
                        }
                        else
                        {
                            displayCycle++;
                            if (displayCycle == 1 && !pW2Penalty) displayCycle++;
                            if (displayCycle == 2 && !pW2Stops) displayCycle++;
                            if (displayCycle == 3 && !pW2Interval) displayCycle++;
                            if (displayCycle == 4 && !pW2LastLapTimes) displayCycle++;
                            if (displayCycle == 5 && !pW2PositionChange) displayCycle++;
                            if (displayCycle == 6 && !pW2PositionOnly) displayCycle++;
                            if (displayCycle > 6) displayCycle = 0;
                        }
                        triggerButton = true;
                    }
                    if (m_buttonStatus == pButton2)
                    {
                        // The tab cycle runs 0 to 3 and skips 2 during races.
                        displayTabCycle++;
                        if (displayTabCycle == 2 && m_sessionTypeR) displayTabCycle++;
                        if (displayTabCycle > 3) displayTabCycle = 0;
                        triggerTabTable = true;
                        triggerButton2 = true;
                    }
                }
                // Stored after the edge test, so the next packet compares against this one.
                m_buttonStatus_old = m_buttonStatus;
            }

            // Car status branch. Entries are 60 bytes from byte 24; tyre wear and damage go to
            // m_car_data10, the rest to m_car_data7.
            if (m_packetId == 7)
            {
                // --- Packet 7: Car Status ---
                offset = 24;
                for (int i = 0; i < 22; i++)
                {
                    m_car_data7[i].m_tractionControl = receiveBytes[offset];
                    m_car_data7[i].m_antiLockBrakes = receiveBytes[offset + 1];
                    m_car_data7[i].m_fuelMix = receiveBytes[offset + 2];
                    m_car_data7[i].m_frontBrakeBias = receiveBytes[offset + 3];
                    m_car_data7[i].m_pitLimiterStatus = receiveBytes[offset + 4];
                    m_car_data7[i].m_fuelInTank = BitConverter.ToSingle(receiveBytes, offset + 5);
                    m_car_data7[i].m_fuelCapacity = BitConverter.ToSingle(receiveBytes, offset + 9);
                    m_car_data7[i].m_fuelRemainingLaps = BitConverter.ToSingle(receiveBytes, offset + 13);
                    m_car_data7[i].m_maxRPM = BitConverter.ToInt16(receiveBytes, offset + 17);
                    m_car_data7[i].m_idleRPM = BitConverter.ToInt16(receiveBytes, offset + 19);
                    m_car_data7[i].m_maxGears = receiveBytes[offset + 21];
                    m_car_data7[i].m_drsAllowed = receiveBytes[offset + 22];
                    m_car_data7[i].m_drsActivationDistance = BitConverter.ToInt16(receiveBytes, offset + 23);
                    // Tyres wear
                    m_car_data10[i].m_tyresWear1 = receiveBytes[offset + 25];
                    m_car_data10[i].m_tyresWear2 = receiveBytes[offset + 26];
                    m_car_data10[i].m_tyresWear3 = receiveBytes[offset + 27];
                    m_car_data10[i].m_tyresWear4 = receiveBytes[offset + 28];
                    m_car_data7[i].m_actualTyreCompound = receiveBytes[offset + 29];
                    m_car_data7[i].m_tyreVisualCompound = receiveBytes[offset + 30];
                    // Visual compound 255 is replaced by 20, which the switch below counts as
                    // hard.
                    if (m_car_data7[i].m_tyreVisualCompound == 255)
                        m_car_data7[i].m_tyreVisualCompound = 20;
                    m_car_data7[i].m_tyresAgeLaps = receiveBytes[offset + 31];
                    m_tyreAgeLaps[m_DriverId[i]] = m_car_data7[i].m_tyresAgeLaps;
                    m_car_data10[i].m_tyresDamage1 = receiveBytes[offset + 32];
                    m_car_data10[i].m_tyresDamage2 = receiveBytes[offset + 33];
                    m_car_data10[i].m_tyresDamage3 = receiveBytes[offset + 34];
                    m_car_data10[i].m_tyresDamage4 = receiveBytes[offset + 35];
                    m_car_data10[i].m_frontLeftWingDamage = receiveBytes[offset + 36];
                    m_car_data10[i].m_frontRightWingDamage = receiveBytes[offset + 37];
                    m_car_data10[i].m_rearWingDamage = receiveBytes[offset + 38];
                    m_car_data10[i].m_drsFault = receiveBytes[offset + 39];
                    m_car_data10[i].m_engineDamage = receiveBytes[offset + 40];
                    m_car_data10[i].m_gearBoxDamage = receiveBytes[offset + 41];
                    m_car_data7[i].m_vehicleFiaFlags = receiveBytes[offset + 42];
                    m_car_data7[i].m_ersStoreEnergy = BitConverter.ToSingle(receiveBytes, offset + 43);
                    // Both _old fields are set to the value just read, so after this branch they
                    // match the current values.
                    m_car_data7[i].m_ersStoreEnergy_old = m_car_data7[i].m_ersStoreEnergy;
                    m_car_data7[i].m_ersDeployMode = receiveBytes[offset + 47];
                    m_car_data7[i].m_ersHarvestedThisLapMGUK = BitConverter.ToSingle(receiveBytes, offset + 48);
                    m_car_data7[i].m_ersHarvestedThisLapMGUH = BitConverter.ToSingle(receiveBytes, offset + 52);
                    m_car_data7[i].m_ersDeployedThisLap = BitConverter.ToSingle(receiveBytes, offset + 56);
                    m_car_data7[i].m_ersDeployedThisLap_old = m_car_data7[i].m_ersDeployedThisLap;
                    m_tyreVisualCompound[i] = m_car_data7[i].m_tyreVisualCompound;

                    // All compound flags are cleared and then at most one is set. A value that the
                    // switch does not list leaves every flag false.
                    m_car_data7[i].m_tyreVisualCompoundSoft = false;
                    m_car_data7[i].m_tyreVisualCompoundMedium = false;
                    m_car_data7[i].m_tyreVisualCompoundHard = false;
                    m_car_data7[i].m_tyreVisualCompoundInter = false;
                    m_car_data7[i].m_tyreVisualCompoundWet = false;
                    m_car_data7[i].m_tyreVisualCompoundSuperSoft = false;
                    switch (m_tyreVisualCompound[i])
                    {
                        case 16: m_car_data7[i].m_tyreVisualCompoundSoft = true; break;
                        case 17: case 18: m_car_data7[i].m_tyreVisualCompoundMedium = true; break;
                        case 19: case 20: m_car_data7[i].m_tyreVisualCompoundHard = true; break;
                        case 7: m_car_data7[i].m_tyreVisualCompoundInter = true; break;
                        case 8: case 10: case 15: m_car_data7[i].m_tyreVisualCompoundWet = true; break;
                        case 11: m_car_data7[i].m_tyreVisualCompoundSuperSoft = true; break;
                        case 12: m_car_data7[i].m_tyreVisualCompoundSoft = true; break;
                        case 9: case 13: m_car_data7[i].m_tyreVisualCompoundMedium = true; break;
                        case 14: m_car_data7[i].m_tyreVisualCompoundHard = true; break;
                    }
                    offset += 60;

                    // The worst wear is the highest of the four tyre wear values, also stored by
                    // driver id for the whole race.
                    m_car_data7[i].m_tyreWearWorst = Math.Max(Math.Max(Math.Max(m_car_data10[i].m_tyresWear1, m_car_data10[i].m_tyresWear2), m_car_data10[i].m_tyresWear3), m_car_data10[i].m_tyresWear4);
                    data_tyreWearWorstLife[m_DriverId[i]] = m_car_data7[i].m_tyreWearWorst;
                    // FIA flag values outside 0 to 4 are replaced with 0.
                    if (m_car_data7[i].m_vehicleFiaFlags < 0 || m_car_data7[i].m_vehicleFiaFlags > 4)
                        m_car_data7[i].m_vehicleFiaFlags = 0;
                }
                // Runs after every car's DRS fields are updated.
                DRS_Reaction();
            }

            // Final classification branch. The car count is at byte 24 and the 37-byte entries
            // start at byte 25.
            if (m_packetId == 8)
            {
                // --- Packet 8: Final Classification ---
                offset = 24;
                m_numCarsClassification = receiveBytes[offset]; offset++;
                for (int i = 0; i < 22; i++)
                {
                    m_car_data8[i].m_position = receiveBytes[offset];
                    m_car_data8[i].m_numLaps = receiveBytes[offset + 1];
                    m_car_data8[i].m_gridPosition = receiveBytes[offset + 2];
                    m_car_data8[i].m_points = receiveBytes[offset + 3];
                    m_car_data8[i].m_numPitStops = receiveBytes[offset + 4];
                    m_car_data8[i].m_resultStatus = receiveBytes[offset + 5];
                    m_car_data8[i].m_bestLapTime = BitConverter.ToSingle(receiveBytes, offset + 6);
                    // Total race time is an 8-byte double at +10, the only double in the packet.
                    m_car_data8[i].m_totalRaceTime = BitConverter.ToDouble(receiveBytes, offset + 10);
                    m_car_data8[i].m_penaltiesTime = receiveBytes[offset + 18];
                    m_car_data8[i].m_numPenalties = receiveBytes[offset + 19];
                    m_car_data8[i].m_numTyreStints = receiveBytes[offset + 20];
                    m_car_data8[i].m_tyreStintsActual1 = receiveBytes[offset + 21];
                    m_car_data8[i].m_tyreStintsActual2 = receiveBytes[offset + 22];
                    m_car_data8[i].m_tyreStintsActual3 = receiveBytes[offset + 23];
                    m_car_data8[i].m_tyreStintsActual4 = receiveBytes[offset + 24];
                    m_car_data8[i].m_tyreStintsActual5 = receiveBytes[offset + 25];
                    m_car_data8[i].m_tyreStintsActual6 = receiveBytes[offset + 26];
                    m_car_data8[i].m_tyreStintsActual7 = receiveBytes[offset + 27];
                    m_car_data8[i].m_tyreStintsActual8 = receiveBytes[offset + 28];
                    m_car_data8[i].m_tyreStintsVisual1 = receiveBytes[offset + 29];
                    m_car_data8[i].m_tyreStintsVisual2 = receiveBytes[offset + 30];
                    m_car_data8[i].m_tyreStintsVisual3 = receiveBytes[offset + 31];
                    m_car_data8[i].m_tyreStintsVisual4 = receiveBytes[offset + 32];
                    m_car_data8[i].m_tyreStintsVisual5 = receiveBytes[offset + 33];
                    m_car_data8[i].m_tyreStintsVisual6 = receiveBytes[offset + 34];
                    m_car_data8[i].m_tyreStintsVisual7 = receiveBytes[offset + 35];
                    m_car_data8[i].m_tyreStintsVisual8 = receiveBytes[offset + 36];
                    offset += 37;
                }
            }

            // These caches and the packet counter are updated for every packet type, after the
            // branch for it has run.
            m_sessionTime_old = m_sessionTime;
            m_sessionType_old = m_sessionType;
            counterUDP++;

            // Finish tables are indexed by finishing position. Positions outside finalDriverPos
            // are skipped, and the name and team come from participant slot i.
            if (m_packetId == 8)
            {
                finish_session_type = m_sessionType_old;
                finish_trackId = m_trackId_old_Renaming;
                var dTime1 = DateTime.Now;
                SimpleDebugText(dTime1.ToString() + ": Leaderboard ===== " + m_sessionUID_old);
                double fasLap = 999.9f;
                for (int i = 0; i < m_numCarsClassification && i < m_car_data8.Length; i++)
                {
                    if (m_car_data8[i].m_position >= finalDriverPos.Length)
                        continue;
                    finalDriverPos[m_car_data8[i].m_position] = m_car_data8[i].m_position;
                    finalDriverGridPos[m_car_data8[i].m_position] = m_car_data8[i].m_gridPosition;
                    finalDriverName[m_car_data8[i].m_position] = driverName[m_car_data4[i].m_driverId];
                    finalDriverId[m_car_data8[i].m_position] = m_car_data4[i].m_driverId;
                    finalDriverTeamId[m_car_data8[i].m_position] = m_car_data4[i].m_teamId;
                    m_Platz_finish[m_car_data8[i].m_position] = i;
                    finalDriverRaceNumber[m_car_data8[i].m_position] = m_car_data4[i].m_raceNumber;
                    finalDriverResult[m_car_data8[i].m_position] = mResultStatus[m_car_data8[i].m_resultStatus];
                    finalDriverLaps[m_car_data8[i].m_position] = m_car_data8[i].m_numLaps;
                    // finish_laps is one more than the winner's lap count. It later sets the lap
                    // dimension of the finish arrays.
                    if (m_car_data8[i].m_position == 1) finish_laps = (m_car_data8[i].m_numLaps) + 1;
                    finalBestLapTime[m_car_data8[i].m_position] = m_car_data8[i].m_bestLapTime;
                    // The fastest classified lap is tracked here only to record the finishing
                    // position of its driver, as a string.
                    if (m_car_data8[i].m_bestLapTime < fasLap && m_car_data8[i].m_bestLapTime != 0)
                    {
                        fasLap = m_car_data8[i].m_bestLapTime;
                        finish_fastest_laptimeDriver = m_car_data8[i].m_position.ToString();
                    }
                    // Total race time includes penalty seconds: 5400.2 plus 5 gives 5405.2.
                    finalTotalRaceTime[m_car_data8[i].m_position] = m_car_data8[i].m_totalRaceTime + m_car_data8[i].m_penaltiesTime;
                    finalPenaltyTime[m_car_data8[i].m_position] = m_car_data8[i].m_penaltiesTime;
                    finalNumPenalty[m_car_data8[i].m_position] = m_car_data8[i].m_numPenalties;
                    finalNumPitstops[m_car_data8[i].m_position] = m_car_data8[i].m_numPitStops;
                    finalNumPoints[m_car_data8[i].m_position] = m_car_data8[i].m_points;
                    finish_tyreStintsActual1[m_car_data8[i].m_position] = m_car_data8[i].m_tyreStintsActual1;
                    finish_tyreStintsActual2[m_car_data8[i].m_position] = m_car_data8[i].m_tyreStintsActual2;
                    finish_tyreStintsActual3[m_car_data8[i].m_position] = m_car_data8[i].m_tyreStintsActual3;
                    finish_tyreStintsActual4[m_car_data8[i].m_position] = m_car_data8[i].m_tyreStintsActual4;
                    finish_tyreStintsActual5[m_car_data8[i].m_position] = m_car_data8[i].m_tyreStintsActual5;
                    finish_tyreStintsActual6[m_car_data8[i].m_position] = m_car_data8[i].m_tyreStintsActual6;
                    finish_tyreStintsActual7[m_car_data8[i].m_position] = m_car_data8[i].m_tyreStintsActual7;
                    finish_tyreStintsActual8[m_car_data8[i].m_position] = m_car_data8[i].m_tyreStintsActual8;
                    finish_tyreStintsVisual1[m_car_data8[i].m_position] = m_car_data8[i].m_tyreStintsVisual1;
                    finish_tyreStintsVisual2[m_car_data8[i].m_position] = m_car_data8[i].m_tyreStintsVisual2;
                    finish_tyreStintsVisual3[m_car_data8[i].m_position] = m_car_data8[i].m_tyreStintsVisual3;
                    finish_tyreStintsVisual4[m_car_data8[i].m_position] = m_car_data8[i].m_tyreStintsVisual4;
                    finish_tyreStintsVisual5[m_car_data8[i].m_position] = m_car_data8[i].m_tyreStintsVisual5;
                    finish_tyreStintsVisual6[m_car_data8[i].m_position] = m_car_data8[i].m_tyreStintsVisual6;
                    finish_tyreStintsVisual7[m_car_data8[i].m_position] = m_car_data8[i].m_tyreStintsVisual7;
                    finish_tyreStintsVisual8[m_car_data8[i].m_position] = m_car_data8[i].m_tyreStintsVisual8;
                    finalNumTyreStints[m_car_data8[i].m_position] = m_car_data8[i].m_numTyreStints;
                    finish_tyres1Typ[m_car_data8[i].m_position] = m_car_data7[i].m_TypTyreHist1;
                    finish_tyres2Typ[m_car_data8[i].m_position] = m_car_data7[i].m_TypTyreHist2;
                    finish_tyres3Typ[m_car_data8[i].m_position] = m_car_data7[i].m_TypTyreHist3;
                    finish_tyres4Typ[m_car_data8[i].m_position] = m_car_data7[i].m_TypTyreHist4;
                    finish_tyres5Typ[m_car_data8[i].m_position] = m_car_data7[i].m_TypTyreHist5;
                    finish_tyres6Typ[m_car_data8[i].m_position] = m_car_data7[i].m_TypTyreHist6;
                    finish_tyres7Typ[m_car_data8[i].m_position] = m_car_data7[i].m_TypTyreHist7;
                    finish_tyres8Typ[m_car_data8[i].m_position] = m_car_data7[i].m_TypTyreHist8;
                    finish_tyresHist1[m_car_data8[i].m_position] = m_car_data7[i].m_TyreHist1;
                    finish_tyresHist2[m_car_data8[i].m_position] = m_car_data7[i].m_TyreHist2;
                    finish_tyresHist3[m_car_data8[i].m_position] = m_car_data7[i].m_TyreHist3;
                    finish_tyresHist4[m_car_data8[i].m_position] = m_car_data7[i].m_TyreHist4;
                    finish_tyresHist5[m_car_data8[i].m_position] = m_car_data7[i].m_TyreHist5;
                    finish_tyresHist6[m_car_data8[i].m_position] = m_car_data7[i].m_TyreHist6;
                    finish_tyresHist7[m_car_data8[i].m_position] = m_car_data7[i].m_TyreHist7;
                    finish_tyresHist8[m_car_data8[i].m_position] = m_car_data7[i].m_TyreHist8;

                    SimpleDebugText(m_sessionUID_old + "|" + pOnlineSessionName + "|" + finalDriverPos[m_car_data8[i].m_position] + "|" + finalDriverGridPos[m_car_data8[i].m_position] + "|" + finalDriverName[m_car_data8[i].m_position] + "|" + finalDriverRaceNumber[m_car_data8[i].m_position] + "|" + finalDriverResult[m_car_data8[i].m_position] + "|" + finalDriverLaps[m_car_data8[i].m_position] + "|" + timeFormat(finalBestLapTime[m_car_data8[i].m_position]) + "|" + timeRemaining(finalTotalRaceTime[m_car_data8[i].m_position]) + "|" + finalPenaltyTime[m_car_data8[i].m_position] + "|" + finalNumPenalty[m_car_data8[i].m_position] + "|" + finalNumPitstops[m_car_data8[i].m_position] + "|" + finalNumPoints[m_car_data8[i].m_position] + "|" + finalNumTyreStints[m_car_data8[i].m_position]);
                }
                finishNumDrivers = m_numCarsClassification;
                finish_fastest_laptime = temp_FastestLapTime_finish;
                finish_fastest_laptimeLap = temp_FastestLapTimeLap_finish;
                finishFastLapDriver = finish_fastest_laptimeDriver;
                // The session is saved before the finish arrays are reallocated. Each dimension is
                // one larger, so positions and laps counted from 1 index them directly, and laps
                // are capped at _maxRunde.
                Datenbank_SessionSpeichern();
                finishMaxLaps = Math.Min(finish_laps, _maxRunde);
                finishDataS1 = new double[finishNumDrivers + 1, finishMaxLaps + 1]; finishDataS2 = new double[finishNumDrivers + 1, finishMaxLaps + 1]; finishDataS3 = new double[finishNumDrivers + 1, finishMaxLaps + 1];
                finishDataLapTime = new double[finishNumDrivers + 1, finishMaxLaps + 1]; finishDataStopsTime = new double[finishNumDrivers + 1, finishMaxLaps + 1]; finishDataInvalidLap = new int[finishNumDrivers + 1, finishMaxLaps + 1];
                finishDataCoasting = new double[finishNumDrivers + 1, finishMaxLaps + 1]; finishDataFullLoad = new double[finishNumDrivers + 1, finishMaxLaps + 1]; finishDataKPIsteer = new double[finishNumDrivers + 1, finishMaxLaps + 1];
                finishERSDeployed = new double[finishNumDrivers + 1, finishMaxLaps + 1]; finishERSStored = new double[finishNumDrivers + 1, finishMaxLaps + 1]; finishDataTopSpeed = new double[finishNumDrivers + 1, finishMaxLaps + 1]; finishDataFuel = new double[finishNumDrivers + 1, finishMaxLaps + 1];
                prepFinish = true;
                // Window work is queued with Dispatcher.BeginInvoke, because WPF objects must be
                // used on the dispatcher's thread. The race timing table is created only if it
                // does not exist yet.
                Dispatcher.BeginInvoke(new Action(() => { windowRaceTimingTable ??= new RaceTimeTable(); ShowToolWindow(ref WindowFinish); prepareFinish(); prepareFinishLapHistory(); }));
            }

            statusData = true;

            // Set only on the fifth packet processed after counterUDP starts.
            if (counterUDP == 5)
                reset_btn = true;

            // After triggerQLapTimeStage1 is set, the qualifying lap-time refresh fires once more
            // than 20 further packets have arrived. While it is clear, cntQLapTime tracks the
            // counter.
            if (triggerQLapTimeStage1)
            {
                if (counterUDP - cntQLapTime > 20)
                    triggerQLapTime = true;
            }
            else
                cntQLapTime = counterUDP;

            // Runs every pStreamLabsCycle packets. The setting has to be non-zero, because integer
            // modulo by zero throws DivideByZeroException.
            if (counterUDP % pStreamLabsCycle == 0)
            {
                if (pStreamLabs || pJsonExport)
                {
                    if (pStreamLabs)
                    {
                        // CreateDirectory does nothing if the folder already exists.
                        Directory.CreateDirectory(pathStreamLabs); // the splash makes it only when pStreamLabs was on before the settings were read
                        // Each text file is overwritten (append false) with one value, using
                        // Encoding.Default.
                        StreamWriter swP1Name = new StreamWriter(Path.Combine(pathStreamLabs, "p1-name.txt"), false, Encoding.Default);
                        string pN = driverName[m_Platz_ID[1]];
                        swP1Name.WriteLine(pN);
                        swP1Name.Close();
                        StreamWriter swPlayerGap2Leader = new StreamWriter(Path.Combine(pathStreamLabs, "playerGap2Leader.txt"), false, Encoding.Default);
                        pN = timeFormatDelta(m_driverFirstDelta);
                        swPlayerGap2Leader.WriteLine(pN);
                        swPlayerGap2Leader.Close();
                        StreamWriter swP1FastestLap = new StreamWriter(Path.Combine(pathStreamLabs, "p1FastestLap.txt"), false, Encoding.Default);
                        pN = timeFormat(temp_FastestLapTime);
                        swP1FastestLap.WriteLine(pN);
                        swP1FastestLap.Close();
                        StreamWriter swPlayerPenalties = new StreamWriter(Path.Combine(pathStreamLabs, "playerPentalties.txt"), false, Encoding.Default);
                        pN = m_car_data2[m_playerCarIndex].m_penalties.ToString();
                        swPlayerPenalties.WriteLine(pN);
                        swPlayerPenalties.Close();
                        StreamWriter swPlayerNo = new StreamWriter(Path.Combine(pathStreamLabs, "playerRaceNumber.txt"), false, Encoding.Default);
                        pN = m_car_data4[m_playerCarIndex].m_raceNumber.ToString();
                        swPlayerNo.WriteLine(pN);
                        swPlayerNo.Close();
                        StreamWriter swPlayerLastLap = new StreamWriter(Path.Combine(pathStreamLabs, "playerLastLap.txt"), false, Encoding.Default);
                        pN = timeFormat(m_car_data2[m_playerCarIndex].m_lastLapTime);
                        swPlayerLastLap.WriteLine(pN);
                        swPlayerLastLap.Close();
                        StreamWriter swPlayerName = new StreamWriter(Path.Combine(pathStreamLabs, "playerName.txt"), false, Encoding.Default);
                        pN = driverName[m_car_data4[m_playerCarIndex].m_driverId];
                        swPlayerName.WriteLine(pN);
                        swPlayerName.Close();
                        StreamWriter swPlayerPos = new StreamWriter(Path.Combine(pathStreamLabs, "playerPosition.txt"), false, Encoding.Default);
                        pN = m_car_data2[m_playerCarIndex].m_carPosition.ToString();
                        swPlayerPos.WriteLine(pN);
                        swPlayerPos.Close();
                        StreamWriter swRaceUpdateInformation = new StreamWriter(Path.Combine(pathStreamLabs, "raceUpdateInformation.txt"), false, Encoding.Default);
                        pN = m_penalty_Text;
                        swRaceUpdateInformation.WriteLine(pN);
                        swRaceUpdateInformation.Close();
                        StreamWriter swWeather = new StreamWriter(Path.Combine(pathStreamLabs, "weather.txt"), false, Encoding.Default);
                        // Builds the weather text from the stamps found in the session branch.
                        // Stamp 1 names the coming weather and its time offset, stamp 2 says when
                        // rain stops (offset 0 means it continues to the end), and with no change,
                        // m_weather of 3 or above means rain for the whole forecast.
                        if (weatherTypeStamp >= 0 && weatherArrayStamp == 1)
                            pN = langOptionsGeneralmWeather[weatherTypeStamp, pLanguage] + " in " + weatherTimeStamp + " minutes";
                        else if (weatherTypeStamp >= 0 && weatherArrayStamp == 2)
                        {
                            if (weatherTimeStamp == 0)
                                pN = "Rain till the end";
                            else
                                pN = "Stop raining in " + weatherTimeStamp + " min";
                        }
                        else if (weatherArrayStamp == -1 && m_weather >= 3)
                            pN = "Rain all the time";
                        else
                            pN = "No rain expected";
                        swWeather.WriteLine(pN);
                        swWeather.Close();
                    }
                    if (pJsonExport)
                    {
                        // Exports all 22 slots, including empty ones. Points is always 0, and the
                        // gap uses each car's m_driverFirstDelta.
                        List<Json_Driver> driver_data = new List<Json_Driver>();
                        JsonExport jsonExport = new JsonExport();
                        for (int d = 0; d < 22; d++)
                        {
                            Json_Driver jsonDriver = new Json_Driver
                            {
                                DriverName = driverName[m_car_data4[d].m_driverId],
                                DriverID = m_car_data4[d].m_driverId,
                                TeamID = m_car_data4[d].m_teamId,
                                RacePosition = m_car_data2[d].m_carPosition,
                                Penalties = m_car_data2[d].m_penalties + " s",
                                Points = 0,
                                RaceStatus = mResultStatus[m_car_data2[d].m_resultStatus],
                                FastestLap = timeFormat(m_car_data2[d].m_bestLapTime),
                                RaceID = m_car_data4[d].m_raceNumber,
                                RaceStops = m_car_data2[d].m_numPitStops,
                                Gap = timeFormatDelta(m_car_data2[d].m_driverFirstDelta),
                                FrontWing = m_car_data5[d].m_frontWing,
                                RearWing = m_car_data5[d].m_rearWing,
                                OnThrottle = m_car_data5[d].m_onThrottle,
                                OffThrottle = m_car_data5[d].m_offThrottle,
                                FrontCamber = m_car_data5[d].m_frontCamber,
                                RearCamber = m_car_data5[d].m_rearCamber,
                                FrontToe = m_car_data5[d].m_frontToe,
                                RearToe = m_car_data5[d].m_rearToe,
                                FrontSuspension = m_car_data5[d].m_frontSuspension,
                                RearSuspension = m_car_data5[d].m_rearSuspension,
                                FrontAntiRollBar = m_car_data5[d].m_frontAntiRollBar,
                                RearAntiRollBar = m_car_data5[d].m_rearAntiRollBar,
                                FrontSuspensionHeight = m_car_data5[d].m_frontSuspensionHeight,
                                RearSuspensionHeight = m_car_data5[d].m_rearSuspensionHeight,
                                BrakePressure = m_car_data5[d].m_brakePressure,
                                BrakeBias = m_car_data5[d].m_brakeBias,
                                RearLeftTyrePressure = m_car_data5[d].m_rearLeftTyrePressure,
                                RearRightTyrePressure = m_car_data5[d].m_rearRightTyrePressure,
                                FrontLeftTyrePressure = m_car_data5[d].m_frontLeftTyrePressure,
                                FrontRightTyrePressure = m_car_data5[d].m_frontRightTyrePressure,
                                Ballast = m_car_data5[d].m_ballast,
                                FuelLoad = m_car_data5[d].m_fuelLoad
                            };
                            driver_data.Add(jsonDriver);
                        }
                        JsonSessionInfo sess_inf = new JsonSessionInfo
                        {
                            Track = mTrack[m_trackId],
                            TrackTemperature = m_trackTemperature
                        };
                        jsonExport.SessionInfo = sess_inf;
                        jsonExport.Driver = driver_data;
                        // The file is deleted first so the OpenOrCreate stream cannot leave old
                        // trailing bytes after shorter JSON.
                        string fullExportPath = Path.Combine(telemetryDirectory, "JsonExport.json");
                        if (File.Exists(fullExportPath))
                            File.Delete(fullExportPath);
                        using (FileStream fs = File.Open(fullExportPath, FileMode.OpenOrCreate))
                        using (StreamWriter sw = new StreamWriter(fs))
                        using (Newtonsoft.Json.JsonWriter jw = new Newtonsoft.Json.JsonTextWriter(sw))
                        {
                            jw.Formatting = Newtonsoft.Json.Formatting.Indented;
                            Newtonsoft.Json.JsonSerializer serializer = new Newtonsoft.Json.JsonSerializer();
                            serializer.Serialize(jw, jsonExport);
                        }
                    }
                }
            }

            // Every 100 packets, ResetUDPData runs unless resetStatus is set.
            if (counterUDP % 100 == 0 && !resetStatus) ResetUDPData();
            // During the first ten packets, a line per slot is logged when advanced debug output
            // is on.
            if (pDebugInfoAdvance && counterUDP < 10)
            {
                for (int c = 0; c < 22; c++)
                    SimpleDebugText(m_car_data4[c].m_name + "\t  DrvID: " + m_car_data4[c].m_driverId.ToString() + "\t TeamId: " + m_car_data4[c].m_teamId.ToString("00") + "\t  NatID: " + m_car_data4[c].m_nationality.ToString() + "   RaceNumber: " + m_car_data4[c].m_raceNumber.ToString("00") + "    Pos: " + m_car_data2[c].m_carPosition.ToString("00") + "   i: " + c.ToString("00") + "   Tyre: " + m_car_data7[c].m_tyreVisualCompound.ToString("00") + "   Net: " + m_car_data4[c].m_networkId.ToString());
            }
            // Every 970 packets, the player's distance in time to the car ahead is the player's
            // gap to the leader minus that car's gap. For example, 12.4 - 10.1 gives 2.3.
            if (counterUDP % 970 == 0)
            {
                if (m_car_data2[m_playerCarIndex].m_carPosition > 0 && m_car_data2[m_playerCarIndex].m_carPosition - 1 < m_Platz.Length)
                    m_car_data2[m_playerCarIndex].m_timeDistance = m_car_data2[m_playerCarIndex].m_driverFirstDelta - m_car_data2[m_Platz[m_car_data2[m_playerCarIndex].m_carPosition - 1]].m_driverFirstDelta;
            }
            // The map refresh flag follows the motion packet count and is never set on an event
            // packet. UpdateText runs in both branches.
            if (pRaceTrackTask > 0 && counterUDP_DisplayMap % pRaceTrackTask == 0 && m_packetId != 3)
            {
                triggerMapDisplay = true;
                if (statusData) UpdateText(m_playerCarIndex);
            }
            else
            {
                triggerMapDisplay = false;
                if (statusData) UpdateText(m_playerCarIndex);
            }
            // Every 1000 packets, multiplayer names are fetched when automatic fetching is on.
            if (counterUDP % 1000 == 0 && pMultiSQLAuto)
            {
                GetMultiplayerNames();
                counterMultiplayerOnline++;
            }

            counterUDP_old = counterUDP;
            // Restarted after every packet, so the stopwatch measures the time since the last
            // packet was processed.
            udpStopWatch.Restart();
        }

        /// <summary>
        /// Checks that a row and column index fit the first two dimensions of a two-dimensional
        /// array. An array with fewer than two dimensions makes GetLength(1) throw. For example, on
        /// a 60 by 20000 array, row 61 or column -1 gives false.
        /// </summary>
        private static bool IsWithinGrid(Array array, int row, int col)
        {
            return row >= 0 && row < array.GetLength(0) && col >= 0 && col < array.GetLength(1);
        }

    }
}
