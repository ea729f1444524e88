using System;
using System.ComponentModel;
using System.Windows;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Survey window, held by MainWindow.WindowSurvey; nothing fills it.
    /// </summary>
    public partial class Survey : Window
    {
        public Survey()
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
