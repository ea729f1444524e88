using System;
using System.ComponentModel;
using System.Windows;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Best lap timings of the session: session time left and cars on track (texts set by MainWindow).
    /// </summary>
    public partial class BestLapTimings : Window
    {
        public BestLapTimings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// MainWindow keeps one instance of this window for the whole run, so closing only hides it
        /// and the next Show() brings the same window back.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }
    }
}
