/*
 * Hides the tab window instead of closing it and fills its career labels. Both close handlers
 * reset MainWindow.pTab, and UpdateTabCareer writes localized text from static MainWindow fields.
 */
using MaterialDesignThemes.Wpf;
using System;
using System.ComponentModel;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace TeamTelemetry_F1
{
    public partial class TabWindow : Window
    {

        private void Window_Closed(object sender, EventArgs e)
        { 
            this.Visibility = Visibility.Collapsed;

            MainWindow.pTab = false; 
        }

        private void Window_Closing(object sender, CancelEventArgs e) 
        { 
            // Cancelling keeps this window instance alive, so it is only hidden and can be shown
            // again.
            e.Cancel = true; this.Visibility = Visibility.Hidden;

            MainWindow.pTab = false; 
        }

        private void Button_UpdateTopSpeed(object sender, RoutedEventArgs e)
        {
            this.UpdateTab();
        }

        public void UpdateTabCareer()
        {
            // Each label is a prefix from rows 4 to 8 of the language table, with the column
            // chosen by pLanguage. These labels are reached through MainWindow.windowTab, not
            // this.
            MainWindow.windowTab.lb_seasonId.Content = MainWindow.langOptionsTabWindowCareer[4, MainWindow.pLanguage] + " " + MainWindow.m_seasonLinkIdentifier.ToString();
            MainWindow.windowTab.lb_weekendId.Content = MainWindow.langOptionsTabWindowCareer[5, MainWindow.pLanguage] + " " + MainWindow.m_weekendLinkIdentifier.ToString();
            MainWindow.windowTab.lb_sessionId.Content = MainWindow.langOptionsTabWindowCareer[6, MainWindow.pLanguage] + " " + MainWindow.m_sessionLinkIdentifier.ToString();
            MainWindow.windowTab.lb_aiDiff.Content = MainWindow.langOptionsTabWindowCareer[7, MainWindow.pLanguage] + " " + MainWindow.m_aiDifficulty.ToString() + " %";
            // Distance is divided by 1000 and shown with one decimal, so 12345 becomes 12.3 km.
            MainWindow.windowTab.lb_kmDriven.Content = MainWindow.langOptionsTabWindowCareer[8, MainWindow.pLanguage] + " " + (MainWindow.TT_DistanceDriven / 1000.0).ToString("0.0") + " km";
        }

    }
}
