/*
 * Event handlers for a preferences window copy each control's value into static fields on
 * MainWindow, so the settings outlive this window and other code can read them. Loaded handlers
 * fill a slider from the stored value when it appears. ValueChanged, Checked and Unchecked
 * handlers write the user's changes back. The opacity handler also applies its value at once to
 * two rectangles in the open race window.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Interaction logic for Preferences.xaml
    /// </summary>
    public partial class Preferences : Window
    {
        private void Sld_Widget4Update_Loaded(object sender, RoutedEventArgs e)
        {
            // Assigning Value raises ValueChanged when the value differs, so the stored setting is
            // written back through the handler below.
            sld_Widget4Update.Value = MainWindow.pW4Update;
        }

        private void sld_Widget4Update_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The cast truncates toward zero, so a slider position of 2.7 is stored as 2.
            MainWindow.pW4Update = (int)sld_Widget4Update.Value;
        }

        private void pChk_W2_PositionOnly_Checked(object sender, RoutedEventArgs e)
        {
            // Each Checked/Unchecked pair sets a fixed true or false instead of toggling, so the
            // flag always matches the box's final state.
            MainWindow.pW2PositionOnly = true;
        }

        private void pChk_W2_PositionOnly_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pW2PositionOnly = false;
        }

        private void pChk_W2_Interval_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pW2Interval = false;
        }

        private void pChk_W2_Interval_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pW2Interval = true;
        }

        private void pChk_W2_LastLapTimes_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pW2LastLapTimes = true;
        }

        private void pChk_W2_LastLapTimes_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pW2LastLapTimes = false;
        }

        private void pChk_W2_PositionChange_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pW2PositionChange = false;
        }

        private void pChk_W2_PositionChange_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pW2PositionChange = true;
        }

        private void pChk_W2_Penalty_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pW2Penalty = true;
        }

        private void pChk_W2_Penalty_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pW2Penalty = false;
        }

        private void pChk_W2_Stops_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pW2Stops = false;
        }

        private void pChk_W2_Stops_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pW2Stops = true;
        }

        private void pChk_W2_TyreWear_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pW2TyreWear = true;
        }

        private void pChk_W2_TyreWear_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pW2TyreWear = false;
        }

        private void pChk_W2_LastLap_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pW2lastLap = true;
        }

        private void pChk_W2_LastLap_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pW2lastLap = false;
        }

        private void Slider_W2_Opacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The preference is stored before the null check, so it is kept even when no race
            // window is open.
            MainWindow.pW2Opacity = sld_W2Opacity.Value;
            if (MainWindow.windowRace2 == null) return;
            // For a stored value of 70, the first rectangle gets 0.7 and the second gets 0.3. For
            // 30, they get 0.3 and 0. The second layer shows only above 40, and the first is
            // capped at 1.0.
            double opacity = Math.Min(MainWindow.pW2Opacity, 100) / 100;
            double opacity2 = Math.Max(MainWindow.pW2Opacity - 40, 0) / 100;

            // FindName returns null when the name is not registered, which the check below skips.
            // An element of another type makes the cast throw.
            Rectangle? rect = (Rectangle?)MainWindow.windowRace2.MyGrid1.FindName("RecBack");
            if (rect != null)
            {
                rect.Opacity = opacity;
            }

            rect = (Rectangle?)MainWindow.windowRace2.MyGrid1.FindName("RecBack2");
            if (rect != null)
            {
                rect.Opacity = opacity2;
            }

        }

        private void Sld_W2_Opacity_Loaded(object sender, RoutedEventArgs e)
        {
            // As in the Widget4 Loaded handler, this assignment re-enters the ValueChanged
            // handler.
            sld_W2Opacity.Value = MainWindow.pW2Opacity;
        }
    }
}
