/*
 * Handles race-preparation controls for pit-stop strategy and rival and pit-stop simulation. Race
 * length and regression order entries are checked and clamped, then stored in fields that feed the
 * strategy recalculations. The checkbox and pit-stop duration handlers write shared flags and
 * values on MainWindow, then mirror the same state into the tab window and the race-track window
 * so both stay in step.
 */
using System.Windows.Controls;
using Microsoft.Win32;
using RestSharp.Extensions;
using SkiaSharp;
using SkiaSharp.Views.WPF;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra.Double;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using MessageBox = System.Windows.MessageBox;
using Point = System.Windows.Point;
using Image = System.Windows.Controls.Image;
using Color = System.Windows.Media.Color;
using FontFamily = System.Windows.Media.FontFamily;
using SaveFileDialog = Microsoft.Win32.SaveFileDialog;
using Path = System.IO.Path;
using System.Windows.Controls.Primitives;
using MySqlConnector;
using ClosedXML.Excel;
using TeamTelemetry.Code.PostRaceWindow;
using TeamTelemetry.Code.Helper;
using Microsoft.VisualBasic.FileIO;
using System.Windows.Media.Animation;
using MathNet.Numerics.LinearAlgebra.Complex;
using static TeamTelemetry.Code.Helper.SystemSoundPlayer;
using System.Net.Sockets;
using System.Data.Common;

namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Recalculates the starting fuel load and the pit-stop strategy from the race length box.
        /// Nothing happens until MainWindow.mTyreImg has been set. Text that is not an integer
        /// leaves raceLapLength as it was, but the recalculation still runs.
        /// </summary>
        private void tb_PrepRaceLap_KeyDown(object sender, RoutedEventArgs e)
        {
            if (MainWindow.mTyreImg != null)
            {
                if (int.TryParse(tb_PrepRaceLength.Text, out int lapLength))
                {

                    // A length of zero or less becomes 1 and the box text is rewritten, so the
                    // strategy never works with an empty race.
                    if (lapLength <= 0)
                    {
                        lapLength = 1;
                        tb_PrepRaceLength.Text = "1";
                        this.raceLapLength = lapLength;
                    }
                    else
                    {
                        this.raceLapLength = lapLength;
                    }
                }
                // Kraftstoffstrategie berechnen
                this.pitstopStrategyFuelLoad = this.raceLapLength * this.stintFuelCons;
                tb_RaceFuelLoadStart.Text = this.pitstopStrategyFuelLoad.ToString("0.00", CultureInfo.InvariantCulture);
                // The three updates run in this order after the fuel load is set, and each one
                // reads the newly stored values.
                PitstopValueUpdate();
                PitStopValueTextUpdate();
                PitstopSimulation();
               
            }
        }

        #region Pitstop Strategy buttons
        private void TabRacePrep_ExportSession_RightButtonClick(object sender, MouseButtonEventArgs e)
        {
            var dlg = new SaveFileDialog();
            dlg.Filter = "*.csv|*.csv";
            var OpenOutputFileDialog = new SaveFileDialog();
            OpenOutputFileDialog.InitialDirectory = MainWindow.pathStrategyString;
            OpenOutputFileDialog.Filter = "*.csv|*.csv";
            if (OpenOutputFileDialog.ShowDialog() == true)
            {
                var fileName = OpenOutputFileDialog.FileName;
                // The dialog returns a full path, so Path.Combine yields that path unchanged and
                // the session is saved where the user chose.
                string cvsFilePath = Path.Combine(MainWindow.pathStrategyString, fileName);
                StrategySaveSessionFile(cvsFilePath);
            }
        }
        #endregion
        #region Pitstop Strategy TextBox value changes
        /// <summary>
        /// Accepts regression orders from 1 to 10. An integer outside that range resets the order
        /// to 3. Text that is not an integer changes nothing and does not update the scenario.
        /// </summary>
        private void tb_PolyRegressionOrder_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (int.TryParse(tb_PolyRegressionOrder.Text, out int newOrder))
            {
                if ((newOrder <= 0) || (newOrder > 10))
                {
                    newOrder = 3;
                    // Setting Text raises TextChanged again with "3", which is in range.
                    // UpdatePitStopScenario therefore runs once inside that nested call and once
                    // more when this call finishes.
                    tb_PolyRegressionOrder.Text = "3";
                    this.order = newOrder;
                }
                else
                {
                    this.order = newOrder;
                }

                UpdatePitStopScenario();
            }
        }
        #endregion

        #region Radiobuttons
        //---Rival---
        private void UpdateTelemetryC_Rival(object sender, RoutedEventArgs e)
        {
            telemetryScenariosSelection1 = 6;
            cmd_TelemetryScenario1.SelectedIndex = (int)telemetryScenariosSelection1;
        }
        #endregion
        #region Checkboxes
        //---RivalPitstopSimulation---
        private void RivalPitstopSimulation_Checked(object sender, RoutedEventArgs e)
        {
            // The shared flag and the checkbox copies in both windows are set together. Setting
            // IsChecked to a value it already has raises no new Checked event, so the mirroring
            // does not loop.
            MainWindow.pRivalPitstopSimulation = true;
            MainWindow.windowRaceTrack.cmbTrackMapRivalPitStop.IsChecked = true;
            MainWindow.windowTab.cmbTrackMapRivalPitStop.IsChecked = true;
            MainWindow.windowTab.cmbRivalPitStop.IsChecked = true;

        }
        private void RivalPitstopSimulation_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pRivalPitstopSimulation = false;
            MainWindow.windowRaceTrack.cmbTrackMapRivalPitStop.IsChecked = false;
            MainWindow.windowTab.cmbTrackMapRivalPitStop.IsChecked = false;
            MainWindow.windowTab.cmbRivalPitStop.IsChecked = false;

        }

        //---PitStopSimulation---

        private void tb_pitStopDur_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (int.TryParse(tb_pitStopDur.Text, out var result))
            {

                // The parsed duration becomes the shared MainWindow value; non-integer text leaves
                // the previous duration in place.
                MainWindow.pitStopDur = Convert.ToInt32(result);

                // The race-track window may not exist yet, so the mirror into its box is skipped
                // until it does.
                if ((MainWindow.windowRaceTrack != null) && (MainWindow.windowRaceTrack.tb_pitStopDur != null))
                {
                    MainWindow.windowRaceTrack.tb_pitStopDur.Text = MainWindow.pitStopDur.ToString();
                }

            }

        }
        private void chk_pitStop_Checked(object sender, RoutedEventArgs e)
        {
            // Turns on pit-stop simulation globally and ticks the matching checkbox in both
            // windows, so the two windows show the same state whichever one was clicked.
            MainWindow.pPitStopSim = true;
            MainWindow.windowTab.chk_pitStop.IsChecked = true;
            MainWindow.windowRaceTrack.chk_pitStop.IsChecked = true;
        }

        private void chk_pitStop_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pPitStopSim = false;
            MainWindow.windowTab.chk_pitStop.IsChecked = false;
            MainWindow.windowRaceTrack.chk_pitStop.IsChecked = false;
        }
        #endregion
    }
}
