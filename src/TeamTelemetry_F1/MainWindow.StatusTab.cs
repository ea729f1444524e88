/*
 * Refreshes the status tab of windowTab for one car each time it runs. It reads the shared per-car
 * telemetry arrays (m_car_data2, 4, 6, 7, 10 and 16, indexed by car slot) and the per-driver lap
 * statistics (data_* arrays, indexed by a driver row from m_DriverId). From these it writes label
 * text, bar heights and widths, brush colours, tooltips and chart series. When pVehicleStatus is
 * set and windowVehicleStatus exists, it also fills the ERS figures of that window. Two chart
 * blocks are throttled: the engine-temperature series advances only when counterUDP is a multiple
 * of 121, and the tyre-wear and tyre-temperature charts are rebuilt only while triggerChart is
 * true. That flag is cleared at the end of the rebuild, so those charts stay as drawn until
 * triggerChart is set true again.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace TeamTelemetry_F1
{
    public partial class MainWindow : Window
    {

        /// <summary>
        /// tempPlayerIndex selects the car slot in the m_car_data arrays and, through m_DriverId,
        /// the driver row in the data_ arrays. tempCurrentLapNum is treated as 1-based, because
        /// every per-lap lookup reads column tempCurrentLapNum - 1. The sign of tempTyreToGo and
        /// tempTyreWearToGo picks which message is shown. tempLap gates the same-lap refresh and is
        /// added to the laps-to-go figure. tempPlayerCarIndex is used only for the distance label.
        /// </summary>
        private void TabWindowStatus(int tempPlayerIndex, int tempCurrentLapNum, double tempTyreToGo, double tempTyreWearToGo, int tempLap, int tempPlayerCarIndex)
        {
            // Translates the car slot into the driver row used by the data_ statistics arrays. The
            // variable is reassigned further down to the driver of m_playerCarIndex before the
            // sector comparisons, so the two halves of the method can read different rows.
            int tempDriverIndex = m_DriverId[tempPlayerIndex];

            // Best and average figures are written on every call. The "00" format rounds to a
            // whole number and pads to at least two digits, so 7.6 shows as "08" and 104.2 shows
            // as "104".
            windowTab.lb_FullLoadBest.Content = data_fullLoadBest.ToString("00");
            windowTab.lb_FullLoadAvrg.Content = data_fullLoadAvrg.ToString("00");
            // With tempCurrentLapNum at 0 the column index would be -1, so the personal label is
            // skipped and keeps whatever text it held before.
            if (tempCurrentLapNum > 0)
            {
                windowTab.lb_FullLoadPersonal.Content = data_fullLoad[tempDriverIndex, tempCurrentLapNum - 1].ToString("00");
            }

            // Full-load bars use an absolute scale in which 0 to 100 percent maps onto a height of
            // 0 to 65. For example, a best of 50 gives 50 / 100 * 65 = 32.5. Average and personal
            // bars below use the same scale, so the three heights compare directly.
            windowTab.rec_FullLoadBest.Height = (data_fullLoadBest / 100) * 65;
            // The tooltip names the driver behind the best value: data_fullLoadBestIdx is mapped
            // through m_DriverId into driverName. A best of zero gets only the caption, so no name
            // lookup happens when nothing has been recorded.
            if (data_fullLoadBest > 0)
            {
                // The "##.0" format drops a leading zero and keeps one decimal, so 0.5 prints as
                // ".5" and 87.25 as "87.3".
                windowTab.rec_FullLoadBest.ToolTip = "Full load Best " + driverName[m_DriverId[data_fullLoadBestIdx]] + " " + data_fullLoadBest.ToString("##.0") + "%";
            }
            else
            {
                windowTab.rec_FullLoadBest.ToolTip = "Full load Best ";
            }
            // Shares the 0 to 65 scale with the best bar, so an average of 40 gives a height of
            // 26.
            windowTab.rec_FullLoadAvrg.Height = (data_fullLoadAvrg / 100) * 65;
            if (tempCurrentLapNum > 0)
            {
                // Reads the same lap column as the personal label above, so the bar and the number
                // always describe the same lap.
                windowTab.rec_FullLoadPersonal.Height = (data_fullLoad[tempDriverIndex, tempCurrentLapNum - 1] / 100) * 65;
            }

            // Coasting labels follow the full-load pattern: best and average are written every
            // call, and the personal value only once a lap number exists.
            windowTab.lb_CoastingBest.Content = data_coastingBest.ToString("00");
            windowTab.lb_CoastingAvrg.Content = data_coastingAvrg.ToString("00");
            if (tempCurrentLapNum > 0)
            {
                windowTab.lb_CoastingPersonal.Content = data_coasting[tempDriverIndex, tempCurrentLapNum - 1].ToString("00");
            }

            // Coasting bars use a relative scale: the larger of the average and this driver's
            // current-lap value becomes the full height of 65. With an average of 8 and a personal
            // value of 12, the maximum is 12. A best of 6 then gives 0.5 * 65 = 32.5, the average
            // gives 0.667 * 65 = 43.3, and the personal bar fills 65. Before lap 1 the maximum is
            // the average alone.
            double tempMaxCoastingValue = data_coastingAvrg;
            if (tempCurrentLapNum > 0)
            {
                tempMaxCoastingValue = Math.Max(data_coastingAvrg, data_coasting[tempDriverIndex, tempCurrentLapNum - 1]);
            }
            // The ratio is cast to float and clamped to 0..1 before scaling. A best larger than
            // the chosen maximum, such as 15 against 12, therefore stops at the full 65 and does
            // not overflow the bar.
            windowTab.rec_CoastingBest.Height = Math.Clamp((float)SafeDivide(data_coastingBest, tempMaxCoastingValue, 0), 0, 1) * 65;
            if (data_coastingBest > 0)
            {
                // Built like the full-load tooltip: data_coastingBestIdx is a car slot that is
                // mapped to a driver name, and it is used only when the best is above zero.
                windowTab.rec_CoastingBest.ToolTip = "Coasting Best " + driverName[m_DriverId[data_coastingBestIdx]] + " " + data_coastingBest.ToString("##.0") + "%";
            }
            else
            {
                windowTab.rec_CoastingBest.ToolTip = "Coasting Best ";
            }
            // Here the clamp runs on the double quotient and the cast comes afterwards; the height
            // is the same as with the best bar's order.
            windowTab.rec_CoastingAvrg.Height = (float)Math.Clamp(SafeDivide(data_coastingAvrg, tempMaxCoastingValue, 0), 0, 1) * 65;
            // The personal bar is scaled only when a lap exists and the maximum is positive.
            // Otherwise it is set to 0 explicitly, so a bar from an earlier session does not
            // linger. No clamp is applied, because when the maximum is positive it is at least as
            // large as this personal value.
            if ((tempCurrentLapNum > 0) && (tempMaxCoastingValue > 0))
            {
                windowTab.rec_CoastingPersonal.Height = (float)SafeDivide(data_coasting[tempDriverIndex, tempCurrentLapNum - 1], tempMaxCoastingValue, 0) * 65;
            }
            else
            {
                windowTab.rec_CoastingPersonal.Height = 0;
            }

            // Steering KPI labels and bars repeat the full-load layout: absolute 0 to 100 values
            // shown on a 0 to 65 bar.
            windowTab.lb_KPISteerBest.Content = data_KPIsteerBest.ToString("00");
            windowTab.lb_KPISteerAvrg.Content = data_KPIsteerAvrg.ToString("00");
            if (tempCurrentLapNum > 0)
            {
                windowTab.lb_KPISteerPersonal.Content = data_KPIsteer[tempDriverIndex, tempCurrentLapNum - 1].ToString("00");
            }

            windowTab.rec_KPISteerBest.Height = (data_KPIsteerBest / 100) * 65;
            if (data_KPIsteerBest > 0)
            {
                windowTab.rec_KPISteerBest.ToolTip = "KPISteer Best " + driverName[m_DriverId[data_KPIsteerBestIdx]] + " " + data_KPIsteerBest.ToString("##.0") + "%";
            }
            else
            {
                windowTab.rec_KPISteerBest.ToolTip = "KPISteer Best ";
            }
            windowTab.rec_KPISteerAvrg.Height = (data_KPIsteerAvrg / 100) * 65;
            if (tempCurrentLapNum > 0)
            {
                // The 100d literal forces floating-point division, so a value of 73 gives 0.73 *
                // 65 = 47.45 and not a truncated result.
                windowTab.rec_KPISteerPersonal.Height = (data_KPIsteer[tempDriverIndex, tempCurrentLapNum - 1] / 100d) * 65;
            }

            // Reports how many samples fed the KPI figures and over how many ticks, both taken
            // from the shared counters data_KPICollected and data_KPITimeElasped.
            windowTab.lb_DataCollected.Content = $"Valid Data collected: {data_KPICollected} in {data_KPITimeElasped} Ticks processed.";

            #region "Engine temp graph"
            // The engine-temperature chart advances only when counterUDP is an exact multiple of
            // 121, which thins the samples. Each step appends one point; the oldest point is
            // removed whenever the count would exceed _cntRaceDriverSession. With a limit of 3,
            // the fourth append raises myChartEngineTemp to 4, which is stepped back to 3 while
            // index 0 is dropped.
            if ((counterUDP % 121) == 0)
            {
                myChartEngineTemp++;
                // The value is converted by TempValOnly using the unit setting pTemp and cast to
                // double before it enters the series.
                windowTab.SeriesCollectionEngineTemp[0].Values.Add((double)TempValOnly(m_car_data6[tempPlayerIndex].m_engineTemperature, pTemp));
                if (myChartEngineTemp > _cntRaceDriverSession)
                {
                    myChartEngineTemp--;
                    // The count check keeps RemoveAt(0) from running on an empty series, in case
                    // myChartEngineTemp and the series length disagree.
                    if (windowTab.SeriesCollectionEngineTemp[0].Values.Count > 0)
                    {
                        windowTab.SeriesCollectionEngineTemp[0].Values.RemoveAt(0);
                    }
                }

                // LiveCharts' Update(restartView, force) is called with force set, so the chart
                // redraws after the change without resetting its view.
                windowTab.myChartEngineTemp.Update(false, true);
            }
            #endregion

            #region "TRACK"
            // The car's FIA flag value, cast to int, indexes colorFiaFlags directly, so that table
            // needs an entry for every flag value that can arrive.
            windowTab.rec_TrackStatus.Fill = new SolidColorBrush(colorFiaFlags[(int)m_car_data7[tempPlayerIndex].m_vehicleFiaFlags]);

            // Any positive safety-car status shows the delta to the safety car with at most one
            // decimal. Status 1 labels the track "SC" and status 2 labels it "VSC". Any other
            // positive value leaves lb_TrackStatus with its previous text. A status of 0 or below
            // clears both labels.
            if (m_safetyCarStatus > 0)
            {
                windowTab.lb_deltaSC.Content = m_car_data2[tempPlayerIndex].m_safetyCarDelta.ToString("0.#") + " secs";
                if (m_safetyCarStatus == 1)
                {
                    windowTab.lb_TrackStatus.Content = "SC";
                }
                else if (m_safetyCarStatus == 2)
                {
                    windowTab.lb_TrackStatus.Content = "VSC";
                }
            }
            else
            {
                windowTab.lb_deltaSC.Content = "";
                windowTab.lb_TrackStatus.Content = "";
            }
            #endregion

            // When m_2026Regulations equals 1, the DRS indicator and its label are collapsed, and
            // the branches below skip their colour and text, so the hidden controls keep their
            // last state.
            bool tempDrsDisabled = m_car_data16[tempPlayerIndex].m_2026Regulations == 1;

            windowTab.rec_DRS.Visibility = tempDrsDisabled ? Visibility.Collapsed : Visibility.Visible;
            windowTab.lb_DRS.Visibility = tempDrsDisabled ? Visibility.Collapsed : Visibility.Visible;
            // The DRS colour follows a fixed precedence. A fault gives red and "DRS ERR".
            // Otherwise DRS allowed gives blue, DRS active gives green, and anything else gives
            // dark grey. Because allowed is tested first, a car with both flags set shows blue.
            if ((!tempDrsDisabled) && (m_car_data10[tempPlayerIndex].m_drsFault == 1))
            {
                windowTab.rec_DRS.Fill = new SolidColorBrush(System.Windows.Media.Colors.Red);
                windowTab.lb_DRS.Content = "DRS ERR";
            }
            else if (!tempDrsDisabled)
            {
                windowTab.lb_DRS.Content = "DRS";
                if (m_car_data7[tempPlayerIndex].m_drsAllowed == 1)
                {
                    windowTab.rec_DRS.Fill = new SolidColorBrush(System.Windows.Media.Colors.Blue);
                }
                else if (m_car_data6[tempPlayerIndex].m_drs == 1)
                {
                    windowTab.rec_DRS.Fill = new SolidColorBrush(System.Windows.Media.Colors.Green);
                }
                else
                {
                    windowTab.rec_DRS.Fill = new SolidColorBrush(System.Windows.Media.Colors.DarkGray);
                }
            }
            // The pit indicator is blue while the pit limiter status is exactly 1 and dark grey
            // for every other value.
            if (m_car_data7[tempPlayerIndex].m_pitLimiterStatus == 1)
            {
                windowTab.rec_Pit.Fill = new SolidColorBrush(System.Windows.Media.Colors.Blue);
            }
            else
            {
                windowTab.rec_Pit.Fill = new SolidColorBrush(System.Windows.Media.Colors.DarkGray);
            }

            // The fuel-mix value indexes colorFuelMix directly. The label below adds 1 to it, so
            // mix 0 is displayed as "FUEL(1)".
            windowTab.rec_FuelMix.Fill = new SolidColorBrush(colorFuelMix[(int)m_car_data7[tempPlayerIndex].m_fuelMix]);

            // An ERS fault overrides the deploy-mode colour with the fixed entry colorERS[4].
            // Without a fault, the deploy mode itself indexes colorERS, so modes must stay within
            // that table's length.
            if (m_car_data10[tempPlayerIndex].m_ersFault == 1)
            {
                windowTab.rec_ERS.Fill = new SolidColorBrush(colorERS[4]);
                windowTab.lb_ERS.Content = "ERS ERR" + m_car_data7[tempPlayerIndex].m_ersDeployMode.ToString() + ")";
            }
            else
            {
                windowTab.rec_ERS.Fill = new SolidColorBrush(colorERS[m_car_data7[tempPlayerIndex].m_ersDeployMode]);
                windowTab.lb_ERS.Content = "ERS(" + m_car_data7[tempPlayerIndex].m_ersDeployMode.ToString() + ")";
            }

            windowTab.lb_FuelMix.Content = "FUEL(" + (m_car_data7[tempPlayerIndex].m_fuelMix + 1).ToString() + ")";

            // Per-compound averages and the laps-to-threshold estimates start at 0, so a compound
            // without recorded laps shows 0 for both figures instead of dividing by zero.
            double tempAvrgHard = 0;
            double tempAvrgMedium = 0;
            double tempAvrgSoft = 0;
            double tempAvrgSuperSoft = 0;
            double tempAvrgInter = 0;
            double tempAvrgWet = 0;
            double tempThresHard = 0;
            double tempThresMedium = 0;
            double tempThresSoft = 0;
            double tempThresSS = 0;
            double tempThresInter = 0;
            double tempThresWet = 0;
            if (data_tyreWearHardLaps[tempPlayerIndex] > 0)
            {
                // The average is the summed per-lap wear divided by the number of recorded laps.
                // The estimate is tyreThresTabWindow divided by that average. With a threshold of
                // 60 and an average of 2.5, the estimate is 24 laps.
                tempAvrgHard = data_tyreWearHardSum[tempPlayerIndex] / data_tyreWearHardLaps[tempPlayerIndex];
                tempThresHard = SafeDivide(tyreThresTabWindow, tempAvrgHard, 0);
            }
            if (data_tyreWearMediumLaps[tempPlayerIndex] > 0)
            {
                tempAvrgMedium = data_tyreWearMediumSum[tempPlayerIndex] / data_tyreWearMediumLaps[tempPlayerIndex];
                tempThresMedium = SafeDivide(tyreThresTabWindow, tempAvrgMedium, 0);
            }
            if (data_tyreWearSoftLaps[tempPlayerIndex] > 0)
            {
                tempAvrgSoft = data_tyreWearSoftSum[tempPlayerIndex] / data_tyreWearSoftLaps[tempPlayerIndex];
                tempThresSoft = SafeDivide(tyreThresTabWindow, tempAvrgSoft, 0);
            }
            if (data_tyreWearSuperSoftLaps[tempPlayerIndex] > 0)
            {
                tempAvrgSuperSoft = data_tyreWearSuperSoftSum[tempPlayerIndex] / data_tyreWearSuperSoftLaps[tempPlayerIndex];
                tempThresSS = SafeDivide(tyreThresTabWindow, tempAvrgSuperSoft, 0);
            }
            if (data_tyreWearInterLaps[tempPlayerIndex] > 0)
            {
                tempAvrgInter = data_tyreWearInterSum[tempPlayerIndex] / data_tyreWearInterLaps[tempPlayerIndex];
                tempThresInter = SafeDivide(tyreThresTabWindow, tempAvrgInter, 0);
            }
            if (data_tyreWearWetLaps[tempPlayerIndex] > 0)
            {
                tempAvrgWet = data_tyreWearWetSum[tempPlayerIndex] / data_tyreWearWetLaps[tempPlayerIndex];
                tempThresWet = SafeDivide(tyreThresTabWindow, tempAvrgWet, 0);
            }

            // The super-soft line is filled only when m_era equals 2. In any other era its text
            // and tooltip are emptied, while the other five compounds are written every call.
            if (m_era == 2) 
            {
                // Text comes from the row-by-language table langOptionsTabWindowVehicleStatus[row,
                // pLanguage]. Rows 56 and 51 to 55 are the compound captions, and rows 57 and 58
                // are the unit words appended after the laps figure and the average. This line
                // uses one decimal; the other compounds use two.
                windowTab.lb_Avrg_SuperSoft.Content = langOptionsTabWindowVehicleStatus[56, pLanguage] + ": " + tempThresSS.ToString("0.0") + " " + langOptionsTabWindowVehicleStatus[57, pLanguage] + " (" + tempAvrgSuperSoft.ToString("0.0") + " " + langOptionsTabWindowVehicleStatus[58, pLanguage] + ")";
                // The tooltip shows how many laps fed the average, plus the minimum and maximum
                // per-lap wear kept for this car slot.
                windowTab.lb_Avrg_SuperSoft.ToolTip = "Based on " + data_tyreWearSuperSoftLaps[tempPlayerIndex].ToString() + " Value(s) | Min: " + data_tyreWearSuperSoftMin[tempPlayerIndex].ToString("0.0") + " %/lap | Max: " + data_tyreWearSuperSoftMax[tempPlayerIndex].ToString("0.0") + langOptionsTabWindowVehicleStatus[58, pLanguage];
            }
            else
            {
                windowTab.lb_Avrg_SuperSoft.Content = "";
                windowTab.lb_Avrg_SuperSoft.ToolTip = "";
            }
            // The remaining compound lines are built the same way, in the order soft, medium,
            // hard, intermediate and wet, each with its own sum, lap count and min/max arrays.
            windowTab.lb_Avrg_Soft.Content = langOptionsTabWindowVehicleStatus[51, pLanguage] + ": " + tempThresSoft.ToString("0.00") + " " + langOptionsTabWindowVehicleStatus[57, pLanguage] + " (" + tempAvrgSoft.ToString("0.00") + " " + langOptionsTabWindowVehicleStatus[58, pLanguage] + ")";
            windowTab.lb_Avrg_Soft.ToolTip = "Based on " + data_tyreWearSoftLaps[tempPlayerIndex].ToString() + " Value(s) | Min: " + data_tyreWearSoftMin[tempPlayerIndex].ToString("0.00") + " %/lap | Max: " + data_tyreWearSoftMax[tempPlayerIndex].ToString("0.00") + " " + langOptionsTabWindowVehicleStatus[58, pLanguage];
            windowTab.lb_Avrg_Medium.Content = langOptionsTabWindowVehicleStatus[52, pLanguage] + ": " + tempThresMedium.ToString("0.00") + " " + langOptionsTabWindowVehicleStatus[57, pLanguage] + " (" + tempAvrgMedium.ToString("0.00") + " " + langOptionsTabWindowVehicleStatus[58, pLanguage] + ")";
            windowTab.lb_Avrg_Medium.ToolTip = "Based on " + data_tyreWearMediumLaps[tempPlayerIndex].ToString() + " Value(s) | Min: " + data_tyreWearMediumMin[tempPlayerIndex].ToString("0.00") + " %/lap | Max: " + data_tyreWearMediumMax[tempPlayerIndex].ToString("0.00") + " " + langOptionsTabWindowVehicleStatus[58, pLanguage];
            windowTab.lb_Avrg_Hard.Content = langOptionsTabWindowVehicleStatus[53, pLanguage] + ": " + tempThresHard.ToString("0.00") + " " + langOptionsTabWindowVehicleStatus[57, pLanguage] + " (" + tempAvrgHard.ToString("0.00") + " " + langOptionsTabWindowVehicleStatus[58, pLanguage] + ")";
            windowTab.lb_Avrg_Hard.ToolTip = "Based on " + data_tyreWearHardLaps[tempPlayerIndex].ToString() + " Value(s) | Min: " + data_tyreWearHardMin[tempPlayerIndex].ToString("0.00") + " %/lap | Max: " + data_tyreWearHardMax[tempPlayerIndex].ToString("0.00") + " " + langOptionsTabWindowVehicleStatus[58, pLanguage];
            windowTab.lb_Avrg_Inter.Content = langOptionsTabWindowVehicleStatus[54, pLanguage] + ": " + tempThresInter.ToString("0.00") + " " + langOptionsTabWindowVehicleStatus[57, pLanguage] + " (" + tempAvrgInter.ToString("0.00") + " " + langOptionsTabWindowVehicleStatus[58, pLanguage] + ")";
            windowTab.lb_Avrg_Inter.ToolTip = "Based on " + data_tyreWearInterLaps[tempPlayerIndex].ToString() + " Value(s) | Min: " + data_tyreWearInterMin[tempPlayerIndex].ToString("0.00") + " %/lap | Max: " + data_tyreWearInterMax[tempPlayerIndex].ToString("0.00") + " " + langOptionsTabWindowVehicleStatus[58, pLanguage];
            windowTab.lb_Avrg_Wet.Content = langOptionsTabWindowVehicleStatus[55, pLanguage] + ": " + tempThresWet.ToString("0.00") + " " + langOptionsTabWindowVehicleStatus[57, pLanguage] + " (" + tempAvrgWet.ToString("0.00") + " " + langOptionsTabWindowVehicleStatus[58, pLanguage] + ")";
            windowTab.lb_Avrg_Wet.ToolTip = "Based on " + data_tyreWearWetLaps[tempPlayerIndex].ToString() + " Value(s) | Min: " + data_tyreWearWetMin[tempPlayerIndex].ToString("0.00") + " %/lap | Max: " + data_tyreWearWetMax[tempPlayerIndex].ToString("0.00") + " " + langOptionsTabWindowVehicleStatus[58, pLanguage];

            // Both branches show the current weather and the rain percentage of the first forecast
            // sample. The non-perfect branch appends an asterisk, so the reader can tell the
            // figure is a forecast of limited accuracy.
            if (m_forecastAccuracy == 1) // Perfect forecast
            {
                windowTab.lb_WeatherVehicleStatus.Content = langOptionsTabWindowVehicleStatus[5, pLanguage] + ": " + langOptionsGeneralmWeather[(int)m_weather, pLanguage] + " (" + langOptionsTabWindowVehicleStatus[6, pLanguage] + ": " + m_weatherForecastSample[0].m_rainPercentage.ToString() + " %)";
            }
            else
            {
                windowTab.lb_WeatherVehicleStatus.Content = langOptionsTabWindowVehicleStatus[5, pLanguage] + ": " + langOptionsGeneralmWeather[(int)m_weather, pLanguage] + " (" + langOptionsTabWindowVehicleStatus[6, pLanguage] + ": " + m_weatherForecastSample[0].m_rainPercentage.ToString() + "%)*";
            }

            #region "temp monitoring"
            // Air and track temperatures are formatted by TempVal using the unit setting pTemp.
            windowTab.lb_AirTemp.Content = langOptionsTabWindowVehicleStatus[7, pLanguage] + ": " + TempVal(m_airTemperature, pTemp);
            windowTab.lb_TrackTemp.Content = langOptionsTabWindowVehicleStatus[8, pLanguage] + ": " + TempVal(m_trackTemperature, pTemp);
            // tempChange
            windowTab.ic_TrackDir.Kind = TempDir(m_weatherForecastSample[1].m_trackTemperatureChange);
            windowTab.ic_AirDir.Kind = TempDir(m_weatherForecastSample[1].m_airTemperatureChange);
            #endregion

            // Fuel usage
            if ((m_car_data2[tempPlayerIndex].m_currentLapNum > 0) && m_sessionTypeR)
            {
                // The estimate is the fuel recorded for this driver at column currentLap - 1,
                // divided by last lap's consumption, plus the laps already completed. With 30 kg,
                // 1.5 kg per lap and current lap 11, it gives 30 / 1.5 + 10 = 30.0. It is computed
                // only in race sessions after lap 0.
                int driverId = m_DriverId[tempPlayerIndex];
                double tempFuelConsNow = 0;
                // Without a positive last-lap consumption, the estimate stays 0 and the label
                // shows "-" instead of a number.
                if (m_car_data7[tempPlayerIndex].fuelConsLastLap > 0)
                {
                    tempFuelConsNow = SafeDivide(data_fuel[driverId, m_car_data2[tempPlayerIndex].m_currentLapNum - 1], m_car_data7[tempPlayerIndex].fuelConsLastLap, 0) + (m_car_data2[tempPlayerIndex].m_currentLapNum - 1);
                }
                string tempText = tempFuelConsNow > 0 ? tempFuelConsNow.ToString("#0.0") : "-";
                windowTab.lb_Fuel.Content = langOptionsTabWindowVehicleStatus[59, pLanguage] + ": " + m_car_data7[tempPlayerIndex].m_fuelInTank.ToString("#0.0") + " kg  (" + langOptionsTabWindowVehicleStatus[69, pLanguage] + ":" + tempText + ")";
            }
            else
            {
                // Outside a race session, or before lap 1, only the fuel in the tank is shown,
                // without any projection.
                windowTab.lb_Fuel.Content = langOptionsTabWindowVehicleStatus[59, pLanguage] + ": " + m_car_data7[tempPlayerIndex].m_fuelInTank.ToString("#0.0") + " kg";
            }
            
            // Last-lap consumption is printed only when it lies strictly between 0 and 10. A zero,
            // a negative value or a reading of 10 or more shows the placeholder instead.
            if ((m_car_data7[tempPlayerIndex].fuelConsLastLap > 0) && (m_car_data7[tempPlayerIndex].fuelConsLastLap < 10))
            {
                // The "#0.###" format keeps up to three decimals and drops trailing zeros, so
                // 1.250 prints as "1.25".
                windowTab.lb_FuelLastLap.Content = langOptionsTabWindowVehicleStatus[61, pLanguage] + ": " + m_car_data7[tempPlayerIndex].fuelConsLastLap.ToString("#0.###") + " kg";
            }
            else
            {
                windowTab.lb_FuelLastLap.Content = langOptionsTabWindowVehicleStatus[61, pLanguage] + ": --.- l";
            }
            // m_fuelRemainingLaps comes straight from the car data and is shown with at most one
            // decimal, followed by the laps unit word from row 57.
            windowTab.lb_ExtraFuel.Content = langOptionsTabWindowVehicleStatus[60, pLanguage] + ": " + m_car_data7[tempPlayerIndex].m_fuelRemainingLaps.ToString("0.#") + " " + langOptionsTabWindowVehicleStatus[57, pLanguage];
            // The average consumption is read per driver row via m_DriverId, unlike the per-slot
            // fuel values around it.
            windowTab.lb_FuelAvg.Content = langOptionsTabWindowVehicleStatus[62, pLanguage] + ": " + data_fuelAvrg[m_DriverId[tempPlayerIndex]].ToString("0.##") + " kg / " + langOptionsTabWindowVehicleStatus[69, pLanguage];

            // Shows the ideal and latest pit lap and the expected rejoin position as they are
            // stored in the shared pit-window fields.
            windowTab.lb_PitStopWindow.Content = langOptionsTabWindowVehicleStatus[67, pLanguage] + ": " + m_pitStopWindowIdealLap.ToString() + " - " + m_pitStopWindowLatestLap.ToString() + " " + langOptionsTabWindowVehicleStatus[70, pLanguage] + ": " + m_pitStopRejoinPosition.ToString();

            // ERS Usage:
            double tempErsEnergy = m_car_data7[tempPlayerIndex].m_ersStoreEnergy / 1000;
            // Stored and deployed energy are divided by 1000 to give the kJ figures printed below.
            // The bar compares them against a budget of 4000. The budget left this lap is 4000
            // minus the energy used. Stored energy above that remainder counts as not usable, and
            // it is never negative.
            double tempErsUsed = m_car_data7[tempPlayerIndex].m_ersDeployedThisLap / 1000;
            double tempErsNotUsed = Math.Max(tempErsEnergy - (4000 - tempErsUsed), 0);
            double tempErsUse = Math.Max(4000 - tempErsUsed, 0);

            // When stored energy exceeds the remaining budget, the usable part is the whole
            // remainder. Otherwise it is everything stored. Example: stored 3000 and used 1500
            // leaves a remainder of 2500, so 500 is not usable and 2500 is usable. With stored
            // 2000, not usable is 0 and usable is 2000.
            if (tempErsNotUsed > 0)
            {
                tempErsUse = Math.Max(4000 - tempErsUsed, 0);
            }
            else
            {
                tempErsUse = tempErsEnergy;
            }

            windowTab.rec_lb_ERSNotUsed.Fill = System.Windows.Media.Brushes.Yellow;
            // Both bars scale the 4000 budget onto 260 width units. In the first example above,
            // the yellow bar is 500 / 4000 * 260 = 32.5 wide and the green bar is 2500 / 4000 *
            // 260 = 162.5 wide.
            windowTab.rec_lb_ERSNotUsed.Width = tempErsNotUsed / 4000 * 260;
            windowTab.rec_lb_ERSUse.Fill = System.Windows.Media.Brushes.Green;
            // The green bar's left margin is the yellow width plus 10, so it starts where the
            // yellow bar ends and the two read as one stacked strip. The top margin of 153 keeps
            // its vertical position fixed.
            windowTab.rec_lb_ERSUse.Margin = new Thickness(((tempErsNotUsed / 4000) * 260) + 10, 153, 0, 0);
            windowTab.rec_lb_ERSUse.Width = tempErsUse / 4000 * 260;
            if (pVehicleStatus && windowVehicleStatus != null) // the Vehicle Status window shows deployed, stored and harvested energy as numbers
            {
                windowVehicleStatus.LbErsd.Content = langOptionsTabWindowVehicleStatus[0, pLanguage] + " " + langOptionsTabWindowVehicleStatus[32, pLanguage] + ": " + tempErsUsed.ToString("0") + " kJ";
                windowVehicleStatus.LbErss.Content = langOptionsTabWindowVehicleStatus[0, pLanguage] + " " + langOptionsTabWindowVehicleStatus[33, pLanguage] + ": " + tempErsEnergy.ToString("0") + " kJ";
                // Harvested MGU-K and MGU-H energy for this lap is divided by 1000 to give kJ,
                // matching the stored and deployed figures above.
                windowVehicleStatus.LbErsmguk.Content = langOptionsTabWindowVehicleStatus[24, pLanguage] + ": " + (m_car_data7[tempPlayerIndex].m_ersHarvestedThisLapMGUK / 1000).ToString("0") + " kJ";
                windowVehicleStatus.LbErsmguh.Content = langOptionsTabWindowVehicleStatus[25, pLanguage] + ": " + (m_car_data7[tempPlayerIndex].m_ersHarvestedThisLapMGUH / 1000).ToString("0") + " kJ";
            }

            // The legacy rate figures are fetched and written on every call. Their labels are
            // collapsed only when m_packetFormat equals 2025; in that case the content is still
            // set but not visible.
            var legacyErsRates = GetLegacyErsRates(tempPlayerIndex);
            bool showLegacyErsRates = m_packetFormat != 2025;

            windowTab.lb_ERSDeployedRate.Visibility = showLegacyErsRates ? Visibility.Visible : Visibility.Collapsed;
            windowTab.lb_ERSDeployedRateMax.Visibility = showLegacyErsRates ? Visibility.Visible : Visibility.Collapsed;
            windowTab.lb_ERSRecoveredRate.Visibility = showLegacyErsRates ? Visibility.Visible : Visibility.Collapsed;
            windowTab.lb_ERSRecoveredRateMax.Visibility = showLegacyErsRates ? Visibility.Visible : Visibility.Collapsed;

            // The rates are held in watts, and dividing by 1000 prints them as kJ per second
            // rounded to whole numbers, so 120000 W shows as "120 kJ/s".
            string tempDeployRate = $"Deploy rate  {(legacyErsRates.DeployRateW / 1000d):0} kJ/s";

            windowTab.lb_ERSDeployedRate.Content = tempDeployRate;
            windowTab.lb_ERSDeployedRateMax.Content = $"Max {(legacyErsRates.DeployRateBestLapW / 1000d):0} kJ/s";
            windowTab.lb_ERSRecoveredRate.Content = $"Recover rate {(legacyErsRates.RecoverRateW / 1000d):0} kJ/s";
            windowTab.lb_ERSRecoveredRateMax.Content = $"Max {(legacyErsRates.RecoverRateBestLapW / 1000d):0} kJ/s";

            // Information

            #region "tyre pressure"

            windowTab.lb_FL_pressure.Content = m_car_data6[tempPlayerIndex].m_tyresPressure3.ToString("0.0") + " PSI";
            // Throughout the wheel sections, data index 3 feeds the front-left controls, 4
            // front-right, 1 rear-left and 2 rear-right. Any new wheel control must follow the
            // same mapping.
            windowTab.lb_FR_pressure.Content = m_car_data6[tempPlayerIndex].m_tyresPressure4.ToString("0.0") + " PSI";
            windowTab.lb_RL_pressure.Content = m_car_data6[tempPlayerIndex].m_tyresPressure1.ToString("0.0") + " PSI";
            windowTab.lb_RR_pressure.Content = m_car_data6[tempPlayerIndex].m_tyresPressure2.ToString("0.0") + " PSI";
            #endregion

            #region "brake temp"

            // Brake temperatures are coloured by GetColorForTValue against a scale value of 1100.
            // The icon and the rectangle for each wheel receive the same colour.
            windowTab.ic_FL_tempBrake.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature3, 1100));
            windowTab.ic_FR_tempBrake.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature4, 1100));
            windowTab.ic_RL_tempBrake.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature1, 1100));
            windowTab.ic_RR_tempBrake.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature2, 1100));

            windowTab.rec_FL_Brake.Fill = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature3, 1100));
            windowTab.rec_FR_Brake.Fill = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature4, 1100));
            windowTab.rec_RL_Brake.Fill = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature1, 1100));
            windowTab.rec_RR_Brake.Fill = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature2, 1100));

            // Inner tyre temperatures are shown as text in the user's unit via TempVal.
            windowTab.lb_FL_tempInner.Content = TempVal(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature3, pTemp);
            windowTab.lb_FR_tempInner.Content = TempVal(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature4, pTemp);
            windowTab.lb_RL_tempInner.Content = TempVal(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature1, pTemp);
            windowTab.lb_RR_tempInner.Content = TempVal(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature2, pTemp);
            // The inner-temperature icons are recoloured only when the visual compound is zero or
            // above. Their colour comes from the min and max thresholds of the actual compound.
            // Otherwise the icons keep their previous colour.
            if (m_car_data7[tempPlayerIndex].m_tyreVisualCompound >= 0)
            {
                windowTab.ic_FL_tempInner.Foreground = new SolidColorBrush(GetColorForValueTyreTemp(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature3, mTyreCompoundThresMin[m_car_data7[tempPlayerIndex].m_actualTyreCompound], mTyreCompoundThresMax[m_car_data7[tempPlayerIndex].m_actualTyreCompound]));
                windowTab.ic_FR_tempInner.Foreground = new SolidColorBrush(GetColorForValueTyreTemp(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature4, mTyreCompoundThresMin[m_car_data7[tempPlayerIndex].m_actualTyreCompound], mTyreCompoundThresMax[m_car_data7[tempPlayerIndex].m_actualTyreCompound]));
                windowTab.ic_RL_tempInner.Foreground = new SolidColorBrush(GetColorForValueTyreTemp(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature1, mTyreCompoundThresMin[m_car_data7[tempPlayerIndex].m_actualTyreCompound], mTyreCompoundThresMax[m_car_data7[tempPlayerIndex].m_actualTyreCompound]));
                windowTab.ic_RR_tempInner.Foreground = new SolidColorBrush(GetColorForValueTyreTemp(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature2, mTyreCompoundThresMin[m_car_data7[tempPlayerIndex].m_actualTyreCompound], mTyreCompoundThresMax[m_car_data7[tempPlayerIndex].m_actualTyreCompound]));
            }

            // Surface temperatures are shown as text like the inner ones, but their icons are
            // coloured against a fixed scale value of 120 instead of compound thresholds.
            windowTab.lb_FL_tempOuter.Content = TempVal(m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature3, pTemp);
            windowTab.lb_FR_tempOuter.Content = TempVal(m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature4, pTemp);
            windowTab.lb_RL_tempOuter.Content = TempVal(m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature1, pTemp);
            windowTab.lb_RR_tempOuter.Content = TempVal(m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature2, pTemp);

            windowTab.ic_FL_tempOuter.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature3, 120));
            windowTab.ic_FR_tempOuter.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature4, 120));
            windowTab.ic_RL_tempOuter.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature1, 120));
            windowTab.ic_RR_tempOuter.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature2, 120));

            // The engine temperature label uses the same unit conversion as the tyre readings.
            windowTab.lb_EngineTemp.Content = TempVal(m_car_data6[tempPlayerIndex].m_engineTemperature, pTemp);
            #endregion

            #region "tyre wear"
            // Each wheel's wear colour uses the larger of its wear and damage values. Wear 20 with
            // damage 35 is coloured as 35. The text labels further down show wear alone.
            var tempWearFL = Math.Max(m_car_data10[tempPlayerIndex].m_tyresWear3, m_car_data10[tempPlayerIndex].m_tyresDamage3);
            var tempWearFR = Math.Max(m_car_data10[tempPlayerIndex].m_tyresWear4, m_car_data10[tempPlayerIndex].m_tyresDamage4);
            var tempWearRL = Math.Max(m_car_data10[tempPlayerIndex].m_tyresWear1, m_car_data10[tempPlayerIndex].m_tyresDamage1);
            var tempWearRR = Math.Max(m_car_data10[tempPlayerIndex].m_tyresWear2, m_car_data10[tempPlayerIndex].m_tyresDamage2);

            windowTab.rec_FL_TyreWear.Fill = new SolidColorBrush(GetColorForValue(tempWearFL, 100));
            windowTab.rec_FR_TyreWear.Fill = new SolidColorBrush(GetColorForValue(tempWearFR, 100));
            windowTab.rec_RL_TyreWear.Fill = new SolidColorBrush(GetColorForValue(tempWearRL, 100));
            windowTab.rec_RR_TyreWear.Fill = new SolidColorBrush(GetColorForValue(tempWearRR, 100));

            // The ic_*_tyreDamage icons are coloured from the brake-damage value of the matching
            // wheel. They turn transparent at zero, so the icon appears only once some brake
            // damage is reported.
            if (m_car_data10[tempPlayerIndex].m_brakesDamage4 > 0)
            {
                windowTab.ic_FR_tyreDamage.Foreground = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_brakesDamage4, 100));
            }
            else
            {
                windowTab.ic_FR_tyreDamage.Foreground = System.Windows.Media.Brushes.Transparent;
            }
            if (m_car_data10[tempPlayerIndex].m_brakesDamage3 > 0)
            {
                windowTab.ic_FL_tyreDamage.Foreground = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_brakesDamage3, 100));
            }
            else
            {
                windowTab.ic_FL_tyreDamage.Foreground = System.Windows.Media.Brushes.Transparent;
            }

            if (m_car_data10[tempPlayerIndex].m_brakesDamage2 > 0)
            {
                windowTab.ic_RR_tyreDamage.Foreground = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_brakesDamage2, 100));
            }
            else
            {
                windowTab.ic_RR_tyreDamage.Foreground = System.Windows.Media.Brushes.Transparent;
            }

            if (m_car_data10[tempPlayerIndex].m_brakesDamage1 > 0)
            {
                windowTab.ic_RL_tyreDamage.Foreground = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_brakesDamage1, 100));
            }
            else
            {
                windowTab.ic_RL_tyreDamage.Foreground = System.Windows.Media.Brushes.Transparent;
            }

            windowTab.lb_FL_tyreWear.Content = m_car_data10[tempPlayerIndex].m_tyresWear3.ToString("0") + " %";
            windowTab.lb_FR_tyreWear.Content = m_car_data10[tempPlayerIndex].m_tyresWear4.ToString("0") + " %";
            windowTab.lb_RL_tyreWear.Content = m_car_data10[tempPlayerIndex].m_tyresWear1.ToString("0") + " %";
            windowTab.lb_RR_tyreWear.Content = m_car_data10[tempPlayerIndex].m_tyresWear2.ToString("0") + " %";
            #endregion

            // Refresh load, coasting and steering values in same lap
            if (tempLap > 0)
            {
                // The guard checks tempLap while the lookups index with tempCurrentLapNum - 1. Any
                // exception from these three lookups or their formatting is caught and logged
                // through SimpleDebugText with a timestamp and the car index. The labels then keep
                // their previous text.
                try
                {
                    windowTab.lb_FullLoad.Content = langOptionsTabWindowVehicleStatus[34, pLanguage] + " " + data_fullLoad[m_DriverId[tempPlayerIndex], tempCurrentLapNum - 1].ToString("0.00") + " %";
                    windowTab.lb_Coasting.Content = langOptionsTabWindowVehicleStatus[35, pLanguage] + " " + data_coasting[m_DriverId[tempPlayerIndex], tempCurrentLapNum - 1].ToString("0.00") + " %";
                    windowTab.lb_KPE_Steer.Content = langOptionsTabWindowVehicleStatus[36, pLanguage] + " " + data_KPIsteer[m_DriverId[tempPlayerIndex], tempCurrentLapNum - 1].ToString("0");
                }
                catch
                {
                    SimpleDebugText(DateTime.Now.ToString() + ": tempPlayerIndex:" + tempPlayerIndex);
                }
            }

            // Last-lap tyre wear comes straight from the car data with at most one decimal.
            windowTab.lb_TyreWearLastLap.Content = langOptionsTabWindowVehicleStatus[64, pLanguage] + ": " + m_car_data10[tempPlayerIndex].tyreWearLastLap.ToString("0.#") + "%";
            // A positive laps-to-go value shows the laps left and the lap on which the threshold
            // is reached. For example, 6.4 laps to go on lap 20 prints "6.4 (26)", since 26.4
            // rounds to 26. A negative value shows message 9 and exactly zero shows message 10
            // from langOptionsGameMechanics.
            if (tempTyreToGo > 0)
            {
                windowTab.lb_TyreLapsToGo.Content = langOptionsTabWindowVehicleStatus[65, pLanguage] + ": " + tempTyreToGo.ToString("0.#") + " (" + (tempTyreToGo + tempLap).ToString("0") + ")";
            }
            else if (tempTyreToGo < 0)
            {
                windowTab.lb_TyreLapsToGo.Content = langOptionsGameMechanics[9, pLanguage];
            }
            else
            {
                windowTab.lb_TyreLapsToGo.Content = langOptionsGameMechanics[10, pLanguage];
            }
            // The projected wear follows the same three-way split: a positive value is printed, a
            // negative value selects message 11, and zero shares message 10 with the laps-to-go
            // label.
            if (tempTyreWearToGo > 0)
            {
                windowTab.lb_TyreWear.Content = "=> Tyre wear: " + tempTyreWearToGo.ToString("0.#") + " %";
            }
            else if (tempTyreWearToGo < 0)
            {
                windowTab.lb_TyreWear.Content = langOptionsGameMechanics[11, pLanguage];
            }
            else
            {
                windowTab.lb_TyreWear.Content = langOptionsGameMechanics[10, pLanguage];
            }

            // The MGU-H group is collapsed when m_packetFormat equals 2026. Its label and bar are
            // then left untouched, and are refreshed only while the group is visible.
            if (m_packetFormat == 2026)
            {
                windowTab.grp_MGUHWear.Visibility = Visibility.Collapsed;
            }
            else
            {
                windowTab.grp_MGUHWear.Visibility = Visibility.Visible;

                windowTab.lb_MGUHWear.Content = langOptionsTabWindowVehicleStatus[25, pLanguage] + "  " + m_car_data10[tempPlayerIndex].m_engineMGUHWear.ToString("0") + "%";
                windowTab.rec_lb_MGUHWear.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_engineMGUHWear, 100));
                // Component wear bars map 0 to 100 percent onto a width of 0 to 120. A wear of 50
                // gives a width of 60, and the colour comes from GetColorForValue on the same
                // percentage.
                windowTab.rec_lb_MGUHWear.Width = (m_car_data10[tempPlayerIndex].m_engineMGUHWear / 100d) * 120;
            }

            // The remaining power-unit parts use the same label, colour and 120-width pattern,
            // each with its own caption row.
            windowTab.lb_ESWear.Content = langOptionsTabWindowVehicleStatus[26, pLanguage] + "  " + m_car_data10[tempPlayerIndex].m_engineESWear.ToString("0") + "%";
            windowTab.rec_lb_ESWear.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_engineESWear, 100));
            windowTab.rec_lb_ESWear.Width = (m_car_data10[tempPlayerIndex].m_engineESWear / 100d) * 120;

            windowTab.lb_CEWear.Content = langOptionsTabWindowVehicleStatus[28, pLanguage] + "  " + m_car_data10[tempPlayerIndex].m_engineCEWear.ToString("0") + "%";
            windowTab.rec_lb_CEWear.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_engineCEWear, 100));
            windowTab.rec_lb_CEWear.Width = (m_car_data10[tempPlayerIndex].m_engineCEWear / 100d) * 120;

            windowTab.lb_ICEWear.Content = langOptionsTabWindowVehicleStatus[23, pLanguage] + "  " + m_car_data10[tempPlayerIndex].m_engineICEWear.ToString("0") + "%";
            windowTab.rec_lb_ICEWear.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_engineICEWear, 100));
            windowTab.rec_lb_ICEWear.Width = (m_car_data10[tempPlayerIndex].m_engineICEWear / 100d) * 120;

            windowTab.lb_MGUKWear.Content = langOptionsTabWindowVehicleStatus[24, pLanguage] + "  " + m_car_data10[tempPlayerIndex].m_engineMGUKWear.ToString("0") + "%";
            windowTab.rec_lb_MGUKWear.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_engineMGUKWear, 100));
            windowTab.rec_lb_MGUKWear.Width = (m_car_data10[tempPlayerIndex].m_engineMGUKWear / 100d) * 120;

            windowTab.lb_TCWear.Content = langOptionsTabWindowVehicleStatus[27, pLanguage] + "  " + m_car_data10[tempPlayerIndex].m_engineTCWear.ToString("0") + "%";
            windowTab.rec_lb_TCWear.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_engineTCWear, 100));
            windowTab.rec_lb_TCWear.Width = (m_car_data10[tempPlayerIndex].m_engineTCWear / 100d) * 120;

            // The GBX bar is driven by m_gearBoxDamage, the same value that the gearbox damage
            // label and rectangle use further down.
            windowTab.lb_GbxWear.Content = "GBX  " + m_car_data10[tempPlayerIndex].m_gearBoxDamage.ToString("0") + "%";
            windowTab.rec_lb_GbxWear.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_gearBoxDamage, 100));
            windowTab.rec_lb_GbxWear.Width = (m_car_data10[tempPlayerIndex].m_gearBoxDamage / 100d) * 120;

            // Distance is the only reading taken at tempPlayerCarIndex instead of tempPlayerIndex.
            // Dividing by 1000 and formatting with "0000.0" turns 5300 into "0005.3 km".
            windowTab.lb_DistanceDriven.Content = ((m_car_data2[tempPlayerCarIndex].m_sessionDistance / 1000).ToString("0000.0")) + " km";

            // Wing damage labels show whole percentages, and their rectangles are coloured on the
            // 0 to 100 scale.
            windowTab.lb_FLW_Damage.Content = m_car_data10[tempPlayerIndex].m_frontLeftWingDamage.ToString("0") + "%";
            windowTab.lb_FRW_Damage.Content = m_car_data10[tempPlayerIndex].m_frontRightWingDamage.ToString("0") + "%";
            windowTab.rec_FLW_Damage.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_frontLeftWingDamage, 100));
            windowTab.rec_FRW_Damage.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_frontRightWingDamage, 100));

            windowTab.lb_RW_Damage.Content = m_car_data10[tempPlayerIndex].m_rearWingDamage.ToString("0") + "%";
            windowTab.rec_RW_Damage.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_rearWingDamage, 100));

            // Floor, sidepod and diffuser damage are shown by the text colour of their labels,
            // with no separate rectangle.
            windowTab.lb_FloorDamage.Content = m_car_data10[tempPlayerIndex].m_floorDamage.ToString("0") + "%";
            windowTab.lb_SidepodDamage.Content = m_car_data10[tempPlayerIndex].m_sidepodDamage.ToString("0") + "%";
            windowTab.lb_DiffuserDamage.Content = m_car_data10[tempPlayerIndex].m_diffuserDamage.ToString("0") + "%";
            windowTab.lb_FloorDamage.Foreground = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_floorDamage, 100));
            windowTab.lb_SidepodDamage.Foreground = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_sidepodDamage, 100));
            windowTab.lb_DiffuserDamage.Foreground = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_diffuserDamage, 100));

            // Engine and gearbox damage colour both the label text and the matching rectangle from
            // the same value.
            windowTab.lb_ICE_Damage.Content = m_car_data10[tempPlayerIndex].m_engineDamage.ToString("0") + "%";
            windowTab.lb_GB_Damage.Content = m_car_data10[tempPlayerIndex].m_gearBoxDamage.ToString("0") + "%";
            windowTab.lb_ICE_Damage.Foreground = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_engineDamage, 100));
            windowTab.lb_GB_Damage.Foreground = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_gearBoxDamage, 100));
            windowTab.rec_ICE_Damage.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_engineDamage, 100));
            windowTab.rec_Gearbox_Damage.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_gearBoxDamage, 100));

            // Tyre usage of the best laps per session
            #region "best tyre usage"
            windowTab.lb_P1.Content = "P1:";
            // Every session row is first reset to its bare caption, an empty tooltip and the tyre
            // image at index 0. A row that the blocks below do not overwrite, such as P1 when
            // m_sessionType is below 1, then shows no stale data from an earlier session.
            windowTab.lb_P1.ToolTip = "";
            // GetCachedImage receives the path from mTyreImg, and index 0 serves as the "no tyre"
            // image throughout this section.
            windowTab.img_BestTimeTyreP1.Source = GetCachedImage(mTyreImg[0]);

            windowTab.lb_P2.Content = "P2:";
            windowTab.lb_P2.ToolTip = "";
            windowTab.img_BestTimeTyreP2.Source = GetCachedImage(mTyreImg[0]);

            windowTab.lb_P3.Content = "P3:";
            windowTab.lb_P3.ToolTip = "";
            windowTab.img_BestTimeTyreP3.Source = GetCachedImage(mTyreImg[0]);

            windowTab.lb_Q1.Content = "Q1:";
            windowTab.lb_Q1.ToolTip = "";
            windowTab.img_BestTimeTyreQ1.Source = GetCachedImage(mTyreImg[0]);

            windowTab.lb_Q2.Content = "Q2:";
            windowTab.lb_Q2.ToolTip = "";
            windowTab.img_BestTimeTyreQ2.Source = GetCachedImage(mTyreImg[0]);

            windowTab.lb_Q3.Content = "Q3:";
            windowTab.lb_Q3.ToolTip = "";
            windowTab.img_BestTimeTyreQ3.Source = GetCachedImage(mTyreImg[0]);

            windowTab.lb_Race.Content = "R:";
            windowTab.lb_Race.ToolTip = "";
            windowTab.img_BestTimeTyreR.Source = GetCachedImage(mTyreImg[0]);

            windowTab.lb_Race2.Content = "R2:";
            windowTab.lb_Race2.ToolTip = "";
            windowTab.img_BestTimeTyreR2.Source = GetCachedImage(mTyreImg[0]);

            // The group header shows this car's best lap of the current session, formatted by
            // timeFormat.
            windowTab.gr_SessionBest.Header = langOptionsTabWindowVehicleStatus[14, pLanguage] + "  " + timeFormat(m_car_data2[tempPlayerIndex].m_bestLapTime);

            // From here on, the sector comparisons read temp_bestS1R/S2R/S3R at the driver of
            // m_playerCarIndex, which can differ from the car shown when tempPlayerIndex is
            // another slot.
            tempDriverIndex = m_DriverId[m_playerCarIndex];

            if (m_sessionType >= 1)  // Practice and up
            {
                // P1
                if (m_bestLapP1[tempPlayerRaceNumber] > 0)
                {
                    // A recorded best lap shows its time, the position stored with it, and the
                    // image of the tyre it was set on. All of these lookups use
                    // tempPlayerRaceNumber as the index.
                    windowTab.lb_P1.Content = "P1: " + timeFormat(m_bestLapP1[tempPlayerRaceNumber]) + " (" + m_bestPositionP1[tempPlayerRaceNumber].ToString() + ")";
                    windowTab.img_BestTimeTyreP1.Source = GetCachedImage(mTyreImg[m_bestLapP1Tyre[tempPlayerRaceNumber]]);
                }
                else
                {
                    windowTab.lb_P1.Content = "P1: NO TIME";
                    windowTab.img_BestTimeTyreP1.Source = GetCachedImage(mTyreImg[0]);
                }

                windowTab.lb_P1.ToolTip = m_bestLapP1Overall;

                // The sector tooltip is built only when an overall description exists and S1 of
                // that best lap is positive. Each line reads "Sn: best / current (delta)", where
                // delta is the current sector best minus the stored one. With a stored S1 of 30000
                // and a current S1 of 30250, timeFormatDeltaW1 receives +250.
                if ((m_bestLapP1Overall != "No Info") && (m_bestLapP1S1 > 0))
                {
                    string temp_delta_S1 = "\nS1: " + timeFormatS(m_bestLapP1S1) + " / " + timeFormatS(temp_bestS1R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS1R[tempDriverIndex] - m_bestLapP1S1) + ")";
                    string temp_delta_S2 = "\nS2: " + timeFormatS(m_bestLapP1S2) + " / " + timeFormatS(temp_bestS2R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS2R[tempDriverIndex] - m_bestLapP1S2) + ")";
                    string temp_delta_S3 = "\nS3: " + timeFormatS(m_bestLapP1S3) + " / " + timeFormatS(temp_bestS3R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS3R[tempDriverIndex] - m_bestLapP1S3) + ")";
                    windowTab.lb_P1.ToolTip = m_bestLapP1Overall + "\n" + "Your best P1 vs current sector times:" + temp_delta_S1 + temp_delta_S2 + temp_delta_S3;
                }
                else
                {
                    windowTab.lb_P1.ToolTip = "NO INFO";
                }
            }
            // P2
            if (m_bestLapP2[tempPlayerRaceNumber] > 0)
            {
                // P2 and the rows after it are not inside the session-type check, so they are
                // refreshed in every session type.
                windowTab.lb_P2.Content = "P2: " + timeFormat(m_bestLapP2[tempPlayerRaceNumber]) + " (" + m_bestPositionP2[tempPlayerRaceNumber].ToString() + ")";
                windowTab.img_BestTimeTyreP2.Source = GetCachedImage(mTyreImg[m_bestLapP2Tyre[tempPlayerRaceNumber]]);
            }
            else
            {
                windowTab.lb_P2.Content = "P2: NO TIME";
                windowTab.img_BestTimeTyreP2.Source = GetCachedImage(mTyreImg[0]);
            }

            // The same pattern applies: a time with position and tyre image, or NO TIME, and then
            // a tooltip with the sector deltas when the overall text and S1 are available.
            windowTab.lb_P2.ToolTip = m_bestLapP2Overall;

            if ((m_bestLapP2Overall != "No Info") && (m_bestLapP2S1 > 0))
            {
                string temp_delta_S1 = "\nS1: " + timeFormatS(m_bestLapP2S1) + " / " + timeFormatS(temp_bestS1R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS1R[tempDriverIndex] - m_bestLapP2S1) + ")";
                string temp_delta_S2 = "\nS2: " + timeFormatS(m_bestLapP2S2) + " / " + timeFormatS(temp_bestS2R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS2R[tempDriverIndex] - m_bestLapP2S2) + ")";
                string temp_delta_S3 = "\nS3: " + timeFormatS(m_bestLapP2S3) + " / " + timeFormatS(temp_bestS3R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS3R[tempDriverIndex] - m_bestLapP2S3) + ")";
                windowTab.lb_P2.ToolTip = m_bestLapP2Overall + "\n" + "Your best P2 vs current sector times:" + temp_delta_S1 + temp_delta_S2 + temp_delta_S3;
            }
            else
            {
                windowTab.lb_P2.ToolTip = "NO INFO";
            }

            // P3
            if (m_bestLapP3[tempPlayerRaceNumber] > 0)
            {
                windowTab.lb_P3.Content = "P3: " + timeFormat(m_bestLapP3[tempPlayerRaceNumber]) + " (" + m_bestPositionP3[tempPlayerRaceNumber].ToString() + ")";
                windowTab.img_BestTimeTyreP3.Source = GetCachedImage(mTyreImg[m_bestLapP3Tyre[tempPlayerRaceNumber]]);
            }
            else
            {
                windowTab.lb_P3.Content = "P3: NO TIME";
                windowTab.img_BestTimeTyreP3.Source = GetCachedImage(mTyreImg[0]);
            }

            windowTab.lb_P3.ToolTip = m_bestLapP3Overall;

            if ((m_bestLapP3Overall != "No Info") && (m_bestLapP3S1 > 0))
            {
                string temp_delta_S1 = "\nS1: " + timeFormatS(m_bestLapP3S1) + " / " + timeFormatS(temp_bestS1R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS1R[tempDriverIndex] - m_bestLapP3S1) + ")";
                string temp_delta_S2 = "\nS2: " + timeFormatS(m_bestLapP3S2) + " / " + timeFormatS(temp_bestS2R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS2R[tempDriverIndex] - m_bestLapP3S2) + ")";
                string temp_delta_S3 = "\nS3: " + timeFormatS(m_bestLapP3S3) + " / " + timeFormatS(temp_bestS3R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS3R[tempDriverIndex] - m_bestLapP3S3) + ")";
                windowTab.lb_P3.ToolTip = m_bestLapP3Overall + "\n" + "Your best P3 vs current sector times:" + temp_delta_S1 + temp_delta_S2 + temp_delta_S3;
            }
            else
            {
                windowTab.lb_P3.ToolTip = "NO INFO";
            }

            // Q1
            if (m_bestLapQ1[tempPlayerRaceNumber] > 0)
            {
                // Qualifying rows repeat the practice layout with the Q1, Q2 and Q3 fields.
                windowTab.lb_Q1.Content = "Q1: " + timeFormat(m_bestLapQ1[tempPlayerRaceNumber]) + " (" + m_bestPositionQ1[tempPlayerRaceNumber].ToString() + ")";
                windowTab.img_BestTimeTyreQ1.Source = GetCachedImage(mTyreImg[m_bestLapQ1Tyre[tempPlayerRaceNumber]]);
            }
            else
            {
                windowTab.lb_Q1.Content = "Q1: NO TIME";
                windowTab.img_BestTimeTyreQ1.Source = GetCachedImage(mTyreImg[0]);
            }
            windowTab.lb_Q1.ToolTip = m_bestLapQ1Overall;

            tempDriverIndex = m_DriverId[m_playerCarIndex];
            if ((m_bestLapQ1Overall != "No Info") && (m_bestLapQ1S1 > 0))
            {
                string temp_delta_S1 = "\nS1: " + timeFormatS(m_bestLapQ1S1) + " / " + timeFormatS(temp_bestS1R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS1R[tempDriverIndex] - m_bestLapQ1S1) + ")";
                string temp_delta_S2 = "\nS2: " + timeFormatS(m_bestLapQ1S2) + " / " + timeFormatS(temp_bestS2R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS2R[tempDriverIndex] - m_bestLapQ1S2) + ")";
                string temp_delta_S3 = "\nS3: " + timeFormatS(m_bestLapQ1S3) + " / " + timeFormatS(temp_bestS3R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS3R[tempDriverIndex] - m_bestLapQ1S3) + ")";
                windowTab.lb_Q1.ToolTip = m_bestLapQ1Overall + "\n" + "Your best Q1 vs current sector times:" + temp_delta_S1 + temp_delta_S2 + temp_delta_S3;
            }
            else
            {
                windowTab.lb_Q1.ToolTip = "NO INFO";
            }
            // Q2
            if (m_bestLapQ2[tempPlayerRaceNumber] > 0)
            {
                windowTab.lb_Q2.Content = "Q2: " + timeFormat(m_bestLapQ2[tempPlayerRaceNumber]) + " (" + m_bestPositionQ2[tempPlayerRaceNumber].ToString() + ")";
                windowTab.img_BestTimeTyreQ2.Source = GetCachedImage(mTyreImg[m_bestLapQ2Tyre[tempPlayerRaceNumber]]);
            }
            else
            {
                windowTab.lb_Q2.Content = "Q2: NO TIME";
                windowTab.img_BestTimeTyreQ2.Source = GetCachedImage(mTyreImg[0]);
            }
            windowTab.lb_Q2.ToolTip = m_bestLapQ2Overall;

            if ((m_bestLapQ2Overall != "No Info") && (m_bestLapQ2S1 > 0))
            {
                string temp_delta_S1 = "\nS1: " + timeFormatS(m_bestLapQ2S1) + " / " + timeFormatS(temp_bestS1R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS1R[tempDriverIndex] - m_bestLapQ2S1) + ")";
                string temp_delta_S2 = "\nS2: " + timeFormatS(m_bestLapQ2S2) + " / " + timeFormatS(temp_bestS2R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS2R[tempDriverIndex] - m_bestLapQ2S2) + ")";
                string temp_delta_S3 = "\nS3: " + timeFormatS(m_bestLapQ2S3) + " / " + timeFormatS(temp_bestS3R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS3R[tempDriverIndex] - m_bestLapQ2S3) + ")";
                windowTab.lb_Q2.ToolTip = m_bestLapQ2Overall + "\n" + "Your best Q2 vs current sector times:" + temp_delta_S1 + temp_delta_S2 + temp_delta_S3;
            }
            else
            {
                windowTab.lb_Q2.ToolTip = "NO INFO";
            }
            
            // Q3
            if (m_bestLapQ3[tempPlayerRaceNumber] > 0)
            {
                windowTab.lb_Q3.Content = "Q3: " + timeFormat(m_bestLapQ3[tempPlayerRaceNumber]) + " (" + m_bestPositionQ3[tempPlayerRaceNumber].ToString() + ")";
                windowTab.img_BestTimeTyreQ3.Source = GetCachedImage(mTyreImg[m_bestLapQ3Tyre[tempPlayerRaceNumber]]);
            }
            else
            {
                windowTab.lb_Q3.Content = "Q3: NO TIME";
                windowTab.img_BestTimeTyreQ3.Source = GetCachedImage(mTyreImg[0]);
            }
            windowTab.lb_Q3.ToolTip = m_bestLapQ3Overall;

            if ((m_bestLapQ3Overall != "No Info") && (m_bestLapQ3S1 > 0))
            {
                string temp_delta_S1 = "\nS1: " + timeFormatS(m_bestLapQ3S1) + " / " + timeFormatS(temp_bestS1R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS1R[tempDriverIndex] - m_bestLapQ3S1) + ")";
                string temp_delta_S2 = "\nS2: " + timeFormatS(m_bestLapQ3S2) + " / " + timeFormatS(temp_bestS2R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS2R[tempDriverIndex] - m_bestLapQ3S2) + ")";
                string temp_delta_S3 = "\nS3: " + timeFormatS(m_bestLapQ3S3) + " / " + timeFormatS(temp_bestS3R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS3R[tempDriverIndex] - m_bestLapQ3S3) + ")";
                windowTab.lb_Q3.ToolTip = m_bestLapQ3Overall + "\n" + "Your best Q3 vs current sector times:" + temp_delta_S1 + temp_delta_S2 + temp_delta_S3;
            }
            else
            {
                windowTab.lb_Q3.ToolTip = "NO INFO";
            }


            // R
            if (m_bestLapR[tempPlayerRaceNumber] > 0)
            {
                // Race rows use the same layout. Their tooltip condition tests the overall string
                // against an empty string instead of "No Info".
                windowTab.lb_Race.Content = "R: " + timeFormat(m_bestLapR[tempPlayerRaceNumber]) + " (" + m_bestPositionR[tempPlayerRaceNumber].ToString() + ")";
                windowTab.img_BestTimeTyreR.Source = GetCachedImage(mTyreImg[m_bestLapRTyre[tempPlayerRaceNumber]]);
            }
            else
            {
                windowTab.lb_Race.Content = "R: NO TIME";
                windowTab.img_BestTimeTyreR.Source = GetCachedImage(mTyreImg[0]);
            }
            windowTab.lb_Race.ToolTip = m_bestLapROverall;

            if ((m_bestLapROverall != "") && (m_bestLapRS1 > 0))
            {
                string temp_delta_S1 = "\nS1: " + timeFormatS(m_bestLapRS1) + " / " + timeFormatS(temp_bestS1R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS1R[tempDriverIndex] - m_bestLapRS1) + ")";
                string temp_delta_S2 = "\nS2: " + timeFormatS(m_bestLapRS2) + " / " + timeFormatS(temp_bestS2R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS2R[tempDriverIndex] - m_bestLapRS2) + ")";
                string temp_delta_S3 = "\nS3: " + timeFormatS(m_bestLapRS3) + " / " + timeFormatS(temp_bestS3R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS3R[tempDriverIndex] - m_bestLapRS3) + ")";
                windowTab.lb_Race.ToolTip = m_bestLapROverall + "\n" + "Your best Race vs current sector times:" + temp_delta_S1 + temp_delta_S2 + temp_delta_S3;
            }
            else
            {
                windowTab.lb_Race.ToolTip = "NO INFO";
            }


            // R2
            if (m_bestLapR2[tempPlayerRaceNumber] > 0)
            {
                // The second race row reads the R2 fields but otherwise matches the race row.
                windowTab.lb_Race2.Content = "R2: " + timeFormat(m_bestLapR2[tempPlayerRaceNumber]) + " (" + m_bestPositionR2[tempPlayerRaceNumber].ToString() + ")";
                windowTab.img_BestTimeTyreR2.Source = GetCachedImage(mTyreImg[m_bestLapR2Tyre[tempPlayerRaceNumber]]);
            }
            else
            {
                windowTab.lb_Race2.Content = "R: NO TIME";
                windowTab.img_BestTimeTyreR2.Source = GetCachedImage(mTyreImg[0]);
            }
            windowTab.lb_Race2.ToolTip = m_bestLapR2Overall;

            if ((m_bestLapR2Overall != "") && (m_bestLapR2S1 > 0))
            {
                string temp_delta_S1 = "\nS1: " + timeFormatS(m_bestLapR2S1) + " / " + timeFormatS(temp_bestS1R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS1R[tempDriverIndex] - m_bestLapR2S1) + ")";
                string temp_delta_S2 = "\nS2: " + timeFormatS(m_bestLapR2S2) + " / " + timeFormatS(temp_bestS2R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS2R[tempDriverIndex] - m_bestLapR2S2) + ")";
                string temp_delta_S3 = "\nS3: " + timeFormatS(m_bestLapR2S3) + " / " + timeFormatS(temp_bestS3R[tempDriverIndex]) + " (" + timeFormatDeltaW1(temp_bestS3R[tempDriverIndex] - m_bestLapR2S3) + ")";
                windowTab.lb_Race2.ToolTip = m_bestLapR2Overall + "\n" + "Your best Race2 vs current sector times:" + temp_delta_S1 + temp_delta_S2 + temp_delta_S3;
            }
            else
            {
                windowTab.lb_Race2.ToolTip = "NO INFO";
            }
            #endregion

            // Top speed is shown in kph when pSpeed equals 1. Any other setting multiplies it by
            // mph_factor and labels it mph.
            if (pSpeed == 1)
            {
                windowTab.lb_topSpeed.Content = langOptionsTabWindowVehicleStatus[37, pLanguage] + " " + m_car_data6[tempPlayerIndex].top_speed.ToString("0.0") + " kph";
            }
            else
            {
                windowTab.lb_topSpeed.Content = langOptionsTabWindowVehicleStatus[37, pLanguage] + " " + (m_car_data6[tempPlayerIndex].top_speed * mph_factor).ToString("0.0") + " mph";
            }

            // driver info
            windowTab.gr_DriverInfo.Header = langOptionsTabWindowVehicleStatus[13, pLanguage] + " " + driverName[m_DriverId[tempPlayerIndex]];
            // The team name goes through two lookups: the car slot gives an index through
            // m_driverIdAbr, that index gives a team id through m_teamID, and the id selects
            // column 0 of mTeam.
            windowTab.lb_DriverTeam.Content = langOptionsTabWindowVehicleStatus[41, pLanguage] + "  " + mTeam[m_teamID[m_driverIdAbr[tempPlayerIndex]], 0];

            windowTab.lb_DriverRaceNumber.Content = langOptionsTabWindowVehicleStatus[42, pLanguage] + "  " + m_car_data4[tempPlayerIndex].m_raceNumber.ToString();

            windowTab.lb_DriverAI.Content = langOptionsTabWindowVehicleStatus[43, pLanguage] + "  " + m_car_data4[tempPlayerIndex].m_aiControlled.ToString();

            // The result status enum value indexes mResultStatus, so each status value needs a
            // text entry there.
            windowTab.lb_DriverStatus.Content = langOptionsTabWindowVehicleStatus[44, pLanguage] + "  " + mResultStatus[(int)m_car_data2[tempPlayerIndex].m_resultStatus];

            // Pit stops, warnings and penalties are printed as raw counts from the lap data.
            windowTab.lb_DriverStops.Content = langOptionsTabWindowVehicleStatus[45, pLanguage] + "  " + m_car_data2[tempPlayerIndex].m_numPitStops.ToString();

            windowTab.lb_DriverWarnings.Content = langOptionsTabWindowVehicleStatus[46, pLanguage] + "  " + m_car_data2[tempPlayerIndex].m_driverWarnings.ToString();

            windowTab.lb_DriverPenalty.Content = langOptionsTabWindowVehicleStatus[47, pLanguage] + "  " + m_car_data2[tempPlayerIndex].m_penalties.ToString();

            windowTab.lb_DriverPublic.Content = langOptionsTabWindowVehicleStatus[PitStopSimulationPlayerIndex, pLanguage] + "  " + m_car_data4[tempPlayerIndex].m_yourTelemetry.ToString();

            // Average inner tyre temp per lap
            windowTab.lb_FLAvg.Content = m_car_data6[tempPlayerIndex].m_tyresInnerTemp3CurrLap.ToString("###");
            // The "###" format prints no digits for zero, so a wheel without a current-lap average
            // shows an empty label instead of 0.
            windowTab.lb_FRAvg.Content = m_car_data6[tempPlayerIndex].m_tyresInnerTemp4CurrLap.ToString("###");
            windowTab.lb_RLAvg.Content = m_car_data6[tempPlayerIndex].m_tyresInnerTemp1CurrLap.ToString("###");
            windowTab.lb_RRAvg.Content = m_car_data6[tempPlayerIndex].m_tyresInnerTemp2CurrLap.ToString("###");

            // Tyre temp indicators
            if (m_car_data7[tempPlayerIndex].m_tyreVisualCompound >= 0)
            {
                // Temp gauges
                windowTab.rec_lb_TyreTempFL.Fill = new SolidColorBrush(GetColorForValueTyreTemp(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature3, mTyreCompoundThresMin[m_car_data7[tempPlayerIndex].m_actualTyreCompound], mTyreCompoundThresMax[m_car_data7[tempPlayerIndex].m_actualTyreCompound]));
                // The tyre temperature gauges use the same compound-threshold colour rule as the
                // inner-temperature icons, with the same wheel mapping.
                windowTab.rec_lb_TyreTempFR.Fill = new SolidColorBrush(GetColorForValueTyreTemp(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature4, mTyreCompoundThresMin[m_car_data7[tempPlayerIndex].m_actualTyreCompound], mTyreCompoundThresMax[m_car_data7[tempPlayerIndex].m_actualTyreCompound]));
                windowTab.rec_lb_TyreTempRL.Fill = new SolidColorBrush(GetColorForValueTyreTemp(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature1, mTyreCompoundThresMin[m_car_data7[tempPlayerIndex].m_actualTyreCompound], mTyreCompoundThresMax[m_car_data7[tempPlayerIndex].m_actualTyreCompound]));
                windowTab.rec_lb_TyreTempRR.Fill = new SolidColorBrush(GetColorForValueTyreTemp(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature2, mTyreCompoundThresMin[m_car_data7[tempPlayerIndex].m_actualTyreCompound], mTyreCompoundThresMax[m_car_data7[tempPlayerIndex].m_actualTyreCompound]));
            }

            if (triggerChart)
            {
                #region "tyre wear graph"
                // Both axes start from sentinel values. The wear minimum starts at 12 and the
                // maximum at 0, and the temperature minimum starts at 150 and the maximum at 0.
                // When the loop finds no usable lap, the minimum keeps its sentinel, and the
                // checks after the loop leave the axes unchanged.
                double settingMinValue = 12;
                double settingMaxValue = 0;
                double tempThresMin = 150;
                double tempThresMax = 0;
                // Clear records
                if (windowTab.SeriesCollectionTyreWear[0].Values.Count > 0)
                {
                    // All six wear series and all four temperature series are emptied before the
                    // loop, so each rebuild plots the full lap history from lap 1 without
                    // duplicating points.
                    windowTab.SeriesCollectionTyreWear[0].Values.Clear();
                }
                if (windowTab.SeriesCollectionTyreWear[1].Values.Count > 0)
                {
                    windowTab.SeriesCollectionTyreWear[1].Values.Clear();
                }
                if (windowTab.SeriesCollectionTyreWear[2].Values.Count > 0)
                {
                    windowTab.SeriesCollectionTyreWear[2].Values.Clear();
                }
                if (windowTab.SeriesCollectionTyreWear[3].Values.Count > 0)
                {
                    windowTab.SeriesCollectionTyreWear[3].Values.Clear();
                }
                if (windowTab.SeriesCollectionTyreWear[4].Values.Count > 0)
                {
                    windowTab.SeriesCollectionTyreWear[4].Values.Clear();
                }
                if (windowTab.SeriesCollectionTyreWear[5].Values.Count > 0)
                {
                    windowTab.SeriesCollectionTyreWear[5].Values.Clear();
                }
                if (windowTab.SeriesCollectionTyreTemp[0].Values.Count > 0)
                {
                    windowTab.SeriesCollectionTyreTemp[0].Values.Clear();
                }

                if (windowTab.SeriesCollectionTyreTemp[1].Values.Count > 0)
                {
                    windowTab.SeriesCollectionTyreTemp[1].Values.Clear();
                }
                if (windowTab.SeriesCollectionTyreTemp[2].Values.Count > 0)
                {
                    windowTab.SeriesCollectionTyreTemp[2].Values.Clear();
                }
                if (windowTab.SeriesCollectionTyreTemp[3].Values.Count > 0)
                {
                    windowTab.SeriesCollectionTyreTemp[3].Values.Clear();
                }
                int tempLoopDriverIndex = m_DriverId[tempPlayerIndex];
                // Laps are read from column 1 up to and including data_lap for this driver, so
                // column 0 never appears on the charts.
                for (int i = 1; i <= data_lap[tempLoopDriverIndex]; i++)
                {
                    // A lap is plotted only when all four wheel temperatures are positive. The
                    // four series then stay the same length and aligned lap by lap, and the axis
                    // range covers the lowest and highest of the four wheels.
                    if ((data_tyreTemp0[tempLoopDriverIndex, i] > 0) && (data_tyreTemp1[tempLoopDriverIndex, i] > 0) && (data_tyreTemp2[tempLoopDriverIndex, i] > 0) && (data_tyreTemp3[tempLoopDriverIndex, i] > 0))
                    {
                        // Max temp
                        if (data_tyreTemp0[tempLoopDriverIndex, i] > tempThresMax)
                        {
                            tempThresMax = data_tyreTemp0[tempLoopDriverIndex, i];
                        }
                        if (data_tyreTemp0[tempLoopDriverIndex, i] < tempThresMin)
                        {
                            tempThresMin = data_tyreTemp0[tempLoopDriverIndex, i];
                        }
                        if (data_tyreTemp1[tempLoopDriverIndex, i] > tempThresMax)
                        {
                            tempThresMax = data_tyreTemp1[tempLoopDriverIndex, i];
                        }
                        if (data_tyreTemp1[tempLoopDriverIndex, i] < tempThresMin)
                        {
                            tempThresMin = data_tyreTemp1[tempLoopDriverIndex, i];
                        }
                        if (data_tyreTemp2[tempLoopDriverIndex, i] > tempThresMax)
                        {
                            tempThresMax = data_tyreTemp2[tempLoopDriverIndex, i];
                        }
                        if (data_tyreTemp2[tempLoopDriverIndex, i] < tempThresMin)
                        {
                            tempThresMin = data_tyreTemp2[tempLoopDriverIndex, i];
                        }
                        if (data_tyreTemp3[tempLoopDriverIndex, i] > tempThresMax)
                        {
                            tempThresMax = data_tyreTemp3[tempLoopDriverIndex, i];
                        }
                        if (data_tyreTemp3[tempLoopDriverIndex, i] < tempThresMin)
                        {
                            tempThresMin = data_tyreTemp3[tempLoopDriverIndex, i];
                        }

                        windowTab.SeriesCollectionTyreTemp[0].Values.Add(data_tyreTemp0[tempLoopDriverIndex, i]);
                        windowTab.SeriesCollectionTyreTemp[1].Values.Add(data_tyreTemp1[tempLoopDriverIndex, i]);
                        windowTab.SeriesCollectionTyreTemp[2].Values.Add(data_tyreTemp2[tempLoopDriverIndex, i]);
                        windowTab.SeriesCollectionTyreTemp[3].Values.Add(data_tyreTemp3[tempLoopDriverIndex, i]);
                    }

                    // Only laps with a positive wear delta count toward the axis range and the
                    // series. A lap with an unlisted tyre value still widens the range but is not
                    // plotted in any series.
                    if (data_tyresWearDelta[tempLoopDriverIndex, i] > 0)
                    {
                        if (data_tyresWearDelta[tempLoopDriverIndex, i] > settingMaxValue)
                        {
                            settingMaxValue = data_tyresWearDelta[tempLoopDriverIndex, i];
                        }
                        if (data_tyresWearDelta[tempLoopDriverIndex, i] < settingMinValue)
                        {
                            settingMinValue = data_tyresWearDelta[tempLoopDriverIndex, i];
                        }

                        // Each compound series takes the listed tyre values.
                        if ((data_tyres[tempLoopDriverIndex, i] == 18) || (data_tyres[tempLoopDriverIndex, i] == 22)) // SuperSoft
                        {
                            windowTab.SeriesCollectionTyreWear[0].Values.Add(data_tyresWearDelta[tempLoopDriverIndex, i]);
                        }
                        if ((data_tyres[tempLoopDriverIndex, i] == 17) || (data_tyres[tempLoopDriverIndex, i] == 21))  // soft
                        {
                            windowTab.SeriesCollectionTyreWear[1].Values.Add(data_tyresWearDelta[tempLoopDriverIndex, i]);
                        }
                        if ((data_tyres[tempLoopDriverIndex, i] == 16) || (data_tyres[tempLoopDriverIndex, i] == 20))  // medium
                        {
                            windowTab.SeriesCollectionTyreWear[2].Values.Add(data_tyresWearDelta[tempLoopDriverIndex, i]);
                        }
                        if (data_tyres[tempLoopDriverIndex, i] == 7) // inter
                        {
                            windowTab.SeriesCollectionTyreWear[4].Values.Add(data_tyresWearDelta[tempLoopDriverIndex, i]);
                        }
                        if ((data_tyres[tempLoopDriverIndex, i] == 8) || (data_tyres[tempLoopDriverIndex, i] == 15))  // wet
                        {
                            windowTab.SeriesCollectionTyreWear[5].Values.Add(data_tyresWearDelta[tempLoopDriverIndex, i]);
                        }
                        if (data_tyres[tempLoopDriverIndex, i] == 19) // hard
                        {
                            windowTab.SeriesCollectionTyreWear[3].Values.Add(data_tyresWearDelta[tempLoopDriverIndex, i]);
                        }
                    }
                }

                if (settingMinValue != 12)
                {
                    // The wear axis is padded by 0.5 on each side, so deltas from 1.2 to 3.4 give
                    // an axis from 0.7 to 3.9.
                    windowTab.myChartTyreWear.AxisY[0].MinValue = settingMinValue - 0.5;
                    windowTab.myChartTyreWear.AxisY[0].MaxValue = settingMaxValue + 0.5;
                }

                // The shaded band starts at the minimum threshold of the player car's current
                // compound and is as wide as max minus min. Thresholds of 90 and 110 give a band
                // from 90 spanning 20.
                windowTab.myChartTyreTemp.AxisY[0].Sections[0].Value = mTyreCompoundThresMin[m_car_data7[m_playerCarIndex].m_actualTyreCompound];
                windowTab.myChartTyreTemp.AxisY[0].Sections[0].SectionWidth = ((double)mTyreCompoundThresMax[m_car_data7[m_playerCarIndex].m_actualTyreCompound] - mTyreCompoundThresMin[m_car_data7[m_playerCarIndex].m_actualTyreCompound]);
                if (tempThresMin != 150)
                {
                    // The temperature axis is padded by 10 on each side of the plotted range, so
                    // readings from 85 to 105 give an axis from 75 to 115.
                    windowTab.myChartTyreTemp.AxisY[0].MinValue = tempThresMin - 10;
                    windowTab.myChartTyreTemp.AxisY[0].MaxValue = tempThresMax + 10;
                }

                // The lap count is read at tempPlayerIndex. Under 25 laps the temperature chart
                // labels every lap, and from 25 it labels every fifth. The wear chart labels every
                // lap.
                if (data_lap[tempPlayerIndex] < 25)
                {
                    windowTab.myChartTyreTemp.AxisX[0].Separator = new LiveCharts.Wpf.Separator { Step = 1 };
                }
                else
                {
                    windowTab.myChartTyreTemp.AxisX[0].Separator = new LiveCharts.Wpf.Separator { Step = 5 };
                }
                windowTab.myChartTyreWear.AxisX[0].Separator = new LiveCharts.Wpf.Separator { Step = 1 };

                // Both charts are redrawn with restartView set, so their views reset to the new
                // ranges.
                windowTab.myChartTyreTemp.Update(true, false);
                windowTab.myChartFuel.Update(true, false);

                // Clearing the flag makes the rebuild a one-shot action: the next calls skip this
                // block until triggerChart is set true again.
                triggerChart = false;
                #endregion
            }
        }


    }
}
