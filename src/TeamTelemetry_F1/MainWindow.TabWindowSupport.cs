using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// The MainWindow members that only the tab window calls: the engineer's talk on the
    /// statistics tab, the car setup on the setup tab, the setup comparison with the loaded
    /// measurement, and opening the per-driver statistics window.
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        /// <summary>
        /// Opens the per-driver lap statistics (Stats window) for car index
        /// <paramref name="drvIndex"/>. The window is created on first use and hidden, not closed,
        /// by its Closing handler. <paramref name="mode"/> is kept in Stats.modeCall for its
        /// previous/next buttons (1 timing lists, 2 race order, 3 final classification). The
        /// labels and the lap list are filled by TabWindow.UpdateStats.
        /// </summary>
        public static void UpdateStats(int drvIndex, int mode)
        {
            windowStats ??= new Stats();
            windowStats.modeCall = mode;
            windowTab?.UpdateStats(drvIndex);
            windowStats.Show();
        }

        /// <summary>
        /// Adds the race engineer's next suggestion to the radio list of the statistics tab: the
        /// player's best lap against the session best and the sector where most time is lost.
        /// </summary>
        public static void UpdateEngineerTalk()
        {
            if (windowTab == null || windowTab.lb_engineerMsg == null)
                return;

            int driverId = m_DriverId[m_playerCarIndex];
            double ownBest = temp_bestLap[driverId];
            string talk;

            if (ownBest <= 0)
            {
                talk = "No timed lap yet. Set a clean lap and I will tell you where the time is.";
            }
            else
            {
                int sector = TabWindowCalc.WeakestSector(temp_bestS1R[driverId], temp_bestS2R[driverId], temp_bestS3R[driverId],
                    temp_verybestS1R, temp_verybestS2R, temp_verybestS3R, out double gap);

                talk = "Your best lap " + timeFormat(ownBest);
                if (temp_FastestLapTime > 0)
                    talk += ", " + timeFormatDeltaW1(ownBest - temp_FastestLapTime) + " to the session best";
                talk += ".";

                if (sector == 0)
                    talk += " Sector times are still missing.";
                else if (gap <= 0)
                    talk += " You hold the best time in every sector. Keep it up.";
                else
                    talk += " Most time is lost in sector " + sector + ": " + gap.ToString("0.000") + " s to the best sector.";
            }

            ListBox radio = windowTab.lb_engineerMsg;
            radio.Items.Add(DateTime.Now.ToLongTimeString() + ": " + talk);
            radio.SelectedIndex = radio.Items.Count - 1;
            radio.ScrollIntoView(radio.SelectedItem);
        }

        /// <summary>
        /// Shows the player's current car setup on the setup tab and marks where the loaded
        /// measurement was driven with another setup.
        /// </summary>
        public static void UpdateWindowTabSetup(int playerIndex)
        {
            if (windowTab == null || windowTab.lb_setup_FrontWingAero == null)
                return;

            TabWindow tab = windowTab;
            tab.lb_setup_FrontWingAero.Content = frontWing[playerIndex].ToString();
            tab.lb_setup_RearWingAero.Content = rearWing[playerIndex].ToString();
            tab.lb_setup_DiffOnThrottle.Content = onThrottle[playerIndex].ToString();
            tab.lb_setup_DiffOffThrottle.Content = offThrottle[playerIndex].ToString();
            tab.lb_setup_EngineBraking.Content = engineBraking[playerIndex].ToString("0");
            tab.lb_setup_FrontCamber.Content = frontCamber[playerIndex].ToString("0.00");
            tab.lb_setup_RearCamber.Content = rearCamber[playerIndex].ToString("0.00");
            tab.lb_setup_FrontToe.Content = frontToe[playerIndex].ToString("0.00");
            tab.lb_setup_RearToe.Content = rearToe[playerIndex].ToString("0.00");
            tab.lb_setup_FrontSusp.Content = frontSuspension[playerIndex].ToString();
            tab.lb_setup_RearSusp.Content = rearSuspension[playerIndex].ToString();
            tab.lb_setup_FrontRollBar.Content = frontAntiRollBar[playerIndex].ToString();
            tab.lb_setup_RearRollBar.Content = rearAntiRollBar[playerIndex].ToString();
            tab.lb_setup_FrontRideHeight.Content = frontSuspensionHeight[playerIndex].ToString();
            tab.lb_setup_RearRideHeight.Content = rearSuspensionHeight[playerIndex].ToString();
            tab.lb_setup_BrakePressure.Content = brakePressure[playerIndex].ToString();
            tab.lb_setup_FrontBrakeBias.Content = brakeBias[playerIndex].ToString();
            tab.lb_setup_FrontRightTyrePressure.Content = frontRightTyrePressure[playerIndex].ToString("0.0");
            tab.lb_setup_FrontLeftTyrePressure.Content = frontLeftTyrePressure[playerIndex].ToString("0.0");
            tab.lb_setup_RearRightTyrePressure.Content = rearRightTyrePressure[playerIndex].ToString("0.0");
            tab.lb_setup_RearLeftTyrePressure.Content = rearLeftTyrePressure[playerIndex].ToString("0.0");
            tab.lb_setup_FuelLoad.Content = fuelLoad[playerIndex].ToString("0.0");

            CheckSetupVSMeas();
        }

        /// <summary>
        /// Compares the setup stored in the loaded measurement (the meas* values that
        /// LoadMeasurement reads) with the player's current setup: a measurement value that
        /// differs is shown in orange, an equal one in white. Without a loaded measurement
        /// (value -1) nothing is marked.
        /// </summary>
        public static void CheckSetupVSMeas()
        {
            if (windowTab == null || windowTab.lb_setupMeas_FrontWingAero == null)
                return;

            TabWindow tab = windowTab;
            int p = m_playerCarIndex;
            MarkSetupDifference(tab.lb_setupMeas_FrontWingAero, frontWing[p], measfrontWing);
            MarkSetupDifference(tab.lb_setupMeas_RearWingAero, rearWing[p], measrearWing);
            MarkSetupDifference(tab.lb_setupMeas_DiffOnThrottle, onThrottle[p], measonThrottle);
            MarkSetupDifference(tab.lb_setupMeas_DiffOffThrottle, offThrottle[p], measoffThrottle);
            MarkSetupDifference(tab.lb_setupMeas_EngineBraking, engineBraking[p], measEngineBraking);
            MarkSetupDifference(tab.lb_setupMeas_FrontCamber, frontCamber[p], measfrontCamber);
            MarkSetupDifference(tab.lb_setupMeas_RearCamber, rearCamber[p], measrearCamber);
            MarkSetupDifference(tab.lb_setupMeas_FrontToe, frontToe[p], measfrontToe);
            MarkSetupDifference(tab.lb_setupMeas_RearToe, rearToe[p], measrearToe);
            MarkSetupDifference(tab.lb_setupMeas_FrontSusp, frontSuspension[p], measfrontSuspension);
            MarkSetupDifference(tab.lb_setupMeas_RearSusp, rearSuspension[p], measrearSuspension);
            MarkSetupDifference(tab.lb_setupMeas_FrontRollBar, frontAntiRollBar[p], measfrontAntiRollBar);
            MarkSetupDifference(tab.lb_setupMeas_RearRollBar, rearAntiRollBar[p], measrearAntiRollBar);
            MarkSetupDifference(tab.lb_setupMeas_FrontRideHeight, frontSuspensionHeight[p], measfrontSuspensionHeight);
            MarkSetupDifference(tab.lb_setupMeas_RearRideHeight, rearSuspensionHeight[p], measrearSuspensionHeight);
            MarkSetupDifference(tab.lb_setupMeas_BrakePressure, brakePressure[p], measbrakePressure);
            MarkSetupDifference(tab.lb_setupMeas_FrontBrakeBias, brakeBias[p], measbrakeBias);
            MarkSetupDifference(tab.lb_setupMeas_FrontRightTyrePressure, frontRightTyrePressure[p], measfrontRightTyrePressure);
            MarkSetupDifference(tab.lb_setupMeas_FrontLeftTyrePressure, frontLeftTyrePressure[p], measfrontLeftTyrePressure);
            MarkSetupDifference(tab.lb_setupMeas_RearRightTyrePressure, rearRightTyrePressure[p], measrearRightTyrePressure);
            MarkSetupDifference(tab.lb_setupMeas_RearLeftTyrePressure, rearLeftTyrePressure[p], measrearLeftTyrePressure);
        }

        private static void MarkSetupDifference(Label label, double current, double measured)
        {
            if (measured == -1)
                label.Foreground = Brushes.White;
            else
                label.Foreground = Math.Abs(current - measured) > 0.001 ? Brushes.Orange : Brushes.White;
        }
    }
}
