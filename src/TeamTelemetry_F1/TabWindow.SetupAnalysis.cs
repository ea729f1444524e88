using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using LiveCharts;
using LiveCharts.Defaults;

namespace TeamTelemetry_F1
{
    public partial class TabWindow : System.Windows.Window
    {
        /// <summary>
        /// Number format of the tyre pressures in the setup export (psi with one decimal).
        /// </summary>
        private const string V = "0.0";

        /// <summary>
        /// The comment box shows this text until the user writes a comment;
        /// InsertLastLapTime_Click replaces it instead of appending.
        /// </summary>
        private const string SetupCommentPlaceholder = "Enter your comment here";

        #region Telemetry scenarios (setup tab diagrams)

        private void Cmd_TelemetryScenario1(object sender, RoutedEventArgs e)
        {
            (sender as ComboBox).ItemsSource = telemetryScenarios1;
            cmd_TelemetryScenario1.SelectedIndex = telemetryScenariosSelection1;
        }

        private void Cmd_TelemetryScenario1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmd_TelemetryScenario1.SelectedIndex < 0)
                return;
            telemetryScenariosSelection1 = cmd_TelemetryScenario1.SelectedIndex;
            // Redraws the range shown now (the whole lap or the zoom window).
            if (laengeMessung1 > 0)
                updateDiagram1((int)cursorXbegin.X, (int)cursorXend.X);
        }

        private void Cmd_TelemetryScenario2(object sender, RoutedEventArgs e)
        {
            (sender as ComboBox).ItemsSource = telemetryScenarios2;
            cmd_TelemetryScenario2.SelectedIndex = telemetryScenariosSelection2;
        }

        private void Cmd_TelemetryScenario2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmd_TelemetryScenario2.SelectedIndex < 0)
                return;
            telemetryScenariosSelection2 = cmd_TelemetryScenario2.SelectedIndex;
            // Diagram 2 always shows the whole lap (scatter plots and the track map).
            if (laengeMessung1 > 0)
                updateDiagram2();
        }

        private void Cmd_TelemetryScenario3(object sender, RoutedEventArgs e)
        {
            (sender as ComboBox).ItemsSource = telemetryScenarios3;
            cmd_TelemetryScenario3.SelectedIndex = telemetryScenariosSelection3;
        }

        private void Cmd_TelemetryScenario3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmd_TelemetryScenario3.SelectedIndex < 0)
                return;
            telemetryScenariosSelection3 = cmd_TelemetryScenario3.SelectedIndex;
            if (laengeMessung1 > 0)
                updateDiagram3((int)cursorXbegin.X, (int)cursorXend.X);
        }

        /// <summary>
        /// Scatter of grip (combined g) against a tyre temperature into series
        /// <paramref name="series"/> of the EPM/gear chart, X axis from <paramref name="minTemp"/>
        /// to minTemp + <paramref name="rangeTemp"/> °C. Returns the temperature (whole °C) with
        /// the highest mean grip, or "-" when the lap has too few samples in range.
        /// </summary>
        private string drawScatter(double[] temperature, double[] gForce, int minTemp, int rangeTemp, int series)
        {
            return DrawGripScatter(temperature, gForce, minTemp, rangeTemp, series, 1.0, "0");
        }

        /// <summary>
        /// The same scatter for a tyre pressure, in classes of 0.1 psi.
        /// </summary>
        private string drawScatterP(double[] pressure, double[] gForce, int minPressure, int rangePressure, int series)
        {
            return DrawGripScatter(pressure, gForce, minPressure, rangePressure, series, 0.1, "0.0");
        }

        private string DrawGripScatter(double[] x, double[] gForce, int min, int range, int series, double binWidth, string format)
        {
            double max = min + range;
            myTelemetryEPMGear.AxisX[0].MinValue = min;
            myTelemetryEPMGear.AxisX[0].MaxValue = max;

            IChartValues points = SeriesCollectionTelemetryEPMGear[series].Values;
            int n = Math.Min(distance, Math.Min(x.Length, gForce.Length));
            for (int i = 0; i < n; i++)
            {
                if (x[i] >= min && x[i] <= max)
                {
                    points.Add(new ScatterPoint(x[i], gForce[i]));
                }
            }

            // A class needs about one second of driving (60 samples) to count.
            if (TabWindowCalc.BestGripValue(x, gForce, n, min, max, binWidth, 60, out double best))
                return best.ToString(format);
            return "-";
        }

        #endregion

        #region Setup data list (practice / qualifying / race of the weekend)

        private void btn_SetupDataP_Click(object sender, RoutedEventArgs e)
        {
            ShowSetupDataOfWeekend(3);  // practice sessions of the weekend
        }

        private void btn_SetupDataQ_Click(object sender, RoutedEventArgs e)
        {
            ShowSetupDataOfWeekend(4);  // qualifying sessions of the weekend
        }

        private void btn_SetupDataR_Click(object sender, RoutedEventArgs e)
        {
            ShowSetupDataOfWeekend(5);  // race sessions of the weekend
        }

        /// <summary>
        /// Lists the laps of one kind of session of the current weekend, as the Weekend button
        /// does for the whole weekend (prepareSetupData types 3 to 5).
        /// </summary>
        private void ShowSetupDataOfWeekend(int sessionKind)
        {
            typeOfSession = sessionKind;
            if (MainWindow.dataWeekendId == 0)
            {
                MainWindow.dataWeekendId = MainWindow.m_weekendLinkIdentifier;
                MainWindow.dataSessionId = MainWindow.m_seasonLinkIdentifier;
            }
            prepareSetupData(typeOfSession);
        }

        #endregion

        #region Setup comment

        private void tb_setupComment_Loaded(object sender, RoutedEventArgs e)
        {
            // The comment of the last session is shown again; an empty box gets the hint text.
            if (!string.IsNullOrEmpty(MainWindow.setupComment))
                tb_setupComment.Text = MainWindow.setupComment;
            else if (string.IsNullOrEmpty(tb_setupComment.Text))
                tb_setupComment.Text = SetupCommentPlaceholder;
        }

        private void tb_setupComment_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            // The hint text (English or as TranslationM wrote it) is not a comment.
            MainWindow.setupComment = IsSetupCommentPlaceholder(tb_setupComment.Text) ? "" : tb_setupComment.Text;
        }

        private static bool IsSetupCommentPlaceholder(string text)
        {
            return text == SetupCommentPlaceholder
                || (MainWindow.langOptionsTabWindowVehicleStatus != null && text == MainWindow.langOptionsTabWindowVehicleStatus[97, MainWindow.pLanguage]);
        }

        #endregion

        #region Comparison lap

        /// <summary>
        /// Loads a second measurement as the comparison lap (the mC_ channels), in the same file
        /// format as LoadMeasurement, resampled onto the same metre grid so both laps can be drawn
        /// over each other. The main lap's length (distance) is kept. The comparison header and
        /// setup go into the "C" labels; setup values that differ from the main measurement are
        /// shown in orange.
        /// </summary>
        public void LoadCompMeasurement(string file)
        {
            bool unzip = false;
            if (file.Contains(".gz"))
            {
                file = file.Substring(0, file.Length - 3);
                unzip = true;
            }

            lb_selectionC.Content = file;
            string pathString = Path.Combine(MainWindow.pathMeasString, file);
            FileInfo fileToDecompress = new FileInfo(pathString + ".gz");

            try
            {
                if (unzip)
                    Decompress(fileToDecompress);

                int samples = 0;
                double maxVelocity = 0;
                using (StreamReader sr = new StreamReader(pathString))
                {
                    string[] arr = sr.ReadLine().Split(';');
                    if (arr[0] != "Measurement Format" || Array.IndexOf(new[] { "V4.1", "V4.2", "V4.3", "V4.4", "V5.1", "V5.2" }, arr[1]) < 0)
                    {
                        MessageBox.Show("The measurement format is not correct. May be too old.");
                        sr.Close();
                        if (unzip)
                            File.Delete(pathString);
                        return;
                    }

                    // Header lines in the order LoadMeasurement reads them.
                    ReadValue(sr);                                          // track
                    lb_dateValC.Content = ReadValue(sr);
                    lb_weatherValC.Content = ReadValue(sr);
                    LbAirtempValC.Content = ReadValue(sr) + " °C";
                    lb_tracktempValC.Content = ReadValue(sr) + " °C";
                    lb_carValC.Content = ReadValue(sr);
                    LbLabNumValC.Content = ReadValue(sr);
                    lb_lapTimeValC.Content = ReadValue(sr);
                    lb_lapTimeValC.Foreground = ReadValue(sr) == "valid" ? System.Windows.Media.Brushes.White : System.Windows.Media.Brushes.Red;
                    lb_S1ValC.Content = ReadValue(sr);
                    lb_S2ValC.Content = ReadValue(sr);
                    lb_S3ValC.Content = ReadValue(sr);
                    int indTyre = Array.IndexOf(MainWindow.mTyreLong, ReadValue(sr));
                    string compound = ReadValue(sr);
                    lb_tyreValC.Content = (indTyre >= 0 ? MainWindow.mTyre[indTyre] : "") + " / " + compound;
                    sr.ReadLine();                                          // description
                    sr.ReadLine();                                          // unused line

                    // Setup, each value next to the main measurement's.
                    SetCompSetupLabel(lb_setupMeasC_FrontWingAero, ReadValue(sr), lb_setupMeas_FrontWingAero);
                    SetCompSetupLabel(lb_setupMeasC_RearWingAero, ReadValue(sr), lb_setupMeas_RearWingAero);
                    SetCompSetupLabel(lb_setupMeasC_DiffOnThrottle, ReadValue(sr), lb_setupMeas_DiffOnThrottle);
                    SetCompSetupLabel(lb_setupMeasC_DiffOffThrottle, ReadValue(sr), lb_setupMeas_DiffOffThrottle);
                    SetCompSetupLabel(lb_setupMeasC_EngineBraking, ReadNumber(sr, "0"), lb_setupMeas_EngineBraking);
                    SetCompSetupLabel(lb_setupMeasC_FrontCamber, ReadNumber(sr, "0.00"), lb_setupMeas_FrontCamber);
                    SetCompSetupLabel(lb_setupMeasC_RearCamber, ReadNumber(sr, "0.00"), lb_setupMeas_RearCamber);
                    SetCompSetupLabel(lb_setupMeasC_FrontToe, ReadNumber(sr, "0.00"), lb_setupMeas_FrontToe);
                    SetCompSetupLabel(lb_setupMeasC_RearToe, ReadNumber(sr, "0.00"), lb_setupMeas_RearToe);
                    SetCompSetupLabel(lb_setupMeasC_FrontSusp, ReadValue(sr), lb_setupMeas_FrontSusp);
                    SetCompSetupLabel(lb_setupMeasC_RearSusp, ReadValue(sr), lb_setupMeas_RearSusp);
                    SetCompSetupLabel(lb_setupMeasC_FrontRollBar, ReadValue(sr), lb_setupMeas_FrontRollBar);
                    SetCompSetupLabel(lb_setupMeasC_RearRollBar, ReadValue(sr), lb_setupMeas_RearRollBar);
                    SetCompSetupLabel(lb_setupMeasC_FrontRideHeight, ReadValue(sr), lb_setupMeas_FrontRideHeight);
                    SetCompSetupLabel(lb_setupMeasC_RearRideHeight, ReadValue(sr), lb_setupMeas_RearRideHeight);
                    SetCompSetupLabel(lb_setupMeasC_BrakePressure, ReadValue(sr), lb_setupMeas_BrakePressure);
                    SetCompSetupLabel(lb_setupMeasC_FrontBrakeBias, ReadValue(sr), lb_setupMeas_FrontBrakeBias);
                    SetCompSetupLabel(lb_setupMeasC_FrontRightTyrePressure, ReadValue(sr), lb_setupMeas_FrontRightTyrePressure);
                    SetCompSetupLabel(lb_setupMeasC_FrontLeftTyrePressure, ReadValue(sr), lb_setupMeas_FrontLeftTyrePressure);
                    SetCompSetupLabel(lb_setupMeasC_RearRightTyrePressure, ReadValue(sr), lb_setupMeas_RearRightTyrePressure);
                    SetCompSetupLabel(lb_setupMeasC_RearLeftTyrePressure, ReadValue(sr), lb_setupMeas_RearLeftTyrePressure);
                    sr.ReadLine();                                          // ballast
                    SetCompSetupLabel(lb_setupMeasC_FuelLoad, ReadValue(sr), lb_setupMeas_FuelLoad);
                    sr.ReadLine();                                          // setup comment

                    // V4.3 and newer have three more header lines, older files one.
                    bool newHeader = arr[1] != "V4.1" && arr[1] != "V4.2";
                    if (newHeader)
                    {
                        sr.ReadLine();
                        sr.ReadLine();
                    }
                    sr.ReadLine();
                    if (newHeader)
                        sr.ReadLine();

                    // Column n of a data line goes into channels[n]; 41 (air temperature) is not kept.
                    double[][] channels =
                    {
                        mC_lapDistance, mC_Lap_t, mC_engine, mC_gear, mC_veh, mC_app, mC_brk, mC_world_x, mC_world_z, mC_sector,
                        mC_susRL, mC_susRR, mC_susFL, mC_susFR, mC_susVelRL, mC_susVelRR, mC_susVelFL, mC_susVelFR,
                        mC_gLat, mC_gLon, mC_gVer, mC_yaw, mC_pitch, mC_roll,
                        mC_tempSurfaceRL, mC_tempSurfaceRR, mC_tempSurfaceFL, mC_tempSurfaceFR,
                        mC_tempInnerRL, mC_tempInnerRR, mC_tempInnerFL, mC_tempInnerFR,
                        mC_brakeRL, mC_brakeRR, mC_brakeFL, mC_brakeFR,
                        mC_wheelSlipRL, mC_wheelSlipRR, mC_wheelSlipFL, mC_wheelSlipFR, mC_steerAngle, null,
                        mC_wheelSpeedRL, mC_wheelSpeedRR, mC_wheelSpeedFL, mC_wheelSpeedFR,
                        mC_tyrePressureRL, mC_tyrePressureRR, mC_tyrePressureFL, mC_tyrePressureFR, mC_ersDeployed,
                        mC_tyreWearRL, mC_tyreWearRR, mC_tyreWearFL, mC_tyreWearFR, mC_DRS,
                        mC_enginePowerICE, mC_enginePowerMGUK, mC_ersStoreEnergy, mC_ersDeployMode, mC_ersHarvestedThisLapMGUK, mC_overtakeActive
                    };

                    string line;
                    while ((line = sr.ReadLine()) != null && samples < mC_lapDistance.Length)
                    {
                        arr = line.Split(';');
                        // Only the known layouts (46, 51, 55, 56 and 61+ columns) are read; any
                        // other line keeps its slot, as in LoadMeasurement.
                        if (arr.Length == 46 || arr.Length == 51 || arr.Length == 55 || arr.Length == 56 || arr.Length >= 61)
                        {
                            int columns = Math.Min(arr.Length, channels.Length);
                            for (int c = 0; c < columns; c++)
                            {
                                if (channels[c] != null)
                                    channels[c][samples] = double.Parse(arr[c], System.Globalization.CultureInfo.InvariantCulture);
                            }
                            if (arr.Length < 62)
                                mC_overtakeActive[samples] = 0;
                            maxVelocity = Math.Max(maxVelocity, mC_veh[samples]);
                            mC_gGes[samples] = Math.Sqrt(mC_gLat[samples] * mC_gLat[samples] + mC_gVer[samples] * mC_gVer[samples]);
                            mC_yaw[samples] = mC_yaw[samples] * 180 / Math.PI;
                            mC_pitch[samples] = mC_pitch[samples] * 180 / Math.PI;
                            mC_roll[samples] = mC_roll[samples] * 180 / Math.PI;
                            mC_rakeAngle[samples] = mC_pitch[samples];
                            if (arr.Length >= 51)
                            {
                                mC_wheelSlipRL[samples] = Math.Max(-500, Math.Min(500, mC_wheelSlipRL[samples]));
                                mC_wheelSlipRR[samples] = Math.Max(-500, Math.Min(500, mC_wheelSlipRR[samples]));
                                mC_wheelSlipFL[samples] = Math.Max(-500, Math.Min(500, mC_wheelSlipFL[samples]));
                                mC_wheelSlipFR[samples] = Math.Max(-500, Math.Min(500, mC_wheelSlipFR[samples]));
                            }
                        }
                        samples++;
                    }

                    sr.Close();
                    laengeMessungC1 = samples;
                    lb_topSpeedMeasC.Content = maxVelocity.ToString("0.0");

                    // Resampled in place, so the chart code keeps reading the same arrays. The
                    // main lap's length stays the range of the diagrams.
                    int mainDistance = distance;
                    for (int c = 1; c < channels.Length; c++)
                    {
                        if (channels[c] == null)
                            continue;
                        double[] resampled = channels[c] == mC_enginePowerMGUK
                            ? PrepareOptimizerZeroFilter(channels[c], mC_lapDistance, samples, 3)
                            : PrepareOptimizer(channels[c], mC_lapDistance, samples);
                        Array.Copy(resampled, channels[c], Math.Min(resampled.Length, channels[c].Length));
                    }
                    foreach (double[] derived in new[] { mC_gGes, mC_rakeAngle })
                    {
                        double[] resampled = PrepareOptimizer(derived, mC_lapDistance, samples);
                        Array.Copy(resampled, derived, Math.Min(resampled.Length, derived.Length));
                    }
                    int compDistance = distance;
                    distance = mainDistance > 0 ? mainDistance : compDistance;

                    // Time difference at the end of the shorter lap, comparison minus main.
                    int end = Math.Min(distance, compDistance);
                    if (mainDistance > 0 && end > 0 && end < mR_Lap_t.Length && end < mC_Lap_t.Length)
                        lb_deltaSC.Content = (mC_Lap_t[end] - mR_Lap_t[end]).ToString("+0.000;-0.000;0.000") + " s";
                    else
                        lb_deltaSC.Content = "";
                }

                if (unzip)
                    File.Delete(pathString);
            }
            catch (Exception e)
            {
                MessageBox.Show("Can't read measurement file: " + file + " / Reason: " + e.Message, "TeamTelemetry Warning");
            }
        }

        /// <summary>
        /// Field 1 of the next "label;value" line.
        /// </summary>
        private static string ReadValue(StreamReader sr)
        {
            string[] arr = sr.ReadLine().Split(';');
            return arr.Length > 1 ? arr[1] : "";
        }

        /// <summary>
        /// Field 1 of the next line as a number in the given format, as LoadMeasurement shows it.
        /// </summary>
        private static string ReadNumber(StreamReader sr, string format)
        {
            return double.Parse(ReadValue(sr), System.Globalization.CultureInfo.InvariantCulture).ToString(format);
        }

        private static void SetCompSetupLabel(Label compLabel, string value, Label mainLabel)
        {
            compLabel.Content = value;
            compLabel.Foreground = Convert.ToString(mainLabel.Content) == value ? System.Windows.Media.Brushes.White : System.Windows.Media.Brushes.Orange;
        }

        /// <summary>
        /// Ends the lap comparison: no comparison lap is chosen or drawn, and its labels are
        /// emptied. The charts are redrawn by the callers.
        /// </summary>
        public static void resetLapComp()
        {
            lapCompChecked = false;
            infoLapTimeLapCompString = "";
            Array.Clear(infoLapTimeLapCompChecked);
            laengeMessungC1 = 0;

            TabWindow tab = MainWindow.windowTab;
            if (tab == null || tab.lb_selectionC == null)
                return;

            foreach (Label label in new[] { tab.lb_selectionC, tab.lb_dateValC, tab.lb_weatherValC, tab.LbAirtempValC, tab.lb_tracktempValC,
                tab.lb_carValC, tab.LbLabNumValC, tab.lb_lapTimeValC, tab.lb_S1ValC, tab.lb_S2ValC, tab.lb_S3ValC, tab.lb_tyreValC,
                tab.lb_topSpeedMeasC, tab.lb_deltaSC,
                tab.lb_setupMeasC_FrontWingAero, tab.lb_setupMeasC_RearWingAero, tab.lb_setupMeasC_DiffOnThrottle, tab.lb_setupMeasC_DiffOffThrottle,
                tab.lb_setupMeasC_EngineBraking, tab.lb_setupMeasC_FrontCamber, tab.lb_setupMeasC_RearCamber, tab.lb_setupMeasC_FrontToe,
                tab.lb_setupMeasC_RearToe, tab.lb_setupMeasC_FrontSusp, tab.lb_setupMeasC_RearSusp, tab.lb_setupMeasC_FrontRollBar,
                tab.lb_setupMeasC_RearRollBar, tab.lb_setupMeasC_FrontRideHeight, tab.lb_setupMeasC_RearRideHeight, tab.lb_setupMeasC_BrakePressure,
                tab.lb_setupMeasC_FrontBrakeBias, tab.lb_setupMeasC_FrontRightTyrePressure, tab.lb_setupMeasC_FrontLeftTyrePressure,
                tab.lb_setupMeasC_RearRightTyrePressure, tab.lb_setupMeasC_RearLeftTyrePressure, tab.lb_setupMeasC_FuelLoad })
            {
                label.Content = "";
            }
        }

        #endregion
    }
}
