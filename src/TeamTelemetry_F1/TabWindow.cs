/*
 * Refreshes the race-preparation tab from state held in static `MainWindow` fields. When weather
 * data is available, it rebuilds two forecast charts from the same 64-slot forecast sample array.
 * The first chart is the main race and the second is the second race or sprint, and each gets up
 * to nine weather icons spaced along it. It then positions the race-control marker rectangles and
 * writes the session-length label. If the database option is on, it reuses MainWindow's shared
 * SQLite command and reader for two queries on the Career table: one averages fuel use and tyre
 * wear over past race sessions at this track and formula, the other averages fuel use for the
 * current weekend.
 */
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using LiveCharts.Wpf.Charts.Base;
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;


namespace TeamTelemetry_F1
{
    /// <summary>
    /// Interaction logic for TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Takes no arguments: every input is a static `MainWindow` field and every result is
        /// written to this window's controls. Because it sets WPF control properties, it has to run
        /// on the window's dispatcher thread.
        /// </summary>
        public void UpdateRacePrep()
        {
            // Helper to safely read double from IDataRecord (e.g., System.Data.SQLite.SQLiteDataReader)
            static double D(System.Data.IDataRecord rec, int col) =>
                rec.FieldCount > col && !rec.IsDBNull(col) ? rec.GetDouble(col) : 0.0;


            // When no weather data is available the whole chart block is skipped, so the charts
            // and icons keep whatever the previous call drew.
            if (MainWindow.weatherAvailable == true)
            {
                //Charts initialisiert

                //1.Wetterchart
                if (SeriesCollectionRacePrepWeatherInfo1[0].Values.Count > 0)
                {
                    // The scan loops below only append values, so each series is emptied first;
                    // otherwise every refresh would add more points after the old ones.
                    SeriesCollectionRacePrepWeatherInfo1[0].Values.Clear();
                }
                // Series index 0 holds track temperature and index 1 holds air temperature,
                // matching the two `Add` calls in the main-race scan loop.
                if (SeriesCollectionRacePrepWeatherInfo1[1].Values.Count > 0)
                {
                    SeriesCollectionRacePrepWeatherInfo1[1].Values.Clear();
                }
                // The second chart of each pair has a single series of rain percentages.
                if (SeriesCollectionRacePrepWeatherInfo2[0].Values.Count > 0)
                {
                    SeriesCollectionRacePrepWeatherInfo2[0].Values.Clear();
                }

                //2.Wetterchart
                if (SeriesCollectionRace2PrepWeatherInfo1[0].Values.Count > 0)
                {
                    // The same three series are cleared for the second-race or sprint chart pair.
                    SeriesCollectionRace2PrepWeatherInfo1[0].Values.Clear();
                }
                if (SeriesCollectionRace2PrepWeatherInfo1[1].Values.Count > 0)
                {
                    SeriesCollectionRace2PrepWeatherInfo1[1].Values.Clear();
                }
                if (SeriesCollectionRace2PrepWeatherInfo2[0].Values.Count > 0)
                {
                    SeriesCollectionRace2PrepWeatherInfo2[0].Values.Clear();
                }

                //Chart Lables
                if (MainWindow.sprintRace == true)
                {

                    // On sprint weekends the first box gets text entry 21 and the second box
                    // reuses entry 0, the caption the first box gets otherwise.
                    MainWindow.windowTab.gr_WeatherInfo.Header = MainWindow.langOptionsTabWindowRacePrep[21, MainWindow.pLanguage];
                    MainWindow.windowTab.gb_Weather2Info.Header = MainWindow.langOptionsTabWindowRacePrep[0, MainWindow.pLanguage];
                }
                else
                {

                    string weatherLabel = MainWindow.langOptionsTabWindowRacePrep[0, MainWindow.pLanguage] + " (";
                    // The caption becomes entry 0 plus an accuracy text in brackets: an accuracy
                    // of 0 selects entry 7, and any other value selects entry 8.
                    if (MainWindow.m_forecastAccuracy == 0)
                    {
                        weatherLabel = weatherLabel + MainWindow.langOptionsGeneralmWeather[7, MainWindow.pLanguage] + ")";
                    }
                    else
                    {
                        weatherLabel = weatherLabel + MainWindow.langOptionsGeneralmWeather[8, MainWindow.pLanguage] + ")";
                    }

                    MainWindow.windowTab.gr_WeatherInfo.Header = weatherLabel;
                    MainWindow.windowTab.gb_Weather2Info.Header = MainWindow.langOptionsTabWindowRacePrep[1, MainWindow.pLanguage];
                }

                //Scan Main Race Forecast
                int n = 0;
                // Walks all 64 slots but only takes samples whose session type is 15. Once nine
                // are plotted, `n < 9` fails and later matching samples are skipped.
                for (int n1 = 0; n1 < 64; n1++)
                {
                    if (MainWindow.m_weatherForecastSample[n1].m_sessionType == 15) //Race
                    {
                        if (n < 9)
                        {
                            SeriesCollectionRacePrepWeatherInfo1[0].Values.Add(MainWindow.TempValOnly(MainWindow.m_weatherForecastSample[n1].m_trackTemperature, MainWindow.pTemp));
                            SeriesCollectionRacePrepWeatherInfo1[1].Values.Add(MainWindow.TempValOnly(MainWindow.m_weatherForecastSample[n1].m_airTemperature, MainWindow.pTemp));
                            SeriesCollectionRacePrepWeatherInfo2[0].Values.Add((double)MainWindow.m_weatherForecastSample[n1].m_rainPercentage);
                            // `n` is at most 8 when used as an index here, so `LabelsX` needs at
                            // least nine entries.
                            LabelsX[n] = MainWindow.m_weatherForecastSample[n1].m_timeOffset.ToString();
                            n++;
                            // After the loop, `n` is the number of plotted main-race points, from
                            // 0 to 9, and it sets the icon spacing below.
                            if (n >= 9)
                            {
                                n = 9;
                            }
                        }
                    }
                }
                int n7 = 0;
                // All nine icons are hidden first so that slots with no sample this time stay
                // invisible; only the filled slots are turned white in the switch below.
                iconRaceWeather0.Foreground = Brushes.Transparent;
                iconRaceWeather1.Foreground = Brushes.Transparent;
                iconRaceWeather2.Foreground = Brushes.Transparent;
                iconRaceWeather3.Foreground = Brushes.Transparent;
                iconRaceWeather4.Foreground = Brushes.Transparent;
                iconRaceWeather5.Foreground = Brushes.Transparent;
                iconRaceWeather6.Foreground = Brushes.Transparent;
                iconRaceWeather7.Foreground = Brushes.Transparent;
                iconRaceWeather8.Foreground = Brushes.Transparent;

                // Icons start 30 from the left and 410 from the top. The 620-unit width is divided
                // into `n - 1` gaps.
                double R_Weather_Left = 30;
                double R_Weather_Top = 410;
                double R_Weather_Right = 620;
                if (n > 1)
                {
                    // This is integer division, because both operands are int. For `n` = 9 it
                    // gives 620 / 8 = 77, not 77.5. With 0 or 1 points the spacing stays 620, and
                    // only icon 0 can be placed, at x = 30.
                    R_Weather_Right = 620 / (n - 1);
                }
                //loop only race forecast ...
                for (int n1 = 0; n1 < 64; n1++)
                {
                    // Uses the same session-type filter and slot order as the scan loop, so icon k
                    // lines up with chart point k.
                    if (MainWindow.m_weatherForecastSample[n1].m_sessionType == 15)
                    {
                        // `n7` counts every type-15 sample, not only the first nine; values of 9
                        // or more match no case, so extra samples place no icon.
                        switch (n7)
                        {
                            case 0:
                                iconRaceWeather0.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[n1].m_weather);
                                // `n - (n - n7)` equals `n7`, so icon k sits at 30 + k * spacing.
                                // With nine points, icon 3 lands at 30 + 3 * 77 = 261.
                                iconRaceWeather0.Margin = new Thickness(R_Weather_Left + (R_Weather_Right * (n - (n - n7))), R_Weather_Top, 0, 0);
                                // White makes the icon visible again after the transparent reset
                                // above.
                                iconRaceWeather0.Foreground = Brushes.White;
                                break;
                            case 1:
                                iconRaceWeather1.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[n1].m_weather);
                                iconRaceWeather1.Margin = new Thickness(R_Weather_Left + (R_Weather_Right * (n - (n - n7))), R_Weather_Top, 0, 0);
                                iconRaceWeather1.Foreground = Brushes.White;
                                break;
                            case 2:
                                iconRaceWeather2.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[n1].m_weather);
                                iconRaceWeather2.Margin = new Thickness(R_Weather_Left + (R_Weather_Right * (n - (n - n7))), R_Weather_Top, 0, 0);
                                iconRaceWeather2.Foreground = Brushes.White;
                                break;
                            case 3:
                                iconRaceWeather3.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[n1].m_weather);
                                iconRaceWeather3.Margin = new Thickness(R_Weather_Left + (R_Weather_Right * (n - (n - n7))), R_Weather_Top, 0, 0);
                                iconRaceWeather3.Foreground = Brushes.White;
                                break;
                            case 4:
                                iconRaceWeather4.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[n1].m_weather);
                                iconRaceWeather4.Margin = new Thickness(R_Weather_Left + (R_Weather_Right * (n - (n - n7))), R_Weather_Top, 0, 0);
                                iconRaceWeather4.Foreground = Brushes.White;
                                break;
                            case 5:
                                iconRaceWeather5.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[n1].m_weather);
                                iconRaceWeather5.Margin = new Thickness(R_Weather_Left + (R_Weather_Right * (n - (n - n7))), R_Weather_Top, 0, 0);
                                iconRaceWeather5.Foreground = Brushes.White;
                                break;
                            case 6:
                                iconRaceWeather6.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[n1].m_weather);
                                iconRaceWeather6.Margin = new Thickness(R_Weather_Left + (R_Weather_Right * (n - (n - n7))), R_Weather_Top, 0, 0);
                                iconRaceWeather6.Foreground = Brushes.White;
                                break;
                            case 7:
                                iconRaceWeather7.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[n1].m_weather);
                                iconRaceWeather7.Margin = new Thickness(R_Weather_Left + (R_Weather_Right * (n - (n - n7))), R_Weather_Top, 0, 0);
                                iconRaceWeather7.Foreground = Brushes.White;
                                break;
                            case 8:
                                iconRaceWeather8.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[n1].m_weather);
                                iconRaceWeather8.Margin = new Thickness(R_Weather_Left + (R_Weather_Right * (n - (n - n7))), R_Weather_Top, 0, 0);
                                iconRaceWeather8.Foreground = Brushes.White;
                                break;

                        }
                        n7++;
                    }
                }


                //Update View
                myRacePrepWeatherInfo1.Update();
                // Redraws the main-race charts with the new values.
                myRacePrepWeatherInfo2.Update();
                // The temperature axis title adds the unit from `TempUnit(pTemp)`, the same
                // `pTemp` that `TempValOnly` used to convert the plotted values. The rain axis is
                // a percentage.
                myRacePrepWeatherInfo1.AxisY[0].Title = MainWindow.langOptionsGeneralmWeather[9, MainWindow.pLanguage] + " " + MainWindow.TempUnit(MainWindow.pTemp);
                myRacePrepWeatherInfo2.AxisY[0].Title = MainWindow.langOptionsTabWindowVehicleStatus[6, MainWindow.pLanguage] + " %";


                // The second chart pair gets the same axis titles as the main-race pair.
                myRace2PrepWeatherInfo1.AxisY[0].Title = MainWindow.langOptionsGeneralmWeather[9, MainWindow.pLanguage] + " " + MainWindow.TempUnit(MainWindow.pTemp);
                myRace2PrepWeatherInfo2.AxisY[0].Title = MainWindow.langOptionsTabWindowVehicleStatus[6, MainWindow.pLanguage] + " %";


                //Scan Race2 / Sprint Forecast
                int n2 = 0;
                // Session types 16 and 17 both feed the second chart pair, with the same
                // nine-sample cap as the main-race scan.
                for (int n1 = 0; n1 < 64; n1++)
                {
                    if (MainWindow.m_weatherForecastSample[n1].m_sessionType == 16 || MainWindow.m_weatherForecastSample[n1].m_sessionType == 17) //Race2 / Sprint
                    {
                        if (n2 < 9)
                        {
                            SeriesCollectionRace2PrepWeatherInfo1[0].Values.Add(MainWindow.TempValOnly(MainWindow.m_weatherForecastSample[n1].m_trackTemperature, MainWindow.pTemp));
                            SeriesCollectionRace2PrepWeatherInfo1[1].Values.Add(MainWindow.TempValOnly(MainWindow.m_weatherForecastSample[n1].m_airTemperature, MainWindow.pTemp));
                            SeriesCollectionRace2PrepWeatherInfo2[0].Values.Add((double)MainWindow.m_weatherForecastSample[n1].m_rainPercentage);
                            // `n2` is at most 8 here, the same index range as the main-race
                            // labels.
                            LabelsX[n2] = MainWindow.m_weatherForecastSample[n1].m_timeOffset.ToString();
                            n2++;
                            if (n2 >= 9)
                            {
                                n2 = 9;
                            }
                        }
                    }
                }
                // Hides all nine second-chart icons before the placement loop turns the filled
                // ones white.
                iconRace2Weather0.Foreground = Brushes.Transparent;
                iconRace2Weather1.Foreground = Brushes.Transparent;
                iconRace2Weather2.Foreground = Brushes.Transparent;
                iconRace2Weather3.Foreground = Brushes.Transparent;
                iconRace2Weather4.Foreground = Brushes.Transparent;
                iconRace2Weather5.Foreground = Brushes.Transparent;
                iconRace2Weather6.Foreground = Brushes.Transparent;
                iconRace2Weather7.Foreground = Brushes.Transparent;
                iconRace2Weather8.Foreground = Brushes.Transparent;

                // Resets the icon counter and spacing. `R_Weather_Top` keeps the 410 set for the
                // first chart.
                n7 = 0;
                R_Weather_Left = 30;
                R_Weather_Right = 620;
                if (n2 > 1)
                {
                    // Same integer spacing as above, now based on the number of second-race
                    // points.
                    R_Weather_Right = 620 / (n2 - 1);
                }
                //loop only Race2 / Sprint  forecast ...
                for (int n1 = 0; n1 < 64; n1++)
                {
                    // Must match the filter of the scan loop at 197 so the icons line up with the
                    // plotted points.
                    if (MainWindow.m_weatherForecastSample[n1].m_sessionType == 16 || MainWindow.m_weatherForecastSample[n1].m_sessionType == 17)
                    {
                        switch (n7)
                        {
                            case 0:
                                iconRace2Weather0.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[n1].m_weather);
                                // Icon k again sits at 30 + k * spacing, because `n2 - (n2 - n7)`
                                // equals `n7`.
                                iconRace2Weather0.Margin = new Thickness(R_Weather_Left + (R_Weather_Right * (n2 - (n2 - n7))), R_Weather_Top, 0, 0);
                                iconRace2Weather0.Foreground = Brushes.White;
                                break;
                            case 1:
                                iconRace2Weather1.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[n1].m_weather);
                                iconRace2Weather1.Margin = new Thickness(R_Weather_Left + (R_Weather_Right * (n2 - (n2 - n7))), R_Weather_Top, 0, 0);
                                iconRace2Weather1.Foreground = Brushes.White;
                                break;
                            case 2:
                                iconRace2Weather2.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[n1].m_weather);
                                iconRace2Weather2.Margin = new Thickness(R_Weather_Left + (R_Weather_Right * (n2 - (n2 - n7))), R_Weather_Top, 0, 0);
                                iconRace2Weather2.Foreground = Brushes.White;
                                break;
                            case 3:
                                iconRace2Weather3.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[n1].m_weather);
                                iconRace2Weather3.Margin = new Thickness(R_Weather_Left + (R_Weather_Right * (n2 - (n2 - n7))), R_Weather_Top, 0, 0);
                                iconRace2Weather3.Foreground = Brushes.White;
                                break;
                            case 4:
                                iconRace2Weather4.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[n1].m_weather);
                                iconRace2Weather4.Margin = new Thickness(R_Weather_Left + (R_Weather_Right * (n2 - (n2 - n7))), R_Weather_Top, 0, 0);
                                iconRace2Weather4.Foreground = Brushes.White;
                                break;
                            case 5:
                                iconRace2Weather5.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[n1].m_weather);
                                iconRace2Weather5.Margin = new Thickness(R_Weather_Left + (R_Weather_Right * (n2 - (n2 - n7))), R_Weather_Top, 0, 0);
                                iconRace2Weather5.Foreground = Brushes.White;
                                break;
                            case 6:
                                iconRace2Weather6.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[n1].m_weather);
                                iconRace2Weather6.Margin = new Thickness(R_Weather_Left + (R_Weather_Right * (n2 - (n2 - n7))), R_Weather_Top, 0, 0);
                                iconRace2Weather6.Foreground = Brushes.White;
                                break;
                            case 7:
                                iconRace2Weather7.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[n1].m_weather);
                                iconRace2Weather7.Margin = new Thickness(R_Weather_Left + (R_Weather_Right * (n2 - (n2 - n7))), R_Weather_Top, 0, 0);
                                iconRace2Weather7.Foreground = Brushes.White;
                                break;
                            case 8:
                                iconRace2Weather8.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[n1].m_weather);
                                iconRace2Weather8.Margin = new Thickness(R_Weather_Left + (R_Weather_Right * (n2 - (n2 - n7))), R_Weather_Top, 0, 0);
                                iconRace2Weather8.Foreground = Brushes.White;
                                break;

                        }
                        n7++;
                    }
                }


            }


            //SpeedLimiter RaceControl
            Thickness thicknessStatusMin = new Thickness(12, 0, 0, (20 + (MainWindow.pRaceControlEpmMin * 150.0) / 13000.0));
            // Both speed-limiter markers map 0 to 13000 onto a 150-unit rise above a 20-unit base.
            // For example, 6500 gives a bottom margin of 20 + 6500 * 150 / 13000 = 95.
            Thickness thicknessStatusMax = new Thickness(12, 0, 0, (20 + (MainWindow.pRaceControlEpmMax * 150.0) / 13000.0));
            MainWindow.windowTab.recRaceControlEpmMin.Margin = thicknessStatusMin;
            MainWindow.windowTab.recRaceControlEpmMax.Margin = thicknessStatusMax;

            //Brake App RaceControl
            Thickness thicknessStatusMin2 = new Thickness(252, 0, 0, (20 + (MainWindow.pRaceControlAppMin * 150.0) / 100.0));
            // The brake-application markers use the same 150-unit scale for 0 to 100, placed 252
            // from the left. A value of 50 gives 20 + 50 * 150 / 100 = 95.
            Thickness thicknessStatusMax2 = new Thickness(252, 0, 0, (20 + (MainWindow.pRaceControlAppMax * 150.0) / 100.0));
            MainWindow.windowTab.recRaceControlAppMin.Margin = thicknessStatusMin2;
            MainWindow.windowTab.recRaceControlAppMax.Margin = thicknessStatusMax2;


            //weather info
            lbSessionLength.Content = MainWindow.trackInformation[racePrepTrackId, 1] + " in " + MainWindow.trackInformation[racePrepTrackId, 2] + " - " + MainWindow.langOptionsTabWindowRacePrep[5, MainWindow.pLanguage] + ": " + MainWindow.mSessionLength[MainWindow.m_sessionLength] + " " + MainWindow.mFormula[MainWindow.m_era];



            //Fuel Calc


            if (MainWindow.pDatabase == true)
            {


                // Any exception from loading, querying or reading lands in the catch at the end.
                // Labels already written by this call keep their new text and the rest keep their
                // old text.
                try
                {
                    MainWindow.Datenbank_Laden();
                    // A fresh command starts with an empty parameter collection, so the two
                    // parameters added below are the only ones bound. It is stored in the shared
                    // static field so the second query can reuse it.
                    MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                    Log.Info("[Local Database] Database for RacePrep loaded!");

                    // Matches Career rows for the selected track and the current formula type,
                    // with session types 15, 16 and 17: the same types the forecast charts use.
                    string query = "SELECT * FROM Career" + " " + "WHERE Track=@track" + " " +
                                   "AND FormulaType = @formulaType" + " " + "AND (SessionType >= 15 AND SessionType < 18);";
                    Log.Info("[Local Database] RacePrep => " + query);
                    //Career Query
                    MainWindow.sqlite_cmd.CommandText = query;
                    // Track and formula are bound as parameters rather than concatenated. The
                    // track comes from `mTrack` at `racePrepTrackId`, and the formula is `m_era`
                    // as text.
                    MainWindow.sqlite_cmd.Parameters.AddWithValue("@track", MainWindow.mTrack[racePrepTrackId]);
                    MainWindow.sqlite_cmd.Parameters.AddWithValue("@formulaType", MainWindow.m_era.ToString());
                    MainWindow.sqlite_cmd.ExecuteNonQuery();
                    //Career Daten
                    MainWindow.sqlite_datareader = MainWindow.sqlite_cmd.ExecuteReader();

                    //Core
                    double fuelTotal = 0;
                    // Each total and count pair sums only readings that pass the range filters in
                    // the read loop. An average is formed only when its count is above zero, so an
                    // empty result never divides by zero.
                    int fuelConsCnt = 0;
                    int TyreSoftCnt = 0;
                    int TyreMediumCnt = 0;
                    int TyreHardCnt = 0;
                    int TyreSuperSoftCnt = 0;
                    double TyreSoftTotal = 0;
                    double TyreMediumTotal = 0;
                    double TyreHardTotal = 0;
                    double TyreSuperSoftTotal = 0;
                    int TyreInterCnt = 0;
                    int TyreWetCnt = 0;
                    double TyreInterTotal = 0;
                    double TyreWetTotal = 0;
                    double TyreWearSoftAvg = 0;
                    double TyreWearMediumAvg = 0;
                    double TyreWearHardAvg = 0;
                    double TyreWearSuperSoftAvg = 0;
                    double TyreWearInterAvg = 0;
                    double TyreWearWetAvg = 0;



                    //start with 100%
                    int fuelMaxRaceLength = Convert.ToInt16(MainWindow.trackInformation[racePrepTrackId, 0]);

                    // The finally block closes the shared reader even when reading throws, before
                    // the exception reaches the outer catch. On success it closes the reader
                    // before the command is reused for the second query.
                    try
                    {
                        while (MainWindow.sqlite_datareader.Read())
                        {
                            var reader = MainWindow.sqlite_datareader;
                            // `D` returns 0 for a NULL column or an index at or past `FieldCount`.
                            // Because every filter below requires a value above 0, such rows are
                            // simply not counted.
                            double fuelsensor = D(reader, 25);

                            // fuel+tyres for given setting (over all time)

                            double TyreWearSoft = D(reader, 21);
                            // Columns are read by position because the query uses `SELECT *`, so
                            // these indices depend on the column order of the Career table.
                            double TyreWearMedium = D(reader, 22);
                            double TyreWearHard = D(reader, 23);
                            double TyreWearSuperSoft = D(reader, 24);
                            double TyreWearInter = D(reader, 54);
                            // The value from column 55 feeds the Wet counters below.
                            double TyreEndWetness = D(reader, 55);

                            //fuel
                            if (fuelsensor > 0 && fuelsensor < 10)
                            {
                                // The fuel filter is exclusive at both ends: a reading of 2.3 is
                                // counted, while 0, 10 or 12 are left out.
                                fuelTotal = fuelTotal + fuelsensor;
                                fuelConsCnt++;
                            }
                            if (TyreWearSoft > 0 && TyreWearSoft < 10)
                            {
                                TyreSoftTotal = TyreSoftTotal + TyreWearSoft;
                                TyreSoftCnt++;
                            }
                            if (TyreWearMedium > 0 && TyreWearMedium < 10)
                            {
                                TyreMediumTotal = TyreMediumTotal + TyreWearMedium;
                                TyreMediumCnt++;
                            }
                            if (TyreWearHard > 0 && TyreWearHard < 10)
                            {
                                TyreHardTotal = TyreHardTotal + TyreWearHard;
                                TyreHardCnt++;
                            }
                            // Super-soft readings are accepted up to 15, while the other tyre
                            // filters stop at 10.
                            if (TyreWearSuperSoft > 0 && TyreWearSuperSoft < 15)
                            {
                                TyreSuperSoftTotal = TyreSuperSoftTotal + TyreWearSuperSoft;
                                TyreSuperSoftCnt++;
                            }
                            if (TyreWearInter > 0 && TyreWearInter < 10)
                            {
                                TyreInterTotal = TyreInterTotal + TyreWearInter;
                                TyreInterCnt++;
                            }
                            if (TyreEndWetness > 0 && TyreEndWetness < 10)
                            {
                                TyreWetTotal = TyreWetTotal + TyreEndWetness;
                                TyreWetCnt++;
                            }
                        }


                    }
                    finally
                    {
                        // Closes the reader only if it exists and is still open, so a reader that
                        // `Read` has already finished is not closed twice.
                        if (MainWindow.sqlite_datareader != null && !MainWindow.sqlite_datareader.IsClosed)
                        {
                            Log.Info("[UpdateRacePrep] Closing sqlite_datareader (first query) in finally block.");
                            MainWindow.sqlite_datareader.Close();
                        }
                    }



                    if (fuelConsCnt > 0)
                    {
                        // `fuelConsAvg` is a field, not a local, so the average stays available
                        // after this method returns until the weekend query overwrites it.
                        fuelConsAvg = fuelTotal / fuelConsCnt;
                        lbAvgFuelCons.Content = MainWindow.langOptionsTabWindowRacePrep[6, MainWindow.pLanguage] + " (" + fuelConsCnt.ToString() + " " + MainWindow.langOptionsTabWindowRacePrep[8, MainWindow.pLanguage] + ") " + fuelConsAvg.ToString("0.##") + " " + MainWindow.langOptionsTabWindowRacePrep[7, MainWindow.pLanguage];
                        // The 100% figure is the track value from `trackInformation` column 0
                        // times the average. For the fractions, the shown count is rounded by
                        // `ToString("0")`, but the amount uses `Math.Ceiling`. With 58 and an
                        // average of 1.6: 35% shows 20, while the amount is 21 * 1.6 = 33.6 kg.
                        lbFuelConsCalc.Content = "100% - " + fuelMaxRaceLength.ToString() + " " + MainWindow.langOptionsGameOverlay[13, MainWindow.pLanguage] + " " + (fuelMaxRaceLength * fuelConsAvg).ToString("0.##") + " kg" +
                        "  50% - " + (fuelMaxRaceLength * 0.5).ToString("0") + " " + MainWindow.langOptionsGameOverlay[13, MainWindow.pLanguage] + " " + ((Math.Ceiling(fuelMaxRaceLength * 0.5)) * fuelConsAvg).ToString("0.##") + " kg" +
                        "  35% - " + (fuelMaxRaceLength * 0.35).ToString("0") + " " + MainWindow.langOptionsGameOverlay[13, MainWindow.pLanguage] + " " + ((Math.Ceiling(fuelMaxRaceLength * 0.35)) * fuelConsAvg).ToString("0.##") + " kg" +
                        "  25% - " + (fuelMaxRaceLength * 0.25).ToString("0") + " " + MainWindow.langOptionsGameOverlay[13, MainWindow.pLanguage] + " " + ((Math.Ceiling(fuelMaxRaceLength * 0.25)) * fuelConsAvg).ToString("0.##") + " kg";
                    }
                    else
                    {
                        // No row passed the fuel filter, so a message replaces the average and the
                        // calculation line is emptied.
                        lbAvgFuelCons.Content = MainWindow.langOptionsTabWindowRacePrep[9, MainWindow.pLanguage];
                        lbFuelConsCalc.Content = "";
                    }
                    // Resets the colour to white in case an earlier call in the no-database branch
                    // left it yellow.
                    lbAvgFuelCons.Foreground = Brushes.White;
                    lbFuelConsCalc.Foreground = Brushes.White;


                    if (TyreSoftCnt > 0)
                    {
                        // Each tyre average is a plain mean of the accepted readings, shown with
                        // one decimal and the unit text from entry 58. These tyre labels use fixed
                        // English text, unlike the fuel labels.
                        TyreWearSoftAvg = TyreSoftTotal / TyreSoftCnt;
                        lbAvgTyreWearSoft.Content = "Average Soft Tyre Wear based on " + TyreSoftCnt.ToString("0") + " Race Sessions:        \t" + TyreWearSoftAvg.ToString("0.0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[58, MainWindow.pLanguage];
                    }
                    else
                    {
                        lbAvgTyreWearSoft.Content = "Average Soft Tyre Wear in all Race Sessions:    \t No Data";
                    }


                    if (TyreMediumCnt > 0)
                    {
                        TyreWearMediumAvg = TyreMediumTotal / TyreMediumCnt;
                        lbAvgTyreWearMedium.Content = "Average Medium Tyre Wear based on " + TyreMediumCnt.ToString("0") + " Race Sessions: \t" + TyreWearMediumAvg.ToString("0.0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[58, MainWindow.pLanguage];
                    }
                    else
                    {
                        lbAvgTyreWearMedium.Content = "Average Medium Tyre Wear in all Race Sessions: \t No Data";
                    }


                    if (TyreHardCnt > 0)
                    {
                        TyreWearHardAvg = TyreHardTotal / TyreHardCnt;
                        lbAvgTyreWearHard.Content = "Average Hard Tyre Wear based on " + TyreHardCnt.ToString("0") + " Race Sessions:       \t" + TyreWearHardAvg.ToString("0.0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[58, MainWindow.pLanguage];
                    }
                    else
                    {
                        lbAvgTyreWearHard.Content = "Average Hard Tyre Wear in all Race Sessions:    \t No Data";
                    }


                    if (TyreSuperSoftCnt > 0)
                    {
                        TyreWearSuperSoftAvg = TyreSuperSoftTotal / TyreSuperSoftCnt;
                        lbAvgTyreWearSuperSoft.Content = "Average SuperSoft Tyre Wear based on " + TyreSuperSoftCnt.ToString("0") + " Race Sessions:       \t" + TyreWearSuperSoftAvg.ToString("0.0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[58, MainWindow.pLanguage];
                    }
                    else
                    {
                        lbAvgTyreWearSuperSoft.Content = "Average SuperSoft Tyre Wear in all Race Sessions: \t No Data";
                    }

                    if (TyreInterCnt > 0)
                    {
                        TyreWearInterAvg = TyreInterTotal / TyreInterCnt;
                        lbAvgTyreWearInter.Content = "Average Inter Tyre Wear based on " + TyreInterCnt.ToString("0") + " Race Sessions:       \t" + TyreWearInterAvg.ToString("0.0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[58, MainWindow.pLanguage];
                    }
                    else
                    {
                        lbAvgTyreWearInter.Content = "Average Inter Tyre Wear in all Race Sessions:    \t No Data";
                    }



                    if (TyreWetCnt > 0)
                    {
                        // The wet average is built from the column 55 values collected above.
                        TyreWearWetAvg = TyreWetTotal / TyreWetCnt;
                        lbAvgTyreWearWet.Content = "Average Wet Tyre Wear based on " + TyreWetCnt.ToString("0") + " Race Sessions:        \t" + TyreWearWetAvg.ToString("0.0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[58, MainWindow.pLanguage];
                    }
                    else
                    {
                        lbAvgTyreWearWet.Content = "Average Wet Tyre Wear in all Race Sessions:     \t No Data";

                    }

                    // The second query takes every Career row of the current weekend, matched by
                    // `m_weekendLinkIdentifier` as text, with no track, formula or session-type
                    // filter.
                    string query2 = "SELECT * FROM Career WHERE WeekendId = @weekendId";
                    //Career Query
                    MainWindow.sqlite_cmd.CommandText = query2;
                    // The command still holds `@track` and `@formulaType` from the first query;
                    // clearing them leaves `@weekendId` as the only parameter.
                    MainWindow.sqlite_cmd.Parameters.Clear();
                    MainWindow.sqlite_cmd.Parameters.AddWithValue("@weekendId", MainWindow.m_weekendLinkIdentifier.ToString());
                    MainWindow.sqlite_cmd.ExecuteNonQuery();
                    //Career Daten
                    MainWindow.sqlite_datareader = MainWindow.sqlite_cmd.ExecuteReader();
                    fuelTotal = 0;
                    // Clears the fuel accumulators and the shared average so the weekend figures
                    // do not include the career rows counted above.
                    fuelConsAvg = 0;
                    fuelConsCnt = 0;
                    TyreSoftCnt = 0;
                    TyreMediumCnt = 0;
                    TyreHardCnt = 0;
                    TyreSoftTotal = 0;
                    TyreMediumTotal = 0;
                    TyreHardTotal = 0;
                    TyreWearSoftAvg = 0;
                    TyreWearMediumAvg = 0;
                    TyreWearHardAvg = 0;

                    try
                    {
                        while (MainWindow.sqlite_datareader.Read())
                        {
                            var reader = MainWindow.sqlite_datareader;
                            // Same NULL and range handling as `D`, written inline.
                            double fuelsensor = (reader.FieldCount > 25 && !reader.IsDBNull(25)) ? reader.GetDouble(25) : 0;




                            // Uses the same exclusive 0 to 10 fuel filter as the career query, so
                            // both averages use comparable samples.
                            if (fuelsensor > 0 && fuelsensor < 10)
                            {
                                fuelTotal = fuelTotal + fuelsensor;
                                fuelConsCnt++;
                            }

                        }
                    }
                    finally
                    {
                        // As with the first query, the reader is closed whether reading succeeded
                        // or threw.
                        if (MainWindow.sqlite_datareader != null && !MainWindow.sqlite_datareader.IsClosed)
                        {
                            Log.Info("[UpdateRacePrep] Closing sqlite_datareader (second query) in finally block.");
                            MainWindow.sqlite_datareader.Close();
                        }
                    }




                    if (fuelConsCnt > 0)
                    {
                        // The weekend figures use the same 100/50/35/25% formula as the career
                        // line above, with text entry 57 instead of overlay entry 13 beside each
                        // count.
                        fuelConsAvg = fuelTotal / fuelConsCnt;
                        lbWeekendAvgFuelCons.Content = MainWindow.langOptionsTabWindowRacePrep[10, MainWindow.pLanguage] + " " + fuelConsAvg.ToString("0.##") + " " + MainWindow.langOptionsTabWindowRacePrep[7, MainWindow.pLanguage] + " " + fuelConsCnt.ToString() + " " + MainWindow.langOptionsTabWindowRacePrep[8, MainWindow.pLanguage];
                        lbWeekendFuelConsCalc.Content = "100% - " + fuelMaxRaceLength.ToString() + " " + MainWindow.langOptionsTabWindowVehicleStatus[57, MainWindow.pLanguage] + " " + (fuelMaxRaceLength * fuelConsAvg).ToString("0.##") + " kg" +
                        "  50% - " + (fuelMaxRaceLength * 0.5).ToString("0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[57, MainWindow.pLanguage] + " " + ((Math.Ceiling(fuelMaxRaceLength * 0.5)) * fuelConsAvg).ToString("0.##") + " kg" +
                        "  35% - " + (fuelMaxRaceLength * 0.35).ToString("0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[57, MainWindow.pLanguage] + " " + ((Math.Ceiling(fuelMaxRaceLength * 0.35)) * fuelConsAvg).ToString("0.##") + " kg" +
                        "  25% - " + (fuelMaxRaceLength * 0.25).ToString("0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[57, MainWindow.pLanguage] + " " + ((Math.Ceiling(fuelMaxRaceLength * 0.25)) * fuelConsAvg).ToString("0.##") + " kg";
                    }
                    else
                    {
                        // The weekend query found no valid fuel reading, so entry 11 is shown and
                        // the calculation line is emptied.
                        lbWeekendAvgFuelCons.Content = MainWindow.langOptionsTabWindowRacePrep[11, MainWindow.pLanguage];
                        lbWeekendFuelConsCalc.Content = "";
                    }
                    // White replaces a yellow that the no-database branch may have set on an
                    // earlier call.
                    lbWeekendAvgFuelCons.Foreground = Brushes.White;
                    lbWeekendFuelConsCalc.Foreground = Brushes.White;






                }
                catch (Exception ex) //wenn ein fehler auftritt
                {
                    // The failure is reported through `SimpleDebugText` with a timestamp and
                    // through `Log.Info`. The method then returns normally, leaving any labels not
                    // yet reached unchanged.
                    MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": RacePrep / can't load history data. Reason: " + ex.Message);
                    Log.Info($"[UpdateRacePrep] Exception: {ex.Message}");
                }
            }
            else
            {
                // Without the database option, all four fuel labels show yellow notices from
                // entries 12 and 13. The tyre-wear labels are not touched in this branch.
                lbAvgFuelCons.Content = MainWindow.langOptionsTabWindowRacePrep[12, MainWindow.pLanguage];
                lbFuelConsCalc.Content = MainWindow.langOptionsTabWindowRacePrep[13, MainWindow.pLanguage];
                lbFuelConsCalc.Foreground = Brushes.Yellow;
                lbAvgFuelCons.Foreground = Brushes.Yellow;
                lbWeekendAvgFuelCons.Content = MainWindow.langOptionsTabWindowRacePrep[12, MainWindow.pLanguage];
                lbWeekendFuelConsCalc.Content = MainWindow.langOptionsTabWindowRacePrep[13, MainWindow.pLanguage];
                lbWeekendAvgFuelCons.Foreground = Brushes.Yellow;
                lbWeekendFuelConsCalc.Foreground = Brushes.Yellow;
            }
        }
    }
}
