/*
 * Loads recorded tyre-wear samples from the shared SQLite connection into per-compound arrays. It
 * also handles the race-preparation inputs for fuel load, stint lap times and race length, and
 * writes the strategy setup to a semicolon-separated text file and reads it back. All state lives
 * in fields of this window or in static MainWindow members, such as the connection, paths and
 * section thresholds. Input handlers first change those fields, then refresh the displayed values
 * and rerun the simulation, or recount stints. Export and import use the same key names and a '.'
 * decimal separator, so a written file can be read back into the same fields.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Newtonsoft.Json;
using Controls = System.Windows.Controls;
using TeamTelemetry_F1;
using System.Data.SQLite;
using static TeamTelemetry_F1.Data_Management_Methods.Pitstops.Update_Tyre_Wear_Values;
using System.Windows.Input;
using Color = System.Windows.Media.Color;
using Microsoft.Win32;
using LiveCharts;
using LiveCharts.Charts;
using System.Runtime.CompilerServices;
using System.Windows.Threading;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Interaction logic for TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Fills the six per-compound wear, worst-wheel wear and time-delta arrays from the query
        /// in tempCommandText, and sets counterPitStopStrategy to the number of rows that pass the
        /// wear, upload-flag and era filter. It reads the result twice: once to count rows for
        /// sizing the arrays, and once to fill them. Column positions are fixed, so the query must
        /// return at least 44 columns in the expected order.
        /// </summary>
        private void PitstopStrategyGetData(string tempCommandText)
        {
            // Nothing is read unless loading the database leaves MainWindow.pDatabase true; in
            // that case the arrays and counter keep their previous contents.
            MainWindow.Datenbank_Laden();
            if (MainWindow.pDatabase == true)
            {
                try
                {
                    MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                    MainWindow.sqlite_cmd.CommandText = tempCommandText;
                    MainWindow.sqlite_cmd.ExecuteNonQuery();
                    // First pass only counts rows, because the arrays below need a length before
                    // any row can be stored.
                    int numlines = 0;
                    MainWindow.sqlite_datareader = MainWindow.sqlite_cmd.ExecuteReader();
                    while (MainWindow.sqlite_datareader.Read())
                    {
                        numlines++;
                    }
                    counterPitStopStrategy = numlines;
                    laptime = 0;
                    // Each array gets two more slots than there are rows. Only qualifying rows
                    // advance the write index, so the index always stays below the row count.
                    // Slots that are never written stay 0.
                    tyreWearDataSoft = new double[counterPitStopStrategy + 2];
                    tyreWearDataMedium = new double[counterPitStopStrategy + 2];
                    tyreWearDataHard = new double[counterPitStopStrategy + 2];
                    tyreWearDataInter = new double[counterPitStopStrategy + 2];
                    tyreWearDataWet = new double[counterPitStopStrategy + 2];
                    tyreWearDataSS = new double[counterPitStopStrategy + 2];

                    // Worst-wheel wear per sample, taken as the highest of the four wheel values
                    // in that row.
                    tyreWearWorstSoft = new double[counterPitStopStrategy + 2];
                    tyreWearWorstMedium = new double[counterPitStopStrategy + 2];
                    tyreWearWorstHard = new double[counterPitStopStrategy + 2];
                    tyreWearWorstInter = new double[counterPitStopStrategy + 2];
                    tyreWearWorstWet = new double[counterPitStopStrategy + 2];
                    tyreWearWorstSS = new double[counterPitStopStrategy + 2];

                    // Time delta per sample, read from column 43 as an integer and stored as a
                    // double.
                    tyreWearTimeDeltaSoft = new double[counterPitStopStrategy + 2];
                    tyreWearTimeDeltaMedium = new double[counterPitStopStrategy + 2];
                    tyreWearTimeDeltaHard = new double[counterPitStopStrategy + 2];
                    tyreWearTimeDeltaInter = new double[counterPitStopStrategy + 2];
                    tyreWearTimeDeltaWet = new double[counterPitStopStrategy + 2];
                    tyreWearTimeDeltaSS = new double[counterPitStopStrategy + 2];

                    // A data reader only moves forward, so the query is run again to walk the rows
                    // a second time for filling.
                    MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                    MainWindow.sqlite_cmd.CommandText = tempCommandText;
                    MainWindow.sqlite_cmd.ExecuteNonQuery();
                    // Reused as the write index. After the loop it holds the number of qualifying
                    // rows, which is what later code sees as the sample count.
                    counterPitStopStrategy = 0;
                    MainWindow.sqlite_datareader = MainWindow.sqlite_cmd.ExecuteReader();
                    while (MainWindow.sqlite_datareader.Read())
                    {
                        string tempRace = MainWindow.sqlite_datareader.GetString(1);
                        string tempSession = MainWindow.sqlite_datareader.GetString(2);
                        int actualCompound = MainWindow.sqlite_datareader.GetInt32(13);
                        double actualWear = MainWindow.sqlite_datareader.GetDouble(27);
                        string pit1 = MainWindow.sqlite_datareader.GetString(37); // PitstopSim1
                        double tyreWearWorstRL = MainWindow.sqlite_datareader.GetDouble(38); // WheelsWearRL
                        double tyreWearWorstRR = MainWindow.sqlite_datareader.GetDouble(39); // WheelsWearRR
                        double tyreWearWorstFL = MainWindow.sqlite_datareader.GetDouble(40); // WheelsWearFL
                        double tyreWearWorstFR = MainWindow.sqlite_datareader.GetDouble(41); // WheelsWeatFR
                        // Worst wheel is the maximum of the four. For example, RL 20, RR 25, FL 18
                        // and FR 22 gives 25.
                        double tyreWearWorst = Math.Max(Math.Max(Math.Max(tyreWearWorstRL, tyreWearWorstRR), tyreWearWorstFL), tyreWearWorstFR);
                        int timeDelta = MainWindow.sqlite_datareader.GetInt32(43); // Time Delta
                        string onlyUploadLapData = MainWindow.sqlite_datareader.GetString(11); // TyreUploadTo3rdParty
                        int packetFormat = MainWindow.sqlite_datareader.GetInt32(30); // PacketFormat
                        int playerPos = MainWindow.sqlite_datareader.GetInt32(5); // PlayerPosition
                        long weekendLinkId = MainWindow.sqlite_datareader.GetInt64(32); // weekendLinkId
                        // Overwritten for every row before any filter runs, so after the loop it
                        // holds the last row's lap time. It stays 0 when the query returns no
                        // rows.
                        laptime = MainWindow.sqlite_datareader.GetDouble(6); // LapTimeSec
                        // Tyre calculation is allowed only when column 11 holds exactly "0". Any
                        // other string, including an empty one, excludes the row.
                        bool tyreCalcAllowed = true;
                        if (onlyUploadLapData == "0")
                        {
                            tyreCalcAllowed = true;
                        }
                        else
                        {
                            tyreCalcAllowed = false;
                        }

                        // A row takes an array slot only if its wear is positive, it is allowed,
                        // and its packet format equals MainWindow.m_era. A row that passes this
                        // check but matches no compound, position or weekend link still advances
                        // the index, which leaves zeros in that slot.
                        if (actualWear > 0 && tyreCalcAllowed == true && packetFormat == MainWindow.m_era)
                        {
                            // A row fills only the arrays of its own compound. At the same index,
                            // the other compounds' arrays keep 0.
                            if (actualCompound == 16 || actualCompound == 20) // Soft
                            {
                                // Rows in player positions 15 to 17 inclusive are taken. A row
                                // that also matches the weekend link below simply writes the same
                                // three values again.
                                if (playerPos >= 15 && playerPos < 18) // Position 15,16,17
                                {
                                    tyreWearDataSoft[counterPitStopStrategy] = actualWear;
                                    tyreWearWorstSoft[counterPitStopStrategy] = tyreWearWorst;
                                    tyreWearTimeDeltaSoft[counterPitStopStrategy] = timeDelta;
                                }

                                // Rows from the current weekend link are taken at any position.
                                if (weekendLinkId == MainWindow.m_weekendLinkIdentifier) // Teamdata, no position filter needed
                                {
                                    tyreWearDataSoft[counterPitStopStrategy] = actualWear;
                                    tyreWearWorstSoft[counterPitStopStrategy] = tyreWearWorst;
                                    tyreWearTimeDeltaSoft[counterPitStopStrategy] = timeDelta;
                                }
                            }
                            if (actualCompound == 17 || actualCompound == 21) // Medium
                            {
                                if (playerPos >= 15 && playerPos < 18) // Position 15,16,17
                                {
                                    tyreWearDataMedium[counterPitStopStrategy] = actualWear;
                                    tyreWearWorstMedium[counterPitStopStrategy] = tyreWearWorst;
                                    tyreWearTimeDeltaMedium[counterPitStopStrategy] = timeDelta;
                                }

                                if (weekendLinkId == MainWindow.m_weekendLinkIdentifier) // Teamdata, no position filter needed
                                {
                                    tyreWearDataMedium[counterPitStopStrategy] = actualWear;
                                    tyreWearWorstMedium[counterPitStopStrategy] = tyreWearWorst;
                                    tyreWearTimeDeltaMedium[counterPitStopStrategy] = timeDelta;
                                }
                            }
                            if (actualCompound == 18 || actualCompound == 22) // Hard
                            {
                                if (playerPos >= 15 && playerPos < 18) // Position 15,16,17
                                {
                                    tyreWearDataHard[counterPitStopStrategy] = actualWear;
                                    tyreWearWorstHard[counterPitStopStrategy] = tyreWearWorst;
                                    tyreWearTimeDeltaHard[counterPitStopStrategy] = timeDelta;
                                }

                                if (weekendLinkId == MainWindow.m_weekendLinkIdentifier) // Teamdata, no position filter needed
                                {
                                    tyreWearDataHard[counterPitStopStrategy] = actualWear;
                                    tyreWearWorstHard[counterPitStopStrategy] = tyreWearWorst;
                                    tyreWearTimeDeltaHard[counterPitStopStrategy] = timeDelta;
                                }
                            }
                            // Inter uses a single compound code, 7, unlike the dry compounds,
                            // which each accept two codes.
                            if (actualCompound == 7) // Inter
                            {
                                if (playerPos >= 15 && playerPos < 18) // Position 15,16,17
                                {
                                    tyreWearDataInter[counterPitStopStrategy] = actualWear;
                                    tyreWearWorstInter[counterPitStopStrategy] = tyreWearWorst;
                                    tyreWearTimeDeltaInter[counterPitStopStrategy] = timeDelta;
                                }

                                if (weekendLinkId == MainWindow.m_weekendLinkIdentifier) // Teamdata, no position filter needed
                                {
                                    tyreWearDataInter[counterPitStopStrategy] = actualWear;
                                    tyreWearWorstInter[counterPitStopStrategy] = tyreWearWorst;
                                    tyreWearTimeDeltaInter[counterPitStopStrategy] = timeDelta;
                                }
                            }
                            if (actualCompound == 8) // Wet
                            {
                                if (playerPos >= 15 && playerPos < 18) // Position 15,16,17
                                {
                                    tyreWearDataWet[counterPitStopStrategy] = actualWear;
                                    tyreWearWorstWet[counterPitStopStrategy] = tyreWearWorst;
                                    tyreWearTimeDeltaWet[counterPitStopStrategy] = timeDelta;
                                }

                                if (weekendLinkId == MainWindow.m_weekendLinkIdentifier) // Teamdata, no position filter needed
                                {
                                    tyreWearDataWet[counterPitStopStrategy] = actualWear;
                                    tyreWearWorstWet[counterPitStopStrategy] = tyreWearWorst;
                                    tyreWearTimeDeltaWet[counterPitStopStrategy] = timeDelta;
                                }
                            }
                            // Code 19 is the only code that fills the SS arrays.
                            if (actualCompound == 19) // SuperSoft
                            {
                                if (playerPos >= 15 && playerPos < 18) // Position 15,16,17
                                {
                                    tyreWearDataSS[counterPitStopStrategy] = actualWear;
                                    tyreWearWorstSS[counterPitStopStrategy] = tyreWearWorst;
                                    tyreWearTimeDeltaSS[counterPitStopStrategy] = timeDelta;
                                }
                                
                                if (weekendLinkId == MainWindow.m_weekendLinkIdentifier) // Teamdata, no position filter needed
                                {
                                    tyreWearDataSS[counterPitStopStrategy] = actualWear;
                                    tyreWearWorstSS[counterPitStopStrategy] = tyreWearWorst;
                                    tyreWearTimeDeltaSS[counterPitStopStrategy] = timeDelta;
                                }
                            }
                            // Advances only for rows that passed the outer filter, so the arrays
                            // are filled densely with qualifying rows.
                            counterPitStopStrategy++;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while reading shows a warning and ends the read. The arrays may
                    // already have been reallocated and partly filled by then.
                    MessageBox.Show("tabWindow: reading database / Exception " + ex.Message, "TeamTelemetry Warning");
                }
            }
        }

        /// <summary>
        /// Re-derives the starting fuel load as race laps × fuel per lap whenever the consumption
        /// box changes. For example, 30 laps × 1.5 gives 45.00.
        /// </summary>
        private void tb_RaceFuelConsumption_TextChanged(object sender, TextChangedEventArgs e)
        {
            double result = 0;
            // Parsed with the invariant culture, so '.' is the decimal separator. If parsing
            // fails, the previous consumption is kept, but the fuel load below is still recomputed
            // from it.
            if (double.TryParse(tb_RaceFuelConsumption.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
            {
                stintFuelCons = result;
            }
            pitstopStrategyFuelLoad = raceLapLength * stintFuelCons;
            // TextChanged can fire while the window is still being built, before this box exists,
            // so its text is set only when it is present.
            if (tb_RaceFuelLoadStart != null)
            {
                tb_RaceFuelLoadStart.Text = pitstopStrategyFuelLoad.ToString("0.00", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Lowers the starting fuel load by 0.1, stops at 0, shows it to two decimals, then
        /// recounts the stints from the new load.
        /// </summary>
        private void button_FuelLoadMinus(object sender, MouseButtonEventArgs e)
        {
            pitstopStrategyFuelLoad -= 0.1;
            if (pitstopStrategyFuelLoad < 0)
            {
                pitstopStrategyFuelLoad = 0;
            }
            tb_RaceFuelLoadStart.Text = pitstopStrategyFuelLoad.ToString("0.00", CultureInfo.InvariantCulture);
            UpdatePitstopStrategyNumStints();
        }

        /// <summary>
        /// Same as the 0.1 step but by 1. For example, 0.6 becomes -0.4 and is clamped to 0.
        /// </summary>
        private void buttonRight_FuelLoadMinus(object sender, MouseButtonEventArgs e)
        {
            pitstopStrategyFuelLoad -= 1;
            if (pitstopStrategyFuelLoad < 0)
            {
                pitstopStrategyFuelLoad = 0;
            }
            tb_RaceFuelLoadStart.Text = pitstopStrategyFuelLoad.ToString("0.00", CultureInfo.InvariantCulture);
            UpdatePitstopStrategyNumStints();
        }

        /// <summary>
        /// Raises the starting fuel load by 0.1 and caps it at 150 before showing it and recounting
        /// the stints.
        /// </summary>
        private void button_FuelLoadPlus(object sender, MouseButtonEventArgs e)
        {
            pitstopStrategyFuelLoad += 0.1;
            if (pitstopStrategyFuelLoad > 150)
            {
                pitstopStrategyFuelLoad = 150;
            }
            tb_RaceFuelLoadStart.Text = pitstopStrategyFuelLoad.ToString("0.00", CultureInfo.InvariantCulture);
            UpdatePitstopStrategyNumStints();
        }

        /// <summary>
        /// Raises the load by 1 with the same cap of 150. For example, 149.5 becomes 150.5 and is
        /// shown as 150.00.
        /// </summary>
        private void buttonRight_FuelLoadPlus(object sender, MouseButtonEventArgs e)
        {
            pitstopStrategyFuelLoad += 1;
            if (pitstopStrategyFuelLoad > 150)
            {
                pitstopStrategyFuelLoad = 150;
            }
            tb_RaceFuelLoadStart.Text = pitstopStrategyFuelLoad.ToString("0.00", CultureInfo.InvariantCulture);
            UpdatePitstopStrategyNumStints();
        }

        /// <summary>
        /// Lowers stint 1's base lap time by 0.1, but not below 0. The value is also copied to the
        /// average lap time of the compound chosen for stint 1, so every stint on that compound
        /// uses it in the simulation.
        /// </summary>
        private void button_stint1TimeMinus(object sender, MouseButtonEventArgs e)
        {
            lapTimeStint1Base -= 0.1;
            if (lapTimeStint1Base < 0)
            {
                lapTimeStint1Base = 0;
            }
            tb_PrepStint1LapTime.Text = MainWindow.timeFormat(lapTimeStint1Base);
            // Tyre types 1 to 6 map to Soft, Medium, Hard, Inter, Wet and SS. Any other value
            // changes no average.
            if (stint1TyreType == 1)
            {
                avgLapTimeSoft = lapTimeStint1Base;
            }
            if (stint1TyreType == 2)
            {
                avgLapTimeMedium = lapTimeStint1Base;
            }
            if (stint1TyreType == 3)
            {
                avgLapTimeHard = lapTimeStint1Base;
            }
            if (stint1TyreType == 4)
            {
                avgLapTimeInter = lapTimeStint1Base;
            }
            if (stint1TyreType == 5)
            {
                avgLapTimeWet = lapTimeStint1Base;
            }
            if (stint1TyreType == 6)
            {
                avgLapTimeSS = lapTimeStint1Base;
            }
            // Displayed values are refreshed before the simulation reruns with the new average.
            PitStopValueTextUpdate();
            PitstopSimulation();
        }

        /// <summary>
        /// Same steps as the stint 1 minus handler, applied to stint 2's base time and compound.
        /// </summary>
        private void button_stint2TimeMinus(object sender, MouseButtonEventArgs e)
        {
            lapTimeStint2Base -= 0.1; ;
            if (lapTimeStint2Base < 0)
            {
                lapTimeStint2Base = 0;
            }
            tb_PrepStint2LapTime.Text = MainWindow.timeFormat(lapTimeStint2Base);
            if (stint2TyreType == 1)
            {
                avgLapTimeSoft = lapTimeStint2Base;
            }
            if (stint2TyreType == 2)
            {
                avgLapTimeMedium = lapTimeStint2Base;
            }
            if (stint2TyreType == 3)
            {
                avgLapTimeHard = lapTimeStint2Base;
            }
            if (stint2TyreType == 4)
            {
                avgLapTimeInter = lapTimeStint2Base;
            }
            if (stint2TyreType == 5)
            {
                avgLapTimeWet = lapTimeStint2Base;
            }
            if (stint2TyreType == 6)
            {
                avgLapTimeSS = lapTimeStint2Base;
            }
            PitStopValueTextUpdate();
            PitstopSimulation();
        }

        /// <summary>
        /// Same steps as the stint 1 minus handler, applied to stint 3's base time and compound.
        /// </summary>
        private void button_stint3TimeMinus(object sender, MouseButtonEventArgs e)
        {
            lapTimeStint3Base -= 0.1; ;
            if (lapTimeStint3Base < 0)
            {
                lapTimeStint3Base = 0;
            }
            tb_PrepStint3LapTime.Text = MainWindow.timeFormat(lapTimeStint3Base);
            if (stint3TyreType == 1)
            {
                avgLapTimeSoft = lapTimeStint3Base;
            }
            if (stint3TyreType == 2)
            {
                avgLapTimeMedium = lapTimeStint3Base;
            }
            if (stint3TyreType == 3)
            {
                avgLapTimeHard = lapTimeStint3Base;
            }
            if (stint3TyreType == 4)
            {
                avgLapTimeInter = lapTimeStint3Base;
            }
            if (stint3TyreType == 5)
            {
                avgLapTimeWet = lapTimeStint3Base;
            }
            if (stint3TyreType == 6)
            {
                avgLapTimeSS = lapTimeStint3Base;
            }
            PitStopValueTextUpdate();
            PitstopSimulation();
        }

        /// <summary>
        /// Raises stint 1's base lap time by 0.1. There is no upper limit. The compound average is
        /// updated and the simulation reruns in the same order as the minus handlers.
        /// </summary>
        private void button_stint1TimePlus(object sender, MouseButtonEventArgs e)
        {
            lapTimeStint1Base += 0.1;
            tb_PrepStint1LapTime.Text = MainWindow.timeFormat(lapTimeStint1Base);
            if (stint1TyreType == 1)
            {
                avgLapTimeSoft = lapTimeStint1Base;
            }
            if (stint1TyreType == 2)
            {
                avgLapTimeMedium = lapTimeStint1Base; ;
            }
            if (stint1TyreType == 3)
            {
                avgLapTimeHard = lapTimeStint1Base;
            }
            if (stint1TyreType == 4)
            {
                avgLapTimeInter = lapTimeStint1Base;
            }
            if (stint1TyreType == 5)
            {
                avgLapTimeWet = lapTimeStint1Base;
            }
            if (stint1TyreType == 6)
            {
                avgLapTimeSS = lapTimeStint1Base;
            }
            PitStopValueTextUpdate();
            PitstopSimulation();
        }

        /// <summary>
        /// Stint 2 version of the plus step, with the same compound mapping and refresh order.
        /// </summary>
        private void button_stint2TimePlus(object sender, MouseButtonEventArgs e)
        {
            lapTimeStint2Base += 0.1;
            tb_PrepStint2LapTime.Text = MainWindow.timeFormat(lapTimeStint2Base);
            if (stint2TyreType == 1)
            {
                avgLapTimeSoft = lapTimeStint2Base;
            }
            if (stint2TyreType == 2)
            {
                avgLapTimeMedium = lapTimeStint2Base;
            }
            if (stint2TyreType == 3)
            {
                avgLapTimeHard = lapTimeStint2Base;
            }
            if (stint2TyreType == 4)
            {
                avgLapTimeInter = lapTimeStint2Base;
            }
            if (stint2TyreType == 5)
            {
                avgLapTimeWet = lapTimeStint2Base;
            }
            if (stint2TyreType == 6)
            {
                avgLapTimeSS = lapTimeStint2Base;
            }
            PitStopValueTextUpdate();
            PitstopSimulation();
        }

        /// <summary>
        /// Stint 3 version of the plus step, with the same compound mapping and refresh order.
        /// </summary>
        private void button_stint3TimePlus(object sender, MouseButtonEventArgs e)
        {
            lapTimeStint3Base += 0.1;
            tb_PrepStint3LapTime.Text = MainWindow.timeFormat(lapTimeStint3Base);
            if (stint3TyreType == 1)
            {
                avgLapTimeSoft = lapTimeStint3Base;
            }
            if (stint3TyreType == 2)
            {
                avgLapTimeMedium = lapTimeStint3Base ;
            }
            if (stint3TyreType == 3)
            {
                avgLapTimeHard = lapTimeStint3Base;
            }
            if (stint3TyreType == 4)
            {
                avgLapTimeInter = lapTimeStint3Base;
            }
            if (stint3TyreType == 5)
            {
                avgLapTimeWet = lapTimeStint3Base;
            }
            if (stint3TyreType == 6)
            {
                avgLapTimeSS = lapTimeStint3Base;
            }
            PitStopValueTextUpdate();
            PitstopSimulation();
        }

        /// <summary>
        /// Exports to a fixed file name per track in the strategy folder, so a second export for
        /// the same track replaces the first one.
        /// </summary>
        private void TabRacePrep_ExportSession_Click(object sender, MouseButtonEventArgs e)
        {
            // The track name is looked up with racePrepTrackId, which must be a valid key or index
            // for MainWindow.mTrack.
            string pitstopFilename2 = "Strategy_" + MainWindow.mTrack[racePrepTrackId] + "_" + "default.csv";
            string pitstopCompleteFilepath = Path.Combine(MainWindow.pathStrategyString, pitstopFilename2);

            // Creates the strategy folder on first use so that opening the writer does not fail on
            // a missing folder.
            if (!Directory.Exists(MainWindow.pathStrategyString))
            {
                Directory.CreateDirectory(MainWindow.pathStrategyString);
            }
            StrategySaveSessionFile(pitstopCompleteFilepath);
        }

        /// <summary>
        /// Writes the setup as text. The first two lines are the track name and the time of export.
        /// These are followed by one "Key;value" line per setting and nine
        /// "Weather;index;rain;offset;type" lines. The importer matches these key names exactly.
        /// </summary>
        private void StrategySaveSessionFile(string filename)
        {
            // The current culture is replaced by en-US before any use, so decimal values are
            // written with '.', which matches the invariant-culture parsing on import.
            CultureInfo currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            currentCulture = CultureInfo.CreateSpecificCulture("en-US");
            try
            {
                StreamWriter writer = new StreamWriter(filename);
                string tempString = "";
                tempString = MainWindow.mTrack[racePrepTrackId];
                writer.WriteLine(tempString);

                // The hour uses the custom format " 00:", which adds a leading space and a
                // trailing colon. For example, hour 9 becomes " 09:", followed by the two-digit
                // minute.
                tempString = DateTime.Now.ToString("dd.MM.yyyy") + DateTime.Now.Hour.ToString(" 00:") + DateTime.Now.Minute.ToString("00");
                writer.WriteLine(tempString);

                tempString = "TrackId" + ";" + racePrepTrackId.ToString("0");
                writer.WriteLine(tempString);
                tempString = "SessionLengthIdx" + ";" + sessionLengthIdx.ToString("0");
                writer.WriteLine(tempString);
                tempString = "LapNum" + ";" + raceLapLength.ToString("0");
                writer.WriteLine(tempString);
                tempString = "PitStopTime" + ";" + stintPitStopTime.ToString("0");
                writer.WriteLine(tempString);
                // Fuel and wear values are written with two decimals, and lap times below with
                // three. Import reads them back with the precision they were written with.
                tempString = "FuelLoadStart" + ";" + pitstopStrategyFuelLoad.ToString("#0.00", currentCulture);
                writer.WriteLine(tempString);
                tempString = "FuelLoadFactor" + ";" + pitstopStrategyFuelFactor.ToString("#0.00", currentCulture);
                writer.WriteLine(tempString);
                tempString = "FuelCons" + ";" + stintFuelCons.ToString("#0.00", currentCulture);
                writer.WriteLine(tempString);
                tempString = "TyreWearSoft" + ";" + avgTyreWearSoft.ToString("#0.00", currentCulture);
                writer.WriteLine(tempString);
                tempString = "TyreWearMedium" + ";" + avgTyreWearMedium.ToString("#0.00", currentCulture);
                writer.WriteLine(tempString);
                tempString = "TyreWearHard" + ";" + avgTyreWearHard.ToString("#0.00", currentCulture);
                writer.WriteLine(tempString);
                tempString = "TyreWearInter" + ";" + avgTyreWearInter.ToString("#0.00", currentCulture);
                writer.WriteLine(tempString);
                tempString = "TyreWearWet" + ";" + avgTyreWearWet.ToString("#0.00", currentCulture);
                writer.WriteLine(tempString);
                tempString = "TyreWearSS" + ";" + avgTyreWearSS.ToString("#0.00", currentCulture);
                writer.WriteLine(tempString);
                tempString = "LapTimeSoft" + ";" + avgLapTimeSoft.ToString("#0.000", currentCulture);
                writer.WriteLine(tempString);
                tempString = "LapTimeMedium" + ";" + avgLapTimeMedium.ToString("#0.000", currentCulture);
                writer.WriteLine(tempString);
                tempString = "LapTimeHard" + ";" + avgLapTimeHard.ToString("#0.000", currentCulture);
                writer.WriteLine(tempString);
                tempString = "LapTimeInter" + ";" + avgLapTimeInter.ToString("#0.000", currentCulture);
                writer.WriteLine(tempString);
                tempString = "LapTimeWet" + ";" + avgLapTimeWet.ToString("#0.000", currentCulture);
                writer.WriteLine(tempString);
                tempString = "LapTimeSS" + ";" + avgLapTimeSS.ToString("#0.000", currentCulture);
                writer.WriteLine(tempString);
                // Stint tyres, stint boundaries and stint count are written as whole numbers.
                tempString = "Stint1Tyre" + ";" + stint1Tyre.ToString("0");
                writer.WriteLine(tempString);
                tempString = "Stint2Tyre" + ";" + stint2Tyre.ToString("0");
                writer.WriteLine(tempString);
                tempString = "Stint3Tyre" + ";" + stint3Tyre.ToString("0");
                writer.WriteLine(tempString);
                tempString = "Stint1Begin" + ";" + stint1begin.ToString("0");
                writer.WriteLine(tempString);
                tempString = "Stint1End" + ";" + stint1end.ToString("0");
                writer.WriteLine(tempString);
                tempString = "Stint2Begin" + ";" + stint2begin.ToString("0");
                writer.WriteLine(tempString);
                tempString = "Stint2End" + ";" + stint2end.ToString("0");
                writer.WriteLine(tempString);
                tempString = "Stint3Begin" + ";" + stint3begin.ToString("0");
                writer.WriteLine(tempString);
                tempString = "Stint3End" + ";" + stint3end.ToString("0");
                writer.WriteLine(tempString);
                tempString = "StintNum" + ";" + numStints.ToString("0");
                writer.WriteLine(tempString);

                // The rain and tyre section thresholds are static MainWindow settings, so
                // importing a file changes them for the whole application.
                tempString = "RainSectionBeginThd" + ";" + MainWindow.pRainSectionBeginThd.ToString("0");
                writer.WriteLine(tempString);
                tempString = "RainSectionEndThd" + ";" + MainWindow.pRainSectionEndThd.ToString("0");
                writer.WriteLine(tempString);
                tempString = "TyreSectionBeginThd" + ";" + MainWindow.pTyreSectionBeginThd.ToString("0");
                writer.WriteLine(tempString);
                tempString = "TyreSectionEndThd" + ";" + MainWindow.pTyreSectionEndThd.ToString("0");
                writer.WriteLine(tempString);

                // Always writes nine weather entries, indices 0 to 8, so weatherRain,
                // weatherTimeOffset and weatherType must each hold at least nine elements.
                for (int i = 0; i <= 8; i++)
                {
                    tempString = "Weather;" + i.ToString("0") + ";" + weatherRain[i].ToString("0") + ";" + weatherTimeOffset[i].ToString() + ";" + weatherType[i].ToString();
                    writer.WriteLine(tempString);

                }
                writer.Close();
                MessageBox.Show("Export to " + filename + ".", "TeamTelemetry");
            }
            catch
            {
                // Any failure to open or write the file is reported with one generic message.
                MessageBox.Show("Can't write file. " + filename + " Is it open somewhere?", "TeamTelemetry Warning");
            }
        }

        /// <summary>
        /// Reads a file chosen by the user into the strategy fields by matching the first field of
        /// each line against known keys. It then refreshes the displayed values, the session-length
        /// and track selections, and the stint count. Cancelling the dialog changes nothing.
        /// </summary>
        private void TabRacePrep_ImportSession_Click(object sender, MouseButtonEventArgs e)
        {
            string filename = "";
            OpenFileDialog saveFileDialog = new OpenFileDialog { InitialDirectory = MainWindow.pathStrategyString, Filter = "*.*|*.*" };
            if (saveFileDialog.ShowDialog() == true)
            {
                // open dialog and check result
                filename = saveFileDialog.FileName;
                // FileName from the dialog is already a full path, and Path.Combine returns a
                // rooted second argument unchanged, so this is the chosen file itself.
                string filepath = Path.Combine(MainWindow.pathStrategyString, filename);

                int wheaterCount = 0;
                string line = "";
                // The using block closes the reader even when a parse call throws out of the loop.
                using (StreamReader reader = new StreamReader(filepath))
                {
                    while (true)
                    {
                        line = reader.ReadLine();
                        if (line == null)
                        {
                            break;
                        }
                        // Lines with an unknown first field, such as the track-name and time
                        // lines, match no key and are ignored. Keys can appear in any order, and a
                        // repeated key keeps its last value.
                        string[] splits = line.Split(';');
                        // A key line with no value has no second field, so reading it throws. A
                        // malformed number also throws out of this handler. Fields assigned from
                        // earlier lines keep their new values.
                        if (splits[0] == "TrackId")
                        {
                            racePrepTrackId = Convert.ToInt32(splits[1]);
                        }
                        if (splits[0] == "SessionLengthIdx")
                        {
                            sessionLengthIdx = Convert.ToInt32(splits[1]);
                        }
                        if (splits[0] == "LapNum")
                        {
                            raceLapLength = Convert.ToInt32(splits[1]);
                        }
                        if (splits[0] == "PitStopTime")
                        {
                            stintPitStopTime = Convert.ToInt32(splits[1]);
                        }
                        if (splits[0] == "FuelLoadStart")
                        {
                            // Decimals are parsed with the invariant culture, which matches the
                            // '.' written by the export.
                            pitstopStrategyFuelLoad = Double.Parse(splits[1], CultureInfo.InvariantCulture);
                        }
                        if (splits[0] == "FuelLoadFactor")
                        {
                            pitstopStrategyFuelFactor = Double.Parse(splits[1], CultureInfo.InvariantCulture);
                        }
                        if (splits[0] == "FuelCons")
                        {
                            stintFuelCons = Double.Parse(splits[1], CultureInfo.InvariantCulture);
                        }
                        if (splits[0] == "TyreWearSoft")
                        {
                            avgTyreWearSoft = Double.Parse(splits[1], CultureInfo.InvariantCulture);
                        }
                        if (splits[0] == "TyreWearMedium")
                        {
                            avgTyreWearMedium = Double.Parse(splits[1], CultureInfo.InvariantCulture);
                        }
                        if (splits[0] == "TyreWearHard")
                        {
                            avgTyreWearHard = Double.Parse(splits[1], CultureInfo.InvariantCulture);
                        }
                        if (splits[0] == "TyreWearInter")
                        {
                            avgTyreWearInter = Double.Parse(splits[1], CultureInfo.InvariantCulture);
                        }
                        if (splits[0] == "TyreWearWet")
                        {
                            avgTyreWearWet = Double.Parse(splits[1], CultureInfo.InvariantCulture);
                        }
                        if (splits[0] == "TyreWearSS")
                        {
                            avgTyreWearSS = Double.Parse(splits[1], CultureInfo.InvariantCulture);
                        }
                        if (splits[0] == "LapTimeSoft")
                        {
                            avgLapTimeSoft = Double.Parse(splits[1], CultureInfo.InvariantCulture);
                        }
                        if (splits[0] == "LapTimeMedium")
                        {
                            avgLapTimeMedium = Double.Parse(splits[1], CultureInfo.InvariantCulture);
                        }
                        if (splits[0] == "LapTimeHard")
                        {
                            avgLapTimeHard = Double.Parse(splits[1], CultureInfo.InvariantCulture);
                        }
                        if (splits[0] == "LapTimeInter")
                        {
                            avgLapTimeInter = Double.Parse(splits[1], CultureInfo.InvariantCulture);
                        }
                        if (splits[0] == "LapTimeWet")
                        {
                            avgLapTimeWet = Double.Parse(splits[1], CultureInfo.InvariantCulture);
                        }
                        if (splits[0] == "LapTimeSS")
                        {
                            avgLapTimeSS = Double.Parse(splits[1], CultureInfo.InvariantCulture);
                        }

                        if (splits[0] == "Stint1Tyre")
                        {
                            stint1Tyre = Convert.ToInt32(splits[1]);
                        }
                        if (splits[0] == "Stint2Tyre")
                        {
                            stint2Tyre = Convert.ToInt32(splits[1]);
                        }
                        if (splits[0] == "Stint3Tyre")
                        {
                            stint3Tyre = Convert.ToInt32(splits[1]);
                        }

                        if (splits[0] == "Stint1Begin")
                        {
                            stint1begin = Convert.ToInt32(splits[1]);
                        }
                        if (splits[0] == "Stint2Begin")
                        {
                            stint2begin = Convert.ToInt32(splits[1]);
                        }
                        if (splits[0] == "Stint3Begin")
                        {
                            stint3begin = Convert.ToInt32(splits[1]);
                        }

                        if (splits[0] == "Stint1End")
                        {
                            stint1end = Convert.ToInt32(splits[1]);
                        }
                        if (splits[0] == "Stint2End")
                        {
                            stint2end = Convert.ToInt32(splits[1]);
                        }
                        if (splits[0] == "Stint3End")
                        {
                            stint3end = Convert.ToInt32(splits[1]);
                        }
                        if (splits[0] == "StintNum")
                        {
                            numStints = Convert.ToInt32(splits[1]);
                        }
                        if (splits[0] == "RainSectionBeginThd")
                        {
                            MainWindow.pRainSectionBeginThd = Convert.ToInt32(splits[1]);
                        }
                        if (splits[0] == "RainSectionEndThd")
                        {
                            MainWindow.pRainSectionEndThd = Convert.ToInt32(splits[1]);
                        }
                        if (splits[0] == "TyreSectionBeginThd")
                        {
                            MainWindow.pTyreSectionBeginThd = Convert.ToInt32(splits[1]);
                        }
                        if (splits[0] == "TyreSectionEndThd")
                        {
                            MainWindow.pTyreSectionEndThd = Convert.ToInt32(splits[1]);
                        }
                        // Weather entries fill slots in the order they appear. The index and type
                        // fields in the line are not read; only rain and time offset are.
                        if (splits[0] == "Weather")
                        {
                            weatherRain[wheaterCount] = Convert.ToInt32(splits[2]);
                            weatherTimeOffset[wheaterCount] = Convert.ToInt32(splits[3]);
                            wheaterCount++;
                            // The slot is clamped to 8, so a tenth or later weather line
                            // overwrites slot 8 instead of going past nine entries.
                            if (wheaterCount > 8)
                            {
                                wheaterCount = 8;
                            }
                        }
                    }
                }
            }
            else
            {
                // Returns when the dialog is cancelled, so none of the refresh steps below run.
                return;
            }
            // Displayed values are refreshed from the imported fields before the combo boxes are
            // set.
            PitStopValueTextUpdate();
            cmb_SessionLength.SelectedIndex = sessionLengthIdx;
            // Converts the track id into a combo position by counting keys in trackDict's
            // enumeration order. For example, with keys 3, 7 and 10 and id 7, the index is 1. An
            // id that is not found leaves -1, which clears the selection.
            int tempTrackIndexRacePrep = -1;
            int counterTrackRacePrep = 0;
            foreach (int key in MainWindow.trackDict.Keys)
            {
                if (key == racePrepTrackId)
                {
                    tempTrackIndexRacePrep = counterTrackRacePrep;
                    break;
                }
                counterTrackRacePrep++;
            }
            // This relies on the combo items being in the same order as the trackDict keys.
            cmb_trackRacePrep.SelectedIndex = tempTrackIndexRacePrep;
            UpdatePitstopStrategyNumStints();
        }

        /// <summary>
        /// Saves the general settings file, which includes the tyre and rain section thresholds
        /// held in MainWindow.
        /// </summary>
        private void TabRacePrep_SaveSettings_Click(object sender, MouseButtonEventArgs e)
        {
            MainWindow.SaveSettingsToFile(MainWindow.pathSettings, true);
            MessageBox.Show("Settings for Tyre Wear and Rain Sections saved to genral TeamTelemetry settings file.", "TeamTelemetry");
        }

        /// <summary>
        /// When Enter is pressed, applies the race length typed in the box, resets the starting
        /// fuel load to laps × consumption, and reruns the value update, text refresh and
        /// simulation in that order.
        /// </summary>
        private void tb_PrepRaceLap_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                // Does nothing until MainWindow.mTyreImg is set.
                if (MainWindow.mTyreImg != null)
                {
                    if (Int32.TryParse(tb_PrepRaceLength.Text, out int lapLength))
                    {
                        // Zero or negative lengths are raised to 1 and the box is rewritten. For
                        // example, "0" becomes 1 lap. Text that is not a number keeps the previous
                        // race length, but the recalculation below still runs.
                        if (lapLength <= 0)
                        {
                            lapLength = 1;
                            tb_PrepRaceLength.Text = "1";
                            raceLapLength = lapLength;
                        }
                        else
                        {
                            raceLapLength = lapLength;
                        }
                    }
                    // Replaces any manual fuel adjustment with laps × consumption. For example, 50
                    // laps × 1.6 gives 80.00.
                    pitstopStrategyFuelLoad = raceLapLength * stintFuelCons;
                    tb_RaceFuelLoadStart.Text = pitstopStrategyFuelLoad.ToString("0.00", CultureInfo.InvariantCulture);
                    // Unlike the fuel buttons, this path does not recount stints. It reruns the
                    // value update, text refresh and simulation instead.
                    PitstopValueUpdate();
                    PitStopValueTextUpdate();
                    PitstopSimulation();
                }
            }
        }

        /// <summary>
        /// Overload for a routed event that has no key data. It runs the same race-length update
        /// without checking for Enter.
        /// </summary>
        private void tb_PrepRaceLap_KeyDown(object sender, RoutedEventArgs e)
        {
            if (MainWindow.mTyreImg != null)
            {
                if (Int32.TryParse(tb_PrepRaceLength.Text, out int lapLength))
                {
                    if (lapLength <= 0)
                    {
                        lapLength = 1;
                        tb_PrepRaceLength.Text = "1";
                        raceLapLength = lapLength;
                    }
                    else
                    {
                        raceLapLength = lapLength;
                    }
                }
                pitstopStrategyFuelLoad = raceLapLength * stintFuelCons;
                tb_RaceFuelLoadStart.Text = pitstopStrategyFuelLoad.ToString("0.00", CultureInfo.InvariantCulture);
                PitstopValueUpdate();
                PitStopValueTextUpdate();
                PitstopSimulation();
            }
        }
    }
}
