using System;
using System.ComponentModel;
using System.Windows;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Final classification of the last session. MainWindow.prepareFinish fills the labels and the
    /// FinishList rows (FinalClass; columns 10 "Grid" and 11 "Stops" are shown for races only);
    /// MainWindow.prepareFinishLapHistory fills the driver list and the lap-time lines below it.
    /// Saving and loading results is in Finish.Results.cs.
    /// </summary>
    public partial class Finish : Window
    {
        public Finish()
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
