using System;
using System.ComponentModel;
using System.Windows;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Race timing table: the race live-timing list of the tab window in a window of its own, with
    /// the same rows (MainWindow.raceData_temp) and columns; TabWindow keeps the width of column 7
    /// and the header of column 8 (Gap / Interval) of both lists in step.
    /// </summary>
    public partial class RaceTimeTable : Window
    {
        public RaceTimeTable()
        {
            InitializeComponent();
            LstNamesTemp.ItemsSource = MainWindow.raceData_temp;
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
