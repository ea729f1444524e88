using System;
using System.ComponentModel;
using System.Windows;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Best lap timings of the session: the tab window's qualifying-best rows (TabWindow.UpdateTab,
    /// lst_BestLapTimings), the session time left and the cars on track (set by MainWindow.UpdateText).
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
            MainWindow.pBestLapTimings = false; // no refresh while hidden
        }
    }
}
