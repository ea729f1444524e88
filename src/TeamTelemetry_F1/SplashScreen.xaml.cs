/*
 * Runs the application's startup sequence behind a splash window and then hands over to
 * MainWindow. Once the splash is rendered, InitializeAsync fills MainWindow's static paths,
 * creates the user folder, debug file and ini, imports the previous year's files on a first start,
 * and reads the ini. It then fetches changelog and news from the homepage, tests the remote
 * databases, checks the user's credentials with one retry, loads settings and the local database,
 * and handles the user ID. A local progress value is set at each stage and pushed to the bar by
 * UpdateProgress; reaching 100 opens MainWindow and closes the splash, so that value must come
 * last. Static fields carry the download results and homepage status from the download helpers to
 * the end of the sequence.
 */
using MaterialDesignColors.ColorManipulation;
using MySqlConnector;
using Svg;
using System;
using System.IO;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows;

using TeamTelemetry_F1.Helpers;
using TeamTelemetry_F1.Utilities;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Interaction logic for SplashScreen.xaml
    /// </summary>
    public partial class SplashScreen : Window
    {
        /// <summary>
        /// Holds either the downloaded changelog or the error text DownloadPage returns; the
        /// version check near the end tells the two apart by the "Version " prefix.
        /// </summary>
        public static string changeLogLinesString = "";
        public static string aboutLinesString = "";
        public static List<string> changeLogLines = new List<string>();
        /// <summary>
        /// News text from the homepage, or the error text if that download failed.
        /// </summary>
        public static string newsTxt = "";
        /// <summary>
        /// Set true by any successful download and never reset here, so one good download out of
        /// two suppresses the alternative-homepage prompt.
        /// </summary>
        public static bool homepageConnectSuccess = false;
        /// <summary>
        /// Last download error message, shown in the alternative-homepage prompt at the end of the
        /// sequence.
        /// </summary>
        public static string homepageConnectErrorMsg = "";

        public SplashScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts the sequence only after the splash has been drawn, so bar and text are visible
        /// while it runs. Because this async handler starts on the UI thread, its awaits resume
        /// there, and the Dispatcher.Invoke calls in InitializeAsync then run synchronously.
        /// </summary>
        private async void Window_ContentRendered(object sender, EventArgs e)
        {
            var stopWatch = new System.Diagnostics.Stopwatch();
            stopWatch.Start();

            Dispatcher.Invoke(() =>
            {
                string str = MainWindow.telemetryDirectory;
            });
            try
            {
                await InitializeAsync();
            }
            catch (Exception ex)
            {
                // Any exception from the sequence is shown, and progress is then forced to 100 so
                // that MainWindow still opens after a failed start.
                MessageBox.Show("TeamTelemetry start failed:\n" + ex.Message, "TeamTelemetry", MessageBoxButton.OK, MessageBoxImage.Error);
                // If the bar already reached 100, MainWindow was already created and shown; the
                // check prevents a second instance.
                if (spl_progressBar.Value < 100)
                    UpdateProgress(100);
            }
        }

        /// <summary>
        /// The order of steps matters. Paths are set before any file is touched, the ini is read
        /// before the connection strings and credential check that use MainWindow's static fields,
        /// and the final UpdateProgress(100) opens MainWindow.
        /// </summary>
        private async Task InitializeAsync()
        {
            // Local step value: the lambdas assign it and UpdateProgress displays it, so each new
            // value appears only at the next UpdateProgress call. For example, the 5 set a few
            // lines below is shown only after the two delays that follow.
            int progress = 0;
            await Task.Delay(180);

            UpdateProgress(progress);

            Dispatcher.Invoke(() =>
            {
                progress = 5;
                tb_splashText.Content = "Starting TeamTelemetry";
            });

            await Task.Delay(180);
            await Task.Delay(180);
            UpdateProgress(progress);
            Dispatcher.Invoke(() =>
            {
                tb_splashText.Content = "Loading TeamTelemetry.ini";
                progress = 10;
            });

            // Every path is built from the user profile folder: a profile folder P gives
            // P\TeamTelemetry_2025\TeamTelemetry.ini and P\TeamTelemetry_2025\Measurements.
            MainWindow.telemetryDirectory = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\TeamTelemetry_2025";
            MainWindow.telemetryIni = MainWindow.telemetryDirectory + "\\TeamTelemetry.ini";
            MainWindow.pathMeasString = MainWindow.telemetryDirectory + "\\Measurements";
            MainWindow.pathResultString = MainWindow.telemetryDirectory + "\\Results";
            MainWindow.pathSetupString = MainWindow.telemetryDirectory + "\\Setups";
            MainWindow.pathStrategyString = MainWindow.telemetryDirectory + "\\Strategy";
            MainWindow.pathTracks = MainWindow.telemetryDirectory + "\\Tracks";
            MainWindow.pathDatabase = MainWindow.telemetryDirectory + "\\Database";
            MainWindow.pathStreamLabs = MainWindow.telemetryDirectory + "\\StreamLabs";
            MainWindow.pathOwnSeasonIDTable = Path.Combine(MainWindow.telemetryDirectory, "MultiplayerSessionID.csv");
            MainWindow.pathCareerSeasonIDTable = MainWindow.telemetryDirectory + "\\CareerSeasonIDTable.csv";

            // Previous Version
            MainWindow.telemetryDirectory2024 = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\TeamTelemetry_2024";

            MainWindow.debugfile = Path.Combine(MainWindow.telemetryDirectory, "debug.txt");

            // Full four-part assembly version, written into the debug lines below.
            MainWindow.teamtelemetry_version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            UpdateProgress(progress);

            // The folder must exist before debug.txt and the other files are created in it.
            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(MainWindow.telemetryDirectory))
            {
                Directory.CreateDirectory(MainWindow.telemetryDirectory);
                MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": The directory was created successfully at " + MainWindow.telemetryDirectory);
            }

            // Debugfile /--------
            if (!File.Exists(MainWindow.debugfile))
            {
                // Created only when missing, so the "1st Start" line marks the first run in this
                // folder.
                using (StreamWriter sw = File.CreateText(MainWindow.debugfile))
                {
                    sw.WriteLine(DateTime.Now.ToString() + ": TeamTelemetry started (1st Start) - Version " + MainWindow.teamtelemetry_version);
                }
            }
            MainWindow.pDebugInfo = true;
            MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": TeamTelemetry started - Version " + MainWindow.teamtelemetry_version + " ============");

            UpdateProgress(progress);
            await Task.Delay(100);

            await Task.Delay(100);
            // A missing ini is treated as a first start for this year's folder. If the previous
            // year's folder exists, its ini, its default settings (renamed to the 2025 file name),
            // its session ID table and its Tracks files are imported.
            if (!File.Exists(MainWindow.telemetryIni))
            {
                MainWindow.SimpleDebugTextIgnore(DateTime.Now.ToString() + ": TeamTelemetry.ini is not existing.");

                if (Directory.Exists(MainWindow.telemetryDirectory2024))
                {
                    // The copies run in order, and File.Copy does not overwrite. Any IOException,
                    // such as a missing source file or an existing target, ends the import at that
                    // point, keeps the files copied so far and leaves pImportPrevVersion unset.
                    try
                    {
                        File.Copy(Path.Combine(@MainWindow.telemetryDirectory2024, "TeamTelemetry.ini"), Path.Combine(@MainWindow.telemetryDirectory, "TeamTelemetry.ini"));
                        // The copied ini is read before the two counters are zeroed and the ini is
                        // written back, so the rewrite starts from the imported values.
                        MainWindow.ReadIniFile(MainWindow.telemetryIni);

                        File.Copy(Path.Combine(@MainWindow.telemetryDirectory2024, "Default_TT2024.ttSettings"), Path.Combine(@MainWindow.telemetryDirectory, "Default_TT2025.ttSettings"));
                        MainWindow.SimpleDebugTextIgnore(DateTime.Now.ToString() + ": Default_TT2024.ttSettings copied to Default_TT2025.ttSettings");

                        File.Copy(Path.Combine(@MainWindow.telemetryDirectory2024, "MultiplayerSessionID.csv"), Path.Combine(@MainWindow.telemetryDirectory, "MultiplayerSessionID.csv"));

                        DirectoryInfo sourceTracks = new DirectoryInfo(Path.Combine(@MainWindow.telemetryDirectory2024, "Tracks"));
                        DirectoryInfo targetTracks = new DirectoryInfo(Path.Combine(@MainWindow.telemetryDirectory, "Tracks"));
                        // Copies only the top-level files of Tracks, not its subfolders.
                        CopyFiles(sourceTracks, targetTracks);

                        MainWindow.TT_AppStarted = 0;
                        MainWindow.TT_Crashes = 0;
                        MainWindow.WriteIniFile();

                        // This flag triggers the "settings imported" message after the database
                        // step.
                        MainWindow.pImportPrevVersion = true;
                    } catch (IOException)
                    { }
                }
            }

            UpdateProgress(progress);
            await Task.Delay(100);


            await Task.Delay(100);
            // Creates the table as an empty file when it is missing; the using block closes the
            // handle at once.
            if (!File.Exists(MainWindow.pathOwnSeasonIDTable))
            {
                using (FileStream fs = File.Create(MainWindow.pathOwnSeasonIDTable)) { };
            }

            // With no ini at this point (fresh install, or no previous version to import), a new
            // one is written. Otherwise the ini is read, and a read failure only shows a message;
            // startup continues with the values already in memory.
            if (!File.Exists(MainWindow.telemetryIni))
            {
                MainWindow.WriteIniFile();
                MainWindow.TT_TrackDescriptionImport = 0;
            }
            else
            {
                try
                {
                    MainWindow.ReadIniFile(MainWindow.telemetryIni);
                }
                catch (Exception)
                {
                    Dispatcher.Invoke(() =>
                    {
                        MessageBox.Show("Can't read TeamTelemetry-Ini.\nPlease contact TeamAdmin.");
                    });
                }
            }
            // The options window exists from here on (hidden): the steps below and every overlay window write into it.
            MainWindow.windowPreferences ??= new Preferences();
            if (MainWindow.windowPreferences != null)
            {
                // The label is filled here only when an ID already exists; a newly generated ID
                // updates it again further down.
                if (MainWindow.ttId > 0)
                    MainWindow.windowPreferences.lb_OnlineRaceUserID.Content = "Your TeamTelemetry-ID: " + MainWindow.ttId;
            }

            // The StreamLabs folder is created only when that option is on, which is known only
            // after the ini has been read.
            if (!Directory.Exists(MainWindow.pathStreamLabs) && MainWindow.pStreamLabs)
            {
                Directory.CreateDirectory(MainWindow.pathStreamLabs);
            }

            if (!File.Exists(MainWindow.pathCareerSeasonIDTable))
            {
                // Dispose closes the handle right away, leaving an empty file.
                File.Create(MainWindow.pathCareerSeasonIDTable).Dispose();
            }

            UpdateProgress(progress);
            await Task.Delay(100);


            await Task.Delay(100);
            Dispatcher.Invoke(() =>
            {
                // The new value reaches the bar only at the UpdateProgress call after the
                // download.
                progress = 20;
                if (!MainWindow.pOffline)
                    tb_splashText.Content = "Reading Changelog / Checking Updates ...";
            });
            // The download is skipped in offline mode. changeLogTextReadAsync catches its own
            // errors, so this catch only adds a second guard and startup carries on either way.
            if (!MainWindow.pOffline)
            {
                try
                {
                    await changeLogTextReadAsync();
                }
                catch (Exception)
                { 
                }

            }
            await Task.Delay(100);

            UpdateProgress(progress);
            await Task.Delay(100);

            if (!MainWindow.pOffline && MainWindow.windowPreferences != null)
            {
                Dispatcher.Invoke(() =>
                {
                    // Runs through the dispatcher because it works on the Preferences window.
                    MainWindow.windowPreferences.Tt_GetVersionNumber();
                });
            }

            // TeamOnline Verbindungs-String setzen
            MainWindow.connTeamOnlineServicesString = "Server=" + MainWindow.TThost + ";Database=" + MainWindow.database + ";port=" + MainWindow.mysqlPort + ";User Id=" + MainWindow.username + ";password=" + MainWindow.mysql_password + ";SslMode=None;Pooling=true;MinimumPoolSize=1;MaximumPoolSize=5";
            // OnlineRacing Verbindungs-String setzen
            MainWindow.connOnlineRacingString = "Server=" + MainWindow.TThostOnlineRacing + ";Database=" + MainWindow.databaseOnlineRacing + ";port=" + MainWindow.mysqlPort + ";User Id=" + MainWindow.usernameOnlineRacing + ";password=" + MainWindow.mysqlPasswordOnlineRacing + ";SslMode=None;Pooling=true;MinimumPoolSize=1;MaximumPoolSize=5";

            // Online Racing DB test
            bool connectable = RemoteDatabaseHelper.DatabaseOnlineRacingCheck(MainWindow.connOnlineRacingString);
            // A failed test only marks the Online Racing database as offline; startup continues.
            if (!connectable)
            {
                MainWindow.pOfflineOnlineRacingDatabase = true;
            }

            Dispatcher.Invoke(() =>
            {
                tb_splashText.Content = "Loading Online Racing profile...";
            });

            // Runs on the thread pool and is awaited, so the UI thread stays responsive and the
            // next step starts only after the refresh finishes.
            await Task.Run(() => OnlineRacingCache.Refresh());

            // Answering Yes clears pOffline immediately, so the online steps later in this run
            // also proceed, not just the next start.
            if (MainWindow.pOffline)
            {
                Dispatcher.Invoke(() =>
                {
                    MessageBoxResult result = MessageBox.Show("Your are in Offline-mode. Do you want to enable it again?\n\n" 
                        + "Please restart TeamTelemetry after your decision manually.", "TeamTelemetry Decision", MessageBoxButton.YesNo);
                    if (result == MessageBoxResult.Yes)
                    {
                        MainWindow.pOffline = false;
                    }
                });
            }


            UpdateProgress(progress);
            await Task.Delay(100);

            Dispatcher.Invoke(() =>
            {
                progress = 30;
                if (!MainWindow.pOffline)
                    tb_splashText.Content = "Connection to Team Telemetry Services";
            });



            UpdateProgress(progress);
            await Task.Delay(100);

            // Captured by the lambda below. A success on the first attempt skips the second
            // attempt.
            bool successTeamServices = false;

            Dispatcher.Invoke(() =>
            {
                progress = 30;
                // Result codes as handled here: 1 success, 2 timeout, 3 invalid user or password,
                // 4 uploads the ID when ID, key and password are all positive, and any other value
                // means no connection. Only users with an ID are checked.
                if (!MainWindow.pOffline && MainWindow.ttId > 0)
                {
                    int resultUserPwControl = OnlineHelper.CheckUserPassword(MainWindow.ttId, MainWindow.ttKey);

                    if (resultUserPwControl == 1)
                    {
                        tb_splashText.Content = "Connection to TeamTelemetry Services.  Successful.";
                        successTeamServices = true;
                        MainWindow.userIds = OnlineHelper.GetUserList();

                        // The user list and status are loaded only after a successful check.
                        MainWindow.checkUserStatus();
                    }
                    else if (resultUserPwControl == 2)
                    {
                        tb_splashText.Content = "Connection to TeamTelemetry Services.  Timeout. Trying again...";
                        MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": No connection to " + MainWindow.TThost);
                        // After a timeout, the host and the connection string (this time without
                        // the pooling options) are switched to TThostAbout before the retry below.
                        MainWindow.TThost = MainWindow.TThostAbout;
                        MainWindow.connTeamOnlineServicesString = "Server=" + MainWindow.TThost + ";Database=" + MainWindow.database + ";port=" + MainWindow.mysqlPort + ";User Id=" + MainWindow.username + ";password=" + MainWindow.mysql_password + ";SslMode=None";
                    }
                    else if (resultUserPwControl == 3)
                    {
                        tb_splashText.Content = "User Id / password invalid.";
                        MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": TeamTelemetry Services Host " + MainWindow.TThost + " UserId / Password invalid. First Try.");
                    }
                    else if (resultUserPwControl == 4)
                    {
                        if (MainWindow.ttId > 0 && MainWindow.ttKey > 0 && MainWindow.ttPW > 0)
                            MainWindow.uploadUniqueID();
                    }
                    else
                    {
                        tb_splashText.Content = "Connection to TeamTelemetry Services.  No connection. Trying again...";
                        MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": No connection to " + MainWindow.TThost);
                        // Same host switch as for a timeout, so the retry uses TThostAbout.
                        MainWindow.TThost = MainWindow.TThostAbout;
                        MainWindow.connTeamOnlineServicesString = "Server=" + MainWindow.TThost + ";Database=" + MainWindow.database + ";port=" + MainWindow.mysqlPort + ";User Id=" + MainWindow.username + ";password=" + MainWindow.mysql_password + ";SslMode=None";
                    }
                }
            });

            UpdateProgress(progress);
            await Task.Delay(100);

            // The second attempt runs only when the first did not succeed and offline mode is off.
            // Here code 0 counts as a timeout, and every failure asks whether to switch to offline
            // mode.
            if (!successTeamServices && !MainWindow.pOffline)
            {
                Dispatcher.Invoke(() =>
                {
                    progress = 30;
                    if (!MainWindow.pOffline && MainWindow.ttId > 0)
                    {
                        int resultUserPwControl = OnlineHelper.CheckUserPassword(MainWindow.ttId, MainWindow.ttKey);

                        if (resultUserPwControl == 1)
                        {
                            tb_splashText.Content = "Connection to TeamTelemetry Services.  Successful.";
                            successTeamServices = true;
                            MainWindow.userIds = OnlineHelper.GetUserList();
                        }
                        else if (resultUserPwControl == 2 || resultUserPwControl == 0)
                        {
                            tb_splashText.Content = "Connection to TeamTelemetry Services.  Timeout.";
                            MessageBoxResult result = MessageBox.Show("=======\nAlert\n\nYour are not able to connect to TeamTelemetry Services. "
                                + MainWindow.TThost + " Do you want to go to Offline-mode?" + "\n\nAlert" + "\n=======", "TeamTelemetry Decision",
                                    MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, MessageBoxOptions.DefaultDesktopOnly);
                            // Yes sets pOffline, which skips the ID generation, the name update
                            // and the homepage prompt later in this run.
                            if (result == MessageBoxResult.Yes) { MainWindow.pOffline = true; }
                        }
                        else if (resultUserPwControl == 3)
                        {
                            tb_splashText.Content = "User Id / password invalid.";
                            MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": TeamTelemetry Services Host " + MainWindow.TThost + " UserId / Password invalid");
                            MessageBoxResult result = MessageBox.Show("=======\nAlert\n\nYour UserId / Password is incorrect.\nYou can contact TeamAdmin or create a new UserId in Options\n\n" + MainWindow.TThost
                                + " Do you want to go to Offline-mode?\n\nAlert\n=======", "TeamTelemetry Decision",
                                    MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, MessageBoxOptions.DefaultDesktopOnly);
                            if (result == MessageBoxResult.Yes) { MainWindow.pOffline = true; }
                        }
                        else if (resultUserPwControl == 4)
                        {
                            // Code 4 behaves as in the first attempt and asks nothing.
                            if (MainWindow.ttId > 0 && MainWindow.ttKey > 0 && MainWindow.ttPW > 0)
                                MainWindow.uploadUniqueID();
                        }
                        else
                        {
                            // Codes outside 0–4 get the same prompt as invalid credentials.
                            tb_splashText.Content = "User Id / password invalid.";
                            MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": TeamTelemetry Services Host " + MainWindow.TThost + " UserId / Password invalid");
                            MessageBoxResult result = MessageBox.Show("=======\nAlert\n\nYour UserId / Password is incorrect.\nYou can contact TeamAdmin or create a new UserId in Options\n\n" + MainWindow.TThost
                                + " Do you want to go to Offline-mode?\n\nAlert\n=======", "TeamTelemetry Decision",
                                    MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, MessageBoxOptions.DefaultDesktopOnly);
                            if (result == MessageBoxResult.Yes) { MainWindow.pOffline = true; }
                        }
                    }
                });
            }

            UpdateProgress(progress);
            await Task.Delay(100);


            Dispatcher.Invoke(() =>
            {
                tb_splashText.Content = "Loading settings";
                progress = 40;
            });

            // Uses the fixed 2025 file name, the same file the import step copies the previous
            // settings into.
            MainWindow.pathSettings = Path.Combine(@MainWindow.telemetryDirectory, "Default_TT2025.ttSettings");
            MainWindow.LoadSettingsFromFile(MainWindow.pathSettings, true);



            UpdateProgress(progress);

            // database test,  will be done twice - but shall be done automatically when opening preference window for database
            if (MainWindow.pDatabase)
            {
                // Load and test run on the UI thread. Any exception switches the database option
                // off and, when the options window exists, logs the error in its list and unticks
                // the checkbox.
                Dispatcher.Invoke(() =>
                {
                    try
                    {
                        Log.Info("[Databasel Local] Database Tests starting...");
                        MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": Local Database is loading ... " + MainWindow.pathDatabaseFile);
                        MainWindow.Datenbank_Laden();
                        MainWindow.Datenbank_Test();

                        Log.Info("[Databasel Local] Database Tests finished");

                        // When MainWindow.patched is false, the options window's database list is
                        // cleared after a successful test.
                        if (!MainWindow.patched)
                        {
                            if (MainWindow.windowPreferences != null)
                                MainWindow.windowPreferences.lb_database.Items.Clear();
                        }
                    }
                    catch (Exception ex)
                    {
                        MainWindow.pDatabase = false;

                        if (MainWindow.windowPreferences != null)
                        {
                            MainWindow.windowPreferences.lb_database.Items.Add(DateTime.Now.ToString() + " Failed: " + ex.Message);
                            MainWindow.windowPreferences.pChk_Database.IsChecked = false;
                        }
                    }
                });
            }

            if (MainWindow.pImportPrevVersion)
            {
                Dispatcher.Invoke(() =>
                {
                    // The import message depends on databasePatchLevel: below 701 the user is told
                    // the previous database can't be used and a new one must be created.
                    if (MainWindow.databasePatchLevel < 701)
                    {
                        MessageBox.Show("Previous TeamTelemetry 2024 settings imported.\n\nCan't use previous database. You have to create a new in Options/Database.", "Team Telemetry");
                    }
                    else
                    {
                        MessageBox.Show("Previous TeamTelemetry 2024 settings imported.", "Team Telemetry");
                    }
                });
            }

            // An ID of 0 means none exists yet. One is generated and uploaded only when online,
            // then shown in the options window.
            if (MainWindow.ttId == 0 && !MainWindow.pOffline)
            {
                MainWindow.GenerateUniqueID();
                MainWindow.uploadUniqueID();
                if (MainWindow.windowPreferences != null)
                    MainWindow.windowPreferences.lb_OnlineRaceUserID.Content = "Your TeamTelemetry-ID: " + MainWindow.ttId;
            }

            // The name lookup runs even offline. When it returns one of the two listed names, the
            // name is updated online unless offline mode is on.
            string strQueryResult = OnlineHelper.getUserName(MainWindow.ttId.ToString());
            if (strQueryResult == "HUNTER" || strQueryResult == "SCHUMACHER")
            {
                // Update Name in Preferences / Online Racing Profile / Online Racing Team /  Online Services
                if (!MainWindow.pOffline)
                {
                    MainWindow.updateNameUniqueID();
                }
            }
            UpdateProgress(progress);

            await Task.Delay(200);
            // 99 is shown before the version check, because only the final 100 opens MainWindow.
            progress = 99;
            UpdateProgress(progress);

            await Task.Delay(100);


            if (changeLogLinesString.StartsWith("Version ") && changeLogLinesString.Length >= 16) // Substring(8, 8) needs 16 characters; an error text is no version
            {
                MainWindow.versionWeb = changeLogLinesString.Substring(8, 8);
                MainWindow.changeLogText = changeLogLinesString;
            }





            // UpdateProgress now opens MainWindow and closes the splash; the code after this still
            // runs.
            progress = 100;
            UpdateProgress(progress);

            // The prompt appears only when neither download succeeded. Yes swaps TThomepage
            // between 0 and 1 for the next start's homepageSelection lookup; any other value
            // becomes 0.
            if (!homepageConnectSuccess && !MainWindow.pOffline)
            {
                Dispatcher.Invoke(() =>
                {
                    if (MessageBox.Show("Error: " + homepageConnectErrorMsg +
                    "\n\nYou have no access to information for Updates, ChangeLogs, etc.\n\nShall I switch to an alternative homepage for next start?\n\n(You have to " +
                    "restart TeamTelmetry by yourself)", "TeamTelemetry",
                            MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, MessageBoxOptions.DefaultDesktopOnly) == MessageBoxResult.Yes)
                        MainWindow.TThomepage = (MainWindow.TThomepage == 0) ? 1 : 0;
                });
            }
        }

        /// <summary>
        /// Both downloads go through DownloadPage, which returns error text instead of throwing.
        /// This catch therefore covers failures outside it, such as building the URL from
        /// homepageSelection.
        /// </summary>
        private static async Task changeLogTextReadAsync()
        {
            // Get the ChangeLog
            try
            {
                // The URL is the homepage entry chosen by TThomepage plus a fixed path. News is
                // fetched only after the changelog call returns.
                changeLogLinesString = await DownloadPage(MainWindow.homepageSelection[MainWindow.TThomepage] + "/Team_2025/changelog.txt");
                newsTxt = await DownloadPage(MainWindow.homepageSelection[MainWindow.TThomepage] + "/Team_2025/news.txt");
            }
            catch (Exception e)
            {
                homepageConnectErrorMsg = e.Message;
            }
        }

        /// <summary>
        /// Returns the page body or an error text and never throws. A new HttpClient is created and
        /// disposed on each call, and any exception, including a non-success status, becomes the
        /// returned message.
        /// </summary>
        private static async Task<string> DownloadPage(string url)
        {
            try
            {
                using var client = new HttpClient();
                using HttpResponseMessage response = await client.GetAsync(url);
                response.EnsureSuccessStatusCode(); // an error page is no changelog / news
                using HttpContent content = response.Content;
                string result = await content.ReadAsStringAsync();
                // Set on every successful download and never reset, so a later failure does not
                // undo it.
                homepageConnectSuccess = true;
                return result;
            }
            catch (Exception ex)
            {
                // The assignment both stores the message and returns it, so a failed changelog
                // download leaves text without the "Version " prefix, which the final version
                // check rejects.
                return homepageConnectErrorMsg = "Can't read information from TeamTelemetry homepage!\nReason: " + ex.Message;
            }
        }

        /// <summary>
        /// Creates the target folder if needed and copies only the top-level files of source into
        /// it, overwriting files of the same name.
        /// </summary>
        private void CopyFiles(DirectoryInfo source, DirectoryInfo target)
        {
            Directory.CreateDirectory(target.FullName);
            foreach (FileInfo fi in source.GetFiles())
                fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);
        }


        /// <summary>
        /// Marshals to the UI thread. A value of exactly 100 creates MainWindow, closes the splash
        /// and shows the new window, so a second call with 100 would create another MainWindow.
        /// </summary>
        private void UpdateProgress(int progress)
        {
            Dispatcher.Invoke(() =>
            {
                spl_progressBar.Value = progress;

                if (spl_progressBar.Value == 100)
                {
                    var stopWatch = new System.Diagnostics.Stopwatch();
                    stopWatch.Start();

                    MainWindow mainWindow = new MainWindow();
                    this.Close();
                    mainWindow.Show();
                }
            });
        }
    }
}
