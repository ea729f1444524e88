using System;
using System.ComponentModel;
using System.Windows;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// The in-game overlay windows (widgets 0-6 and the Dashboard One windows): created, shown
    /// and hidden from their settings, at the positions they were dragged to. Each window keeps
    /// one position pair, written by its drag handler, read when it opens and saved with the
    /// other p* settings. Also creates the collections the timing lists and statistics bind.
    /// </summary>
    public partial class MainWindow
    {
        // Saved positions of the overlay windows that are not one of the numbered widgets (the
        // widgets use pWidget0X/Y .. pWidget6X/Y).
        public static double pWidgetDashboardOneX;     // Dashboard One X
        public static double pWidgetDashboardOneY;     // Dashboard One Y
        public static double pWidgetSkiaSpeedoX;       // Dashboard One Skia speedo X
        public static double pWidgetSkiaSpeedoY;       // Dashboard One Skia speedo Y

        /// <summary>
        /// Shows every overlay window whose setting is on and hides the others: widget N with
        /// pWidgetN, the Dashboard One windows (DashboardOne and its Skia speedo) with
        /// pWidgetDashboardOne, all of them only while the game overlay (pDisplayInGameWindow) is
        /// on. A window is created the first time it is needed and placed at its saved position.
        /// Called at start and whenever one of these settings changes.
        /// </summary>
        public static void ShowOverlayWindows()
        {
            bool overlay = pDisplayInGameWindow;

            windowRace0 = PlaceOverlayWindow(windowRace0, overlay && pWidget0, pWidget0X, pWidget0Y);
            windowRace1 = PlaceOverlayWindow(windowRace1, overlay && pWidget1, pWidget1X, pWidget1Y);
            windowRace2 = PlaceOverlayWindow(windowRace2, overlay && pWidget2, pWidget2X, pWidget2Y);
            windowRace3 = PlaceOverlayWindow(windowRace3, overlay && pWidget3, pWidget3X, pWidget3Y);
            windowRace4 = PlaceOverlayWindow(windowRace4, overlay && pWidget4, pWidget4X, pWidget4Y);
            windowRace5 = PlaceOverlayWindow(windowRace5, overlay && pWidget5, pWidget5X, pWidget5Y);
            windowRace6 = PlaceOverlayWindow(windowRace6, overlay && pWidget6, pWidget6X, pWidget6Y);
            windowRaceDashboardOne = PlaceOverlayWindow(windowRaceDashboardOne, overlay && pWidgetDashboardOne, pWidgetDashboardOneX, pWidgetDashboardOneY);
            windowRaceSkiaSpeedo = PlaceOverlayWindow(windowRaceSkiaSpeedo, overlay && pWidgetDashboardOne, pWidgetSkiaSpeedoX, pWidgetSkiaSpeedoY);

            // Widget 5 shows the track map: draw the loaded track's outline in the map view.
            if (windowRace5 != null && windowRace5.IsVisible && m1_gesamt1 > 1 && TrackMapScale() > 0)
            {
                windowRace5.DrawTrack(m_trackId);
                windowRace5.DrawRaceTrackPosition(m_trackId);
            }
        }

        /// <summary>
        /// Shows the window at (left, top), creating it when it does not exist yet, or hides it.
        /// The overlay windows cancel their own closing, so a hidden window is shown again later.
        /// </summary>
        private static T PlaceOverlayWindow<T>(T window, bool show, double left, double top) where T : Window, new()
        {
            if (!show)
            {
                window?.Hide();
                return window;
            }

            if (window == null)
            {
                window = new T();
                window.WindowStartupLocation = WindowStartupLocation.Manual;
                // an overlay appears over the game without taking the focus from it
                window.ShowActivated = false;
            }

            window.Left = left;
            window.Top = top;
            if (!window.IsVisible)
            {
                window.Show();
            }
            return window;
        }

        /// <summary>
        /// Runs once, before any of MainWindow's static fields is first used: the timing lists,
        /// the statistics and final classification bind these collections and the telemetry fills
        /// them.
        /// </summary>
        private static readonly bool s_boundCollectionsCreated = InitBoundCollections();

        /// <summary>
        /// Creates the collections the views bind (timing lists, race data, statistics window,
        /// weather, final classification) where they do not exist yet.
        /// </summary>
        public static bool InitBoundCollections()
        {
            raceInfoTableSide ??= new TeamTelemetry_F1.Helpers.OptimizedObservableCollection<RaceInfo>();
            raceInfoTableSide2 ??= new TeamTelemetry_F1.Helpers.OptimizedObservableCollection<RaceInfoLapTimes>();
            listOfDrivers ??= new BindingList<RaceData>();
            raceData_temp ??= new TeamTelemetry_F1.Helpers.OptimizedObservableCollection<RaceData>();
            raceStats ??= new TeamTelemetry_F1.Helpers.OptimizedObservableCollection<RaceStats>();
            weatherStatus ??= new TeamTelemetry_F1.Helpers.OptimizedObservableCollection<WeatherForecast>();
            finishListCollection ??= new TeamTelemetry_F1.Helpers.OptimizedObservableCollection<FinalClass>();
            finishValuesCollection ??= new TeamTelemetry_F1.Helpers.OptimizedObservableCollection<FinishValues>();
            finishValuesCollection2 ??= new TeamTelemetry_F1.Helpers.OptimizedObservableCollection<FinishValues2>();
            return true;
        }
    }
}
