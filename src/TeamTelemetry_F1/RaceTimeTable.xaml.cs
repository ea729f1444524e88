using System;
using System.ComponentModel;
using System.Windows;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Race timing table; TabWindow sets the width of column 7 and the header of column 8 (Gap / Interval).
    /// </summary>
    public partial class RaceTimeTable : Window
    {
        public RaceTimeTable()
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
