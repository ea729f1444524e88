using System;
using System.ComponentModel;
using System.IO;
using System.Windows;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Local database (SQLite) management: shows the database file and opens
    /// (MainWindow.Datenbank_Laden) or checks (MainWindow.Datenbank_Test) it; every step and error
    /// goes to the list.
    /// </summary>
    public partial class Database : Window
    {
        public Database()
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

        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible)
            {
                lb_DatabaseFile.Content = MainWindow.pathDatabaseFile + (MainWindow.pDatabase ? "" : "   (database off)");
            }
        }

        private void Click_Load(object sender, RoutedEventArgs e)
        {
            try
            {
                MainWindow.Datenbank_Laden();
                lb_DatabaseLog.Items.Add(DateTime.Now.ToString() + (File.Exists(MainWindow.pathDatabaseFile) ? " Loaded: " : " Not found (database off): ") + MainWindow.pathDatabaseFile);
            }
            catch (Exception ex)
            {
                lb_DatabaseLog.Items.Add(DateTime.Now.ToString() + " Failed: " + ex.Message);
            }
        }

        private void Click_Test(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (string m in MainWindow.Datenbank_Test())
                    lb_DatabaseLog.Items.Add(DateTime.Now.ToString() + " " + m);
                lb_DatabaseLog.Items.Add(DateTime.Now.ToString() + " Test finished: " + MainWindow.pathDatabaseFile);
            }
            catch (Exception ex)
            {
                lb_DatabaseLog.Items.Add(DateTime.Now.ToString() + " Failed: " + ex.Message);
            }
        }
    }
}
