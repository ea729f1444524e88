/*
 * Handles several events of the telemetry tab window, sharing state through static fields on
 * MainWindow. Clicking a timing-table header toggles the last-lap delta column or the gap/interval
 * mode in both timing tables. The current player car setup can be exported to a per-track
 * semicolon-separated file, which gains one column per export, and the setup folder can be opened
 * in Explorer. Loading a measurement file redraws the diagrams and then links it to its database
 * record, which leads on to prepareSetupData and finally CheckSetupVSMeas; a second handler loads
 * a comparison measurement.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input; 
using System.Media;
using System.Text;
using System.Net.Http;
using System.IO.Compression;
using System.Net.Sockets;
using System.Data.SQLite;
using System.Diagnostics;
using MySqlConnector;
using System.Data;
using LiveCharts;
using LiveCharts.Wpf;


namespace TeamTelemetry_F1
{
    /// <summary>
    /// Interaction logic for TabWindow.xaml
    /// </summary>
    public partial class TabWindow : System.Windows.Window
    {
        /// <summary>
        /// The header text decides which display flag flips. The tab table is always changed, while
        /// the race timing table window is changed only when it exists, because it can be null.
        /// </summary>
        private void lvGapHeader_Click(object sender, RoutedEventArgs e)
        {
            String headerName = "";
            // OriginalSource is usually an element inside the header, such as its text, so the
            // loop climbs the visual tree until it reaches the GridViewColumnHeader itself.
            DependencyObject dep = e.OriginalSource as DependencyObject;

            // iteratively traverse the visual tree
            while ((dep != null) && !(dep is System.Windows.Controls.GridViewColumnHeader))
                dep = VisualTreeHelper.GetParent(dep);

            // A click outside any header leaves headerName empty, so neither toggle matches, but
            // both redraw triggers below are still set.
            if (dep != null)
            {
                GridViewColumnHeader item = dep as GridViewColumnHeader;
                headerName = (item.Content).ToString();
            }

            // Column 7 is hidden by setting its width to 0 and shown again at width 100, and
            // pLastLapDelta holds which state is active.
            if (headerName == "Last Lap")
            {
                if (MainWindow.pLastLapDelta)
                {
                    MainWindow.pLastLapDelta = false;

                    if (MainWindow.windowRaceTimingTable != null) ((GridView)MainWindow.windowRaceTimingTable.LstNamesTemp.View).Columns[7].Width = 0;
                    ((GridView)MainWindow.windowTab.lstNames_temp.View).Columns[7].Width = 0;
                }
                else
                {
                    MainWindow.pLastLapDelta = true;

                    if (MainWindow.windowRaceTimingTable != null) ((GridView)MainWindow.windowRaceTimingTable.LstNamesTemp.View).Columns[7].Width = 100;
                    ((GridView)MainWindow.windowTab.lstNames_temp.View).Columns[7].Width = 100;
                }
            }



            // Both names are matched because the header text itself switches between "Gap" and
            // "Interval" below, so the next click on the same column arrives under the other name.
            if (headerName == "Gap" || headerName == "Interval")
            {
                if (MainWindow.pLiveTimingDelta)
                {
                    MainWindow.pLiveTimingDelta = false;

                    if (MainWindow.windowRaceTimingTable != null) ((GridView)MainWindow.windowRaceTimingTable.LstNamesTemp.View).Columns[8].Header = "Gap";
                    ((GridView)MainWindow.windowTab.lstNames_temp.View).Columns[8].Header = "Gap";
                }
                else
                {
                    MainWindow.pLiveTimingDelta = true;
                    if (MainWindow.windowRaceTimingTable != null) ((GridView)MainWindow.windowRaceTimingTable.LstNamesTemp.View).Columns[8].Header = "Interval";
                    ((GridView)MainWindow.windowTab.lstNames_temp.View).Columns[8].Header = "Interval";
                }
            }

            // Both tables are flagged for a refresh on every header click, whether or not a toggle
            // happened.
            MainWindow.triggerRaceTable = true;
            MainWindow.triggerTabTable = true;


        }

        /// <summary>
        /// Builds the name stored with an export from the name box and the setup number label, so
        /// "Quali" with number 3 gives "Quali_3". It is rebuilt only when the comment text changes,
        /// so edits to the name box alone do not update it.
        /// </summary>
        private void tb_setupComment_TextChanged(object sender, TextChangedEventArgs e)
        {
            MainWindow.setupName = tb_setupName.Text.ToString() + "_" + Convert.ToString(lb_SetupNumber.Content);
            Console.WriteLine(MainWindow.setupName);
        }

       
    

    /// <summary>
    /// Writes to a file named after the current track in pathSetupString. If the file exists, every
    /// stored setup is read first and the whole file is rewritten with those columns plus a new one
    /// for the player car's current values. A failed read aborts with nothing written.
    /// </summary>
    private void SetUpExportCSV(object sender, RoutedEventArgs e)
        {
            // The track name comes from mTrack indexed by m_trackId, so an entry "Monza" gives the
            // file Monza.csv.
            var theTrackId = MainWindow.mTrack[(int)MainWindow.m_trackId] + ".csv";
            var fileName = Path.Combine(MainWindow.pathSetupString, theTrackId);

            Boolean pathExists = System.IO.Directory.Exists(MainWindow.pathSetupString);

            if (pathExists)
                Console.WriteLine("That path exists already.");
            else
            {
                // The directory does not exist, so create it.
                System.IO.Directory.CreateDirectory(MainWindow.pathSetupString);

            }

            try
            {
                int iRead = 0;
                // These arrays are only placeholders. When a file exists they are replaced by
                // Split results, and when it does not, iRead stays 0 so the copy loop never
                // indexes them.
                string[] s1Read = new string[MAX_LAP_MEAS];
                string[] s2Read = new string[MAX_LAP_MEAS];
                string[] s3Read = new string[MAX_LAP_MEAS];
                string[] s4Read = new string[MAX_LAP_MEAS];
                string[] s5Read = new string[MAX_LAP_MEAS];
                string[] s6Read = new string[MAX_LAP_MEAS];
                string[] s7Read = new string[MAX_LAP_MEAS];
                string[] s8Read = new string[MAX_LAP_MEAS];
                string[] s9Read = new string[MAX_LAP_MEAS];
                string[] s10Read = new string[MAX_LAP_MEAS];
                string[] s11Read = new string[MAX_LAP_MEAS];
                string[] s12Read = new string[MAX_LAP_MEAS];
                string[] s13Read = new string[MAX_LAP_MEAS];
                string[] s14Read = new string[MAX_LAP_MEAS];
                string[] s15Read = new string[MAX_LAP_MEAS];
                string[] s16Read = new string[MAX_LAP_MEAS];
                string[] s17Read = new string[MAX_LAP_MEAS];
                string[] s18Read = new string[MAX_LAP_MEAS];
                string[] s19Read = new string[MAX_LAP_MEAS];
                string[] s20Read = new string[MAX_LAP_MEAS];
                string[] s21Read = new string[MAX_LAP_MEAS];
                string[] s22Read = new string[MAX_LAP_MEAS];
                string[] s23Read = new string[MAX_LAP_MEAS];
                string[] s24Read = new string[MAX_LAP_MEAS];
                string[] s25Read = new string[MAX_LAP_MEAS];
                string[] s26Read = new string[MAX_LAP_MEAS];


                Console.WriteLine("Everything is prepared to write file:");

                if (File.Exists(fileName))
                {
                    System.Windows.MessageBox.Show("Setup already exists. Data will be added.");
                    try
                    {
                        // FileShare.ReadWrite lets the file be read even while another program
                        // holds it open for writing.
                        FileStream fsDat = new FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                        using (StreamReader sr = new StreamReader(fsDat, Encoding.Default))
                        {
                            // The first line holds only the track name; it is echoed and then
                            // rewritten fresh below.
                            Console.WriteLine(sr.ReadLine());
                                                        
                            // The "Setup No" row has a label field plus one field per setup, so
                            // "Setup No;1;2;3" splits into 4 fields and gives iRead = 3.
                            iRead = sr.ReadLine().Split(';').Count() - 1;
                            Console.WriteLine("Number of Setups: " + iRead);

                            // Rows are read in the same fixed order they are written below: name,
                            // date, the ";" spacer line that is skipped, then the setup values.
                            s1Read = sr.ReadLine().Split(';');
                            s2Read = sr.ReadLine().Split(';');
                            sr.ReadLine();
                            s3Read = sr.ReadLine().Split(';');
                            s4Read = sr.ReadLine().Split(';');
                            s5Read = sr.ReadLine().Split(';');
                            s6Read = sr.ReadLine().Split(';');
                            s7Read = sr.ReadLine().Split(';');
                            s8Read = sr.ReadLine().Split(';');
                            s9Read = sr.ReadLine().Split(';');
                            s10Read = sr.ReadLine().Split(';');
                            s11Read = sr.ReadLine().Split(';');
                            s12Read = sr.ReadLine().Split(';');
                            s13Read = sr.ReadLine().Split(';');
                            s14Read = sr.ReadLine().Split(';');
                            s15Read = sr.ReadLine().Split(';');
                            s16Read = sr.ReadLine().Split(';');
                            s17Read = sr.ReadLine().Split(';');
                            s18Read = sr.ReadLine().Split(';');
                            s19Read = sr.ReadLine().Split(';');
                            // Right-side tyre rows come before left-side rows in the file, so s21
                            // and s23 are filled before s20 and s22 to match the order used when
                            // writing.
                            s21Read = sr.ReadLine().Split(';');
                            s20Read = sr.ReadLine().Split(';');
                            s23Read = sr.ReadLine().Split(';');
                            s22Read = sr.ReadLine().Split(';');
                            s24Read = sr.ReadLine().Split(';');
                            s25Read = sr.ReadLine().Split(';');
                           

                            // A numeric second field on the fuel row means the file already has a
                            // comment row, so the next line is read as comments. Otherwise the
                            // file has one row fewer, so the last line read was really the comment
                            // row: it is moved to s26Read and a new fuel row is filled with "0" for
                            // the older setups.
                            if (double.TryParse(s25Read[1], out _))
                            {
                                s26Read = sr.ReadLine().Split(';');
                            }
                            else
                            {
                                s26Read = s25Read;
                                s25Read = new string[s26Read.Count()];
                                for (int i = 0; i < s25Read.Count(); i++)
                                {
                                    s25Read[i] = "0";

                                }
                            }

                            // A row with fewer than iRead + 1 fields cannot be written back below,
                            // so the file counts as unreadable.
                            if (new[] { s1Read, s2Read, s3Read, s4Read, s5Read, s6Read, s7Read, s8Read, s9Read, s10Read, s11Read, s12Read, s13Read, s14Read, s15Read, s16Read, s17Read, s18Read, s19Read, s20Read, s21Read, s22Read, s23Read, s24Read, s25Read, s26Read }.Any(row => row.Count() <= iRead))
                                throw new InvalidDataException(fileName);
                        }

                        // The file is closed before the StreamWriter below opens the same path for
                        // overwriting.
                        fsDat.Close();
                        Console.WriteLine("File closed");
                    }
                    catch
                    {
                        // On a read failure nothing is written, so the stored setups stay in the
                        // file.
                        MessageBox.Show("Can't read file. " + fileName + " Is it corrupt? Please delete it and try again");
                        // Returning here skips the write, so the stored setups stay in the file.
                        return;
                    }
                }

                // Write Data to file
                using (System.IO.StreamWriter file =
                 new System.IO.StreamWriter(fileName))
                {

                    // The Hour format " 00:" adds a leading space, pads the hour to two digits and
                    // appends a colon, so hour 9 becomes " 09:". The result is day.month.year
                    // followed by hh:mm.
                    string s10 = DateTime.Now.ToString("dd.MM.yyyy") + DateTime.Now.Hour.ToString(" 00:") + DateTime.Now.Minute.ToString("00");

                    // The track line is rewritten from the current track instead of being copied
                    // from the file.
                    string s = MainWindow.mTrack[(int)MainWindow.m_trackId];

                    file.WriteLine(s);


                    string s0 = "";
                    string s00 = "";
                    string s11 = "";
                    string s1 = "";
                    string s2 = "";
                    string s3 = "";
                    string s4 = "";
                    string s5 = "";
                    string s6 = "";
                    string s7 = "";
                    string s8 = "";
                    string s9 = "";
                    string s12 = "";
                    string s13 = "";
                    string s14 = "";
                    string s15 = "";
                    string s16 = "";
                    string s17 = "";
                    string s18 = "";
                    string s19 = "";
                    string s20 = "";
                    string s21 = "";
                    string s22 = "";
                    string s23 = "";
                    string s24 = "";
                    string s25 = "";
                    string s26 = "";



                    // Every stored row is rebuilt from field 1 onward, since field 0 is the row
                    // label; the read above has checked that each row has iRead + 1 fields.
                    for (int i = 0; i < iRead; i++)
                    {
                        // Setup numbers are regenerated as 1 to iRead instead of copied, so the
                        // numbering stays continuous.
                        s0 = s0 + (i + 1).ToString() + ";";
                        s00 = s00 + s1Read[i + 1] + ";";
                        s11 = s11 + s2Read[i + 1] + ";";
                        s1 = s1 + s3Read[i + 1] + ";";
                        s2 = s2 + s4Read[i + 1] + ";";
                        s3 = s3 + s5Read[i + 1] + ";";
                        s4 = s4 + s6Read[i + 1] + ";";
                        s5 = s5 + s7Read[i + 1] + ";";
                        s6 = s6 + s8Read[i + 1] + ";";
                        s7 = s7 + s9Read[i + 1] + ";";
                        s8 = s8 + s10Read[i + 1] + ";";
                        s9 = s9 + s11Read[i + 1] + ";";
                        s12 = s12 + s12Read[i + 1] + ";";
                        s13 = s13 + s13Read[i + 1] + ";";
                        s14 = s14 + s14Read[i + 1] + ";";
                        s15 = s15 + s15Read[i + 1] + ";";
                        s16 = s16 + s16Read[i + 1] + ";";
                        s17 = s17 + s17Read[i + 1] + ";";
                        s18 = s18 + s18Read[i + 1] + ";";
                        s19 = s19 + s19Read[i + 1] + ";";
                        s20 = s20 + s20Read[i + 1] + ";";
                        s21 = s21 + s21Read[i + 1] + ";";
                        s22 = s22 + s22Read[i + 1] + ";";
                        s23 = s23 + s23Read[i + 1] + ";";
                        s24 = s24 + s24Read[i + 1] + ";";
                        s25 = s25 + s25Read[i + 1] + ";";
                        s26 = s26 + s26Read[i + 1] + ";";

                    }


                    // The new setup takes the next number, so iRead = 3 gives "Setup No;1;2;3;4".
                    // On a new file iRead is 0 and the row is "Setup No;1".
                    s = "Setup No;" + s0 + (iRead + 1);

                    file.WriteLine(s);

                    s = "Setup Name;" + s00 + MainWindow.setupName;

                    file.WriteLine(s);

                    s = "Date; " + s11 + s10;

                    file.WriteLine(s);

                    // This spacer row is the line the reader skips between the date row and the
                    // first value row.
                    s = ";";
                    file.WriteLine(s);



                    // Every value row appends the player car's entry, picked by m_playerCarIndex,
                    // after the stored columns.
                    s = "Front Wing Aero;" + s1 + MainWindow.frontWing[MainWindow.m_playerCarIndex].ToString();
                    file.WriteLine(s);

                    s = "Rear Wing Aero;" + s2 + MainWindow.rearWing[MainWindow.m_playerCarIndex].ToString();
                    file.WriteLine(s);

                    s = "Differential Adjustment On Throttle;" + s3 + MainWindow.onThrottle[MainWindow.m_playerCarIndex].ToString();
                    file.WriteLine(s);

                    s = "Differential Adjustment Off Throttle;" + s4 + MainWindow.offThrottle[MainWindow.m_playerCarIndex].ToString();
                    file.WriteLine(s);

                    s = "Engine Braking;" + s5 + MainWindow.engineBraking[MainWindow.m_playerCarIndex].ToString();
                    file.WriteLine(s);

                    // The "##.00" format always gives two decimals and drops a leading zero, so
                    // 0.5 becomes ".50" and -3.5 becomes "-3.50".
                    s = "Front Camber;" + s6 + MainWindow.frontCamber[MainWindow.m_playerCarIndex].ToString("##.00");
                    file.WriteLine(s);

                    s = "Rear Camber;" + s7 + MainWindow.rearCamber[MainWindow.m_playerCarIndex].ToString("##.00");
                    file.WriteLine(s);

                    s = "Front Toe;" + s8 + MainWindow.frontToe[MainWindow.m_playerCarIndex].ToString("##.00");
                    file.WriteLine(s);

                    s = "Rear Toe;" + s9 + MainWindow.rearToe[MainWindow.m_playerCarIndex].ToString("##.00");
                    file.WriteLine(s);

                    s = "Front Suspension;" + s12 + MainWindow.frontSuspension[MainWindow.m_playerCarIndex].ToString();
                    file.WriteLine(s);

                    s = "Rear Suspension;" + s13 + MainWindow.rearSuspension[MainWindow.m_playerCarIndex].ToString();
                    file.WriteLine(s);

                    s = "Front Anti-Roll Bar;" + s14 + MainWindow.frontAntiRollBar[MainWindow.m_playerCarIndex].ToString();
                    file.WriteLine(s);

                    s = "Rear Anti-Roll Bar;" + s15 + MainWindow.rearAntiRollBar[MainWindow.m_playerCarIndex].ToString();
                    file.WriteLine(s);

                    s = "Front Ride Height;" + s16 + MainWindow.frontSuspensionHeight[MainWindow.m_playerCarIndex].ToString();
                    file.WriteLine(s);

                    s = "Rear Ride Height;" + s17 + MainWindow.rearSuspensionHeight[MainWindow.m_playerCarIndex].ToString();
                    file.WriteLine(s);

                    s = "Brake Pressure;" + s18 + MainWindow.brakePressure[MainWindow.m_playerCarIndex].ToString();
                    file.WriteLine(s);

                    s = "Front Brake Bias;" + s19 + MainWindow.brakeBias[MainWindow.m_playerCarIndex].ToString();
                    file.WriteLine(s);

                    s = "Front Right Tyre Pressure;" + s21 + MainWindow.frontRightTyrePressure[MainWindow.m_playerCarIndex].ToString(V);
                    file.WriteLine(s);

                    s = "Front Left Tyre Pressure;" + s20 + MainWindow.frontLeftTyrePressure[MainWindow.m_playerCarIndex].ToString(V);
                    file.WriteLine(s);

                    s = "Rear Right Tyre Pressure;" + s23 + MainWindow.rearRightTyrePressure[MainWindow.m_playerCarIndex].ToString(V);
                    file.WriteLine(s);

                    s = "Rear Left Tyre Pressure;" + s22 + MainWindow.rearLeftTyrePressure[MainWindow.m_playerCarIndex].ToString(V);
                    file.WriteLine(s);

                    s = "Ballast;" + s24 + MainWindow.ballast[MainWindow.m_playerCarIndex].ToString();
                    file.WriteLine(s);

                    // The reader checks the second field of this row for a number to tell whether
                    // the file also has a comment row.
                    s = "Fuel Load;" + s25 + MainWindow.fuelLoad[MainWindow.m_playerCarIndex].ToString();
                    file.WriteLine(s);

                    // The comment row has an empty label. Tabs and line breaks are removed so the
                    // comment stays on one line and the fixed line order used by the reader is
                    // kept.
                    s = ";" + s26 + Regex.Replace(tb_setupComment.Text, @"\t|\n|\r", "");
                    file.WriteLine(s);

                    file.Close();
                    System.Windows.MessageBox.Show("Export to " + fileName + ".");

                }
            }
            catch
            {
                // Any failure while writing lands here.
                System.Windows.MessageBox.Show("Can't write file. " + fileName + " Is it open somewhere?");
            }

        }



        /// <summary>
        /// Opens the setup folder in Explorer by passing its path as the argument, or reports that
        /// the folder is missing.
        /// </summary>
        private void lb_SetupPath_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (System.IO.Directory.Exists(MainWindow.pathSetupString))

                Process.Start(new ProcessStartInfo
                {
                    Arguments = MainWindow.pathSetupString,
                    FileName = "explorer.exe"
                });

            else
                MessageBox.Show(MainWindow.pathSetupString + " Directory does not exist!");

            
        }

        
        /// <summary>
        /// After a file is chosen, the measurement is loaded, the diagrams are redrawn, the lap is
        /// linked to the database and the setup comparison is checked, in that order. Cancelling
        /// returns before any redraw.
        /// </summary>
        private void UpdateTelemetry(object sender, RoutedEventArgs e)
        {

            String filename = "";
            var secondDialog = new Microsoft.Win32.OpenFileDialog
                {
                    InitialDirectory = MainWindow.pathMeasString,
                    Filter = "*.*|*.*"

                };

                if (secondDialog.ShowDialog() == true)
                {
                    filename = secondDialog.FileName;
                    // The dialog returns a full path, and Path.Combine returns a rooted second
                    // argument unchanged, so m_fileName equals the chosen path.
                    var m_fileName = Path.Combine(MainWindow.pathMeasString, filename);

                    LoadMeasurement(m_fileName);
                }
                else
                {
                    return;
                }


            // Diagrams 1 and 3 are drawn from 1 up to the loaded measurement's distance.
            updateDiagram();
            updateDiagram1(1, distance);
            
           updateDiagram2();
            updateDiagram3(1, distance);

            cmd_TelemetryScenario1.SelectedIndex = telemetryScenariosSelection1;

            zoom = false;
            // The session id is reset to 1 before the database lookup, which replaces it only when
            // a matching record is found.
            MainWindow.dataSessionId = 1;


            // The full path chosen in the dialog is used as the database lookup key.
            prepareLapDataFilename(filename);

           


            // Runs after the database lookup and prepareSetupData, so it sees the session data
            // they have set.
            MainWindow.CheckSetupVSMeas();

        }

        /// <summary>
        /// Loads the chosen file as a comparison lap into the main tab window and marks lap
        /// comparison as active. Diagrams 1 and 3 are then redrawn with an upper bound of 99999
        /// instead of a measured distance.
        /// </summary>
        private void UpdateTelemetryC(object sender, RoutedEventArgs e)
        {
            String filename = "";
  

            var secondDialog = new Microsoft.Win32.OpenFileDialog
            {
                InitialDirectory = MainWindow.pathMeasString,
                Filter = "*.*|*.*"

            };

            if (secondDialog.ShowDialog() == true)
            {
                filename = secondDialog.FileName;
                var m_fileName = Path.Combine(MainWindow.pathMeasString, filename);

                MainWindow.windowTab.LoadCompMeasurement(m_fileName);


                lapCompChecked = true;



                zoom = false;




                MainWindow.windowTab.updateDiagram1(0 , 99999);
                

                MainWindow.windowTab.updateDiagram3(1, 99999);



                MainWindow.CheckSetupVSMeas();
            }
            else
            {
                return;
            }

        }


        /// <summary>
        /// Finds the database record for a measurement file and copies its weekend, session and
        /// track into MainWindow. It does this only when pDatabase is set.
        /// </summary>
        public void prepareLapDataFilename(String fileName)
        {

            // Any name containing ".gz" loses its last three characters, so "lap.csv.gz" is looked
            // up as "lap.csv".
            if (fileName.Contains(".gz"))
            {
                fileName = fileName.Substring(0, fileName.Length - 3);
            }
            if (MainWindow.pDatabase == true)
            {
                try
                {
                    // If the local database cannot be opened or created, the method returns before
                    // prepareSetupData runs.
                    if (!MainWindow.EnsureLocalDatabaseOpen(allowCreate: true))
                    {
                        return;
                    }

                    MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                    MainWindow.sqlite_cmd.CommandText = "SELECT * FROM database WHERE file=@file;";
                    MainWindow.sqlite_cmd.Parameters.AddWithValue("@file", fileName);
                    MainWindow.sqlite_cmd.ExecuteNonQuery();
                    MainWindow.sqlite_datareader = MainWindow.sqlite_cmd.ExecuteReader();
                    while (MainWindow.sqlite_datareader.Read())
                    {


                        // SELECT * returns columns by table order, so these fixed ordinals depend
                        // on the column layout of the database table.
                        var weekendId = MainWindow.sqlite_datareader.GetInt64(32);
                        var sessionId = MainWindow.sqlite_datareader.GetInt64(33);
                        var lapNumber = MainWindow.sqlite_datareader.GetInt16(47);
                        var sessionType = MainWindow.sqlite_datareader.GetInt16(5);
                        var weekendTrack = MainWindow.sqlite_datareader.GetString(3);

                        infoLapTimeLapString = MainWindow.sqlite_datareader.GetString(10);

                        MainWindow.dataWeekendId = weekendId;
                        MainWindow.dataSessionId = sessionId;
                        MainWindow.dataWeekendTrack = weekendTrack;

                        // The session link identifier follows the record's session id, so later
                        // lookups use the same session.
                        MainWindow.m_sessionLinkIdentifier = sessionId;

                        // This runs once for each matching row; when several rows share the file
                        // name, the last one read sets the values that remain.
                        resetLapComp();
                    }
                }
                catch (Exception ex)
                {
                    // A failure is only written to the debug log, and the session values keep
                    // whatever was set before the failure.
                    MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": Load Measurement / lap assignment problem: " + ex.Message);
                }
                // Runs after the lookup even when it threw, but not when the database could not be
                // opened.
                prepareSetupData(1);
            }


        }

    }
}
