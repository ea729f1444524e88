/*
 * Drives the Setup and Data panels of the telemetry tab window and the pit stop panel. Button
 * handlers animate panel widths and flip a flag so each side is opened only once. Opening the data
 * side calls prepareSetupData, which queries the SQLite lap table for a session or weekend and
 * builds one grid row per stored lap, with labels, a tyre image and two check boxes. The static
 * check box handlers map a clicked box back to its row through its Name, record the chosen
 * measurement in shared static fields, load it, redraw the diagrams and rebuild the grid so the
 * check marks follow those fields. Shared state includes showGrSetupSetup, showPitStopStrategy,
 * typeOfSession, setupDataCount and the infoLapTime fields.
 */
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace TeamTelemetry_F1
{
    public partial class TabWindow : Window
    {
        #region Setup Interface

        /// <summary>
        /// Switches to the info side: grSetupInfo grows to 420 and grSetupData shrinks to 0 over
        /// 100 ms, then showGrSetupSetup records that the info side is open.
        /// </summary>
        private void btnSetUpSetup_Click(object sender, RoutedEventArgs e)
        {
            // The guard makes a second click on an already open side do nothing, so the animation
            // is not restarted.
            if (!showGrSetupSetup)
            {
                double infoWidth = 420;
                double dataWidth = 0;
                DoubleAnimation da = new DoubleAnimation(infoWidth, new Duration(TimeSpan.FromMilliseconds(100)));
                DoubleAnimation db = new DoubleAnimation(dataWidth, new Duration(TimeSpan.FromMilliseconds(100)));

                // A WPF animation holds its end value by default, so these widths stay at 420 and
                // 0 even if Width is later set directly.
                grSetupInfo.BeginAnimation(FrameworkElement.WidthProperty, da);
                grSetupData.BeginAnimation(FrameworkElement.WidthProperty, db);

                FocusManager.SetFocusedElement(this, grSetupInfo);
                showGrSetupSetup = true;
            }
        }
        /// <summary>
        /// Mirror of btnSetUpSetup_Click: grSetupData grows to 420 and grSetupInfo shrinks to 0,
        /// and the flag is cleared.
        /// </summary>
        private void btnSetUpData_Click(object sender, RoutedEventArgs e)
        {
            if (showGrSetupSetup)
            {
                double infoWidth = 0;
                double dataWidth = 420;
                DoubleAnimation da = new DoubleAnimation(infoWidth, new Duration(TimeSpan.FromMilliseconds(100)));
                DoubleAnimation db = new DoubleAnimation(dataWidth, new Duration(TimeSpan.FromMilliseconds(100)));

                grSetupInfo.BeginAnimation(FrameworkElement.WidthProperty, da);
                grSetupData.BeginAnimation(FrameworkElement.WidthProperty, db);

                FocusManager.SetFocusedElement(this, grSetupData);
                showGrSetupSetup = false;
                //Display information in Setup.
                prepareSetupData(1);
            }
        }


        #endregion

        /// <summary>
        /// On right button release the zoom start is reset and diagrams 1 and 3 are redrawn between
        /// the two cursor X positions, truncated to int, before the zoom flag is cleared.
        /// </summary>
        private void myTelemetry1_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            zoomWindowX_Start = 0;
            updateDiagram1((int)cursorXbegin.X, (int)cursorXend.X);
            updateDiagram3((int)cursorXbegin.X, (int)cursorXend.X);
            zoom = false;
        }

        /// <summary>
        /// Rebuilds gridDataLapChoice from the lap table and does nothing unless
        /// MainWindow.pDatabase is set. It first resolves the session id, weekend id and track name
        /// into the shared MainWindow fields. It then runs the query chosen by typeSession twice:
        /// the first pass finds the fastest penalty-free lap, and the second pass adds one row per
        /// lap.
        /// </summary>
        public void prepareSetupData(int typeSession) // 1: Session, 2: Weekend, 3: Quali Weekend, 4: Non Quali Weeknd, 5: Race Weeknd
        {
            // Always display weekend
            if (MainWindow.pDatabase)
            {
                // The grid is cleared first, so each call replaces the rows instead of appending
                // to them.
                gridDataLapChoice.Children.Clear();
                // The row index y starts at 1, so a result with MAX_LAP_MEAS or more rows raises
                // an index exception. The catch below logs it and keeps the rows added so far.
                System.Windows.Controls.CheckBox[] myCheckBox = new System.Windows.Controls.CheckBox[MAX_LAP_MEAS];
                System.Windows.Controls.CheckBox[] myCheckBoxComp = new System.Windows.Controls.CheckBox[MAX_LAP_MEAS];
                System.Windows.Controls.Label lblLap = new System.Windows.Controls.Label();
                System.Windows.Controls.Label lblSession = new System.Windows.Controls.Label();
                System.Windows.Controls.Label lblMissingFile = new System.Windows.Controls.Label();
                System.Windows.Controls.Label lblComment = new System.Windows.Controls.Label();
                // datasession_old keeps the last requested view type.
                datasession_old = typeSession;
                if (MainWindow.m_sessionTypeT)
                {
                    // The id comes from the hash code of m_sessionUID, made non-negative by
                    // Math.Abs. Math.Abs throws OverflowException for int.MinValue, and this line
                    // is outside the try block.
                    MainWindow.dataSessionId = Math.Abs(MainWindow.m_sessionUID.GetHashCode());
                }
                // Zero means no session id is known yet, so the locally stored id is used.
                if (MainWindow.dataSessionId == 0)
                {
                    MainWindow.dataSessionId = MainWindow.LocalSessionId(); // the SessionId the lap rows are stored with (the link id, or from the session UID in 2020)
                }
                if (MainWindow.dataWeekendTrack == "")
                {
                    MainWindow.dataWeekendTrack = MainWindow.trackInformation[MainWindow.m_trackId, 6]; // 0: Short, 1: Medium, 2: long, 3: mobil in m, 4: all tyre, 5: soft tyre, 6: "Bahrain Sakhir"                
                }
                // A zero or negative id skips the query entirely, so the grid stays empty.
                if (MainWindow.dataSessionId > 0)
                {
                    // allow to export data and review telemetry session
                    try
                    {
                        // The shared MainWindow.sqlite_conn and sqlite_cmd fields are replaced
                        // with a new connection to pathDatabaseFile on each call.
                        MainWindow.sqlite_conn = new System.Data.SQLite.SQLiteConnection("Data Source =" + MainWindow.pathDatabaseFile + ";Version=3;New=True;Compress=True;");
                        MainWindow.sqlite_conn.Open();
                        MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                        //
                        if (MainWindow.dataWeekendId == 0 && typeSession >= 2)
                        {
                            MainWindow.sqlite_cmd.CommandText = "SELECT * FROM database WHERE SessionId=@sessionId;";
                            // The command object is reused, so old parameters must be cleared
                            // before new ones are bound.
                            MainWindow.sqlite_cmd.Parameters.Clear();
                            MainWindow.sqlite_cmd.Parameters.AddWithValue("@sessionId", MainWindow.dataSessionId.ToString());
                            MainWindow.sqlite_cmd.ExecuteNonQuery();
                            using (System.Data.SQLite.SQLiteDataReader myReader = MainWindow.sqlite_cmd.ExecuteReader())
                            {
                                while (myReader.Read())
                                {
                                    MainWindow.dataWeekendId = myReader.GetInt32(32);
                                }
                            }
                        }
                        // All three parameters are bound before the text is chosen, because each
                        // of the five queries uses a different subset of them. The ids are bound
                        // as strings.
                        MainWindow.sqlite_cmd.Parameters.Clear();
                        MainWindow.sqlite_cmd.Parameters.AddWithValue("@sessionId", MainWindow.dataSessionId.ToString());
                        MainWindow.sqlite_cmd.Parameters.AddWithValue("@weekendId", MainWindow.dataWeekendId.ToString());
                        MainWindow.sqlite_cmd.Parameters.AddWithValue("@track", MainWindow.dataWeekendTrack);
                        // Only the values 1 to 5 select a query: 1 filters by session and track, 2
                        // by weekend and track, and 3 to 5 further restrict SessionType to 1-4,
                        // 5-14 or 15-17.
                        if (typeSession == 1)
                        {
                            MainWindow.sqlite_cmd.CommandText = "SELECT * FROM database WHERE SessionId=@sessionId AND Track = @track;";                            
                        }
                        if (typeSession == 2)
                        {
                            MainWindow.sqlite_cmd.CommandText = "SELECT * FROM database WHERE WeekendId=@weekendId AND Track = @track;";
                        }
                        if (typeSession == 3)
                        {
                            MainWindow.sqlite_cmd.CommandText = "SELECT * FROM database WHERE WeekendId=@weekendId AND Track = @track AND (SessionType='1' OR SessionType='2' OR SessionType='3' OR SessionType='4');";
                        }
                        if (typeSession == 4)
                        {
                            MainWindow.sqlite_cmd.CommandText = "SELECT * FROM database WHERE WeekendId=@weekendId AND Track = @track AND (SessionType='5' OR SessionType='6' OR SessionType='7' OR SessionType='8' OR SessionType='9' OR SessionType='10' OR SessionType='11' OR SessionType='12' OR SessionType='13' OR SessionType='14');";
                        }
                        if (typeSession == 5)
                        {
                            MainWindow.sqlite_cmd.CommandText = "SELECT * FROM database WHERE WeekendId=@weekendId AND Track = @track AND (SessionType='15' OR SessionType='16' OR SessionType='17');";
                        }
                        MainWindow.sqlite_cmd.ExecuteNonQuery();
                        // 999.9 is the starting minimum. If no penalty-free row exists it stays
                        // 999.9, so no lap is later shown in green.
                        double lapTmeWeekend = 999.9;
                        using (System.Data.SQLite.SQLiteDataReader myReader = MainWindow.sqlite_cmd.ExecuteReader())
                        {
                            // First pass: the smallest column 6 value among rows whose column 11
                            // is "0". For example, rows 92.1 (penalty "0"), 91.5 (penalty "1") and
                            // 93.0 (penalty "0") give 92.1.
                            while (myReader.Read())
                            {
                                double getLapTime = myReader.GetDouble(6);
                                string getPenalities = myReader.GetString(11);
                                bool isFastestLap = true;
                                if (getPenalities == "0")
                                {
                                    isFastestLap = true;
                                }
                                else
                                {
                                    isFastestLap = false;
                                }
                                if (getLapTime < lapTmeWeekend & isFastestLap)
                                {
                                    lapTmeWeekend = getLapTime;
                                }
                            }
                        }
                        // y is the row number. It sets the vertical position, the suffix of both
                        // check box names and the index into the infoLapTime arrays that the
                        // handlers read back.
                        int y = 1;
                        // The style rounds the Border inside the comparison check boxes. It is
                        // added per box as an implicit resource keyed by the Border type.
                        Style st = new Style(typeof(System.Windows.Controls.Border));
                        st.Setters.Add(new Setter(System.Windows.Controls.Border.CornerRadiusProperty, new CornerRadius(12)));
                        //
                        for (int j = 0; j < 1; j++) //### Anzeige immer Wochende
                        {
                            using (System.Data.SQLite.SQLiteDataReader myReader = MainWindow.sqlite_cmd.ExecuteReader())
                            {
                                while (myReader.Read())
                                {
                                    double getLapTime = myReader.GetDouble(6);
                                    string getPenalities = myReader.GetString(11);
                                    bool isFastestLap = true;
                                    if (getPenalities == "0")
                                    {
                                        isFastestLap = true;
                                    }
                                    else
                                    {
                                        isFastestLap = false;
                                    }
                                    // The timestamp must be at least 12 characters, split as
                                    // 4+2+2+2+2 digits. A shorter string throws in Substring, and
                                    // the catch below stops building the grid.
                                    string timeStamp = myReader.GetString(1);
                                    string year = timeStamp.Substring(0, 4);
                                    string month = timeStamp.Substring(4, 2);
                                    string day = timeStamp.Substring(6, 2);
                                    string hour = timeStamp.Substring(8, 2);
                                    string minute = timeStamp.Substring(10, 2);
                                    string trackName = myReader.GetString(3);
                                    // This label is overwritten on every row, so it ends up
                                    // showing the date and track of the last row.
                                    lb_SetupTrackName.Content = year + "-" + month + "-" + day + "  " + trackName;
                                    string toolString = year + "-" + month + "-" + day + "  " + hour + ":" + minute;
                                    string measStore = myReader.GetString(10);
                                    int getLapNumber = myReader.GetInt16(47);
                                    int getVisualStint = myReader.GetInt16(5);
                                    int getVisualTyre = myReader.GetInt16(13);
                                    string getComment = myReader.GetString(21);
                                    //
                                    infoLapTimeMeasurement[y] = measStore;
                                    string stringLapMeas = measStore;
                                    // A row is checked when its path equals infoLapTimeLapString,
                                    // which ModuleCheckBoxLapClick sets. That match also copies
                                    // column 33 into m_sessionLinkIdentifier, which
                                    // btn_SetupDataSession_Click later prefers as the session id.
                                    if (infoLapTimeLapString == stringLapMeas)
                                    {
                                        infoLapTimeLapChecked[y] = true;
                                        MainWindow.m_sessionLinkIdentifier = myReader.GetInt32(33);
                                    }
                                    else
                                    {
                                        infoLapTimeLapChecked[y] = false;
                                    }
                                    // The comparison box follows infoLapTimeLapCompString in the
                                    // same way, which ModuleCheckBoxLapCompClick sets or clears.
                                    if (infoLapTimeLapCompString == stringLapMeas)
                                    {
                                        infoLapTimeLapCompChecked[y] = true;
                                    }
                                    else
                                    {
                                        infoLapTimeLapCompChecked[y] = false;
                                    }
                                    lblSession = new System.Windows.Controls.Label();
                                    lblSession.FontFamily = new System.Windows.Media.FontFamily("Consolas");
                                    lblSession.FontSize = 10;
                                    lblSession.Height = 25;
                                    lblSession.Width = 300;
                                    lblSession.HorizontalAlignment = HorizontalAlignment.Left;
                                    lblSession.VerticalAlignment = VerticalAlignment.Top;
                                    lblSession.VerticalContentAlignment = VerticalAlignment.Center;
                                    lblSession.HorizontalContentAlignment = HorizontalAlignment.Left;
                                    // The session text is looked up in mSession4 by the column 5
                                    // value.
                                    lblSession.Content = MainWindow.mSession4[getVisualStint];
                                    lblSession.Foreground = Brushes.White;

                                    // Every element of a row is offset by 15*y: labels at -1+15y
                                    // and the image and boxes at 5+15y, so y=3 gives 44 and 50.
                                    // The columns sit at x 10, 50, 160, 185, 200, 210 and 215.
                                    lblSession.Margin = new Thickness(10, (-1 + 15 * y), 0, 0);
                                    //
                                    lblLap = new System.Windows.Controls.Label();
                                    lblLap.FontFamily = new System.Windows.Media.FontFamily("Consolas");
                                    lblLap.FontSize = 10;
                                    lblLap.Height = 25;
                                    lblLap.Width = 300;
                                    lblLap.HorizontalAlignment = HorizontalAlignment.Left;
                                    lblLap.VerticalAlignment = VerticalAlignment.Top;
                                    lblLap.VerticalContentAlignment = VerticalAlignment.Center;
                                    lblLap.HorizontalContentAlignment = HorizontalAlignment.Left;
                                    // The lap number is padded to three characters, so lap 7 reads
                                    // "Lap   7" before the formatted time.
                                    lblLap.Content = "Lap " + getLapNumber.ToString("0").PadLeft(3, ' ') + "  " + MainWindow.timeFormat(getLapTime);
                                    lblLap.ToolTip = toolString;
                                    // Penalised laps are red. A penalty-free lap equal to the
                                    // minimum found in the first pass turns LimeGreen, so every
                                    // lap tied at that time is highlighted.
                                    lblLap.Foreground = isFastestLap ? Brushes.White : Brushes.Red;
                                    if (lapTmeWeekend == getLapTime & isFastestLap)
                                    {
                                        lblLap.Foreground = Brushes.LimeGreen;
                                    }
                                    lblLap.Margin = new Thickness(50, (-1 + 15 * y), 0, 0);
                                    //
                                    System.Windows.Controls.Image imgTyre = new System.Windows.Controls.Image();
                                    BitmapImage myBitmapImageTyre = new BitmapImage();
                                    // UriSource can only be set between BeginInit and EndInit, and
                                    // the image is created when EndInit runs.
                                    myBitmapImageTyre.BeginInit();

                                    myBitmapImageTyre.UriSource = MainWindow.mTyreImg[getVisualTyre];

                                    myBitmapImageTyre.EndInit();
                                    imgTyre.Source = myBitmapImageTyre;
                                    imgTyre.Width = 14;
                                    imgTyre.Height = 14;
                                    imgTyre.HorizontalAlignment = HorizontalAlignment.Left;
                                    imgTyre.VerticalAlignment = VerticalAlignment.Top;
                                    imgTyre.Stretch = Stretch.UniformToFill;
                                    imgTyre.Margin = new Thickness(160, 5 + 15 * y, 0, 0);
                                    //
                                    myCheckBox[y] = new System.Windows.Controls.CheckBox();
                                    // IsChecked is set before the Checked and Unchecked handlers
                                    // are attached, so building the grid does not trigger a load
                                    // or a recursive rebuild.
                                    myCheckBox[y].IsChecked = infoLapTimeLapChecked[y];
                                    // Both boxes of a row get the same name "CheckBox"+y. This is
                                    // how each static handler maps either box back to its row
                                    // index.
                                    myCheckBox[y].Name = "CheckBox" + y.ToString();
                                    myCheckBox[y].Width = 30;
                                    myCheckBox[y].HorizontalAlignment = HorizontalAlignment.Left;
                                    myCheckBox[y].VerticalAlignment = VerticalAlignment.Top;
                                    myCheckBox[y].Margin = new Thickness(185, 5 + 15 * y, 0, 0);
                                    // Checked and Unchecked go to the same handler, so any toggle
                                    // reloads the measurement and rebuilds the grid.
                                    myCheckBox[y].Checked += ModuleCheckBoxLapClick; // ModuleCheckBoxLapClick
                                    myCheckBox[y].Unchecked += ModuleCheckBoxLapClick;  // ModuleCheckBoxLapClick
                                    myCheckBoxComp[y] = new System.Windows.Controls.CheckBox();
                                    myCheckBoxComp[y].Resources.Add(typeof(System.Windows.Controls.Border), st);
                                    myCheckBoxComp[y].IsChecked = infoLapTimeLapCompChecked[y];
                                    myCheckBoxComp[y].Name = "CheckBox" + y.ToString();
                                    myCheckBoxComp[y].Width = 30;
                                    myCheckBoxComp[y].HorizontalAlignment = HorizontalAlignment.Left;
                                    myCheckBoxComp[y].VerticalAlignment = VerticalAlignment.Top;
                                    myCheckBoxComp[y].Margin = new Thickness(200, 5 + 15 * y, 0, 0);
                                    
                                    myCheckBoxComp[y].Checked += ModuleCheckBoxLapCompClick;  // ModuleCheckBoxLapCompClick
                                    myCheckBoxComp[y].Unchecked += ModuleCheckBoxLapCompClick;  // ModuleCheckBoxLapCompClick
                                    //
                                    lblComment = new System.Windows.Controls.Label();
                                    lblComment.FontFamily = new System.Windows.Media.FontFamily("Consolas");
                                    lblComment.FontSize = 10;
                                    lblComment.Height = 25;
                                    lblComment.Width = 300;
                                    lblComment.HorizontalAlignment = HorizontalAlignment.Left;
                                    lblComment.VerticalAlignment = VerticalAlignment.Top;
                                    lblComment.VerticalContentAlignment = VerticalAlignment.Center;
                                    lblComment.HorizontalContentAlignment = HorizontalAlignment.Left;
                                    lblComment.Content = getComment;
                                    lblComment.Foreground = Brushes.White;
                                    lblComment.Margin = new Thickness(215, (-1 + 15 * y), 0, 0);
                                    // Check if measurement file is existing
                                    string pathFileMeasurementCheck = measStore + ".gz";
                                    lblMissingFile = new System.Windows.Controls.Label();
                                    lblMissingFile.FontFamily = new System.Windows.Media.FontFamily("Consolas");
                                    lblMissingFile.FontSize = 10;
                                    lblMissingFile.Height = 25;
                                    lblMissingFile.Width = 300;
                                    lblMissingFile.HorizontalAlignment = HorizontalAlignment.Left;
                                    lblMissingFile.VerticalAlignment = VerticalAlignment.Top;
                                    lblMissingFile.VerticalContentAlignment = VerticalAlignment.Center;
                                    lblMissingFile.HorizontalContentAlignment = HorizontalAlignment.Left;                                    
                                    lblMissingFile.Foreground = Brushes.White;
                                    lblMissingFile.Margin = new Thickness(210, (-1 + 15 * y), 0, 0);
                                    // A missing file shows "!" and disables both boxes, so that
                                    // lap can never be loaded. The reason is given as a tooltip on
                                    // the comment label.
                                    if (File.Exists(pathFileMeasurementCheck))
                                    {
                                        lblMissingFile.Content = "";
                                    }
                                    else
                                    {
                                        lblMissingFile.Content = "!";
                                        myCheckBox[y].IsEnabled = false;
                                        myCheckBoxComp[y].IsEnabled = false;
                                        lblComment.ToolTip = "Measurement file is not existing.";
                                    }
                                    // add to grid
                                    gridDataLapChoice.Children.Add(lblSession);
                                    gridDataLapChoice.Children.Add(lblLap);
                                    gridDataLapChoice.Children.Add(imgTyre);
                                    gridDataLapChoice.Children.Add(myCheckBox[y]);
                                    gridDataLapChoice.Children.Add(myCheckBoxComp[y]);
                                    gridDataLapChoice.Children.Add(lblComment);
                                    gridDataLapChoice.Children.Add(lblMissingFile);
                                    y++;
                                }
                                // After the loop, y is one past the last row, so setupDataCount is
                                // the row count plus two. For example, 4 rows end with y=5 and a
                                // count of 6, so the handlers scan j from 0 to 5.
                                setupDataCount = y + 1;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure, such as a query, cast, substring or index error, is logged
                        // with a timestamp, and the grid keeps the rows added before it.
                        MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": Cant display lap time overview in tabWindow/Setup: " + ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Session view: the link id taken from the checked lap is preferred, and 1 is used when no
        /// session id is known, so prepareSetupData passes its zero check.
        /// </summary>
        private void btn_SetupDataSession_Click(object sender, RoutedEventArgs e)
        {
            typeOfSession = 1;
            if (MainWindow.m_sessionLinkIdentifier > 0)
            {
                MainWindow.dataSessionId = MainWindow.m_sessionLinkIdentifier;
            }
            if (MainWindow.dataSessionId == 0)
            {
                MainWindow.dataSessionId = 1;
            }
            prepareSetupData(typeOfSession);
        }

        /// <summary>
        /// Weekend view: when no weekend id is known, both ids are taken from the link identifiers,
        /// with the session id coming from m_seasonLinkIdentifier.
        /// </summary>
        private void btn_SetupDataWeekend_Click(object sender, RoutedEventArgs e)
        {
            typeOfSession = 2;
            if (MainWindow.dataWeekendId == 0)
            {
                MainWindow.dataWeekendId = MainWindow.m_weekendLinkIdentifier;
                MainWindow.dataSessionId = MainWindow.m_seasonLinkIdentifier;
            }
            prepareSetupData(typeOfSession);
        }
        /// <summary>
        /// Static handler for the main lap boxes; it works on the window through
        /// MainWindow.windowTab. It finds the row whose name suffix matches, stores that path in
        /// infoLapTimeLapString and loads it. If no name matches, checkedChanged stays 0 and an
        /// empty path is passed on.
        /// </summary>
        public static void ModuleCheckBoxLapClick(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.CheckBox chk = sender as System.Windows.Controls.CheckBox;            
            string meas = "";
            int checkedChanged = 0;
            if (chk != null)
            {
                string name = chk.Name;
                for (int j = 0; j < setupDataCount; j++)
                {
                    if (name == "CheckBox" + j.ToString())
                    {
                        meas = infoLapTimeMeasurement[j] + ".gz";
                        checkedChanged = j;
                        infoLapTimeLapString = infoLapTimeMeasurement[j];
                        break;
                    }
                }
                // saver in global variable
                for (int j = 0; j < setupDataCount; j++)
                {
                    if (j == checkedChanged)
                    {
                        infoLapTimeLapChecked[j] = true;
                    }
                    else
                    {
                        infoLapTimeLapChecked[j] = false;
                    }
                }
                // update diagrams                
                MainWindow.windowTab.LoadMeasurement(meas);
                MainWindow.windowTab.updateDiagram();
                MainWindow.windowTab.updateDiagram1(1, 99999);
                MainWindow.windowTab.updateDiagram2();
                MainWindow.windowTab.updateDiagram3(1, 99999);
                // update grid: if ModuleCheckBoxLapClick is activated
                MainWindow.windowTab.Show();
                // The rebuild replaces the clicked box. Because unchecking the selected lap also
                // comes here and keeps infoLapTimeLapString, that lap appears checked again
                // afterwards.
                MainWindow.windowTab.prepareSetupData(MainWindow.windowTab.typeOfSession);
            }
        }
        /// <summary>
        /// Static handler for the comparison boxes. It finds the row by name and toggles it:
        /// clicking the row already compared clears the comparison, and any other row loads as the
        /// new comparison.
        /// </summary>
        public static void ModuleCheckBoxLapCompClick(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.CheckBox chk = sender as System.Windows.Controls.CheckBox;
            string meas = "";
            int checkedChanged = 0;
            if (chk != null)
            {
                string name = chk.Name;
                for (int j = 0; j < setupDataCount; j++)
                {
                    if (name == "CheckBox" + j.ToString())
                    {
                        meas = infoLapTimeMeasurement[j] + ".gz";
                        infoLapTimeLapCompString = infoLapTimeMeasurement[j];
                        checkedChanged = j;
                        break;
                    }
                }
                // saver in global variable
                for (int j = 0; j < setupDataCount; j++)
                {
                    if (j == checkedChanged)
                    {
                        // The toggle is decided by the stored flag, not by chk.IsChecked, because
                        // the grid is rebuilt after each click and the flags are what survive.
                        if (infoLapTimeLapCompChecked[j])
                        {
                            infoLapTimeLapCompChecked[j] = false;
                            infoLapTimeLapCompString = "";
                            resetLapComp();
                            lapCompChecked = false;
                            MainWindow.windowTab.updateDiagram1(0,99999);
                            MainWindow.windowTab.updateDiagram3(1,99999);
                        }
                        else
                        {
                            infoLapTimeLapCompChecked[j] = true;
                            MainWindow.windowTab.LoadCompMeasurement(meas);
                            lapCompChecked = true;
                            // Zoom is cleared so the redraw with the new comparison covers the
                            // whole lap; diagram 1 is redrawn from 0 and diagram 3 from 1.
                            zoom = false;
                            MainWindow.windowTab.updateDiagram1(0, 99999);
                            MainWindow.windowTab.updateDiagram3(1,99999);
                        }
                    }
                    else
                    {
                        infoLapTimeLapCompChecked[j] = false;
                    }
                }
                // update grid: if ModuleCheckBoxLapClick is activated
                MainWindow.windowTab.prepareSetupData(MainWindow.windowTab.typeOfSession);
            }
        }

        #region Pitstop 

        /// <summary>
        /// Show Race Weather Forecast
        /// </summary>
        private void BtnRaceWeatherForecast_Click(object sender, RoutedEventArgs e)
        {
            // Runs only while the strategy view is shown. The weather panels are made Visible
            // before their widths animate: weather info and race preparation to 710, the second
            // weather box to 705, the pit stop box to 0, and the race start control height to 300.
            if (showPitStopStrategy)
            {
                double rw = 710;
                double rw_s = 705;
                double roh = 300;
                double roh_s = 0;
                DoubleAnimation db = new DoubleAnimation(rw, new Duration(TimeSpan.FromMilliseconds(100)));               
                DoubleAnimation db2 = new DoubleAnimation(roh_s, new Duration(TimeSpan.FromMilliseconds(100)));
                DoubleAnimation db3 = new DoubleAnimation(rw_s, new Duration(TimeSpan.FromMilliseconds(100)));
                DoubleAnimation db4 = new DoubleAnimation(roh, new Duration(TimeSpan.FromMilliseconds(100)));
                //
                gr_WeatherInfo.Visibility = Visibility.Visible;
                GbxRacePreparation.Visibility = Visibility.Visible;
                // The pit stop box and its command, save, export, import and reload icons are
                // hidden, while its width also animates to 0.
                GbxPitstop.Visibility = Visibility.Hidden;
                cmd_PitstopScenario.Visibility = Visibility.Hidden;
                rc_saveSettings.Visibility = Visibility.Hidden;
                ic_saveSettings.Visibility = Visibility.Hidden;
                rc_export.Visibility = Visibility.Hidden;
                ic_export.Visibility = Visibility.Hidden;
                rc_import.Visibility = Visibility.Hidden;
                ic_import.Visibility = Visibility.Hidden;
                rc_reload.Visibility = Visibility.Hidden;
                ic_reload.Visibility = Visibility.Hidden;
                gb_Weather2Info.Visibility = Visibility.Visible;
                grRaceStartControl.Visibility = Visibility.Visible;
                // animation
                gr_WeatherInfo.BeginAnimation(FrameworkElement.WidthProperty, db);
                GbxRacePreparation.BeginAnimation(FrameworkElement.WidthProperty, db);
                GbxPitstop.BeginAnimation(FrameworkElement.WidthProperty, db2);
                gb_Weather2Info.BeginAnimation(FrameworkElement.WidthProperty, db3);
                grRaceStartControl.BeginAnimation(FrameworkElement.HeightProperty, db4);
                //              
                FocusManager.SetFocusedElement(this, gr_WeatherInfo);
                showPitStopStrategy = false;
            }
        }

        /// <summary>
        /// Show Pit Stop Strategy
        /// </summary>
        private void BtnPitstopStrategy_Click(object sender, RoutedEventArgs e)
        {
            // The reverse switch. The weather panels and race preparation animate to width 0 and
            // the race start control to height 0, while the pit stop box grows to 1420. The
            // weather panels keep their Visible state, so only the zero size hides them.
            if (!showPitStopStrategy)
            {
                double rq = 0;
                double rq_b = 1420;                
                DoubleAnimation db = new DoubleAnimation(rq, new Duration(TimeSpan.FromMilliseconds(100)));
                DoubleAnimation db2 = new DoubleAnimation(rq_b, new Duration(TimeSpan.FromMilliseconds(100)));
                DoubleAnimation db3 = new DoubleAnimation(rq, new Duration(TimeSpan.FromMilliseconds(100)));
                DoubleAnimation db4 = new DoubleAnimation(rq, new Duration(TimeSpan.FromMilliseconds(100)));
                gr_WeatherInfo.BeginAnimation(FrameworkElement.WidthProperty, db);
                gb_Weather2Info.BeginAnimation(FrameworkElement.WidthProperty, db3);
                grRaceStartControl.BeginAnimation(FrameworkElement.HeightProperty, db4);
                GbxPitstop.BeginAnimation(FrameworkElement.WidthProperty, db2);
                GbxRacePreparation.BeginAnimation(FrameworkElement.WidthProperty, db);
                // The pit stop box and its tool icons are made visible again.
                GbxPitstop.Visibility = Visibility.Visible;
                cmd_PitstopScenario.Visibility = Visibility.Visible;
                rc_saveSettings.Visibility = Visibility.Visible;
                ic_saveSettings.Visibility = Visibility.Visible;
                rc_export.Visibility = Visibility.Visible;
                ic_export.Visibility = Visibility.Visible;
                rc_import.Visibility = Visibility.Visible;
                ic_import.Visibility = Visibility.Visible;
                rc_reload.Visibility = Visibility.Visible;
                ic_reload.Visibility = Visibility.Visible;
                //
                FocusManager.SetFocusedElement(this, GbxPitstop);
                showPitStopStrategy = true;
            }
        }
        #endregion Pitstop

        private void UpdateTelemetryC_Cancel(object sender, RoutedEventArgs e)
        {
            // Clears every comparison flag up to setupDataCount and empties the comparison path.
            for (int j = 0; j < setupDataCount; j++)
            {
                infoLapTimeLapCompChecked[j] = false;
                infoLapTimeLapCompString = "";
            }
            lapCompChecked = false;
            // The grid is rebuilt and diagrams 1 and 3 are redrawn before resetLapComp is called.
            prepareSetupData(typeOfSession);
            MainWindow.windowTab.updateDiagram1(0,99999);
            MainWindow.windowTab.updateDiagram3(1,99999);
            resetLapComp();
        }

    }    
}
