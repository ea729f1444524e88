/*
 * Turns stored lap history into the averages behind the pit-stop strategy view, and keeps race
 * length, fuel and stint inputs consistent while the user edits them.
 * UpdatePitstopStrategyPreparation first copies the weather forecast samples into per-session
 * arrays. It then reads the history rows for the chosen track and formula type twice through the
 * SQLite connection shared on MainWindow: once to count rows and average fuel use, and once to
 * fill the per-compound wear, temperature and cool-off arrays and to sum wear and lap times. Every
 * average has a race value and a current-weekend value, and the weekend value stands in wherever
 * the race average is NaN. The results fill the two data grids and class fields; the selection and
 * text handlers then rescale race length, fuel load and stint ends and rerun the pit-stop
 * simulation.
 */
using System;
using MySqlConnector;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Net.Http;
using System.Globalization;
using System.Management;
using MathNet.Numerics;
using Window = System.Windows.Window;
using TextBox = System.Windows.Controls.TextBox;
using static QuestPDF.Helpers.Colors;
using System.Windows.Threading;
using LiveCharts.Wpf;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Interaction logic for TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Rebuilds every strategy average from scratch on each call and stores the results in
        /// class fields used by the other strategy methods. On a database error it logs and returns
        /// before the grids and text boxes are refreshed, so the previous values stay on screen.
        /// </summary>
        public void UpdatePitstopStrategyPreparation()
        {
            // The whole method does nothing when database use is off.
            if (MainWindow.pDatabase)
            {
                // These two locals end up holding the race and weekend fuel averages from the
                // first pass, not wear; they feed the fuel grid and the choice of stintFuelCons.
                double avgTyreWearSoftRaceLocal = 0.0;
                double avgTyreWearSoftWeekendLocal = 0.0;
                double sumLapTimeSoftRace = 0.0;
                double sumLapTimeSoftWeekend = 0.0;
                double sumLapTimeMediumRace = 0.0;
                double sumLapTimeMediumWeekend = 0.0;
                double sumLapTimeHardRace = 0.0;
                double sumLapTimeHardWeekend = 0.0;
                double sumLapTimeInterRace = 0.0;
                double sumLapTimeInterWeekend = 0.0;
                double sumLapTimeWetRace = 0.0;
                double sumLapTimeWetWeekend = 0.0;
                double sumLapTimeSSRace = 0.0;
                double sumLapTimeSSWeekend = 0.0;
                // Sum of every valid lap time of the current weekend, whatever the compound; its
                // count is num_weekend_SS.
                double sumLapTimeWeekend = 0.0;

                long num_race_soft = 0;
                long num_race_medium = 0;
                long num_race_hard = 0;
                long num_race_inter = 0;
                long num_race_wet = 0;
                // Counts every valid lap with a positive time, for avgLapTime, whatever the
                // compound or session.
                long num_race_tyreData = 0;
                long num_race_lap_soft = 0;
                long num_race_lap_medium = 0;
                long num_race_lap_hard = 0;
                long num_race_lap_inter = 0;
                long num_race_lap_wet = 0;
                // num_race and num_weekend count the compound-19 rows and are the divisors for
                // sumTyreWearSSRace and sumTyreWearSSWeekend.
                long num_race = 0;

                long num_weekend_soft = 0;
                long num_weekend_medium = 0;
                long num_weekend_hard = 0;
                long num_weekend_inter = 0;
                long num_weekend_wet = 0;
                long num_weekend_lap_soft = 0;
                long num_weekend_lap_medium = 0;
                long num_weekend_lap_hard = 0;
                long num_weekend_lap_inter = 0;
                long num_weekend_lap_wet = 0;
                long num_weekend = 0;
                long num_weekend_SS = 0;
                long num_weekend_lap_SS = 0;
                long num_race_lap_SS = 0;

                double sumTyreWearSoftRace = 0.0;
                double sumTyreWearSoftWeekend = 0.0;
                double sumTyreWearMediumRace = 0.0;
                double sumTyreWearMediumWeekend = 0.0;
                double sumTyreWearHardRace = 0.0;
                double sumTyreWearHardWeekend = 0.0;
                double sumTyreWearInterRace = 0.0;
                double sumTyreWearInterWeekend = 0.0;
                double sumTyreWearWetRace = 0.0;
                double sumTyreWearWetWeekend = 0.0;
                double sumTyreWearSSRace = 0.0;
                double sumTyreWearSSWeekend = 0.0;

                // Track and formula type are bound as parameters, and the same text serves both
                // passes. SELECT * means every GetXxx index below depends on the table's column
                // order, so changing that order shifts what each index reads.
                string selPitHistory = "SELECT * " +
                                "FROM database " +
                                "WHERE Track=@track AND FormulaType = @formulaType; ";
                // Column 6 of the track row is the value matched against the history rows' Track
                // column, and it is also shown in the strategy label.
                string pitHistoryTrack = Convert.ToString(MainWindow.trackInformation[racePrepTrackId, 6]);
                // The era is bound as its decimal text, e.g. era 2 binds "2".
                string pitHistoryFormulaType = MainWindow.m_era.ToString();

                // Next free index in each of the three weather array sets; each one grows only
                // when a sample of its session type appears.
                int countWeatherVariantA = 0;
                int countWeatherVariantB = 0;
                int countWeatherVariantC = 0;

                // Scans the 64 forecast samples in order and copies those of session types 15, 16
                // and 17 into the first, second and third array sets. For example, samples 0 and 1
                // of type 15 and sample 2 of type 16 land at indices 0 and 1 of the unsuffixed
                // arrays and at index 0 of the arrays ending in 2. Samples of any other type are
                // skipped.
                for ( int i = 0; i < 64; i++)
                {
                    int sessionType = MainWindow.m_weatherForecastSample[i].m_sessionType;

                    if(sessionType == 15)
                    {
                        weatherType[countWeatherVariantA] = MainWindow.m_weatherForecastSample[i].m_weather;
                        weatherTimeOffset[countWeatherVariantA] = MainWindow.m_weatherForecastSample[i].m_timeOffset;
                        weatherRain[countWeatherVariantA] = MainWindow.m_weatherForecastSample[i].m_rainPercentage;
                        weatherAirTemp[countWeatherVariantA] = MainWindow.m_weatherForecastSample[i].m_airTemperature;
                        weatherTrackTemp[countWeatherVariantA] = MainWindow.m_weatherForecastSample[i].m_trackTemperature;
                        countWeatherVariantA++;
                    }
                    else if(sessionType == 16)
                    {
                        weatherType2[countWeatherVariantB] = MainWindow.m_weatherForecastSample[i].m_weather;
                        weatherTimeOffset2[countWeatherVariantB] = MainWindow.m_weatherForecastSample[i].m_timeOffset;
                        weatherRain2[countWeatherVariantB] = MainWindow.m_weatherForecastSample[i].m_rainPercentage;
                        weatherAirTemp2[countWeatherVariantB] = MainWindow.m_weatherForecastSample[i].m_airTemperature;
                        weatherTrackTemp2[countWeatherVariantB] = MainWindow.m_weatherForecastSample[i].m_trackTemperature;
                        countWeatherVariantB++;
                    }
                    else if(sessionType == 17)
                    {
                        weatherType3[countWeatherVariantC] = MainWindow.m_weatherForecastSample[i].m_weather;
                        weatherTimeOffset3[countWeatherVariantC] = MainWindow.m_weatherForecastSample[i].m_timeOffset;
                        weatherRain3[countWeatherVariantC] = MainWindow.m_weatherForecastSample[i].m_rainPercentage;
                        weatherAirTemp3[countWeatherVariantC] = MainWindow.m_weatherForecastSample[i].m_airTemperature;
                        weatherTrackTemp3[countWeatherVariantC] = MainWindow.m_weatherForecastSample[i].m_trackTemperature;
                        countWeatherVariantC++;
                    }
                }


                // Row counts behind the race and weekend fuel averages.
                long num_rain = 0;
                long num_rain_weekend = 0;

                if (MainWindow.pDatabase)
                {
                    try
                    {
                        // Each pass starts with this call and then builds its command on
                        // MainWindow.sqlite_conn. The command and reader slots are shared
                        // MainWindow statics that this method overwrites.
                        MainWindow.Datenbank_Laden();

                        MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                        MainWindow.sqlite_cmd.CommandText = selPitHistory;
                        MainWindow.sqlite_cmd.Parameters.AddWithValue("@track", pitHistoryTrack);
                        MainWindow.sqlite_cmd.Parameters.AddWithValue("@formulaType", pitHistoryFormulaType);
                        MainWindow.sqlite_cmd.ExecuteNonQuery();

                        MainWindow.sqlite_datareader = MainWindow.sqlite_cmd.ExecuteReader();

                        double _avgFuelRace = 0.0;
                        double _avgFuelWeekend = 0.0;

                        

                        // First pass: averages fuel per lap and counts every row read. A row
                        // counts toward fuel only when its pit flag text is "0" and its fuel use
                        // lies strictly between 0 and 10. The race average takes session types 15
                        // to 17; the weekend average takes any session whose link identifier
                        // matches the current weekend. For example, a 1.8 row in session 15 and a
                        // 2.0 row in session 10 of the same weekend give a race average of 1.8 and
                        // a weekend average of 1.9.
                        while (MainWindow.sqlite_datareader.Read())
                        {
                            // Column indices follow the table order: 26 fuel use, 11 pit flag
                            // text, 5 session type, 32 weekend link identifier.
                            double fuelval = MainWindow.sqlite_datareader.GetDouble(26);
                            string pitValid = MainWindow.sqlite_datareader.GetString(11);
                            int session = MainWindow.sqlite_datareader.GetInt32(5);  
                            long linkIdentifier = MainWindow.sqlite_datareader.GetInt64(32);

                            // sel is true only when column 11 holds exactly "0"; both passes use
                            // it to drop rows.
                            bool sel = true;
                            if (pitValid == "0")
                            {
                                sel = true;
                            }
                            else
                            { 
                                sel = false;
                            }


                            //Calc average Fuel consumption
                            if (fuelval > 0 && fuelval < 10 && sel && ( session >= 15 && session < 18))
                            {
                                _avgFuelRace = _avgFuelRace + fuelval;
                                num_rain = num_rain + 1;
                            } 
                            if (linkIdentifier == MainWindow.m_weekendLinkIdentifier && fuelval > 0 && fuelval < 10 && sel)
                            {
                                _avgFuelWeekend = _avgFuelWeekend + fuelval;
                                num_rain_weekend = num_rain_weekend + 1;

                            }

                            // Counts every row read, filtered or not, so the arrays below get at
                            // least one slot per stored row.
                            counterPitStopStrategy = counterPitStopStrategy + 1;
                        }

                        // With no qualifying rows, both the sum and the count are zero, and the
                        // double division gives NaN instead of throwing. That NaN later selects
                        // the weekend fallback for stintFuelCons.
                        avgTyreWearSoftRaceLocal = _avgFuelRace / num_rain;
                        avgTyreWearSoftWeekendLocal = _avgFuelWeekend / num_rain_weekend;

                        MainWindow.sqlite_datareader.Close();


                        // Arrays are sized from the first pass's count plus two. The second pass
                        // reruns the same query and advances counterPitStopStrategy only for rows
                        // that pass its filter, so its indices stay below this length while the
                        // query returns the same rows. Slots belonging to rows of another compound
                        // stay 0.
                        tyreWearDataSoft = new double[counterPitStopStrategy + 2];
                        tyreWearDataMedium = new double[counterPitStopStrategy + 2];
                        tyreWearDataHard = new double[counterPitStopStrategy + 2];
                        tyreWearDataInter = new double[counterPitStopStrategy + 2];
                        tyreWearDataWet = new double[counterPitStopStrategy + 2];
                        tyreWearDataSS = new double[counterPitStopStrategy + 2];
                        tyreWearWorstSoft = new double[counterPitStopStrategy + 2];
                        tyreWearWorstMedium = new double[counterPitStopStrategy + 2];
                        tyreWearWorstHard = new double[counterPitStopStrategy + 2];
                        tyreWearWorstInter = new double[counterPitStopStrategy + 2];
                        tyreWearWorstWet = new double[counterPitStopStrategy + 2];
                        tyreWearWorstSS = new double[counterPitStopStrategy + 2];
                        tyreWearTimeDeltaSoft = new double[counterPitStopStrategy + 2];
                        tyreWearTimeDeltaMedium = new double[counterPitStopStrategy + 2];
                        tyreWearTimeDeltaHard = new double[counterPitStopStrategy + 2];
                        tyreWearTimeDeltaInter = new double[counterPitStopStrategy + 2];
                        tyreWearTimeDeltaWet = new double[counterPitStopStrategy + 2];
                        tyreWearTimeDeltaSS = new double[counterPitStopStrategy + 2];

                        // The second pass needs a fresh command and reader; the first reader was
                        // closed just above.
                        MainWindow.Datenbank_Laden();

                        MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                        MainWindow.sqlite_cmd.CommandText = selPitHistory;
                        MainWindow.sqlite_cmd.Parameters.AddWithValue("@track", pitHistoryTrack);
                        MainWindow.sqlite_cmd.Parameters.AddWithValue("@formulaType", pitHistoryFormulaType);
                        MainWindow.sqlite_cmd.ExecuteNonQuery();

                        MainWindow.sqlite_datareader = MainWindow.sqlite_cmd.ExecuteReader();

                        

                        

                        // Reused as the write index for the per-compound arrays, starting again
                        // from zero.
                        counterPitStopStrategy = 0;

                        laptime = 0.0;
                        sumLapTime = 0.0;

                        // Second pass: each valid row of the current era with positive wear takes
                        // the next slot index, and only its compound's arrays get values at that
                        // slot. Race sums need session type 15 to 17, and weekend sums need a
                        // matching link identifier. A row that meets both adds to both sums and
                        // writes the same values into its slot twice.
                        while (MainWindow.sqlite_datareader.Read())
                        {
                            MainWindow.sqlite_datareader.GetString(1);
                            MainWindow.sqlite_datareader.GetString(2);
                            // Column 13 is the compound code, 27 the wear, 38 to 41 the four tyre
                            // temperatures, 43 the value stored in the time-delta arrays, 30 the
                            // era, 6 the lap time.
                            int visualCompound = MainWindow.sqlite_datareader.GetInt32(13);
                            double tyreWear = MainWindow.sqlite_datareader.GetDouble(27);
                            MainWindow.sqlite_datareader.GetString(37);
                            double tyreRlTemp = MainWindow.sqlite_datareader.GetDouble(38);
                            double tyreRrTemp = MainWindow.sqlite_datareader.GetDouble(39);
                            double tyreFlTemp = MainWindow.sqlite_datareader.GetDouble(40);
                            double tyreFrTemp = MainWindow.sqlite_datareader.GetDouble(41);
                            // Keeps the hottest of the four tyre temperatures, e.g. 95, 102, 98
                            // and 99 give 102.
                            double tyreTempWorst = Math.Max((Math.Max(Math.Max(tyreRlTemp, tyreRrTemp), tyreFlTemp)), tyreFrTemp);
                            int tyreCoolOff = MainWindow.sqlite_datareader.GetInt32(43);
                            string pitValid = MainWindow.sqlite_datareader.GetString(11);
                            int era = MainWindow.sqlite_datareader.GetInt32(30);
                            int session = MainWindow.sqlite_datareader.GetInt32(5);                 
                            long linkIdentifier = MainWindow.sqlite_datareader.GetInt64(32);

                            laptime = MainWindow.sqlite_datareader.GetDouble(6);

                            
                            bool sel = true;

                            if (pitValid == "0")
                            {
                                sel = true;
                            }
                            else
                            {
                                sel = false;
                            }



                            // Lap time feeds the overall averages independently of wear, so a lap
                            // with a positive time but zero wear counts here but not in the
                            // per-compound sums below.
                            if (laptime > 0 & sel && era == MainWindow.m_era)
                            {
                                sumLapTime = sumLapTime + laptime;

                                num_race_tyreData = num_race_tyreData + 1;

                                if(linkIdentifier == MainWindow.m_weekendLinkIdentifier)
                                {
                                    sumLapTimeWeekend = sumLapTimeWeekend + laptime;

                                    // num_weekend_SS counts every valid weekend lap of any
                                    // compound here and is the divisor for avgLapTimeWeekend.
                                    num_weekend_SS = num_weekend_SS + 1;
                                }
                            }


                            if (tyreWear > 0 && sel && era == MainWindow.m_era)
                            {

                                // Compound codes 16 and 20 both go into the Soft arrays and sums.
                                // The blocks below map 17 and 21 to Medium, 18 and 22 to Hard, 7
                                // to Inter, 8 to Wet and 19 to the SS set.
                                if (visualCompound == 16 || visualCompound == 20)
                                {
                                    if (session >= 15 && session < 18)
                                    {
                                        tyreWearDataSoft[counterPitStopStrategy] = tyreWear;
                                        tyreWearWorstSoft[counterPitStopStrategy] = tyreTempWorst;
                                        tyreWearTimeDeltaSoft[counterPitStopStrategy] = tyreCoolOff;
                                        sumTyreWearSoftRace = sumTyreWearSoftRace + tyreWear;
                                        num_race_soft = num_race_soft + 1;


                                        sumLapTimeSoftRace = sumLapTimeSoftRace + laptime;
                                        num_race_lap_soft = num_race_lap_soft + 1;

                                    }
                                    if (linkIdentifier == MainWindow.m_weekendLinkIdentifier)
                                    {
                                        tyreWearDataSoft[counterPitStopStrategy] = tyreWear;
                                        tyreWearWorstSoft[counterPitStopStrategy] = tyreTempWorst;
                                        tyreWearTimeDeltaSoft[counterPitStopStrategy] = tyreCoolOff;
                                        sumTyreWearSoftWeekend = sumTyreWearSoftWeekend + tyreWear;
                                        num_weekend_soft = num_weekend_soft + 1;

                                        sumLapTimeSoftWeekend = sumLapTimeSoftWeekend + laptime;
                                        num_weekend_lap_soft = num_weekend_lap_soft + 1;

                                    }
                                }
                                if (visualCompound == 17 || visualCompound == 21)
                                {
                                    if (session >= 15 && session < 18)
                                    {
                                        tyreWearDataMedium[counterPitStopStrategy] = tyreWear;
                                        tyreWearWorstMedium[counterPitStopStrategy] = tyreTempWorst;
                                        tyreWearTimeDeltaMedium[counterPitStopStrategy] = tyreCoolOff;
                                        sumTyreWearMediumRace = sumTyreWearMediumRace + tyreWear;
                                        num_race_medium = num_race_medium + 1;


                                        sumLapTimeMediumRace = sumLapTimeMediumRace + laptime;
                                        num_race_lap_medium = num_race_lap_medium + 1;
                                    }

                                    if (linkIdentifier == MainWindow.m_weekendLinkIdentifier)
                                    {
                                        tyreWearDataMedium[counterPitStopStrategy] = tyreWear;
                                        tyreWearWorstMedium[counterPitStopStrategy] = tyreTempWorst;
                                        tyreWearTimeDeltaMedium[counterPitStopStrategy] = tyreCoolOff;
                                        sumTyreWearMediumWeekend = sumTyreWearMediumWeekend + tyreWear;
                                        num_weekend_medium = num_weekend_medium + 1;

                                        sumLapTimeMediumWeekend = sumLapTimeMediumWeekend + laptime;
                                        num_weekend_lap_medium = num_weekend_lap_medium + 1;
                                    }
                                }
                                if (visualCompound == 18 || visualCompound == 22)
                                {
                                    if (session >= 15 && session < 18)
                                    {

                                        tyreWearDataHard[counterPitStopStrategy] = tyreWear;
                                        tyreWearWorstHard[counterPitStopStrategy] = tyreTempWorst;
                                        tyreWearTimeDeltaHard[counterPitStopStrategy] = tyreCoolOff;
                                        sumTyreWearHardRace = sumTyreWearHardRace + tyreWear;
                                        num_race_hard = num_race_hard + 1;


                                        sumLapTimeHardRace = sumLapTimeHardRace + laptime;
                                        num_race_lap_hard = num_race_lap_hard + 1;
                                    }
                                    if (linkIdentifier == MainWindow.m_weekendLinkIdentifier)
                                    {
                                        tyreWearDataHard[counterPitStopStrategy] = tyreWear;
                                        tyreWearWorstHard[counterPitStopStrategy] = tyreTempWorst;
                                        tyreWearTimeDeltaHard[counterPitStopStrategy] = tyreCoolOff;
                                        sumTyreWearHardWeekend = sumTyreWearHardWeekend + tyreWear;
                                        num_weekend_hard = num_weekend_hard + 1;

                                        sumLapTimeHardWeekend = sumLapTimeHardWeekend + laptime;
                                        num_weekend_lap_hard = num_weekend_lap_hard + 1;
                                    }
                                }
                                if (visualCompound == 7)
                                {
                                    if (session >= 15 && session < 18)
                                    {

                                        tyreWearDataInter[counterPitStopStrategy] = tyreWear;
                                        tyreWearWorstInter[counterPitStopStrategy] = tyreTempWorst;
                                        tyreWearTimeDeltaInter[counterPitStopStrategy] = tyreCoolOff;
                                        sumTyreWearInterRace = sumTyreWearInterRace + tyreWear;
                                        num_race_inter = num_race_inter + 1;


                                        sumLapTimeInterRace = sumLapTimeInterRace + laptime;
                                        num_race_lap_inter = num_race_lap_inter + 1;
                                    }
                                    if (linkIdentifier == MainWindow.m_weekendLinkIdentifier)
                                    {
                                        tyreWearDataInter[counterPitStopStrategy] = tyreWear;
                                        tyreWearWorstInter[counterPitStopStrategy] = tyreTempWorst;
                                        tyreWearTimeDeltaInter[counterPitStopStrategy] = tyreCoolOff;
                                        sumTyreWearInterWeekend = sumTyreWearInterWeekend + tyreWear;
                                        num_weekend_inter = num_weekend_inter + 1;

                                        sumLapTimeInterWeekend = sumLapTimeInterWeekend + laptime;
                                        num_weekend_lap_inter = num_weekend_lap_inter + 1;
                                    }
                                }
                                if (visualCompound == 8)
                                {
                                    if (session >= 15 && session < 18)
                                    {

                                        tyreWearDataWet[counterPitStopStrategy] = tyreWear;
                                        tyreWearWorstWet[counterPitStopStrategy] = tyreTempWorst;
                                        tyreWearTimeDeltaWet[counterPitStopStrategy] = tyreCoolOff;
                                        sumTyreWearWetRace = sumTyreWearWetRace + tyreWear;
                                        num_race_wet = num_race_wet + 1;


                                        sumLapTimeWetRace = sumLapTimeWetRace + laptime;
                                        num_race_lap_wet = num_race_lap_wet + 1;
                                    }
                                    if (linkIdentifier == MainWindow.m_weekendLinkIdentifier)
                                    {
                                        tyreWearDataWet[counterPitStopStrategy] = tyreWear;
                                        tyreWearWorstWet[counterPitStopStrategy] = tyreTempWorst;
                                        tyreWearTimeDeltaWet[counterPitStopStrategy] = tyreCoolOff;
                                        sumTyreWearWetWeekend = sumTyreWearWetWeekend + tyreWear;
                                        num_weekend_wet = num_weekend_wet + 1;

                                        sumLapTimeWetWeekend = sumLapTimeWetWeekend + laptime;
                                        num_weekend_lap_wet = num_weekend_lap_wet + 1;
                                    }
                                }
                                if (visualCompound == 19)
                                {
                                    if (session >= 15 && session < 18)
                                    {

                                        tyreWearDataSS[counterPitStopStrategy] = tyreWear;
                                        tyreWearWorstSS[counterPitStopStrategy] = tyreTempWorst;
                                        tyreWearTimeDeltaSS[counterPitStopStrategy] = tyreCoolOff;
                                        sumTyreWearSSRace = sumTyreWearSSRace + tyreWear;
                                        // Compound-19 race rows are counted in num_race, which
                                        // later divides sumTyreWearSSRace.
                                        num_race = num_race + 1;


                                        sumLapTimeSSRace = sumLapTimeSSRace + laptime;
                                        num_race_lap_SS = num_race_lap_SS + 1;
                                    }
                                    if (linkIdentifier == MainWindow.m_weekendLinkIdentifier)
                                    {
                                        tyreWearDataSS[counterPitStopStrategy] = tyreWear;
                                        tyreWearWorstSS[counterPitStopStrategy] = tyreTempWorst;
                                        tyreWearTimeDeltaSS[counterPitStopStrategy] = tyreCoolOff;
                                        sumTyreWearSSWeekend = sumTyreWearSSWeekend + tyreWear;
                                        num_weekend = num_weekend + 1;

                                        sumLapTimeSSWeekend = sumLapTimeSSWeekend + laptime;
                                        num_weekend_lap_SS = num_weekend_lap_SS + 1;
                                    }
                                }

                                // Advances only for rows that passed the wear filter, which keeps
                                // the arrays packed over those rows. A row whose compound code
                                // matches no block still takes a slot, leaving zeros in every
                                // array there.
                                counterPitStopStrategy = counterPitStopStrategy + 1;

                            }
                        }

                        // Each average is sum divided by count, and a zero count yields NaN. For
                        // example, three soft race laps with wear 1.2, 1.5 and 1.8 give
                        // avgTyreWearSoftRace = 4.5 / 3 = 1.5.
                        avgLapTime = sumLapTime / num_race_tyreData;

                        avgLapTimeWeekend = sumLapTimeWeekend / num_weekend_SS;

                        avgTyreWearSoftRace = sumTyreWearSoftRace / num_race_soft;
                        avgTyreWearSoftWeekend = sumTyreWearSoftWeekend / num_weekend_soft;
                        avgTyreWearMediumRace = sumTyreWearMediumRace / num_race_medium;
                        avgTyreWearMediumWeekend = sumTyreWearMediumWeekend / num_weekend_medium;
                        avgTyreWearHardRace = sumTyreWearHardRace / num_race_hard;
                        avgTyreWearHardWeekend = sumTyreWearHardWeekend / num_weekend_hard;
                        avgTyreWearInterRace = sumTyreWearInterRace / num_race_inter;
                        avgTyreWearInterWeekend = sumTyreWearInterWeekend / num_weekend_inter;
                        avgTyreWearWetRace = sumTyreWearWetRace / num_race_wet;
                        avgTyreWearWetWeekend = sumTyreWearWetWeekend / num_weekend_wet;
                        avgTyreWearSSRace = sumTyreWearSSRace / num_race;
                        avgTyreWearSSWeekend = sumTyreWearSSWeekend / num_weekend;

                        avgLapTimeSoftRace = sumLapTimeSoftRace / num_race_lap_soft;
                        avgLapTimeSoftWeekend = sumLapTimeSoftWeekend / num_weekend_lap_soft;

                        avgLapTimeMediumRace = sumLapTimeMediumRace / num_race_lap_medium;
                        avgLapTimeMediumWeekend = sumLapTimeMediumWeekend / num_weekend_lap_medium;
                        avgLapTimeHardRace = sumLapTimeHardRace / num_race_lap_hard;
                        avgLapTimeHardWeekend = sumLapTimeHardWeekend / num_weekend_lap_hard;
                        avgLapTimeInterRace = sumLapTimeInterRace / num_race_lap_inter;
                        avgLapTimeInterWeekend = sumLapTimeInterWeekend / num_weekend_lap_inter;
                        avgLapTimeWetRace = sumLapTimeWetRace / num_race_lap_wet;
                        avgLapTimeWetWeekend = sumLapTimeWetWeekend / num_weekend_lap_wet;
                        avgLapTimeSSRace = sumLapTimeSSRace / num_race_lap_SS;
                        avgLapTimeSSWeekend = sumLapTimeSSWeekend/ num_weekend_lap_SS;

                    }
                    catch (Exception e)
                    {
                        // Logs the exception message with a timestamp and returns, so grids, fuel
                        // boxes and fallback fields keep their earlier values; the per-compound
                        // arrays may already have been replaced by then.
                        MainWindow.SimpleDebugText(System.DateTime.Now + ": Trackmap / can't load history data. Reason: " + e.Message);
                        return;
                    }

                    // The grid's collection object is emptied and reused rather than replaced,
                    // then refilled in a fixed order: Soft, Medium, Hard, Inter, Wet.
                    if(tyreWearCollection.Count > 0)
                        tyreWearCollection.Clear();

                   

                    // Wear shows up to two decimals in invariant culture, so 1.2345 shows "1.23",
                    // 1.5 shows "1.5" and NaN shows "NaN". Lap averages go through
                    // MainWindow.timeFormat, and DataCount reads "race laps / weekend laps", e.g.
                    // "12 / 4".
                    tyreWearCollection.Add(new SessionHistortyData()
                    {
                        FormulaType = MainWindow.mFormula[MainWindow.m_era],
                        TyreType = "Soft",
                        TyreWearRaceAvg = avgTyreWearSoftRace.ToString("0.##", CultureInfo.InvariantCulture),
                        TyreWearWeekendAvg = avgTyreWearSoftWeekend.ToString("0.##", CultureInfo.InvariantCulture),  
                        LapTimeRaceAvg = MainWindow.timeFormat(avgLapTimeSoftRace), 
                        LapTimeWeekendAvg = MainWindow.timeFormat(avgLapTimeSoftWeekend),
                        DataCount = num_race_lap_soft.ToString() + " / " + num_weekend_lap_soft.ToString()
                    });
                    

                    tyreWearCollection.Add(new SessionHistortyData()
                    {
                        FormulaType = MainWindow.mFormula[MainWindow.m_era],
                        TyreType = "Medium",
                        TyreWearRaceAvg = avgTyreWearMediumRace.ToString("0.##", CultureInfo.InvariantCulture),
                        TyreWearWeekendAvg = avgTyreWearMediumWeekend.ToString("0.##", CultureInfo.InvariantCulture),
                        LapTimeRaceAvg = MainWindow.timeFormat(avgLapTimeMediumRace),
                        LapTimeWeekendAvg = MainWindow.timeFormat(avgLapTimeMediumWeekend),
                        DataCount = num_race_lap_medium.ToString() + " / " + num_weekend_lap_medium.ToString()
                    });


                    tyreWearCollection.Add(new SessionHistortyData()
                    {
                        FormulaType = MainWindow.mFormula[MainWindow.m_era],
                        TyreType = "Hard",
                        TyreWearRaceAvg = avgTyreWearHardRace.ToString("0.##", CultureInfo.InvariantCulture),
                        TyreWearWeekendAvg = avgTyreWearHardWeekend.ToString("0.##", CultureInfo.InvariantCulture),
                        LapTimeRaceAvg = MainWindow.timeFormat(avgLapTimeHardRace),
                        LapTimeWeekendAvg = MainWindow.timeFormat(avgLapTimeHardWeekend),
                        DataCount = num_race_lap_hard.ToString() + " / " + num_weekend_lap_hard.ToString()
                    });

                    tyreWearCollection.Add(new SessionHistortyData()
                    {
                        FormulaType = MainWindow.mFormula[MainWindow.m_era],
                        TyreType = "Inter",
                        TyreWearRaceAvg = avgTyreWearInterRace.ToString("0.##", CultureInfo.InvariantCulture),
                        TyreWearWeekendAvg = avgTyreWearInterWeekend.ToString("0.##", CultureInfo.InvariantCulture),
                        LapTimeRaceAvg = MainWindow.timeFormat(avgLapTimeInterRace),
                        LapTimeWeekendAvg = MainWindow.timeFormat(avgLapTimeInterWeekend),
                        DataCount = num_race_lap_inter.ToString() + " / " + num_weekend_lap_inter.ToString()
                    });


                    tyreWearCollection.Add(new SessionHistortyData()
                    {
                        FormulaType = MainWindow.mFormula[MainWindow.m_era],
                        TyreType = "Wet",
                        TyreWearRaceAvg = avgTyreWearWetRace.ToString("0.##", CultureInfo.InvariantCulture),
                        TyreWearWeekendAvg = avgTyreWearWetWeekend.ToString("0.##", CultureInfo.InvariantCulture),
                        LapTimeRaceAvg = MainWindow.timeFormat(avgLapTimeWetRace),
                        LapTimeWeekendAvg = MainWindow.timeFormat(avgLapTimeWetWeekend),
                        DataCount = num_race_lap_wet.ToString() + " / " + num_weekend_lap_wet.ToString()
                    });

                    // The SuperSoft row is added only for era 2, so every other era shows five
                    // rows.
                    if (MainWindow.m_era == 2)
                    {
                        tyreWearCollection.Add(new SessionHistortyData()
                        {
                            FormulaType = MainWindow.mFormula[MainWindow.m_era],
                            TyreType = "SuperSoft",
                            TyreWearRaceAvg = avgTyreWearSSRace.ToString("0.##", CultureInfo.InvariantCulture),
                            TyreWearWeekendAvg = avgTyreWearSSWeekend.ToString("0.##", CultureInfo.InvariantCulture),
                            LapTimeRaceAvg = MainWindow.timeFormat(avgLapTimeSSRace),
                            LapTimeWeekendAvg = MainWindow.timeFormat(avgLapTimeSSWeekend),
                            DataCount = num_race_lap_SS.ToString() + " / " + num_weekend_lap_SS.ToString()
                        });
                    }

                    // A single fuel row from the first pass, holding the race and weekend averages
                    // with their row counts.
                    if (fuelConsumptionCollection.Count > 0)
                        fuelConsumptionCollection.Clear();

                    fuelConsumptionCollection.Add(new SessionHistoryDataFuel()
                    {
                        FormulaType = MainWindow.mFormula[MainWindow.m_era],
                        FuelRaceAvg = avgTyreWearSoftRaceLocal.ToString("0.##", CultureInfo.InvariantCulture),
                        FuelWeekendAvg = avgTyreWearSoftWeekendLocal.ToString("0.##", CultureInfo.InvariantCulture),
                        DataCount = num_rain.ToString() + " / " + num_rain_weekend.ToString()
                    });


                    // The race fuel average wins unless it is NaN, meaning no race rows qualified;
                    // then the weekend average is used. If both are NaN, stintFuelCons becomes NaN
                    // and so does every fuel load derived from it.
                    if (double.IsNaN(avgTyreWearSoftRaceLocal))
                    {
                        stintFuelCons = avgTyreWearSoftWeekendLocal;
                    }
                    else
                    {
                        stintFuelCons = avgTyreWearSoftRaceLocal;
                    }


                    // Rebound after the collections are refilled; the same collection objects are
                    // assigned on every call.
                    DataGridTyreWear.ItemsSource = tyreWearCollection;
                    DataGridFuel.ItemsSource = fuelConsumptionCollection;

                    // Starting fuel covers the whole race at the chosen per-lap use, e.g. 50 laps
                    // at 1.85 gives 92.50, shown with two decimals.
                    pitstopStrategyFuelLoad = raceLapLength * stintFuelCons;
                    tb_RaceFuelLoadStart.Text = pitstopStrategyFuelLoad.ToString("0.00", CultureInfo.InvariantCulture);

                    LbPitStrategyInfo1.Content = "Track: " + MainWindow.trackInformation[racePrepTrackId, 6];

                    tb_RaceFuelConsumption.Text = stintFuelCons.ToString("0.00", CultureInfo.InvariantCulture);
                    // Pit stop duration is shown rounded to a whole number and copied into
                    // stintPitStopTime for the stint values.
                    tb_RacePitStopTime.Text = MainWindow.pitStopDur.ToString("0");

                    stintPitStopTime = MainWindow.pitStopDur;

                    // The lap time per compound used by the strategy follows the same rule as
                    // fuel: the race average unless it is NaN, otherwise the weekend average.
                    if (double.IsNaN(avgLapTimeSoftRace))
                        avgLapTimeSoft = avgLapTimeSoftWeekend;
                    else
                        avgLapTimeSoft = avgLapTimeSoftRace;

                    if (double.IsNaN(avgLapTimeMediumRace))
                        avgLapTimeMedium = avgLapTimeMediumWeekend;
                    else
                        avgLapTimeMedium = avgLapTimeMediumRace;

                    if (double.IsNaN(avgLapTimeHardRace))
                        avgLapTimeHard = avgLapTimeHardWeekend;
                    else
                        avgLapTimeHard = avgLapTimeHardRace;


                    if (double.IsNaN(avgLapTimeSSRace))
                        avgLapTimeSS = avgLapTimeSSWeekend;
                    else
                        avgLapTimeSS = avgLapTimeSSRace;


                    if (double.IsNaN(avgLapTimeInterRace))
                        avgLapTimeInter = avgLapTimeInterWeekend;
                    else
                        avgLapTimeInter = avgLapTimeInterRace;


                    if (double.IsNaN(avgLapTimeWetRace))
                        avgLapTimeWet = avgLapTimeWetWeekend;
                    else
                        avgLapTimeWet = avgLapTimeWetRace;


                    

                    // Wear per compound uses the same fallback; these values all come from the
                    // second pass.
                    if (double.IsNaN(avgTyreWearSoftRace))
                        avgTyreWearSoft = avgTyreWearSoftWeekend;
                    else
                        avgTyreWearSoft = avgTyreWearSoftRace;

                    if (double.IsNaN(avgTyreWearMediumRace))
                        avgTyreWearMedium = avgTyreWearMediumWeekend;
                    else
                        avgTyreWearMedium = avgTyreWearMediumRace;

                    if (double.IsNaN(avgTyreWearHardRace))
                        avgTyreWearHard = avgTyreWearHardWeekend;
                    else
                        avgTyreWearHard = avgTyreWearHardRace;


                    if (double.IsNaN(avgTyreWearSSRace))
                        avgTyreWearSS = avgTyreWearSSWeekend;
                    else
                        avgTyreWearSS = avgTyreWearSSRace;

                    if (double.IsNaN(avgTyreWearInterRace))
                        avgTyreWearInter = avgTyreWearInterWeekend;
                    else
                        avgTyreWearInter = avgTyreWearInterRace;

                    if (double.IsNaN(avgTyreWearWetRace))
                        avgTyreWearWet = avgTyreWearWetWeekend;
                    else
                        avgTyreWearWet = avgTyreWearWetRace;

                    // Closes the second-pass reader, which stays open until every result above has
                    // been applied.
                    MainWindow.sqlite_datareader.Close();

                    // Runs only after every average, stintFuelCons and stintPitStopTime have been
                    // set.
                    PitStopValueTextUpdate();
                }

            }

        }

        /// <summary>
        /// Evaluates p0 + p1*w + p2*w^2 + p3*w^3 + p4*w^4 with one of three fixed coefficient sets
        /// and divides the result by 1000. tyreType 1 picks the first set, 2 the second, and 3 or
        /// any other value the third. At w = 0 the result is the first coefficient over 1000, about
        /// 0.0129 for tyreType 1.
        /// </summary>
        private double CalcTyreWearDeltaTime(double tyreWear, int tyreType)
        {
            double[] pST = new double[5] {12.881283162039768, 13.480622942105539, 2.9398358739703756, -0.0696927808488872, 0.0004605109156972654};        //Soft
            double[] pST2 = new double[5] {-63.42146025977832, 17.7162256822605, 2.165790838165895, -0.0538958442429392, 0.0003648580542097746 };       //Medium
            double[] pST3 = new double[5] { -57.347851468382, 17.725804041687393, 1.2569097296947191, -0.031516044864666685, 0.000218363944463913 };     //Hard

            double counter = 0;

            var p = new double[5];

            if (tyreType == 1)
                p = pST;
            else if (tyreType == 2)
                p = pST2;
            else if (tyreType == 3)
                p = pST3;
            else
                p = pST3;

            // Math.Pow(w, 0) is 1, so index 0 adds the constant term unchanged.
            for (int i = 0; i < p.Length; i++)
                counter = counter + (p[i]) * Math.Pow(tyreWear ,i);  

            return counter / 1000;
        }

        /// <summary>
        /// Same polynomial sum over p, with as many terms as p has, divided by 1000; an empty p
        /// returns 0.
        /// </summary>
        private double CalcTyreWearDeltaTimeP(double tyreWear, double[] p, int tyreType)
        {
            double counter = 0;

            for (int i = 0; i < p.Length; i++)
                counter = counter + (p[i]) * Math.Pow(tyreWear, i);

            return counter / 1000;
        }

        /// <summary>
        /// Refreshes all three stint rows whatever the stint count is. Each tyre field indexes
        /// MainWindow.mTyreImg, and each label reads "Lap begin - end", e.g. "Lap 1 - 18".
        /// </summary>
        private void UpdatePitstopStrategyStint()
        {
            img_PrepStint1.Source = new BitmapImage(MainWindow.mTyreImg[stint1Tyre]);
            lb_PrepStint1Range.Content = "Lap " + stint1begin.ToString("0") + " - " + stint1end.ToString("0");

            img_PrepStint2.Source = new BitmapImage(MainWindow.mTyreImg[stint2Tyre]);
            lb_PrepStint2Range.Content = "Lap " + stint2begin.ToString("0") + " - " + stint2end.ToString("0");

            img_PrepStint3.Source = new BitmapImage(MainWindow.mTyreImg[stint3Tyre]);
            lb_PrepStint3Range.Content = "Lap " + stint3begin.ToString("0") + " - " + stint3end.ToString("0");
        }

        /// <summary>
        /// Stores the chosen index as the history era and rebuilds the race prep view through
        /// UpdateRacePrep.
        /// </summary>
        private void cmb_TyreHistorySelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedItem = (sender as ComboBox).SelectedItem;
            tyreHistorySelectedEra = cmb_TyreHistory.SelectedIndex;

            UpdateRacePrep();
        }

        /// <summary>
        /// Binds a copy of MainWindow.mSessionEra without its last entry; ToList builds a new list,
        /// so the shared source is untouched. The source needs at least one entry, or RemoveAt(-1)
        /// throws.
        /// </summary>
        private void cmb_FormulaTypes_Loaded(object sender, RoutedEventArgs e)
        {
            List<string> filteredFormulaTypes = MainWindow.mSessionEra.ToList();

            filteredFormulaTypes.RemoveAt(filteredFormulaTypes.Count - 1);

            (sender as ComboBox).ItemsSource = filteredFormulaTypes;
        }

        /// <summary>
        /// Binds a copy of MainWindow.mSessionLength; the index chosen in this box drives
        /// cmb_SessionLength_SelectionChanged.
        /// </summary>
        private void cmb_SessionLength_Loaded(object sender, RoutedEventArgs e)
        {
            List<string> filteredFormulaTypes = MainWindow.mSessionLength.ToList();

            (sender as ComboBox).ItemsSource = filteredFormulaTypes;
        }

        /// <summary>
        /// Sets the race length from the session-length choice, recomputes the fuel load, moves the
        /// last stint's end to the new length, and reruns the strategy update and the simulation.
        /// </summary>
        private void cmb_SessionLength_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Column 0 of the track row is the full lap count that the percentage cases scale,
            // e.g. 58.
            int tmp_TrackLength = Convert.ToInt16(MainWindow.trackInformation[racePrepTrackId, 0]);

            sessionLengthIdx = cmb_SessionLength.SelectedIndex;

            // Index 0 and any unlisted index keep the lap count typed into the box. A non-numeric
            // box falls back to the current race lap count.
            int tmp_sessionLength;
            if (!Int32.TryParse(tb_PrepRaceLength.Text, out tmp_sessionLength))
                tmp_sessionLength = raceLapLength;


            switch (sessionLengthIdx)
            {
                case 1:
                    tmp_sessionLength = 3;
                    break;
                case 2:
                    tmp_sessionLength = 3;
                    break;
                case 3:
                    tmp_sessionLength = 5;
                    break;

                // Percentages round up: with 58 laps, 25 % gives 15, 35 % gives 21, and 50 % gives
                // 29.
                case 4: //25 %
                    tmp_sessionLength = (int)Math.Ceiling(tmp_TrackLength * 0.25);
                    break;
                case 5: //35 %
                    tmp_sessionLength = (int)Math.Ceiling(tmp_TrackLength * 0.35);
                    break;
                case 6: //50 %
                    tmp_sessionLength = (int)Math.Ceiling(tmp_TrackLength * 0.5);
                    break;
                case 7: //100 %
                    tmp_sessionLength = tmp_TrackLength;
                    break;

                case 0:
                    break;

                default:
                    break;
            }

            // When the text changes, writing it raises tb_PrepRaceLength_TextChanged, which stores
            // the count in raceLapLength clamped to 1 to 99. The fuel load on the next line uses
            // the unclamped count.
            tb_PrepRaceLength.Text = tmp_sessionLength.ToString("0");
            // Same formula as the initial load, per-lap fuel times laps, so a NaN stintFuelCons
            // shows "NaN" here too.
            pitstopStrategyFuelLoad = tmp_sessionLength * stintFuelCons;
            tb_RaceFuelLoadStart.Text = pitstopStrategyFuelLoad.ToString("0.00", CultureInfo.InvariantCulture);

            // Only the final stint's end follows the race length; a numStints value outside 1 to 3
            // moves no stint end.
            if (numStints == 3)
                stint3end = tmp_sessionLength;
            else if (numStints == 2)
                stint2end = tmp_sessionLength;
            else if (numStints == 1)
                stint1end = tmp_sessionLength;

            // These steps make the stint ends non-increasing from stint 3 back to stint 1; stint 2
            // is lowered before stint 1 so stint 1 also stays within stint 3.
            if (numStints == 3 && stint2end > stint3end)
                stint2end = stint3end;

            if (numStints >= 2 && stint1end > stint2end)
                stint1end = stint2end;

            //Validate numer of laps per stint

            PitStopStrategyStintValueCheck();
            //Update Stint end
            PitStopValueTextUpdate();

            // Recomputes the strategy values and reruns the simulation after the stint ends have
            // settled.
            PitstopValueUpdate();
            PitstopSimulation();
        }

        /// <summary>
        /// Every edit of the stint-1 wear text logs the event and reruns the simulation, once per
        /// keystroke.
        /// </summary>
        private void tb_PrepStint1TyreWear_TextChanged(object sender, TextChangedEventArgs e)
        {
            Log.Info("tb_PrepStint1TyreWear_TextChanged");
            PitstopSimulation();
        }

        /// <summary>
        /// Whenever the box parses as an integer, raceLapLength is kept within its range; text that
        /// does not parse leaves raceLapLength unchanged.
        /// </summary>
        private void tb_PrepRaceLength_TextChanged(object sender, TextChangedEventArgs e)
        {
            int parsedLaps = 0;

            if (Int32.TryParse(tb_PrepRaceLength.Text, out parsedLaps))
            {
                raceLapLength = parsedLaps;
                // Values over 99 become 99, e.g. 150 gives 99; zero or a negative number gives 3,
                // not 1.
                if (raceLapLength > 99)
                    raceLapLength = 99;
                if (raceLapLength < 1)
                    raceLapLength = 3;
                // Rewriting the box can re-enter this handler, which then finds the value already
                // in range and leaves it as it is, so the recursion stops after one extra call.
                tb_PrepRaceLength.Text = raceLapLength.ToString("0", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Reruns the simulation only on Enter, and only once MainWindow.mTyreImg exists, so typing
        /// in the box alone does not trigger it.
        /// </summary>
        private void tb_PrepStint1End_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                if (MainWindow.mTyreImg != null)
                    PitstopSimulation();
            }
        }
    }
}
