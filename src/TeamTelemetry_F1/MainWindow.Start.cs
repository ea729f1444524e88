using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Win32;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Start of the main window: the constructor that builds the UI (InitializeComponent) and joins
    /// every menu button to the window or action it stands for, plus the news ticker.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Tool windows that have been closed for good. A window in this set is not shown again;
        /// its menu button creates a new one instead.
        /// </summary>
        private static readonly HashSet<Window> s_closedToolWindows = new();

        public MainWindow()
        {
            InitializeComponent();

            // Other windows look the main window up through Application.MainWindow (Widget6); the
            // splash screen was the first window, so it holds that place until now.
            if (Application.Current != null)
            {
                Application.Current.MainWindow = this;
            }

            Title = "TeamTelemetry " + versionDeploy;
            LbVersion.Content = "Version " + versionDeploy;

            BtnRaceTrack.Click += (s, e) => ShowRaceTrackWindow();
            BtnBestLapTimings.Click += (s, e) => { ShowToolWindow(ref windowBestLapTimings); pBestLapTimings = true; };
            BtnRaceTimingTable.Click += (s, e) => { ShowToolWindow(ref windowRaceTimingTable); pRaceTableTiming = true; };
            BtnVehicleStatus.Click += (s, e) => { ShowToolWindow(ref windowVehicleStatus); pVehicleStatus = true; };
            BtnTabWindow.Click += (s, e) => { ShowToolWindow(ref windowTab); pTab = true; };
            BtnStreamWindow.Click += (s, e) => { ShowToolWindow(ref windowStream); pStreamWindow = true; };
            BtnFinalClassification.Click += (s, e) => ShowToolWindow(ref WindowFinish);
            BtnDatabase.Click += (s, e) => ShowToolWindow(ref windowDatabase);
            BtnHallOfFame.Click += (s, e) => ShowToolWindow(ref windowHallOfFame);
            BtnOptions.Click += (s, e) => ShowPreferencesWindow(0);
            BtnDebug.Click += (s, e) => { ShowToolWindow(ref windowDebug); pDebugWindow = true; };
            BtnLoadLayout.Click += BtnLoadLayout_Click;
            BtnSaveLayout.Click += BtnSaveLayout_Click;
            BtnReset.Click += (s, e) => { m_sessionUID_old = 0; ResetUDPData(); };
            BtnMeasurementStart.Click += (s, e) => messungStarten();
            BtnMeasurementStop.Click += (s, e) => { if (messungManuell) messungStoppen(); };
            BtnHelp.Click += btn_Help_Click;

            PreviewKeyDown += Window_PreviewKeyDown;
            TickerTextBlock.MouseDown += TickerTextBlock_MouseDown;
            LbVersion.MouseDoubleClick += LbVersion_MouseDoubleClick;

            // The session id of the running session can be copied from the version label's menu.
            var copySessionId = new MenuItem { Header = "Copy Session-ID" };
            copySessionId.Click += LabelItem_SessionId_Copy_Click;
            LbVersion.ContextMenu = new ContextMenu();
            LbVersion.ContextMenu.Items.Add(copySessionId);

            // Every overlay window writes its position into the preferences window when it is
            // dragged, without checking for null, so the preferences window exists from the start
            // (the splash screen creates it; hidden until Options is pressed).
            if (windowPreferences == null)
            {
                windowPreferences = new Preferences();
            }
            windowPreferences.UpdateMainWindowText += UpdateMainWindowTextHandler;
            // The race track and tab windows mirror their pit-stop boxes into each other, so both
            // exist from the start as well (hidden until their menu button is pressed).
            windowRaceTrack ??= new RaceTrack();
            windowTab ??= new TabWindow();

            Loaded += MainWindow_Loaded;
            Closed += MainWindow_Closed;
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            TT_AppStarted++;
            WriteIniFile();

            LiveTickerStart();
            UpdateMainWindowTextHandler(this, pLanguage); // captions of the main and options windows

            UdpReceiveStart();
            ShowOverlayWindows(); // the overlay windows switched on in the settings (after the packet arrays exist)
            ApplyLayout();
        }

        private void MainWindow_Closed(object sender, EventArgs e)
        {
            UdpReceiveStop();
            LiveTickerStop();
            WriteIniFile();
            StoreLayout(); // the layout of this run opens at the next start
            SaveSettingsToFile(pathSettings, true);

            // The tool windows hide themselves instead of closing; without the main window nothing
            // can show them again, so the program ends here.
            Application.Current?.Shutdown();
        }

        /// <summary>
        /// Shows the window kept in a MainWindow.windowX field. A window that still lives is shown
        /// again (and brought to the front); a missing or closed one is created anew and stored in
        /// the field before Show(), which raises its Loaded handlers (they read the field).
        /// </summary>
        private static void ShowToolWindow<T>(ref T window) where T : Window, new()
        {
            if (window == null || s_closedToolWindows.Contains(window))
            {
                if (window != null)
                {
                    s_closedToolWindows.Remove(window);
                }

                window = new T();
                T created = window;
                created.Closed += (s, e) => s_closedToolWindows.Add(created);

                // A window TranslationM captions gets its texts once it is shown.
                if (created is TabWindow || created is BestLapTimings || created is RaceTrack || created is VehicleStatus)
                {
                    created.Dispatcher.BeginInvoke(new Action(() =>
                        (Application.Current?.MainWindow as MainWindow)?.UpdateMainWindowTextHandler(created, pLanguage)));
                }
            }

            window.Show();
            if (window.WindowState == WindowState.Minimized)
            {
                window.WindowState = WindowState.Normal;
            }
            window.Activate();
        }

        private static void ShowRaceTrackWindow()
        {
            ShowToolWindow(ref windowRaceTrack);
            pRaceTrack = true;
        }

        /// <summary>
        /// Opens the options window on the given page (0 = game overlay, then tab window, details,
        /// database, UDP, multiplayer, update, about, debug; the race-track window asks for 5).
        /// </summary>
        public static void ShowPreferencesWindow(int page)
        {
            ShowToolWindow(ref windowPreferences);

            TabControl pages = windowPreferences.tc_Options;
            if (page >= 0 && page < pages.Items.Count)
            {
                pages.SelectedIndex = page;
            }
        }

        private void BtnLoadLayout_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog
            {
                Filter = "TeamTelemetry settings (*.ttSettings)|*.ttSettings",
                InitialDirectory = telemetryDirectory,
            };

            if (dialog.ShowDialog(this) == true)
            {
                LoadSettingsFromFile(dialog.FileName, false);
                ShowOverlayWindows(); // the overlay windows of the layout, at its positions
                ApplyLayout();
                windowPreferences.LoadSettingsToControls(); // an open Options window shows the loaded values
            }
        }

        private void BtnSaveLayout_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new SaveFileDialog
            {
                Filter = "TeamTelemetry settings (*.ttSettings)|*.ttSettings",
                DefaultExt = ".ttSettings",
                InitialDirectory = telemetryDirectory,
                FileName = "Layout.ttSettings",
            };

            if (dialog.ShowDialog(this) == true)
            {
                StoreLayout();
                SaveSettingsToFile(dialog.FileName, false);
            }
        }

        /// <summary>
        /// Fills the layout from the windows (Save Layout, program end): the main window's place
        /// (mainWindow*) and each tool window's open flag, place and size (pWin*). A window that is
        /// not open, or not in its normal state, keeps the place it had.
        /// </summary>
        private void StoreLayout()
        {
            if (WindowState == WindowState.Normal)
            {
                mainWindowX = Left;
                mainWindowY = Top;
                mainWindowWidth = ActualWidth;
                mainWindowHeight = ActualHeight;
            }
            StoreToolWindow(windowRaceTrack, ref pWinRace, ref pWinRaceX, ref pWinRaceY, ref pWinRaceWidth, ref pWinRaceHeight);
            StoreToolWindow(windowBestLapTimings, ref pWinQTime, ref pWinQTimeX, ref pWinQTimeY, ref pWinQTimeWidth, ref pWinQTimeHeight);
            StoreToolWindow(windowRaceTimingTable, ref pWinRaceTime, ref pWinRaceTimeX, ref pWinRaceTimeY, ref pWinRaceTimeWidth, ref pWinRaceTimeHeight);
            StoreToolWindow(windowVehicleStatus, ref pWinVehicle, ref pWinVehicleX, ref pWinVehicleY, ref pWinVehicleSizeX, ref pWinVehicleSizeY);
            StoreToolWindow(windowTab, ref pWinTab, ref pWinTabX, ref pWinTabY, ref pWinTabSizeX, ref pWinTabSizeY);
            StoreToolWindow(windowStream, ref pWinStream, ref pWinStreamX, ref pWinStreamY, ref pWinStreamSizeX, ref pWinStreamSizeY);
            StoreToolWindow(WindowFinish, ref pWinFinish, ref pWinFinishX, ref pWinFinishY, ref pWinFinishSizeX, ref pWinFinishSizeY);
        }

        private static void StoreToolWindow(Window window, ref bool open, ref double x, ref double y, ref double width, ref double height)
        {
            open = window != null && window.IsVisible;
            if (open && window.WindowState == WindowState.Normal)
            {
                x = window.Left;
                y = window.Top;
                width = window.ActualWidth;
                height = window.ActualHeight;
            }
        }

        /// <summary>
        /// Applies the layout after the settings are loaded (start, Load Layout): places the main
        /// window and opens the flagged tool windows at their places, as their menu buttons do.
        /// </summary>
        private void ApplyLayout()
        {
            if (mainWindowWidth > 0 && mainWindowHeight > 0)
            {
                Left = mainWindowX;
                Top = mainWindowY;
                Width = mainWindowWidth;
                Height = mainWindowHeight;
            }
            pRaceTrack |= OpenToolWindow(pWinRace, ref windowRaceTrack, pWinRaceX, pWinRaceY, pWinRaceWidth, pWinRaceHeight);
            pBestLapTimings |= OpenToolWindow(pWinQTime, ref windowBestLapTimings, pWinQTimeX, pWinQTimeY, pWinQTimeWidth, pWinQTimeHeight);
            pRaceTableTiming |= OpenToolWindow(pWinRaceTime, ref windowRaceTimingTable, pWinRaceTimeX, pWinRaceTimeY, pWinRaceTimeWidth, pWinRaceTimeHeight);
            pVehicleStatus |= OpenToolWindow(pWinVehicle, ref windowVehicleStatus, pWinVehicleX, pWinVehicleY, pWinVehicleSizeX, pWinVehicleSizeY);
            pTab |= OpenToolWindow(pWinTab, ref windowTab, pWinTabX, pWinTabY, pWinTabSizeX, pWinTabSizeY);
            pStreamWindow |= OpenToolWindow(pWinStream, ref windowStream, pWinStreamX, pWinStreamY, pWinStreamSizeX, pWinStreamSizeY);
            OpenToolWindow(pWinFinish, ref WindowFinish, pWinFinishX, pWinFinishY, pWinFinishSizeX, pWinFinishSizeY);
        }

        private static bool OpenToolWindow<T>(bool open, ref T window, double x, double y, double width, double height) where T : Window, new()
        {
            if (open)
            {
                ShowToolWindow(ref window);
                window.Left = x;
                window.Top = y;
                if (width > 0 && height > 0)
                {
                    window.Width = width;
                    window.Height = height;
                }
            }
            return open;
        }

        // News ticker ------------------------------------------------------------------------

        /// <summary>
        /// Runs the news text downloaded by the splash screen (SplashScreen.newsTxt) from right to
        /// left through TickerTextBlock. A click on the ticker stops it.
        /// </summary>
        private void LiveTickerStart()
        {
            string news = StringExtensions.TickerLine(SplashScreen.newsTxt);
            if (news.Length == 0 || pOffline || !SplashScreen.homepageConnectSuccess)
            {
                TickerTextBlock.Visibility = Visibility.Collapsed;
                return;
            }

            TickerTextBlock.Text = news;
            TickerTextBlock.Visibility = Visibility.Visible;
            TickerTextBlock.TextWrapping = TextWrapping.NoWrap;

            TickerTextBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            double textWidth = TickerTextBlock.DesiredSize.Width;
            double from = Math.Max(ActualWidth, 400);

            // The left margin moves the text: the panel clips it to its own slot, so it enters on
            // the right (a render transform would move that clip along with the text).
            var animation = new ThicknessAnimation(new Thickness(from, 0, 0, 0), new Thickness(-textWidth, 0, 0, 0),
                TimeSpan.FromSeconds(Math.Max(10, (from + textWidth) / 60.0)))
            {
                RepeatBehavior = RepeatBehavior.Forever,
            };
            Storyboard.SetTarget(animation, TickerTextBlock);
            Storyboard.SetTargetProperty(animation, new PropertyPath(FrameworkElement.MarginProperty));

            _storyboard = new Storyboard();
            _storyboard.Children.Add(animation);
            _storyboard.Begin(TickerTextBlock, true);
            timeStampNews = Environment.TickCount64;
        }

        /// <summary>Stops the news ticker and leaves the text at its start.</summary>
        public static void LiveTickerStop()
        {
            MainWindow main = Application.Current?.MainWindow as MainWindow;
            if (main?._storyboard == null)
            {
                return;
            }

            main._storyboard.Stop(main.TickerTextBlock);
            main._storyboard = null;
        }
    }
}
