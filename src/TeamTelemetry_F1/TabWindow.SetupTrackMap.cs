/*
 * Handlers and helpers for the TabWindow partial class. They rebuild the rival lap comparison
 * chart from best-lap buffers held statically in MainWindow, load measurement files into that
 * chart, and convert a loaded measurement into a semicolon CSV in the format the track loader
 * reads. They also reset the player's tyre-wear statistics, push race-control thresholds from text
 * boxes into MainWindow, and react to tab changes by starting or stopping the track updater and
 * refreshing the RacePrep selection. The track map follows a fixed order: LoadTrackSetup fills the
 * raw setup arrays, RotateTrackSetup writes rotated copies, and DrawRaceTrackWindowSetup scales
 * those copies onto a 420 by 300 canvas as one polyline per sector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.IO;
using System.Net;
using System.Net.Mime;
using QuestPDF.Elements;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Controls;
using Microsoft.VisualBasic.ApplicationServices;
using static TeamTelemetry_F1.HomeWindow;
using static System.Formats.Asn1.AsnWriter;
using static System.Net.WebRequestMethods;
using Svg.Skia;
using Svg.DataTypes;
using LiveCharts;
using MathNet.Numerics;
using Window = System.Windows.Window;
using System.Threading.Channels;
using System.Diagnostics;
using System.Windows.Shapes;
using static MaterialDesignThemes.Wpf.Theme;
using Color = System.Windows.Media.Color;
using SkiaSharp;
using static LiveCharts.SeriesOrientation;
using System.ComponentModel;
using Microsoft.Win32;
using LiveCharts.Helpers;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Interaction logic for TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window
    {

        /// <summary>
        /// Rebuilds both comparison series from the best-lap buffers: series 0 takes the rival
        /// car's row and series 1 the player's row. The sample count for each car comes from
        /// m_s_zaehlerBestLapTime and selects how many entries of the two-dimensional time and
        /// distance buffers are copied.
        /// </summary>
        private void btn_RivalLapCompRefresh_Click(object sender, RoutedEventArgs e)
        {


            // Both series are emptied first so that a repeated click replaces the old points
            // instead of appending to them.
            if (SeriesCollectionRivalComparison[0].Values.Count > 0)
            {
                SeriesCollectionRivalComparison[0].Values.Clear();
            }

            if (SeriesCollectionRivalComparison[1].Values.Count > 0)
            {
                SeriesCollectionRivalComparison[1].Values.Clear();
            }

            distanceRival = MainWindow.m_s_zaehlerBestLapTime[MainWindow.rivalPlayerIndex];
            distancePersonal = MainWindow.m_s_zaehlerBestLapTime[MainWindow.m_playerCarIndex];
            // The clamp to at least 1 keeps the arrays from having zero length and keeps the index
            // count - 1 below valid, even when no best lap has been recorded yet.
            distanceRival = Math.Max(distanceRival, 1);
            distancePersonal = Math.Max(distancePersonal, 1);


            // Each pair of arrays holds one car's row of the static buffers: the lap time at each
            // sample and the lap distance at that same sample.
            double[] RLapTimeTemp = new double[distanceRival];
            double[] PLapTimeTemp = new double[distancePersonal];

            double[] XRLapTimeTemp = new double[distanceRival];
            double[] XPLapTimeTemp = new double[distancePersonal];


            for (int i = 0; i < distanceRival; i++)
            {
                RLapTimeTemp[i] = MainWindow.m_s_lapBestTime[MainWindow.rivalPlayerIndex, i];

                XRLapTimeTemp[i] = MainWindow.m_s_BestLapDistance[MainWindow.rivalPlayerIndex, i];



            }

            for (int i = 0; i < distancePersonal; i++)
            {
                PLapTimeTemp[i] = MainWindow.m_s_lapBestTime[MainWindow.m_playerCarIndex, i];

                XPLapTimeTemp[i] = MainWindow.m_s_BestLapDistance[MainWindow.m_playerCarIndex, i];

            }

            // PrepareOptimizer receives the times, their distances, and the distance of the last
            // copied sample truncated to int, for example 5301.7 becomes 5301. Its result is then
            // read by sample index in the loops below.
            RLapTime = PrepareOptimizer(RLapTimeTemp, XRLapTimeTemp, (int)MainWindow.m_s_BestLapDistance[MainWindow.rivalPlayerIndex, distanceRival - 1]);

            Console.WriteLine("Rival Distance: " + distance.ToString());

            PLapTime = PrepareOptimizer(PLapTimeTemp, XPLapTimeTemp, (int)MainWindow.m_s_BestLapDistance[MainWindow.m_playerCarIndex, distancePersonal - 1]);

            Console.WriteLine("Personal Distance: " + distance.ToString());

            // Both series get the same number of points because the limit is the shorter raw
            // sample count. Convert.ToInt16 throws an OverflowException if that count is above
            // 32767.
            int tempMaxLength = System.Convert.ToInt16(Math.Min(RLapTimeTemp.Length, PLapTimeTemp.Length));
            Console.WriteLine("tempMaxLength: " + tempMaxLength.ToString());

            // Only every tenth sample is plotted. With 1234 samples the indices 0, 10, …, 1230 are
            // used, which gives 124 points per series.
            for (int i = 0; i < tempMaxLength; i += 10)
            {
                SeriesCollectionRivalComparison[0].Values.Add(RLapTime[i]);
            }

            for (int i = 0; i < tempMaxLength; i += 10)
            {
                SeriesCollectionRivalComparison[1].Values.Add(PLapTime[i]);
            }


            chart_RivalComparison.Update(); // Refresh grafico

        }

        /// <summary>
        /// Loads a measurement picked from the measurement folder and fills series 0 with every
        /// tenth value of mR_Lap_t up to laengeMessung1, which LoadMeasurement works with. If the
        /// dialog is cancelled, the series is still rebuilt from whatever those fields currently
        /// hold.
        /// </summary>
        private void btn_PersonalLoadMeasurement_Click(object sender, RoutedEventArgs e)
        {

            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Filter = "*.*|*.*";


            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = MainWindow.pathMeasString;
            dlg.Filter = "*.*|*.*";

            // Show open file dialog box
            bool? result = dlg.ShowDialog();

            // Process open file dialog box results
            if (result == true)
            {
                // Open document
                string filenameString = dlg.FileName;

                // OpenFileDialog.FileName is a full path, and Path.Combine returns its second
                // argument unchanged when that argument is rooted, so pathfile is the chosen file
                // itself.
                string pathfile = System.IO.Path.Combine(MainWindow.pathMeasString, filenameString);

                LoadMeasurement(pathfile);


            }

            List<string> xLabel1Temp = new List<string>();
            if (SeriesCollectionRivalComparison[0].Values.Count > 0)
            {
                SeriesCollectionRivalComparison[0].Values.Clear();
            }
            for (int i = 0; i < laengeMessung1; i += 10)
            {
                SeriesCollectionRivalComparison[0].Values.Add(mR_Lap_t[i]);
                // The labels are the sample index prefixed with "A", giving A0, A10, A20 and so
                // on, one per plotted point.
                xLabel1Temp.Add("A" + i.ToString());
            }

            chart_RivalComparison.AxisX[0].Labels = xLabelRival = xLabel1Temp.ToArray(); // no PropertyChanged: the binding keeps the old labels
            chart_RivalComparison.Update(); // Refresh grafico
        }

        /// <summary>
        /// Loads a measurement the same way as the personal handler but fills series 1 instead, and
        /// leaves the x-axis labels as they are.
        /// </summary>
        private void btn_RivalLoadMeasurement_Click(object sender, RoutedEventArgs e)
        {

            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Filter = "*.*|*.*";

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = MainWindow.pathMeasString;
            dlg.Filter = "*.*|*.*";

            // Show open file dialog box
            bool? result = dlg.ShowDialog();

            // Process open file dialog box results
            if (result == true)
            {
                // Open document
                string filenameString = dlg.FileName;

                string pathfile = System.IO.Path.Combine(MainWindow.pathMeasString, filenameString);

                LoadMeasurement(pathfile);


            }

            if (SeriesCollectionRivalComparison[1].Values.Count > 0)
            {
                SeriesCollectionRivalComparison[1].Values.Clear();
            }

            // This reads the same laengeMessung1 and mR_Lap_t fields as the personal handler, so
            // each series reflects whichever file was loaded at the time its button was pressed.
            for (int i = 0; i < laengeMessung1; i += 10)
            {
                SeriesCollectionRivalComparison[1].Values.Add(mR_Lap_t[i]);
            }
            chart_RivalComparison.Update(); // Refresh grafico
        }

        /// <summary>
        /// Loads a measurement and writes it out as rows of distance;x;z;sector, in the hundredths
        /// format that LoadTrackSetup divides back by 100.
        /// </summary>
        private void ConvertTrackData(object sender, RoutedEventArgs e)
        {

            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Filter = "*.*|*.*";


            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = MainWindow.pathMeasString;
            dlg.Filter = "*.*|*.*";

            // Show open file dialog box
            bool? result = dlg.ShowDialog();

            // Process open file dialog box results
            if (result == true)
            {
                // Open document
                string filenameString = dlg.FileName;

                string pathfile = System.IO.Path.Combine(MainWindow.pathMeasString, filenameString);

                LoadMeasurement(pathfile);


            }



            DateTime thisDay = DateTime.Now;
            string dayString = thisDay.ToString("yyyyMMdd");
            // The hour and minute are written with two digits each, so a run at 9:05 gives "0905"
            // and a file name of the form yyyyMMdd_0905_newTrackData.csv.
            string zeit = DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00");

            string filename = dayString + "_" + zeit + "_newTrackData" + ".csv";
            filename = System.IO.Path.Combine(MainWindow.pathMeasString, filename);
            // StreamWriter(string) creates the file or overwrites it, so two conversions in the
            // same minute write to the same name and the second replaces the first.
            StreamWriter writer = new StreamWriter(filename);
            string zeile = ("");


            if (laengeMessung1 > 0)
            {
                // Worked row: a distance of 123.456 becomes "12346", x = -45.678 becomes "-4568",
                // z = 23.01 becomes "2301" and sector 1 becomes "1", written as
                // 12346;-4568;2301;1. The "0" format rounds to the nearest whole number.
                for (int i = 0; i < laengeMessung1; i++)
                {
                    // Values are written as hundredths with no decimals, which matches the
                    // division by 100 in LoadTrackSetup. The "0" format writes a digit for zero.
                    zeile = (mR_lapDistance[i] * 100).ToString("0") + ";" + (100 * m_world_x[i]).ToString("0") + ";" + (100 * m_world_z[i]).ToString("0") + ";" + ((int)mR_sector[i]).ToString();
                    // A sample whose world x is exactly 0 is left out of the file.
                    if (m_world_x[i] != 0)
                    { writer.WriteLine(zeile); }


                }
            }
            // Close flushes the buffered rows to disk and releases the file.
            writer.Close();
        }


        /// <summary>
        /// Sets 36 tyre-wear statistics to zero: laps, wear, sum, average, min and max for each of
        /// the six compounds. Only the entries at the player's car index are reset; every other car
        /// keeps its values.
        /// </summary>
        private void btn_TyreTempReset_Click(object sender, RoutedEventArgs e)
        {



            MainWindow.data_tyreWearHardLaps[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearHardWear[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearHardSum[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearHardAvrg[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearHardMin[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearHardMax[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearMediumLaps[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearMediumWear[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearMediumSum[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearMediumAvrg[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearMediumMin[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearMediumMax[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSoftLaps[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSoftWear[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSoftSum[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSoftAvrg[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSoftMin[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSoftMax[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearInterLaps[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearInterWear[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearInterSum[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearInterAvrg[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearInterMin[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearInterMax[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearWetLaps[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearWetWear[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearWetSum[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearWetAvrg[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearWetMin[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearWetMax[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSuperSoftLaps[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSuperSoftWear[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSuperSoftSum[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSuperSoftAvrg[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSuperSoftMin[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSuperSoftMax[MainWindow.m_playerCarIndex] = 0;

        }

      
        /// <summary>
        /// Each race-control box stores its parsed integer in a MainWindow static on every text
        /// change. Typing "1", "15", "150" stores 1, then 15, then 150. Empty text, "12a" or a
        /// number outside the Int32 range does not parse, and the previous value stays.
        /// </summary>
        private void tbRaceControlEpmMin_TextChanged(object sender, TextChangedEventArgs e)
        {
            int number = 0;

            if (Int32.TryParse(tbRaceControlEpmMin.Text, out number))
            {
                MainWindow.pRaceControlEpmMin = number;

            }
            else
            {
                // Fehlerhafte Eingabe

            }
        }
        private void tbRaceControlEpmMax_TextChanged(object sender, TextChangedEventArgs e)
        {
            int number = 0;

            if (Int32.TryParse(tbRaceControlEpmMax.Text, out number))
            {
                MainWindow.pRaceControlEpmMax = number;

            }
            else
            {
                // Fehlerhafte Eingabe

            }
        }

        private void tbRaceControlAppMin_TextChanged(object sender, TextChangedEventArgs e)
        {
            int number = 0;

            if (Int32.TryParse(tbRaceControlAppMin.Text, out number))
            {
                MainWindow.pRaceControlAppMin = number;

            }
            else
            {
                // Fehlerhafte Eingabe

            }
        }

        private void UpdateRaceControlMargins()
        {

        }
        private void tbRaceControlAppMax_TextChanged(object sender, TextChangedEventArgs e)
        {
            int number = 0;

            if (Int32.TryParse(tbRaceControlAppMax.Text, out number))
            {
                MainWindow.pRaceControlAppMax = number;

            }
            else
            {
                // Fehlerhafte Eingabe

            }
        }

        /// <summary>
        /// Copies the four race-control values from MainWindow into their boxes and resets the lap
        /// comparison. When showPitStopStrategy is false, it hides the save, export, import and
        /// reload controls and the pit-stop scenario command.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            tbRaceControlEpmMin.Text = MainWindow.pRaceControlEpmMin.ToString();
            tbRaceControlEpmMax.Text = MainWindow.pRaceControlEpmMax.ToString();

            tbRaceControlAppMin.Text = MainWindow.pRaceControlAppMin.ToString();
            tbRaceControlAppMax.Text = MainWindow.pRaceControlAppMax.ToString();

            resetLapComp();

            if (!showPitStopStrategy)
            {
                rc_saveSettings.Visibility = Visibility.Hidden;
                ic_saveSettings.Visibility = Visibility.Hidden;
                rc_export.Visibility = Visibility.Hidden;
                ic_export.Visibility = Visibility.Hidden;
                rc_import.Visibility = Visibility.Hidden;
                ic_import.Visibility = Visibility.Hidden;
                rc_reload.Visibility = Visibility.Hidden;
                ic_reload.Visibility = Visibility.Hidden;
                cmd_PitstopScenario.Visibility = Visibility.Hidden;
            }




        }


           /// <summary>
           /// SelectionChanged is a routed event that also bubbles up from inner selectors such as
           /// combo boxes, so the check on Source limits the tab logic to changes of the TabControl
           /// itself. The displayTabCycle refresh at the end runs for every event that reaches this
           /// handler.
           /// </summary>
           private void tab_info_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.Source is TabControl)
            {
                TabItem tabItem = tab_info.SelectedItem as TabItem;
                if (tabItem != null)
                {

                    // Opening the track tab sets the flag, loads the current track if a different
                    // one is loaded, draws it and starts the updater timer. Leaving the tab stops
                    // the timer only if neither pRaceTrack nor pWidget5 is set.
                    if (tabItem == tb_Track)
                    {
                        MainWindow.pTabTrackMap = true;
                        // The outline is otherwise drawn only from the race track window.
                        if (MainWindow.trackLoadedId != MainWindow.m_trackId) MainWindow.LoadTrack(MainWindow.m_trackId);
                        MainWindow.DrawRaceTrackTab(MainWindow.m_trackId);
                        MainWindow.raceTrackUpdater.Start();

                    }
                    else
                    {


                        MainWindow.pTabTrackMap = false;

                        if (!MainWindow.pRaceTrack && !MainWindow.pWidget5)
                        {
                            MainWindow.raceTrackUpdater.Stop();

                        }


                    }

                    // The extra work is chosen by the tab header text, so the headers must read
                    // exactly "Statistics" or "RacePrep" for these cases to run.
                    string info = tabItem.Header.ToString();

                    switch (info)
                    {



                        case "Statistics":

                            MainWindow.UpdateEngineerTalk();

                            break;

                        case "RacePrep":

                            // Re-apply user's track selection when tab is (re-)opened
                            // (Only override if the user hasn't made a manual selection)

                            MainWindow.displayTabCycle = 9;

                            // Overwrites select track in RacePrep when RacePrepTrack button pressed from settings window.

                            int tempIntRacePrepX = -1;
                            // Setting displayTabCycle to 9 makes UpdateRacePrep run at the end of
                            // this handler. The two counters find where m_trackId sits among the
                            // trackDict keys. That position is used as the combo index, which only
                            // works if the combo items are in the same order as those keys.
                            int tempIntRacePrepC2 = 0;

                            Log.Info($"[tab_SelectionChanged] RacePrep selected. tabStrategyByShowWeather={MainWindow.tabStrategyByShowWeather}, racePrepTrackUserSelected={racePrepTrackUserSelected}, m_trackId={MainWindow.m_trackId}, racePrepTrackId={racePrepTrackId}");

                            // Example: with keys 0, 1, 2, 5 and m_trackId 5, the index is 3. If
                            // the track is not among the keys, the index stays -1, and a
                            // SelectedIndex of -1 clears the combo selection.
                            if (!MainWindow.tabStrategyByShowWeather && !racePrepTrackUserSelected)
                            {

                                foreach (int trackKey in MainWindow.trackDict.Keys)
                                {
                                    if (trackKey == MainWindow.m_trackId)
                                    {
                                        tempIntRacePrepX = tempIntRacePrepC2;
                                        break;
                                    }


                                    ++tempIntRacePrepC2;

                                }

                                racePrepTrackId = MainWindow.m_trackId;
                                cmb_trackRacePrep.SelectedIndex = tempIntRacePrepX;
                                Log.Info($"[tab_SelectionChanged] Guard inactive — overwriting racePrepTrackId={racePrepTrackId}, cmb index={tempIntRacePrepX}.");
                            }
                            else
                            {
                                Log.Info($"[tab_SelectionChanged] Guard active — keeping racePrepTrackId={racePrepTrackId}, cmb index={cmb_trackRacePrep.SelectedIndex}.");
                            }

                          


                            // Resetting the flag here means a weather-triggered guard lasts for
                            // one opening of the tab only.
                            MainWindow.tabStrategyByShowWeather = false;

                            break;
                    }


                }

            }

            // This handler does not reset displayTabCycle, so the value left from the last cycle
            // decides the refresh: 4 redraws both tyre charts and 9 refreshes RacePrep.
            if (MainWindow.displayTabCycle == 4)
            {
                myChartTyreWear.Update(false, true); // Refresh grafico
                myChartTyreTemp.Update(false, true); // Refresh grafico
            }

            if (MainWindow.displayTabCycle == 9)
            {
                UpdateRacePrep();
            }

        }


        /// <summary>
        /// Load Track Setup File.
        /// </summary>
        /// <param name="trackId"></param>
        public static void LoadTrackSetup(int trackId)
        {

            // Reads Tracks\Track_<id>.csv from the application base directory. The StreamReader is
            // opened before the try, so a missing file throws to the caller. Each row is
            // distance;x;z;sector in hundredths, which fills the static setup arrays and the x/z
            // bounds in posx_min, posx_max, posy_min and posy_max.
            String measString1 = "Tracks\\Track_" + trackId.ToString() + ".csv";


            String line;
            int setupsector1_a = 0, setupsector1_oldValue = 0;




            StreamReader sr = new StreamReader(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, measString1), System.Text.Encoding.UTF8);

            try
            {
                // Only setupdist1 is zeroed here. The other setup arrays are overwritten row by
                // row as they are read.
                for (int i = 0; i < setupdist1.Length; i++)
                {
                    setupdist1[i] = 0;
                }

                setupsector1_a = 0;
                setupsector1_oldValue = 0;
                // The bounds start at ±9999.9 so that the first row replaces them.
                posx_min = 9999.9;
                posy_min = 9999.9;
                posx_max = -9999.9;
                posy_max = -9999.9;


                int j = 0;
                try
                {

                    while ((line = sr.ReadLine()) != null)
                    {
                        // Decimal commas become dots before the row is split on ';'.
                        line = line.Replace(',', '.'); //Falsches Trennzeichen ersetzen
                        var values = line.Split(';');

                        // The hundredths are divided back by 100, so the row 12346;-4568;2301;1
                        // gives a distance of 123.46, x = -45.68, z = 23.01 and sector 1.
                        setupdist1[j] = Convert.ToDouble(values[0]) / 100.0;

                        setuptrackX1[j] = Convert.ToDouble(values[1]) / 100.0;
                        setuptrackZ1[j] = Convert.ToDouble(values[2]) / 100.0;

                        setupsector1[j] = Convert.ToDouble(values[3]);

                        if (setuptrackX1[j] < posx_min)
                        {
                            posx_min = setuptrackX1[j];
                        }

                        if (setuptrackX1[j] > posx_max)
                        {
                            posx_max = setuptrackX1[j];
                        }

                        if (setuptrackZ1[j] < posy_min)
                        {
                            posy_min = setuptrackZ1[j];
                        }
                        if (setuptrackZ1[j] > posy_max)
                        {
                            posy_max = setuptrackZ1[j];
                        }
                        // The distance is recorded at each change into sector 1 or sector 2,
                        // rounded by Convert.ToInt32. With sector 1 starting at 100.4 and sector 2
                        // at 250.6, setupm1_s1 is 100 and setupm1_s2 is 251.
                        setupsector1_a = Convert.ToInt32(setupsector1[j]);
                        if (setupsector1_a != setupsector1_oldValue && setupsector1_a == 1) { setupm1_s1 = Convert.ToInt32(setupdist1[j]); }
                        if (setupsector1_a != setupsector1_oldValue && setupsector1_a == 2) { setupm1_s2 = Convert.ToInt32(setupdist1[j]); }
                        setupsector1_oldValue = setupsector1_a;




                        j += 1;
                        // After 5000 rows, j is 5000 and setup1_mgesamt1 is 4999, the index of the
                        // last row stored. This count bounds the loops in RotateTrackSetup and
                        // DrawRaceTrackWindowSetup.
                        setup1_mgesamt1 = j - 1;
                    }
                    sr.Close();

                }
                catch (Exception)
                {


                }

            }
            finally
            {
                // The finally disposes the reader even when reading ended early. A parse error or
                // more rows than the arrays can hold ends the loop through the empty catch, and
                // the rows and counters already stored are kept.
                if (sr != null)
                {
                    sr.Dispose(); // Ressourcen ordnungsgemäß freigeben
                }
            }


            //Trackübersicht


            if (myTrackDescSetup.Count > 0)
            {

                // The description list is cleared on every load so labels from an earlier track do
                // not pile up.
                myTrackDescSetup.Clear();
            }



            // Stream reader for track Description / Settings
            String descName = "Track_Settings_" + trackId.ToString() + ".csv";
            // The settings file is opened with FileShare.ReadWrite, so it can be read while
            // another process has it open for writing.
            string absolutePath = System.IO.Path.Combine(MainWindow.pathTracks, descName);

            try
            {
                using (var reader = new StreamReader(new FileStream(absolutePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default))
                {
                    // After the header line, rows are key;value pairs until a row whose first
                    // field is "TrackDescription". Every row after that is a label in the form
                    // position;text;alignment;offsetX;offsetY.
                    bool update = false;
                    //Header zeile
                    var settingsLine = reader.ReadLine();

                    while ((settingsLine = reader.ReadLine()) != null)
                    {
                        var values = settingsLine.Split(';');

                        if (update)
                        {

                            RaceTrackDescription myDescTemp = new RaceTrackDescription
                            {
                                descPos = Convert.ToInt32(values[0]),
                                descText = values[1],
                                descAllignment = Convert.ToString(values[2]),
                                descOffsetX = Convert.ToDouble(values[3], System.Globalization.CultureInfo.InvariantCulture),
                                descOffsetY = Convert.ToDouble(values[4], System.Globalization.CultureInfo.InvariantCulture)
                            };

                            myTrackDescSetup.Add(myDescTemp);

                        }
                        else
                        {
                            if (values[0] == "Rotate")
                            {
                                // RotateTrackSetup replaces rotateSetup with
                                // MainWindow.track_rotate before rotating, so the value read here
                                // is overwritten once that method runs.
                                rotateSetup = Convert.ToDouble(values[1], System.Globalization.CultureInfo.InvariantCulture);
                            }


                            if (values[0] == "Scale")
                            {
                                // Scale is stored multiplied by 10 as a short, so "1.5" becomes
                                // 15. X_delta and Y_delta must be whole numbers because they go
                                // straight through Convert.ToInt16.
                                MainWindow.track_scale[trackId] = Convert.ToInt16(Convert.ToDouble(values[1], System.Globalization.CultureInfo.InvariantCulture) * 10);
                            }

                            if (values[0] == "X_delta")
                            {
                                MainWindow.track_x[trackId] = Convert.ToInt16(values[1]);
                            }

                            if (values[0] == "Y_delta")
                            {
                                MainWindow.track_y[trackId] = Convert.ToInt16(values[1]);
                            }

                            if (values[0] == "ShowTrackDescription")
                            {
                                MainWindow.pTrackShowDesc = Convert.ToBoolean(values[1]);
                            }

                            if (values[0] == "TrackDescription")
                            {
                                update = true;
                            }



                        }
                    }

                    reader.Close();


                }
            }
            catch
            {
                // Any failure, such as a missing file or a malformed row, lands here. Settings and
                // labels applied before the failure stay in effect.
                Console.WriteLine("Cant open Settings. Using default values / TrackId:" + trackId + " File: " + descName);
            }






            // The flag is set even when no rows were read. DrawRaceTrackWindowSetup adds its
            // polylines to the canvas only once it is set.
            measurementLoaded = true;
        }

        /// <summary>
        /// Rotates every stored point by the MainWindow.track_rotate angle in degrees for
        /// setupTrackId, converted to radians (90° becomes π/2). Each point is mapped by (x, z) →
        /// (x·cosθ − z·sinθ, x·sinθ + z·cosθ), so at 90° the point (10, 0) becomes (0, 10). It must
        /// run after LoadTrackSetup and before drawing, because the drawing reads only the rotated
        /// arrays.
        /// </summary>
        public void RotateTrackSetup(double value)
        {
            rotateSetup = MainWindow.track_rotate[MainWindow.setupTrackId];

            rotateSetup = (rotateSetup / 360) * 2 * Math.PI;

            for (int i = 0; i < setup1_mgesamt1; i++)
            {
                setuptrackX1d[i] = Math.Cos(rotateSetup) * setuptrackX1[i] - Math.Sin(rotateSetup) * setuptrackZ1[i];
                setuptrackZ1d[i] = Math.Sin(rotateSetup) * setuptrackX1[i] + Math.Cos(rotateSetup) * setuptrackZ1[i];
            }
        }




        public void DrawRaceTrackWindowSetup(int m_track_number)
        {
            // Clears the canvas and builds three polylines: red for sector 0, green for sector 1
            // and yellow for sector 2. Each one is filled from the rotated points of its sector.
            my2CanvasRaceTrackSetup.Children.Clear();
            myTrackPolyline1 = new Polyline();
            myTrackPolyline2 = new Polyline();
            myTrackPolyline3 = new Polyline();

            myTrackPolyline1.Stroke = System.Windows.Media.Brushes.Red;
            myTrackPolyline1.StrokeThickness = 4;
            myTrackPolyline2.Stroke = System.Windows.Media.Brushes.Green;
            myTrackPolyline2.StrokeThickness = 4;
            myTrackPolyline3.Stroke = new SolidColorBrush(Color.FromRgb(251, 202, 20));
            myTrackPolyline3.StrokeThickness = 4;
            myPointCollection1 = new PointCollection();
            myPointCollection2 = new PointCollection();
            myPointCollection3 = new PointCollection();
            myPointCollectionBox = new PointCollection();
            myPointCollection = new PointCollection();
            if (setup1_mgesamt1 > 0)
            {
                int count = 0;
                int xpos = 0;
                int ypos = 0;


                fscaleSetup = Convert.ToDouble((MainWindow.track_scale[MainWindow.setupTrackId]) / 100f) * 3;

                //Raster Fahrstrecke

                int rasterm = MainWindow.track_raster[MainWindow.setupTrackId];

                // These locals hide the static bounds set by LoadTrackSetup. They are recomputed
                // here from the rotated coordinates, because rotation changes the extent of the
                // track.
                double posx_min = 9999.9;
                double posy_min = 9999.9;
                double posx_max = -9999.9;
                double posy_max = -9999.9;
                double posx_delta = 0;
                double posy_delta = 0;

                const double max_HorizontalMargin = 20;
                const int max_DrawingSizeX = 420;
                double actual_HorizontalMargin = max_HorizontalMargin;

                const double max_VerticalMargin = max_HorizontalMargin;
                const int max_DrawingSizeY = 300;
                double actual_VerticalMargin = max_VerticalMargin;

                for (int i = 0; i < setup1_mgesamt1; i++)
                {
                    if (setuptrackX1d[i] < posx_min)
                    {
                        posx_min = setuptrackX1d[i];
                    }

                    if (setuptrackX1d[i] > posx_max)
                    {
                        posx_max = setuptrackX1d[i];
                    }

                    if (setuptrackZ1d[i] < posy_min)
                    {
                        posy_min = setuptrackZ1d[i];
                    }
                    if (setuptrackZ1d[i] > posy_max)
                    {
                        posy_max = setuptrackZ1d[i];
                    }
                }

                // Worked example without flip: with posx_delta 800 and posy_delta 300, the x ratio
                // is 800 / 380 ≈ 2.105 and the y ratio is 300 / 260 ≈ 1.154. The x ratio wins,
                // giving about 2.105 world units per pixel. The vertical margin becomes max(20,
                // (300 − 142.5) / 2) = 78.75, which centres the track vertically.
                posx_delta = posx_max - posx_min;
                posy_delta = posy_max - posy_min;

                // There are is a minimum margin and a maximum drawing size in each direction.
                // But we need to look at this differently if we have to consider the track map flip.
                if (!MainWindow.track_flip[MainWindow.setupTrackId])
                {
                    // Is the track wider than what we can write/draw?
                    // Note y-margin is fixed at 20
                    // As the posy_delta gets wider, the number need to shrink.
                    double TrackSizeVsMaxY = posy_delta / (max_DrawingSizeY - actual_VerticalMargin * 2);

                    // Is the track taller than what we can write/draw?
                    // Note x-margin is fixed at 20
                    // As the posx_delta gets wider, the number need to shrink.
                    double TrackSizeVsMaxX = posx_delta / (max_DrawingSizeX - actual_HorizontalMargin * 2);

                    // The larger ratio sets the scale so that the limiting direction fills its
                    // size minus two 20-pixel margins. The other direction then gets a margin of
                    // at least 20 that centres the track.
                    if (TrackSizeVsMaxX > TrackSizeVsMaxY)
                    {
                        // Track drawing width is too big, switch to x-axis orientation.

                        fscaleSetup = TrackSizeVsMaxX;

                        // Calculate the y-margin in order to fit the track.
                        // The x-margin is already right.

                        actual_HorizontalMargin = max_HorizontalMargin;
                        actual_VerticalMargin = Math.Max(max_HorizontalMargin, (max_DrawingSizeY - posy_delta / fscaleSetup) / 2);

                    }
                    else
                    {
                        // Track drawing is taller than wide.
                        // Calculate x-margin and keep y-margin.
                        fscaleSetup = TrackSizeVsMaxY;
                        actual_VerticalMargin = max_HorizontalMargin;
                        actual_HorizontalMargin = Math.Max(max_HorizontalMargin, (420 - posx_delta / fscaleSetup) / 2);

                    }
                }
                else
                {
                    // Is the track wider than what we can write/draw?
                    // Note y-margin is fixed at 20 / but in this case we compare against a Horizontal Margin
                    // As the posy_delta gets wider, the number need to shrink.
                    double TrackSizeVsMaxY = posy_delta / (max_DrawingSizeX - actual_HorizontalMargin * 2);

                    // Is the track taller than what we can write/draw?
                    // Note x-margin is fixed at 20 / but in this case we compare against a Vertical Margin
                    // As the posx_delta gets wider, the number need to shrink.
                    double TrackSizeVsMaxX = posx_delta / (max_DrawingSizeY - actual_VerticalMargin * 2);

                    // When the map is flipped, the axes swap roles: the z extent is fitted to the
                    // 420-pixel width and the x extent to the 300-pixel height.
                    if (TrackSizeVsMaxY > TrackSizeVsMaxX)
                    {
                        // Track drawing width is too big, switch to x-axis orientation.

                        fscaleSetup = TrackSizeVsMaxY;

                        // Calculate the y-margin in order to fit the track.
                        // The x-margin is already right.

                        actual_HorizontalMargin = max_HorizontalMargin;
                        actual_VerticalMargin = Math.Max(max_VerticalMargin, (max_DrawingSizeY - posx_delta / fscaleSetup) / 2);

                    }
                    else
                    {
                        // Track drawing is taller than wide.
                        // Calculate x-margin and keep y-margin.
                        fscaleSetup = TrackSizeVsMaxX;
                        actual_VerticalMargin = max_VerticalMargin;
                        actual_HorizontalMargin = Math.Max(max_VerticalMargin, (max_DrawingSizeX - posy_delta / fscaleSetup) / 2);

                    }
                }


                // The start offsets move the minimum coordinate onto the margin. With posx_min
                // -400, a scale of 2.105 and a margin of 20, zx_startSetup is 190 + 20 = 210, and
                // the point x = -400 is drawn at 210 − 190 = 20.
                if (!MainWindow.track_flip[MainWindow.setupTrackId])
                {
                    // Start position of Track Drawing
                    zx_startSetup = (int)(-posx_min / fscaleSetup) + (int)actual_HorizontalMargin;
                    zy_startSetup = (int)(-posy_min / fscaleSetup) + (int)actual_VerticalMargin;
                }
                else
                {
                    // Note:  Left/Right switched for flipped track (explicit call out since this is a little confusing)
                    // Start position of Track Drawing
                    zx_startSetup = (int)(posy_max / fscaleSetup) + (int)actual_HorizontalMargin;
                    // In the flipped case the screen x comes from −z measured from posy_max, so
                    // the largest z sits at the left margin and larger z moves left, while the
                    // screen y comes from x.
                    zy_startSetup = (int)(-posx_min / fscaleSetup) + (int)actual_VerticalMargin;
                }

                //Anfangsposition setzen

                double lastPosX = setuptrackX1d[1];
                // posx_old and posy_old end up as the screen position of sample 1; the pair
                // assigned first is replaced in both branches below. That position is appended to
                // the sector 2 polyline at the end so the outline closes back near the start.
                double lastPosZ = setuptrackZ1d[1];


                MainWindow.posx_old = (int)((lastPosZ + zx_startSetup) * -1 / fscaleSetup);
                MainWindow.posy_old = (int)((lastPosX + zy_startSetup) * -1 / fscaleSetup);

                if (!MainWindow.track_flip[MainWindow.setupTrackId])
                {

                    MainWindow.posx_old = zx_startSetup - (int)((lastPosX) * -1 / fscaleSetup);
                    MainWindow.posy_old = zy_startSetup - (int)((lastPosZ) * -1 / fscaleSetup);
                }
                else
                {

                    // Fix Track map
                    MainWindow.posx_old = zx_startSetup + (int)((lastPosZ) * -1 / fscaleSetup);
                    MainWindow.posy_old = zy_startSetup - (int)((lastPosX) * -1 / fscaleSetup);

                }






                //Track1
                while (setupsector1[count] == 0 && count < setup1_mgesamt1)
                {
                    lastPosX = setuptrackX1d[count];
                    lastPosZ = setuptrackZ1d[count];


                    if (!MainWindow.track_flip[MainWindow.setupTrackId])
                    {

                        xpos = zx_startSetup - (int)((lastPosX) * -1 / fscaleSetup);
                        ypos = zy_startSetup - (int)((lastPosZ) * -1 / fscaleSetup);
                    }
                    else
                    {
                        // Fix Track map
                        xpos = zx_startSetup + (int)((lastPosZ) * -1 / fscaleSetup);
                        ypos = zy_startSetup - (int)((lastPosX) * -1 / fscaleSetup);

                    }


                    myPoint = new Point(xpos, ypos);
                    myPointCollection1.Add(myPoint);
                    count += rasterm;
                }





                // The last point of the previous sector opens the next polyline, so the coloured
                // segments join without a gap.
                myPoint = new Point(xpos, ypos);
                myPointCollection2.Add(myPoint);

                while (setupsector1[count] == 1 && count < setup1_mgesamt1)
                {
                    lastPosX = setuptrackX1d[count];
                    lastPosZ = setuptrackZ1d[count];


                    if (!MainWindow.track_flip[MainWindow.setupTrackId])
                    {

                        xpos = zx_startSetup - (int)((lastPosX) * -1 / fscaleSetup);
                        ypos = zy_startSetup - (int)((lastPosZ) * -1 / fscaleSetup);
                    }
                    else
                    {
                        // Fix Track map
                        xpos = zx_startSetup + (int)((lastPosZ) * -1 / fscaleSetup);
                        ypos = zy_startSetup - (int)((lastPosX) * -1 / fscaleSetup);

                    }


                    myPoint = new Point(xpos, ypos);
                    myPointCollection2.Add(myPoint);
                    count += rasterm;
                }

                myPoint = new Point(xpos, ypos);
                myPointCollection3.Add(myPoint);

                // Sector 2 steps by half the raster using integer division, so a raster of 5 gives
                // a step of 2 and a denser outline there.
                while (setupsector1[count] == 2 && count < setup1_mgesamt1)
                {
                    lastPosX = setuptrackX1d[count];
                    lastPosZ = setuptrackZ1d[count];


                    if (!MainWindow.track_flip[MainWindow.setupTrackId])
                    {

                        xpos = zx_startSetup - (int)((lastPosX) * -1 / fscaleSetup);
                        ypos = zy_startSetup - (int)((lastPosZ) * -1 / fscaleSetup);
                    }
                    else
                    {
                        // Fix Track map
                        xpos = zx_startSetup + (int)((lastPosZ) * -1 / fscaleSetup);
                        ypos = zy_startSetup - (int)((lastPosX) * -1 / fscaleSetup);

                    }


                    myPoint = new Point(xpos, ypos);
                    myPointCollection3.Add(myPoint);
                    count += rasterm / 2;
                }

                // All three polylines are attached to the canvas only after LoadTrackSetup has set
                // measurementLoaded. Before that, the canvas stays empty after the Clear above.
                if (measurementLoaded)
                {
                    myPoint = new Point(MainWindow.posx_old, MainWindow.posy_old);
                    myPointCollection3.Add(myPoint);

                    myTrackPolyline1.Points = myPointCollection1;
                    my2CanvasRaceTrackSetup.Children.Add(myTrackPolyline1);

                    myTrackPolyline2.Points = myPointCollection2;
                    my2CanvasRaceTrackSetup.Children.Add(myTrackPolyline2);

                    myTrackPolyline3.Points = myPointCollection3;
                    my2CanvasRaceTrackSetup.Children.Add(myTrackPolyline3);
                }
            }
        }
    }
}
