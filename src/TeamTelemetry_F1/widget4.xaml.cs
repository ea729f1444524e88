/*
 * Keeps an always-on-top, draggable window that cannot really be closed. A close request hides the
 * window and cancels the close, and a one-shot dispatcher timer shows it again two seconds later.
 * A left-button drag moves the window, then stores the new position in MainWindow's static fields
 * and in the preferences window's text boxes. Losing focus re-asserts Topmost.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using TeamTelemetry_F1.Resources;

namespace TeamTelemetry_F1
{
    public partial class Widget4 : Window
    {
        public Widget4()
        {
            InitializeComponent();

            Closing += MainWindow_Closing;
            RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.Default;
        }

        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Hiding first and then cancelling keeps the window object alive, so the delayed Show
            // can bring back the same instance.
            Hide();
            e.Cancel = true;
            Delay(TimeSpan.FromSeconds(2), this, wnd => { wnd.Show(); });
        }

        private void Delay<T>(TimeSpan ts, T state, Action<T> a)
        {
            var dt = new DispatcherTimer();
            // The timer stops itself on the first tick, so the action runs once, on the dispatcher
            // of the thread that called Delay.
            dt.Tick += (s, _) => { dt.Stop(); a(state); };
            dt.Interval = ts;
            dt.Start();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Close();
        }

        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ChangedButton != System.Windows.Input.MouseButton.Left) return;
            DragMove();
            MainWindow.windowRace4Left = Left;
            MainWindow.windowRace4Top = Top;
            // The "#" format rounds to a whole number with no decimals, so 412.6 becomes "413",
            // and a coordinate of exactly 0 gives an empty string.
            MainWindow.windowPreferences.tb_pGameInX4.Text = MainWindow.windowRace4Left.ToString("#", CultureInfo.InvariantCulture);
            MainWindow.windowPreferences.tb_pGameInY4.Text = MainWindow.windowRace4Top.ToString("#", CultureInfo.InvariantCulture);
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            // Turning Topmost off and back on puts the window above other topmost windows again
            // after another window takes focus.
            Topmost = false;
            Topmost = true;
        }
    }
}
