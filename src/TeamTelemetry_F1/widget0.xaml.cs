/*
 * Runs an always-on-top overlay window that reappears two seconds after any close request, using a
 * one-shot dispatcher timer. Each mouse-down drags it and records its position in MainWindow's
 * race-0 fields and the preferences window's X0/Y0 text boxes.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Lógica de interacción para widget0.xaml
    /// </summary>
    public partial class Widget0 : Window
    {
        public Widget0()
        {
            InitializeComponent();
            
            Closing += MainWindow_Closing;
            RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.Default;
        }

        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Hide();
            e.Cancel = true;
            // The static lambda captures nothing, so the window reaches it through the state
            // argument.
            Delay(TimeSpan.FromSeconds(2), this, static wnd => wnd.Show());
        }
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
            // DragMove throws unless the left button is down, and it returns only after release,
            // so the position read below is where the window was dropped.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                DragMove();

            MainWindow.windowRace0Left = Left;
            MainWindow.windowRace0Top = Top;
            // The "#" format rounds to a whole number and writes nothing for zero: Left 123.6
            // gives "124", Left 0 leaves the box empty.
            MainWindow.windowPreferences.tb_pGameInX0.Text = MainWindow.windowRace0Left.ToString("#", System.Globalization.CultureInfo.InvariantCulture);
            MainWindow.windowPreferences.tb_pGameInY0.Text = MainWindow.windowRace0Top.ToString("#", System.Globalization.CultureInfo.InvariantCulture);
        }
        private void Window_Deactivated(object sender, EventArgs e)
        {
            Topmost = false;
            Topmost = true;
        }
    }
}
