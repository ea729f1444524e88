/*
 * Runs the start-up sequence behind a splash window and then opens the main window. After the
 * splash has rendered, a BackgroundWorker works through fixed steps. It sets the data paths on
 * MainWindow's static fields, creates folders and files, and imports last year's configuration
 * when no ini exists yet. It then reads the ini, downloads the changelog and news, checks the user
 * against the team services with one retry, and loads settings and the database. Most steps run
 * inside Dispatcher.Invoke, so they execute on the UI thread while the worker only sleeps and
 * reports progress. Progress reaching 100 is what swaps the splash for MainWindow.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net.Http;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaction logic for SplashScreen.xaml
    /// </summary>
    public partial class SplashScreen : Window
    {
        public SplashScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts the start-up worker only once the splash content has rendered, so the window and
        /// its progress bar are visible before the long steps begin.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            BackgroundWorker worker = new BackgroundWorker();

            // Must be set before ReportProgress is called, or each report throws
            // InvalidOperationException.
            worker.WorkerReportsProgress = true;
            worker.DoWork += worker_DoWork;
            worker.ProgressChanged += worker_ProgressChanged;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Copies only the files directly inside source, overwriting any with the same name in
        /// target; subdirectories are not descended into. CreateDirectory does nothing if target
        /// already exists, so repeated imports reuse the folder.
        /// </summary>
        private void CopyFiles(DirectoryInfo source, DirectoryInfo target)
        {
            Directory.CreateDirectory(target.FullName);

            // Copy each file into the new directory.
            foreach (FileInfo fi in source.GetFiles())
            {
                fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);
            }
        }

        /// <summary>
        /// Runs on the worker thread, but nearly every step is marshalled to the UI thread with
        /// Dispatcher.Invoke because it touches the splash label or MainWindow state. The local
        /// progress is captured by the lambdas; each block sets it, and the following
        /// ReportProgress sends it. The values go 0, 5, 10, 20, 30, 40, 99 and then 100.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            int progress = 0;
            Thread.Sleep(180);
            (sender as BackgroundWorker)!.ReportProgress(progress);

            // Progress is set inside the UI delegate and read back on the worker thread after
            // Invoke returns, because Invoke waits for the delegate to finish.
            Dispatcher.Invoke(() =>
            {
                progress = 5;
                tb_splashText.Content = "Starting TeamTelemetry";
            });
            Thread.Sleep(180);
            (sender as BackgroundWorker)!.ReportProgress(progress);

            // This whole block runs on the UI thread, including its sleeps, the file copies and
            // the changelog download. The splash cannot repaint until it returns. ReportProgress
            // calls made from inside it are posted to the same dispatcher, so the bar catches up
            // only afterwards.
            Dispatcher.Invoke(() =>
                {
                    tb_splashText.Content = "Loading TeamTelemetry.ini";
                    progress = 10;

                    // Every later path is built from this folder by string concatenation with a
                    // backslash, so these assignments must precede any file access below.
                    MainWindow.telemetryDirectory = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\TeamTelemetry_2025";
                    MainWindow.telemetryIni = MainWindow.telemetryDirectory + "\\TeamTelemetry.ini";
                    MainWindow.pathMeasString = MainWindow.telemetryDirectory + "\\Measurements";
                    MainWindow.pathResultString = MainWindow.telemetryDirectory + "\\Results";
                    MainWindow.pathSetupString = MainWindow.telemetryDirectory + "\\Setups";
                    MainWindow.pathStrategyString = MainWindow.telemetryDirectory + "\\Strategy";
                    MainWindow.pathTracks = MainWindow.telemetryDirectory + "\\Tracks";
                    MainWindow.pathDatabase = MainWindow.telemetryDirectory + "\\Database";
                    MainWindow.pathStreamLabs = MainWindow.telemetryDirectory + "\\StreamLabs";
                    MainWindow.pathMeas2 = Path.Combine(MainWindow.telemetryDirectory, "MultiplayerSessionID.csv");
                    MainWindow.telemetryCareerSeasonIDTable = MainWindow.telemetryDirectory + "\\CareerSeasonIDTable.csv";
                    // Last year's folder is only read here, as the source for importing settings
                    // when no ini exists in the new folder.
                    MainWindow.telemetryDirectory2024 = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\TeamTelemetry_2024";

                    MainWindow.debugfile = Path.Combine(MainWindow.telemetryDirectory, "debug.txt");
                    MainWindow.teamtelemetry_version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

                    // Creates the data folder on first start; the debug file and all later files
                    // live inside it.
                    if (Directory.Exists(MainWindow.telemetryDirectory) == false)
                    {
                        var user = WindowsIdentity.GetCurrent().Name;
                        var myDirSecurityInfo = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)).GetAccessControl();
                        Directory.CreateDirectory(MainWindow.telemetryDirectory);
                        MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": The directory was created successfully at " + MainWindow.telemetryDirectory);
                    }

                    // On first start the debug file is created with an initial line before debug
                    // output is switched on in the next step.
                    if (!File.Exists(MainWindow.debugfile))
                    {
                        using (StreamWriter sw = File.CreateText(MainWindow.debugfile))
                        {
                            string st = DateTime.Now.ToString() + ": TeamTelemetry started (1st Start) - Version " + MainWindow.teamtelemetry_version;
                            sw.WriteLine(st);
                        }
                    }

                    MainWindow.pDebugInfo = true;
                    MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": TeamTelemetry started - Version " + MainWindow.teamtelemetry_version + " ============");
                    (sender as BackgroundWorker)!.ReportProgress(progress);
                    Thread.Sleep(100);

                    // The import from last year runs only when there is no ini yet and last year's
                    // folder exists. A later start finds the copied ini and skips it.
                    if (File.Exists(MainWindow.telemetryIni) == false)
                    {
                        MainWindow.SimpleDebugTextIgnore(DateTime.Now.ToString() + ": TeamTelemetry.ini is not existing.");

                        if (Directory.Exists(MainWindow.telemetryDirectory2024))
                        {
                            // File.Copy without overwrite throws IOException if a destination
                            // already exists; a missing source also throws, as
                            // FileNotFoundException derives from IOException. Either way the
                            // remaining steps are skipped, files already copied stay, and
                            // pImportPrevVersion stays false.
                            try
                            {
                                File.Copy(Path.Combine(MainWindow.telemetryDirectory2024, "TeamTelemetry.ini"), Path.Combine(MainWindow.telemetryDirectory, "TeamTelemetry.ini"));
                                // The copied ini is read at once, so the counters reset below and
                                // WriteIniFile work on the imported values.
                                MainWindow.ReadIniFile(MainWindow.telemetryIni);
                                File.Copy(Path.Combine(MainWindow.telemetryDirectory2024, "Default_TT2024.ttSettings"), Path.Combine(MainWindow.telemetryDirectory, "Default_TT2025.ttSettings"));
                                MainWindow.SimpleDebugTextIgnore(DateTime.Now.ToString() + ": Default_TT2024.ttSettings copied to Default_TT2025.ttSettings");
                                // This copy happens before the empty session file is created
                                // further down. If that order were swapped, this copy would find
                                // an existing destination and throw.
                                File.Copy(Path.Combine(MainWindow.telemetryDirectory2024, "MultiplayerSessionID.csv"), Path.Combine(MainWindow.telemetryDirectory, "MultiplayerSessionID.csv"));
                                DirectoryInfo dInfo = new DirectoryInfo(Path.Combine(MainWindow.telemetryDirectory2024, "Tracks"));
                                DirectoryInfo destinationDirectory = new DirectoryInfo(Path.Combine(MainWindow.telemetryDirectory, "Tracks"));
                                CopyFiles(dInfo, destinationDirectory);
                                // The start and crash counters are zeroed for the new version and
                                // written straight back to the ini.
                                MainWindow.TT_AppStarted = 0;
                                MainWindow.TT_Crashes = 0;
                                MainWindow.WriteIniFile();
                                MainWindow.pImportPrevVersion = true;
                            }
                            catch (IOException iox)
                            {
                                Console.WriteLine(iox.Message);
                            }
                        }
                    }

                    (sender as BackgroundWorker)!.ReportProgress(progress);
                    Thread.Sleep(100);
                    // Create File MultiplayerSessionID.csv for connection between Multiplayer TT users
                    if (File.Exists(MainWindow.pathMeas2) == false)
                    {
                        // Creates an empty file and disposes the handle at once, so the file is
                        // not left locked.
                        using (File.Create(MainWindow.pathMeas2)) { }
                    }

                    // Still true on a fresh install or when the import failed before copying the
                    // ini, so defaults are written. Otherwise the existing or imported ini is read
                    // again.
                    if (File.Exists(MainWindow.telemetryIni) == false)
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
                        catch
                        {
                            // A read failure only shows a message, and start-up continues with
                            // whatever values the static fields already hold.
                            MessageBox.Show("Can't read TeamTelemetry-Ini.\nPlease contact TeamAdmin.");

                        }
                    }

                    // pStreamLabs comes from the ini state, so this check has to follow the ini
                    // read above.
                    if (Directory.Exists(MainWindow.pathStreamLabs) == false && MainWindow.pStreamLabs == true)
                    {
                        Directory.CreateDirectory(MainWindow.pathStreamLabs);
                    }

                    if (File.Exists(MainWindow.telemetryCareerSeasonIDTable) == false)
                    {
                        File.Create(MainWindow.telemetryCareerSeasonIDTable).Dispose();
                    }
                    (sender as BackgroundWorker)!.ReportProgress(progress);
                    Thread.Sleep(100);

                    Dispatcher.Invoke(() =>
                    {
                        progress = 20;
                        // When offline, the label keeps its previous text and the changelog
                        // download is skipped.
                        if (MainWindow.pOffline == false)
                        {
                            tb_splashText.Content = "Reading Changelog / Checking Updates ...";
                        }
                    });

                    // Blocks the UI thread until both downloads finish or fail.
                    if (MainWindow.pOffline == false) changeLogTextRead();
                    Thread.Sleep(100);
                    (sender as BackgroundWorker)!.ReportProgress(progress);
                    Thread.Sleep(100);

                    if (MainWindow.pOffline == false)
                        MainWindow.windowPreferences.Tt_GetVersionNumber();
                    // Built from the current host, database, port and credential fields. The retry
                    // branches below rebuild it the same way after switching the host.
                    MainWindow.connString = "Server=" + MainWindow.TThost + ";Database=" + MainWindow.database + ";port=" + MainWindow.port + ";User Id=" + MainWindow.username + ";password=" + MainWindow.mysql_password + ";SslMode=Preferred";
                    // Choosing Yes clears pOffline at once. The connection steps that follow test
                    // this flag, so they run during this same start.
                    if (MainWindow.pOffline)
                    {
                        if (MessageBox.Show("Your are in Offline-mode. Do you want to enable it again?\n\nPlease restart TeamTelemetry after your decision manually.", "TeamTelemetry Decision", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        {
                            MainWindow.pOffline = false;
                        }
                    }
                });
            (sender as BackgroundWorker)!.ReportProgress(progress);
            Thread.Sleep(100);

            Dispatcher.Invoke(() =>
            {
                progress = 30;
                if (MainWindow.pOffline == false)
                {
                    tb_splashText.Content = "Connection to Team Telemetry Services";
                }
            });
            (sender as BackgroundWorker)!.ReportProgress(progress);
            Thread.Sleep(100);

            // Set only when the first check returns 1. It decides whether the second check runs.
            bool successTeamServices = false;
            Dispatcher.Invoke(() =>
                {
                    progress = 30;
                    if (MainWindow.pOffline == false)
                    {
                        // With no stored user id, both connection checks are skipped and the id is
                        // generated later in the settings step.
                        if (MainWindow.ttId > 0)
                        {
                            // checkUserPW returns 1 for success, 2 for timeout, 3 for invalid
                            // credentials and 4 for the unique-id case. Any other value is treated
                            // like a lost connection.
                            int res = MainWindow.windowPreferences.checkUserPW(MainWindow.ttId, MainWindow.ttKey);
                            if (res == 1)
                            {
                                tb_splashText.Content = "Connection to TeamTelemetry Services.  Successful.";
                                successTeamServices = true;
                                MainWindow.userIds = MainWindow.GetUserList();
                                MainWindow.checkUserStatus();
                            }
                            else if (res == 2)
                            {
                                tb_splashText.Content = "Connection to TeamTelemetry Services.  Timeout. Trying again...";
                                MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": No connection to " + MainWindow.TThost);
                                // On a timeout, or any unlisted code, the host switches to the
                                // alternative one, and the connection string is rebuilt so the
                                // second check uses it.
                                MainWindow.TThost = MainWindow.TThostAbout;
                                MainWindow.connString = "Server=" + MainWindow.TThost + ";Database=" + MainWindow.database + ";port=" + MainWindow.port + ";User Id=" + MainWindow.username + ";password=" + MainWindow.mysql_password + ";SslMode=Preferred";
                            }
                            else if (res == 3)
                            {
                                tb_splashText.Content = "User Id / password invalid.";
                                MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": TeamTelemetry Services Host " + MainWindow.TThost + " UserId / Password invalid. First Try.");
                            }
                            else if (res == 4)
                            {
                                // For code 4 the id is uploaded only when id, key and password are
                                // all positive. successTeamServices stays false, so the second
                                // check still runs.
                                if (MainWindow.ttId > 0 && MainWindow.ttKey > 0 && MainWindow.ttPW > 0)
                                {
                                    MainWindow.uploadUniqueID();
                                }
                            }
                            else
                            {
                                tb_splashText.Content = "Connection to TeamTelemetry Services.  No connection. Trying again...";
                                MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": No connection to " + MainWindow.TThost);
                                MainWindow.TThost = MainWindow.TThostAbout;
                                MainWindow.connString = "Server=" + MainWindow.TThost + ";Database=" + MainWindow.database + ";port=" + MainWindow.port + ";User Id=" + MainWindow.username + ";password=" + MainWindow.mysql_password + ";SslMode=Preferred";
                            }
                        }
                    }
                });
            (sender as BackgroundWorker)!.ReportProgress(progress);
            Thread.Sleep(100);

            // The second check repeats the first one, but ends with a prompt offering offline mode
            // on timeout, on code 0 or on any credential problem. Unlike the first check, success
            // here does not call checkUserStatus.
            if (successTeamServices == false && MainWindow.pOffline == false)
            {
                Dispatcher.Invoke(() =>
                    {
                        progress = 30;
                        if (MainWindow.pOffline == false)
                        {
                            if (MainWindow.ttId > 0)
                            {
                                int res = MainWindow.windowPreferences.checkUserPW(MainWindow.ttId, MainWindow.ttKey);
                                if (res == 1)
                                {
                                    tb_splashText.Content = "Connection to TeamTelemetry Services.  Successful.";
                                    successTeamServices = true;
                                    MainWindow.userIds = MainWindow.GetUserList();
                                }
                                else if (res == 2 || res == 0)
                                {
                                    tb_splashText.Content = "Connection to TeamTelemetry Services.  Timeout.";
                                    if (MessageBox.Show("=======\nAlert\n\nYour are not able to connect to TeamTelemetry Services. " + MainWindow.TThost + " Do you want to go to Offline-mode?\n\nAlert\n=======", "TeamTelemetry Decision", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                                    {
                                        MainWindow.pOffline = true;
                                    }
                                }
                                else if (res == 3)
                                {
                                    tb_splashText.Content = "User Id / password invalid.";
                                    MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": TeamTelemetry Services Host " + MainWindow.TThost + " UserId / Password invalid");
                                    if (MessageBox.Show("=======\nAlert\n\nYour UserId / Password is incorrect.\nYou can contact TeamAdmin or create a new UserId in Options\n\n" + MainWindow.TThost + " Do you want to go to Offline-mode?\n\nAlert\n=======", "TeamTelemetry Decision", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                                    {
                                        MainWindow.pOffline = true;
                                    }
                                }
                                else if (res == 4)
                                {
                                    if (MainWindow.ttId > 0 && MainWindow.ttKey > 0 && MainWindow.ttPW > 0)
                                    {
                                        MainWindow.uploadUniqueID();
                                    }
                                }
                                else
                                {
                                    tb_splashText.Content = "User Id / password invalid.";
                                    MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": TeamTelemetry Services Host " + MainWindow.TThost + " UserId / Password invalid");
                                    if (MessageBox.Show("=======\nAlert\n\nYour UserId / Password is incorrect.\nYou can contact TeamAdmin or create a new UserId in Options\n\n" + MainWindow.TThost + " Do you want to go to Offline-mode?\n\nAlert\n=======", "TeamTelemetry Decision", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                                    {
                                        MainWindow.pOffline = true;
                                    }
                                }
                            }
                        }
                    });
            }
            (sender as BackgroundWorker)!.ReportProgress(progress);
            Thread.Sleep(100);

            Dispatcher.Invoke(() =>
                {
                    tb_splashText.Content = "Loading settings";
                    progress = 40;
                    // The settings file name matches the one written by the import above, so
                    // imported settings are picked up here.
                    MainWindow.pathSettings = Path.Combine(MainWindow.telemetryDirectory, "Default_TT2025.ttSettings");
                    MainWindow.LoadSettingsFromFile(MainWindow.pathSettings, true);

                    // Any failure while loading or testing the database is logged to the
                    // preferences list and turns database use off, including its checkbox, so
                    // start-up can continue without it.
                    if (MainWindow.pDatabase)
                    {
                        try
                        {
                            MainWindow.Datenbank_Laden();
                            MainWindow.Datenbank_Test();
                            // When the test leaves patched false, the list of database messages in
                            // the preferences window is cleared.
                            if (MainWindow.patched == false)
                            {
                                MainWindow.windowPreferences.lb_database.Items.Clear();
                            }
                        }
                        catch (Exception m)
                        {
                            MainWindow.windowPreferences.lb_database.Items.Add(DateTime.Now.ToString() + " Failed: " + m.Message);
                            MainWindow.pDatabase = false;
                            MainWindow.windowPreferences.pChk_Database.IsChecked = false;
                        }
                    }
                    if (MainWindow.pImportPrevVersion == true)
                    {
                        // An imported setup whose database patch level is below 701 gets an extra
                        // note that the old database cannot be used.
                        if (MainWindow.databasePatchLevel < 701)
                        {
                            MessageBox.Show("Previous TeamTelemetry 2024 settings imported.\n\nCan't use previous database. You have to create a new in Options/Database.", "Team Telemetry");
                        }
                        else
                        {
                            MessageBox.Show("Previous TeamTelemetry 2024 settings imported.", "Team Telemetry");
                        }
                    }

                    // A new id is generated and uploaded only when none is stored and the app is
                    // online. The name lookup below then uses that id.
                    if (MainWindow.ttId == 0 && MainWindow.pOffline == false)
                    {
                        MainWindow.GenerateUniqueID();
                        MainWindow.uploadUniqueID();
                    }
                    string test = MainWindow.getUserName(MainWindow.ttId.ToString());

                    // When the stored name matches either of the two fixed values and the app is
                    // online, the user's name is updated.
                    if ((test == "HUNTER" || test == "SCHUMACHER") && MainWindow.pOffline == false) MainWindow.updateNameUniqueID();
                });
            (sender as BackgroundWorker)!.ReportProgress(progress);
            Thread.Sleep(200);
            // Set on the worker thread outside any Invoke. This is the only progress change made
            // without the dispatcher.
            progress = 99;
            (sender as BackgroundWorker)!.ReportProgress(progress);
            Thread.Sleep(100);

            // Substring(8, 8) reads the characters at positions 8 to 15, so the text needs at
            // least 16 characters. When offline the string is empty and this step is skipped.
            // After a failed download it holds the error text from DownloadPage.
            if (changeLogLinesString.Length > 8)
            {
                MainWindow.versionWeb = changeLogLinesString.Substring(8, 8);
                MainWindow.changeLogText = changeLogLinesString;
            }

            // Reporting 100 makes ProgressChanged open MainWindow. The homepage prompt below
            // therefore runs on the worker thread while the main window is already opening.
            progress = 100;
            (sender as BackgroundWorker)!.ReportProgress(progress);
            // homepageConnectSuccess is never set when offline, which is why the offline flag is
            // checked again before prompting.
            if (homepageConnectSuccess == false)
            {
                if (MainWindow.pOffline == false)
                {
                    {
                        if (MessageBox.Show("Error: " + homepageConnectErrorMsg + "\n\nYou have no access to information for Updates, ChangeLogs, etc.\n\n" + "Shall I switch to an alternative homepage for next start?\n\n(You have to restart TeamTelmetry by yourself)", "TeamTelemetry", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, MessageBoxOptions.ServiceNotification) == MessageBoxResult.Yes)
                        {
                            // Toggles the index into homepageSelection between 0 and 1. Any value
                            // other than 0 becomes 0.
                            if (MainWindow.TThomepage == 0)
                            {
                                MainWindow.TThomepage = 1;
                            }
                            else
                            {
                                MainWindow.TThomepage = 0;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles only a failed worker; a normal finish returns at once, since MainWindow was
        /// already opened at progress 100. After an error it opens MainWindow if the bar has not
        /// reached 100, so the app starts even though start-up broke off.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null) return;
            MessageBox.Show("TeamTelemetry start failed:\n" + e.Error.Message, "TeamTelemetry", MessageBoxButton.OK, MessageBoxImage.Error);
            if (spl_progressBar.Value < 100)
            {
                MainWindow wnd = new MainWindow();
                this.Close();
                wnd.Show();
            }
        }

        /// <summary>
        /// Runs on the UI thread. The value 100 is the signal that swaps the splash for a new
        /// MainWindow; no other code path opens it after a successful start.
        /// </summary>
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            spl_progressBar.Value = e.ProgressPercentage;
            if (spl_progressBar.Value == 100)
            {

                MainWindow wnd = new MainWindow();
                this.Close();
                wnd.Show();
            }
        }

        /// <summary>
        /// Written by changeLogTextRead on the UI thread and read by worker_DoWork on the worker
        /// thread after its Invoke blocks have finished.
        /// </summary>
        public static string changeLogLinesString = "";
        public static string aboutLinesString = "";
        public static List<string> changeLogLines = new List<string>();
        public static string newsTxt = "";
        /// <summary>
        /// Set true by any download that completes without an exception. Once set, a later failed
        /// download does not clear it.
        /// </summary>
        public static bool homepageConnectSuccess = false;
        /// <summary>
        /// Holds the text of the last failed download and is shown in the homepage prompt.
        /// </summary>
        public static string homepageConnectErrorMsg = "";

        /// <summary>
        /// Builds both addresses from the selected homepage index. Each download runs through
        /// Task.Run and blocks for its result. Running on the thread pool keeps the awaits inside
        /// from needing the UI thread that is waiting here.
        /// </summary>
        private static void changeLogTextRead()
        {
            {
                changeLogLinesString = Task.Run(() => DownloadPage(MainWindow.homepageSelection[MainWindow.TThomepage] + "/Team_2025/changelog.txt")).GetAwaiter().GetResult();
                newsTxt = Task.Run(() => DownloadPage(MainWindow.homepageSelection[MainWindow.TThomepage] + "/Team_2025/news.txt")).GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// Any response counts as success whatever its status code, because only exceptions are
        /// caught. On an exception, the error text is both stored and returned, so callers receive
        /// it in place of the page content.
        /// </summary>
        private static async Task<string> DownloadPage(string url)
        {
            try
            {
                // ... Use HttpClient.
                using (HttpClient client = new HttpClient())
                using (HttpResponseMessage response = await client.GetAsync(new Uri(url)))
                {
                    // ... Read the string.
                    string result = await response.Content.ReadAsStringAsync();
                    homepageConnectSuccess = true;
                    return result;
                }
            }
            catch (Exception ex)
            {
                // The assignment returns the stored message, so the field and the return value
                // hold the same text.
                return homepageConnectErrorMsg = "Can't read information from TeamTelemetry homepage!\nReason: " + ex.Message;
            }
        }
    }
}
