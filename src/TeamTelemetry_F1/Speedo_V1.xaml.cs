/*
 * Shows a floating overlay with top-speed, lap, fuel-mix and ERS labels that the user cannot
 * dismiss: a close request hides it, and a one-shot dispatcher timer shows it again two seconds
 * later. Each mouse-down drags it and copies its position into MainWindow's race-4 fields and the
 * preferences window's X4/Y4 boxes.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Lógica de interacción para Speedo_V1.xaml
    /// </summary>
    public partial class Speedo_V1 : Window
    {
        public Speedo_V1()
        {
            InitializeComponent();

            Closing += MainWindow_Closing;
            // ProcessRenderMode is process-wide, so this line affects every window in the
            // application, not only this one.
            RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.Default;
        }

        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Hide();
            // Cancelling keeps the window alive so the timer can show it again.
            e.Cancel = true;
            Delay(TimeSpan.FromSeconds(2), this, static wnd => wnd.Show());
        }
        /// <summary>
        /// Runs an action once after the delay on the UI thread; the tick handler stops the timer
        /// before invoking, so it fires a single time.
        /// </summary>
        private void Delay<T>(TimeSpan ts, T state, Action<T> a)
        {
            var dt = new System.Windows.Threading.DispatcherTimer();
            dt.Tick += (s, _) =>
            {
                dt.Stop();
                a(state);
            };
            dt.Interval = ts;
            dt.Start();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Close();
        }

        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                DragMove();

            MainWindow.windowRace4Left = Left;
            MainWindow.windowRace4Top = Top;
            MainWindow.windowPreferences.tb_pGameInX4.Text = MainWindow.windowRace4Left.ToString("#", System.Globalization.CultureInfo.InvariantCulture);
            MainWindow.windowPreferences.tb_pGameInY4.Text = MainWindow.windowRace4Top.ToString("#", System.Globalization.CultureInfo.InvariantCulture);
        }
        private void Window_Deactivated(object sender, EventArgs e)
        {
            Topmost = false;
            Topmost = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // exemple
            lb_topSpeed.Content = "Top Speed: 354 km/h";

            // Example values set once at load; nothing in this class changes them afterwards.
            lb_CurrentLap.Content = "Lap: 4 | 52";
            lb_m_fuelMix.Content = "3";
            lb_m_ERSMode.Content = "5";
        }
    }
}
