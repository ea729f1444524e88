/*
 * Overlay window that hides on a close request and shows itself again after two seconds. Dragging
 * it stores its position in MainWindow's race-1 fields and the preferences window's X/Y boxes.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Lógica de interacción para widget1.xaml
    /// </summary>
    public partial class Widget1 : Window
    {
        public Widget1()
        {
            InitializeComponent();

            Closing += MainWindow_Closing;
            RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.Default;
        }

        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Hide();
            e.Cancel = true;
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
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                DragMove();

            MainWindow.windowRace1Left = Left;
            MainWindow.windowRace1Top = Top;
            // Formatted with the current culture rather than the invariant one; "#" still rounds
            // to whole pixels, so 87.4 gives "87".
            MainWindow.windowPreferences.tb_pGameInX.Text = MainWindow.windowRace1Left.ToString("#");
            MainWindow.windowPreferences.tb_pGameInY.Text = MainWindow.windowRace1Top.ToString("#");
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            // Switching Topmost off and back on, rather than only setting it, puts the window back
            // on top when another window takes activation.
            Topmost = false;
            Topmost = true;
        }
    }
}
