/*
 * Refreshes every label and the tyre image on a separate debug window from telemetry state. The
 * state comes from static and instance fields of MainWindow and from per-car arrays indexed by
 * car. The method takes the car index to show, the indices of the cars ahead and behind (-1 for
 * none) and the current sector, and writes formatted text into each control. It only reads
 * telemetry and changes none of it. Because it sets WPF controls directly, it must run on the
 * thread that owns windowDebug, and windowDebug must already exist.
 */
using MahApps.Metro.IconPacks;
using System;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Xml.Linq;

namespace TeamTelemetry_F1
{
	public partial class MainWindow : Window
    {
        /// <summary>
        /// tempPlayerIndex indexes m_car_data0, 2, 4, 5, 6 and 7 as well as m_DriverId, m_car_x and
        /// m_car_z, so it must be a valid index into all of them. tempDriverFront and
        /// tempDriverBehind are used as indices only when they are not -1.
        /// </summary>
        private void DebugWindowUpdate(int tempPlayerIndex, int tempDriverFront, int tempDriverBehind, byte tempSector)
        {
            // The first block copies packet header fields and global counters. Apart from the
            // label prefix, no formatting is applied.
            MainWindow.windowDebug.lb_CounterUDP.Content = "UDP packages received: " + MainWindow.counterUDP.ToString();
            MainWindow.windowDebug.lb_UDP_package_length.Content = "UDP package length: " + this.lengthPackage.ToString();
            MainWindow.windowDebug.lb_m_sessionId.Content = "Session ID: " + MainWindow.m_sessionUID.ToString();
            MainWindow.windowDebug.lb_m_gameMode.Content = "GameMode: " + this.m_gameMode.ToString();
            MainWindow.windowDebug.lb_m_packetFormat.Content = "Package Format: " + MainWindow.m_packetFormat.ToString();
            MainWindow.windowDebug.lb_m_packetVersion.Content = "Package Version: " + this.m_packetVersion.ToString();
            MainWindow.windowDebug.lb_m_packetId.Content = "Package ID: " + this.m_packetId.ToString();
            MainWindow.windowDebug.lb_m_sessionTime.Content = "Session timestamp: " + MainWindow.m_sessionTime.ToString();
            MainWindow.windowDebug.lb_m_frameIdentifier.Content = "Frame ID: " + this.m_frameIdentifier.ToString();
            // The reset flag and the time stamp stored with it share one label so both can be read
            // together.
            MainWindow.windowDebug.lb_reset.Content = "Reset: " + MainWindow.reset.ToString() + "  " + MainWindow.resetTimeStamp.ToString();
            MainWindow.windowDebug.lb_m_gamePaused.Content = "Game paused: " + this.m_gamePaused.ToString();
            // The real player index is shown next to the spectating flag. It may differ from
            // tempPlayerIndex, which is printed separately further down.
            MainWindow.windowDebug.lb_m_isSpectating.Content = "is spectating: " + MainWindow.m_isSpectating.ToString() + " realPlayerIdx:" + MainWindow.m_playerCarIndexReal.ToString();
            // "##.###" rounds to three decimals with no leading zero, so 31.2045 shows as "31.205"
            // and 0.5 as ".5". Each best-sector driver id must be a valid index into driverName.
            MainWindow.windowDebug.lb_S1_VeryBest.Content = "temp_verybestS1R: " + MainWindow.temp_verybestS1R.ToString("##.###") + " " + MainWindow.driverName[MainWindow.m_bestS1_DriverID];
            MainWindow.windowDebug.lb_S2_VeryBest.Content = "temp_verybestS2R: " + MainWindow.temp_verybestS2R.ToString("##.###") + " " + MainWindow.driverName[MainWindow.m_bestS2_DriverID];
            MainWindow.windowDebug.lb_S3_VeryBest.Content = "temp_verybestS3R: " + MainWindow.temp_verybestS3R.ToString("##.###") + " " + MainWindow.driverName[MainWindow.m_bestS3_DriverID];
            // "#0.###" always keeps at least one integer digit, so 0.5 shows as "0.5" and 12.3456
            // as "12.346".
            MainWindow.windowDebug.lb_timeInPit.Content = "Time in Pit:" + m_car_data2[tempPlayerIndex].m_TS_inPitCM.ToString("#0.###");
            MainWindow.windowDebug.lb_timeInPitArea.Content = "Time in PitArea:" + m_car_data2[tempPlayerIndex].m_TS_inPitAreaCM.ToString("#0.###");
            // The current fastest lap and the stored previous value both go through timeFormat, so
            // the two labels read the same way.
            MainWindow.windowDebug.lb_FastestLap.Content = "FastestLap: " + timeFormat(MainWindow.temp_FastestLapTime);
            MainWindow.windowDebug.lb_FastestLapOld.Content = "FastestLap_old: " + timeFormat(this.temp_FastestLapTime_old);
            MainWindow.windowDebug.lb_FastestLapDriverId.Content = "Driver: " + MainWindow.driverAbr[MainWindow.m_bestLap_DriverID];
            // Shows the current triggerW1 value against the copy kept in triggerW1_old.
            MainWindow.windowDebug.lb_triggerW1.Content = MainWindow.triggerW1.ToString() + " / " + this.triggerW1_old.ToString();
            MainWindow.windowDebug.lb_LapInvalid.Content = "Lap invalid: " + m_car_data2[tempPlayerIndex].m_currentLapInvalid.ToString();
            // Puts the two per-car pit stop counters side by side, separated by " / ".
            MainWindow.windowDebug.lb_m_numberOfPitstops.Content = "Number of pitstops: " + m_car_data2[tempPlayerIndex].m_numPitStops.ToString() + " / " + m_car_data2[tempPlayerIndex].m_AnzahlPit.ToString();
            MainWindow.windowDebug.lb_trackLength.Content = "Track length: " + MainWindow.m_trackLength.ToString() + " m";
            // This label and the next show the same m_sessionTimeLeft value, one with a seconds
            // unit and one without.
            MainWindow.windowDebug.lb_timeRemaining.Content = "Time remainning: " + MainWindow.m_sessionTimeLeft.ToString() + " s";
            MainWindow.windowDebug.lb_m_sessionTimeLeft.Content = "Session Time Left: " + MainWindow.m_sessionTimeLeft.ToString();
            MainWindow.windowDebug.lb_m_trackId.Content = "Track ID: " + MainWindow.m_trackId.ToString();
            MainWindow.windowDebug.lb_CycleInfo.Content = "Cycle Info No. :" + MainWindow.displayCycle.ToString() + " | " + MainWindow.displayTabCycle.ToString();
            MainWindow.windowDebug.lb_m_lastLapTime.Content = "Last Lap Time: " + m_car_data2[tempPlayerIndex].m_lastLapTime.ToString();
            MainWindow.windowDebug.lb_m_driverSector.Content = "Driver Sector: " + tempSector.ToString();
            MainWindow.windowDebug.lb_m_driverTeam.Content = "Driver Team: " + m_car_data4[tempPlayerIndex].m_teamId.ToString();
            MainWindow.windowDebug.lb_m_currentLapTime.Content = "Current Lap Time: " + m_car_data2[tempPlayerIndex].m_currentLapTime.ToString();
            MainWindow.windowDebug.lb_m_bestLapTime.Content = "Best Lap Time: " + m_car_data2[tempPlayerIndex].m_bestLapTime.ToString();
            MainWindow.windowDebug.lb_m_sector1Time.Content = "Sector 1 Time: " + m_car_data2[tempPlayerIndex].m_sector1Time.ToString();
            // The "0" format rounds to a whole number.
            MainWindow.windowDebug.lb_m_sector1TimeMinute.Content = "Sector 1 Time Minutes: " + m_car_data2[tempPlayerIndex].m_sector1TimeMinutes.ToString("0");
            MainWindow.windowDebug.lb_m_sector2Time.Content = "Sector 2 Time: " + m_car_data2[tempPlayerIndex].m_sector2Time.ToString();
            MainWindow.windowDebug.lb_m_lapDistance.Content = "Current Lap Distance: " + m_car_data2[tempPlayerIndex].m_lapDistance.ToString();
            MainWindow.windowDebug.lb_m_driverIndex.Content = "Stats: DriverIndex: " + MainWindow.drvIndex.ToString();
            MainWindow.windowDebug.lb_m_name.Content = m_car_data4[tempPlayerIndex].m_name;
            // -1 means there is no car ahead. The label then falls back to "None" instead of
            // indexing the car arrays.
            if (tempDriverFront != -1)
                MainWindow.windowDebug.lb_driverFront.Content = "Driver Front:" + m_car_data4[tempDriverFront].m_name + "  " + m_car_data2[tempDriverFront].m_lapDistance.ToString() + " lap: " + m_car_data2[tempDriverFront].m_currentLapNum.ToString() + "   Delta: " + MainWindow.m_driverFrontDelta.ToString();
            else
                MainWindow.windowDebug.lb_driverFront.Content = "Driver Front: None";
            // Mirrors the front-driver case for the car behind, using the same -1 rule.
            if (tempDriverBehind != -1)
                MainWindow.windowDebug.lb_driverBehind.Content = "Driver Behind:" + m_car_data4[tempDriverBehind].m_name + "  " + m_car_data2[tempDriverBehind].m_lapDistance.ToString() + " lap: " + m_car_data2[tempDriverBehind].m_currentLapNum.ToString() + "   Delta: " + MainWindow.m_driverBehindDelta.ToString();
            else
                MainWindow.windowDebug.lb_driverBehind.Content = "Driver Behind: None";
            MainWindow.windowDebug.lb_driverFirst.Content = "Driver First: " + MainWindow.m_driverFirstDelta.ToString();
            // Shows the reported car count next to the separately calculated one so that they can
            // be compared.
            MainWindow.windowDebug.lb_m_numCars.Content = "m_numCars: " + MainWindow.m_numCars.ToString() + "  (m_num_cars_calc: " + MainWindow.m_num_cars_calc.ToString() + ")";
            MainWindow.windowDebug.lb_m_playerCarIndex.Content = "Player's car index: " + tempPlayerIndex.ToString();
            MainWindow.windowDebug.lb_m_specIndex.Content = "Spectators car index: " + MainWindow.m_spectatorCarIndex.ToString();
            MainWindow.windowDebug.lb_m_m_driverId.Content = "DriverID: " + MainWindow.m_DriverId[tempPlayerIndex].ToString();
            MainWindow.windowDebug.lb_m_aiControlled.Content = "AI: " + m_car_data4[tempPlayerIndex].m_aiControlled.ToString();
            MainWindow.windowDebug.lb_m_networkGame.Content = "Network Game: " + MainWindow.m_networkGame.ToString();
            MainWindow.windowDebug.lb_numMarshalZones.Content = "Number of marshal zones: " + MainWindow.m_numMarshalZones.ToString();
            // A pSpeed of 1 shows the raw value in kph. Any other value is widened to double and
            // multiplied by mph_factor without rounding, so the mph text can carry many decimals.
            if (MainWindow.pSpeed == 1)
                MainWindow.windowDebug.lb_m_speed.Content = m_car_data6[tempPlayerIndex].m_speed.ToString() + " kph";
            else
                MainWindow.windowDebug.lb_m_speed.Content = ((double)m_car_data6[tempPlayerIndex].m_speed * MainWindow.mph_factor).ToString() + " mph";
            MainWindow.windowDebug.lb_m_engineRPM.Content = m_car_data6[tempPlayerIndex].m_engineRPM.ToString() + " rpm";
            MainWindow.windowDebug.lb_m_gear.Content = m_car_data6[tempPlayerIndex].m_gear.ToString();
            // The X and Z labels also show the matching entries of m_car_x and m_car_z next to the
            // raw world coordinates. The Y label has no such second value.
            MainWindow.windowDebug.lb_m_worldPositionX.Content = "World X: " + m_car_data0[tempPlayerIndex].m_worldPositionX.ToString() + "    " + MainWindow.m_car_x[tempPlayerIndex].ToString();
            MainWindow.windowDebug.lb_m_worldPositionY.Content = "World Y: " + m_car_data0[tempPlayerIndex].m_worldPositionY.ToString();
            MainWindow.windowDebug.lb_m_worldPositionZ.Content = "World Z: " + m_car_data0[tempPlayerIndex].m_worldPositionZ.ToString() + "    " + MainWindow.m_car_z[tempPlayerIndex].ToString();
            // The four suspension fields are mapped in the order 1 to rear left, 2 to rear right,
            // 3 to front left and 4 to front right.
            MainWindow.windowDebug.lb_m_suspensionPosition_RL.Content = this.m_suspensionPosition1.ToString();
            MainWindow.windowDebug.lb_m_suspensionPosition_RR.Content = this.m_suspensionPosition2.ToString();
            MainWindow.windowDebug.lb_m_suspensionPosition_FL.Content = this.m_suspensionPosition3.ToString();
            MainWindow.windowDebug.lb_m_suspensionPosition_FR.Content = this.m_suspensionPosition4.ToString();
            MainWindow.windowDebug.lb_driverFrontWing.Content = "Drivers Front Wing: " + m_car_data5[tempPlayerIndex].m_frontWing.ToString();
            MainWindow.windowDebug.lb_driverRearWing.Content = "Drivers Rear Wing: " + m_car_data5[tempPlayerIndex].m_rearWing.ToString();
            MainWindow.windowDebug.lb_m_buttonStatus.Content = "Button pressed: " + MainWindow.m_buttonStatus.ToString();
            // The driver status and pit status values are cast to int and used as indices into the
            // name tables. Each value must therefore fall inside the bounds of its table.
            MainWindow.windowDebug.lb_m_driverStatus.Content = "Driver Status /  Pit Status: " + MainWindow.mDriverStatus[(int)m_car_data2[tempPlayerIndex].m_driverStatus] + " / " + MainWindow.mPitStatus[(int)m_car_data2[tempPlayerIndex].m_pitStatus];
            // Shows the actual compound, the visual compound and the name looked up by the visual
            // compound. The "#" format writes nothing for a visual compound of 0.
            MainWindow.windowDebug.lb_m_compound.Content = "Compound: " + m_car_data7[tempPlayerIndex].m_actualTyreCompound.ToString() + " | " + m_car_data7[tempPlayerIndex].m_tyreVisualCompound.ToString("#") + " | " + MainWindow.mTyre[(int)m_car_data7[tempPlayerIndex].m_tyreVisualCompound];
            // The tyre icon comes from mTyreImg, indexed by the visual compound, and is loaded
            // through GetCachedImage.
            MainWindow.windowDebug.Im_Tyre.Source = this.GetCachedImage(MainWindow.mTyreImg[(int)m_car_data7[tempPlayerIndex].m_tyreVisualCompound]);
            // Subtracts the seconds left in the session from weatherTimeStamp and divides by 60 to
            // get minutes, formatted with one optional decimal. For example, 1830 minus 1500 is
            // 330, and 330 / 60 gives "5.5". The result is negative when the stamp is below the
            // time left.
            MainWindow.windowDebug.lb_m_weather.Content = "It will rain in " + ((MainWindow.weatherTimeStamp - (double)MainWindow.m_sessionTimeLeft) / 60.0).ToString("0.#");
            // The weather text is read from a two-dimensional table indexed first by weather value
            // and then by the language setting.
            MainWindow.windowDebug.lb_m_weatherAct.Content = "Current weather: " + MainWindow.langOptionsGeneralmWeather[(int)MainWindow.m_weather, MainWindow.pLanguage];
            // Only m_surfaceType1 is shown, which is the surface under one wheel, looked up in
            // mSurfaceType.
            MainWindow.windowDebug.lb_m_surface.Content = "Surface: " + MainWindow.mSurfaceType[m_car_data6[tempPlayerIndex].m_surfaceType1];
            MainWindow.windowDebug.lb_m_wheelSlip.Content = "Wheel Slip: " + m_wheelSlip1.ToString();
            // The final two labels show the current values of the widget and tab display flags, so
            // that the layout settings can be checked at a glance.
            MainWindow.windowDebug.lb_pWindows1.Content = "pWidget0: " + pWidget0.ToString() + " | pWidget1: " + pWidget1.ToString() + " | pWidget2: " + pWidget2.ToString() + " | pWidget3: " + pWidget3.ToString() + " | pWidget4: " + pWidget4.ToString() + " | pWidget5: " + pWidget5.ToString();
            MainWindow.windowDebug.lb_pWindows2.Content = "pRaceTableTiming: " + pRaceTableTiming.ToString() + " | pBestLapTimings: " + pBestLapTimings.ToString() + " | pRaceTrack: " + pRaceTrack.ToString() + " | pTabRaceTrack: " + pTabRaceTrack.ToString() + " | pTabRaceLive: " + pTabRaceLive.ToString() + " | pTabStatistics: " + pTabStatistics.ToString() + " | pTabQBest: " + pTabQBest.ToString() + " | pTabVehicleStatus: " + pTabVehicleStatus.ToString() + " | pTabRivalStatus: " + pTabRival.ToString() + " | pTab: " + pTab.ToString();
        }
    }
}
