using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TeamTelemetry_F1
{
    public partial class TabWindow : System.Windows.Window
    {
        /// <summary>
        /// The rows marked in the career list are what the context menu (show weekend / season /
        /// track, save season, delete, show weather) works on.
        /// </summary>
        private void lst_careerHistory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            selectedCareerItems = LstCareerHistory.SelectedItems.OfType<CareerHistory>().ToList();
        }

        /// <summary>
        /// Reads the career list again with the season chosen in the season combo box (or, before
        /// any choice, the query shown last) and refreshes the career ids.
        /// </summary>
        private void ButtonRefresh_Click(object sender, RoutedEventArgs e)
        {
            if (MainWindow.pDatabase)
            {
                CareerDatabaseLoad(string.IsNullOrEmpty(tempCareerSessionSelection) ? lastSQLCommand : tempCareerSessionSelection);
            }
            UpdateTabCareer();
        }
    }
}
