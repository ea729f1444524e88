/*
 * A WPF window that shows lap statistics for one driver at a time, using static state held on
 * MainWindow. Closing the window hides it instead of destroying it and clears MainWindow.pStats,
 * and loading the window sets that flag again. The export button writes a CSV file with a grid
 * list in m_Platz order, followed by a wide table: one block of columns per car and one row per
 * lap, up to the highest lap count. The forward and back buttons move MainWindow.drvIndex one
 * place in an order chosen by modeCall, then call MainWindow.UpdateStats. A digits-only text box
 * stores the font size in MainWindow.pStatFontSize.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Plain data holder with five settable properties and no logic of its own.
    /// </summary>
    public class RaceTrackDescription
    {
        public int descPos { get; set; }
        public string descText { get; set; }
        public string descAllignment { get; set; }
        public double descOffsetX { get; set; }
        public double descOffsetY { get; set; }

    }
    /// <summary>
    /// Interaktionslogik für Stats.xaml
    /// </summary>



    public partial class Stats : Window
    {
        /// <summary>
        /// Picks the stepping order for the forward and back buttons. A value of 3 uses
        /// finalDriverPos and finishNumDrivers. A value of 2, or any other value, uses m_position
        /// and m_num_cars_calc. The mode passed to UpdateStats is 3, 2 or 1 to match.
        /// </summary>
        public int modeCall;
        public Stats()
        {

            InitializeComponent();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }

    

        /// <summary>
        /// Setting e.Cancel keeps this window instance alive so it can be shown again later, and it
        /// is hidden here instead.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MainWindow.pStats = false;
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MainWindow.pStats = true;

        }


        private void btn_Export_Click(object sender, RoutedEventArgs e)
        {
            string now = DateTime.Now.ToString("yyyyMMdd");
            // Hour and minute are each padded to two digits, so 09:05 gives "0905".
            string time = DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00");
            string line = "";
            // The lap count of the driver chosen by statsDriverIdx goes into the file name. dId is
            // reused later for each car in the table loops.
            int dId = MainWindow.m_DriverId[MainWindow.statsDriverIdx];
            string fileName = now + "_" + time + "__Stats_" + MainWindow.data_lap[dId].ToString() + "_" + MainWindow.mSession2[MainWindow.m_sessionType] + "_" + MainWindow.mTrack[MainWindow.m_trackId] + ".csv";
            string pathString = System.IO.Path.Combine(MainWindow.pathMeasString, fileName);

            // Creates the measurement folder if it is missing, so the StreamWriter below can open
            // a file inside it.
            if (System.IO.Directory.Exists(MainWindow.pathMeasString))
            {
                Console.WriteLine("That path exists already.");
            }
            else
            {
                // Try to create the directory.
                System.IO.Directory.CreateDirectory(MainWindow.pathMeasString);
            }
            // This constructor overwrites any file with the same name. Two exports in the same
            // minute with the same lap, session and track write to the same file.
            StreamWriter myStream = new StreamWriter(pathString);

            line = MainWindow.mTrack[MainWindow.m_trackId] + " GRID";
            myStream.WriteLine(line);
            line = "No.;Racenumber;Driver;Team;Car";
            myStream.WriteLine(line);
            // Grid rows run from position 1 to m_num_cars_calc. m_Platz maps each position to a
            // car index j, and m_driverIdAbr maps j to the index used for race number, name and
            // team. mTeam column 0 fills Team and column 1 fills Car.
            for (int i = 1; i <= MainWindow.m_num_cars_calc; i++)
            {
                int j = MainWindow.m_Platz[i];
                line = i.ToString() + ";"
                    + MainWindow.m_racenumber[MainWindow.m_driverIdAbr[j]].ToString() + ";"
                    + MainWindow.driverName[MainWindow.m_driverIdAbr[j]].ToString() + ";"
                    + MainWindow.mTeam[MainWindow.m_teamID[MainWindow.m_driverIdAbr[j]], 0] + ";"
                    + MainWindow.mTeam[MainWindow.m_teamID[MainWindow.m_driverIdAbr[j]], 1];

                myStream.WriteLine(line);
            }
            line = "";
            myStream.WriteLine(line);
            // The leading ";" leaves the lap-number column empty. Each driver name is followed by
            // 12 semicolons so it spans exactly the 12 fields of that driver's block.
            line = ";";
            for (int i = 1; i <= MainWindow.m_num_cars_calc; i++)
            {
                int j = MainWindow.m_Platz[i];

                line = line + MainWindow.driverName[MainWindow.m_driverIdAbr[j]].ToString()
                    + " Drivers lap statistics;;;;;;;;;;;;";
            }
            myStream.WriteLine(line);
            line = "";
            // maxLap is the largest data_lap over all cars, so the table gets one row per lap of
            // the longest run. Cars with fewer laps print whatever their arrays hold for the later
            // laps.
            int maxLap = 0;
            for (int i = 1; i <= MainWindow.m_num_cars_calc; i++)
            {
                int j = MainWindow.m_Platz[i];
                dId = MainWindow.m_DriverId[j];
                // Each block starts with ";", which keeps column 0 free for the lap number written
                // in the data rows.
                line = line + ";S1;S2;S3;Laptime;Tyre;Wear;Fuel;ERS deployed;FL;C;KPIs;Top Speed";
                if (MainWindow.data_lap[dId] > maxLap)
                { maxLap = MainWindow.data_lap[dId]; }
            }
            myStream.WriteLine(line);
            for (int l = 1; l <= maxLap; l++)
            {
                line = l.ToString() + ";";
                for (int i = 1; i <= MainWindow.m_num_cars_calc; i++)
                {
                    int j = MainWindow.m_Platz[i];
                    dId = MainWindow.m_DriverId[j];
                    string carTSpeed = "";
                    // With the "###" format, 312.6 becomes "313" and a zero becomes an empty cell.
                    carTSpeed = MainWindow.data_topSpeed[dId, l].ToString("###");
                    // Each car adds 12 fields, each ending in ";", matching the 12 header names.
                    // Fuel uses "#.#", so 0 prints empty. ERS is divided by 1000, so 2500000
                    // prints as "2500".
                    line = line + MainWindow.data_s1[dId, l].ToString() + ";"
                        + MainWindow.data_s2[dId, l].ToString() + ";"
                        + MainWindow.data_s3[dId, l].ToString() + ";"
                        + MainWindow.data_lapTime[dId, l].ToString() + ";"
                        + MainWindow.mTyre[MainWindow.data_tyres[dId, l]] + ";"
                        + MainWindow.data_tyresWear[dId, l].ToString("#0") + ";"
                        + MainWindow.data_fuel[dId, l].ToString("#.#") + ";"
                        + (MainWindow.data_ersDeployed[dId, l] / 1000.0f).ToString("###0") + ";"
                        + MainWindow.data_fullLoad[dId, l].ToString("0.00") + ";"
                        + MainWindow.data_coasting[dId, l].ToString("0.00") + ";"
                        + MainWindow.data_KPIsteer[dId, l].ToString("0") + ";"
                        + carTSpeed + ";";

                }
                myStream.WriteLine(line);
            }

            fileName = pathString;
            // Closing flushes the file to disk before the user is asked about opening the folder.
            myStream.Close();
            // Answering Yes opens the folder in Explorer. Any quote characters are removed from
            // the path and it is wrapped in quotes, so paths with spaces still work.
            MessageBoxResult result = MessageBox.Show("Statistics saved to " + pathString + ".\nDo you want to open specific folder?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Information);
            if (result == MessageBoxResult.Yes)
            {
                // Prepare the process to run
                if (System.IO.Directory.Exists(MainWindow.pathMeasString))
                {
                    // Start the process with the info we specified.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                    {
                        Arguments = "\"" + MainWindow.pathMeasString.Replace("\"", "") + "\"",
                        FileName = "explorer.exe"
                    });
                }
                else
                {
                    MessageBox.Show(MainWindow.pathMeasString + " Directory does not exist!");
                }
            }





        }
        /// <summary>
        /// Moves to the next place and wraps from the last place back to 1. For example, with 20
        /// cars, position 20 becomes 1 and drvIndex becomes m_Platz[1].
        /// </summary>
        private void button_forward_MouseDown(object sender, MouseButtonEventArgs e)
        {
            int position = 0;

            if (modeCall == 3)
            {
                // In mode 3 the new position is assigned straight to drvIndex, with no m_Platz
                // lookup.
                position = MainWindow.finalDriverPos[MainWindow.drvIndex];
                if (position < MainWindow.finishNumDrivers)
                { position++; }
                else
                { position = 1; }

                MainWindow.drvIndex = position;
                MainWindow.UpdateStats(MainWindow.drvIndex, 3);
            }
            else
            {
                if (modeCall == 2)
                {
                    position = MainWindow.m_position[MainWindow.drvIndex];
                    if (position < MainWindow.m_num_cars_calc)
                    { position++; }
                    else
                    { position = 1; }

                    MainWindow.drvIndex = MainWindow.m_Platz[position];
                    MainWindow.UpdateStats(MainWindow.drvIndex, 2);
                }
                else
                {
                    position = MainWindow.m_position[MainWindow.drvIndex];
                    if (position < MainWindow.m_num_cars_calc)
                    { position++; }
                    else
                    { position = 1; }

                    MainWindow.drvIndex = MainWindow.m_Platz[position];
                    MainWindow.UpdateStats(MainWindow.drvIndex, 1);
                }
            }
        }

        /// <summary>
        /// Moves to the previous place and wraps from position 1 to the last place. That is
        /// finishNumDrivers in mode 3 and m_num_cars_calc otherwise.
        /// </summary>
        private void button_back_MouseDown(object sender, MouseButtonEventArgs e)
        {
            int position = 0;

            if (modeCall == 3)
            {
                // Same as forward mode 3: the position number itself becomes drvIndex.
                position = MainWindow.finalDriverPos[MainWindow.drvIndex];
                if (position == 1)
                { position = MainWindow.finishNumDrivers; }
                else
                { position--; }

                MainWindow.drvIndex = position;
                MainWindow.UpdateStats(MainWindow.drvIndex, 3);

            }
            else
            {
                if (modeCall == 2)
                {
                    // For example, with 20 cars, a driver at position 1 wraps to 20 and drvIndex
                    // becomes m_Platz[20].
                    position = MainWindow.m_position[MainWindow.drvIndex];
                    if (position == 1)
                    { position = MainWindow.m_num_cars_calc; }
                    else
                    { position--; }

                    MainWindow.drvIndex = MainWindow.m_Platz[position];
                    MainWindow.UpdateStats(MainWindow.drvIndex, 2);
                }
                else
                {

                    position = MainWindow.m_position[MainWindow.drvIndex];
                    if (position == 1)
                    { position = MainWindow.m_num_cars_calc; }
                    else
                    { position--; }

                    MainWindow.drvIndex = MainWindow.m_Platz[position];
                    MainWindow.UpdateStats(MainWindow.drvIndex, 1);
                }
            }
        }

        #region Font-Size
        /// <summary>
        /// The regex matches any run of non-digit characters. Marking the event Handled rejects
        /// typed input such as "a" or "-", while "7" passes through.
        /// </summary>
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }



        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The size is stored only when the text parses as an int. Empty text, or digits too
            // large for Int32, leave the previous pStatFontSize unchanged.
            if (Int32.TryParse(tbStatFontSize.Text, out int fontSize))
            {
                MainWindow.pStatFontSize = fontSize;
            }
        }
        #endregion
    }
}
