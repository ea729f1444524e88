/*
 * Handles the tab window's race-prep combo boxes. Choosing a formula type stores its index as the
 * shared era in MainWindow and then refreshes race prep and pitstop strategy. The pitstop scenario
 * box is filled on load, and its selection is kept in a field before the scenario is refreshed.
 */
using System.Windows;
using System.Windows.Controls;
#pragma warning disable IDE1006
namespace TeamTelemetry_F1
{
    public partial class TabWindow : Window
    {
        /* Events */
        private void cmb_FormulaTypesSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            // SelectedIndex is -1 when nothing is selected, and that case is skipped.
            if (cmb != null && cmb.SelectedIndex >= 0)
            {
                // The era is the item's position, so the list order sets the era values.
                MainWindow.m_era = (byte)(cmb.SelectedIndex);

                UpdateRacePrep();
                UpdatePitstopStrategyPreparation();
                UpdatePitstopStrategyNumStints();
            }
        }
        private void cmd_PitstopScenario_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as ComboBox).ItemsSource = pitstopScenario;
            // This restores the saved choice. Changing SelectedIndex raises SelectionChanged,
            // which writes the same value back.
            cmd_PitstopScenario.SelectedIndex = pitstopScenarioSelection;
        }
        private void cmd_PitstopScenario_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This can store -1 if the selection is cleared.
            pitstopScenarioSelection = cmd_PitstopScenario.SelectedIndex;
            UpdatePitStopScenario();
        }
    }
}
