using System;
using System.ComponentModel;
using System.Windows;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Gives the season id of the career entry chosen in the career tab ("Save Season", which
    /// sets TabWindow.sessionIdSelected) a name. The pair is kept as "id;name" in
    /// CareerSeasonIDTable.csv (MainWindow.pathCareerSeasonIDTable), which
    /// TabWindow.getSeasonIdTable reads into MainWindow.CareerSessionIdTable for the season box.
    /// </summary>
    public partial class FinishSeasonDialog : Window
    {
        private string seasonId = "";

        public FinishSeasonDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// TabWindow keeps one instance of this dialog, so closing only hides it.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }

        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!IsVisible)
            {
                return;
            }

            seasonId = MainWindow.windowTab?.sessionIdSelected ?? "";
            lb_SeasonId.Content = "Season Id: " + seasonId;
            tb_SeasonName.Text = MainWindow.CareerSessionIdTable.TryGetValue(seasonId, out string name) ? name : "";
        }

        private void Click_Save(object sender, RoutedEventArgs e)
        {
            string name = tb_SeasonName.Text.Trim();
            if (seasonId == "" || name == "")
            {
                MessageBox.Show("Please select a career entry and enter a season name.", "TeamTelemetry");
                return;
            }

            try
            {
                MainWindow.CareerSessionIdTable[seasonId] = MainWindow.WriteIdTableEntry(MainWindow.pathCareerSeasonIDTable, seasonId, name);
                Hide();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Can't write file \n" + MainWindow.pathCareerSeasonIDTable + "\n" + ex.Message, "TeamTelemetry Warning");
            }
        }

        private void Click_Cancel(object sender, RoutedEventArgs e)
        {
            Hide();
        }
    }
}
