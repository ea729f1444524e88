using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// The helpers of prepareFinish (src/TeamTelemetry_F1_2023/MainWindow.cs): team per finishing
    /// position, the tyre history text of a stint, the best sectors / laps / top speeds of the
    /// classification, and the lap history of the Finish window (driver rows and lap-time lines).
    /// Every final* and finish* array is indexed from 1 by finishing position.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Team id of each finishing position. The final classification packet stores it in
        /// finalDriverTeamId; this is the same array under the name prepareFinish uses.
        /// </summary>
        public static int[] finalDriverTeam => finalDriverTeamId;

        /// <summary>
        /// Text shown next to the tyre of one stint in the result table. hist is the stint's
        /// tyre history counter (m_TyreHistN of the car); it is shown only when the driver made a
        /// pit stop after that stint (stintEnded), otherwise the cell stays empty.
        /// </summary>
        public static string prepareFinishTyreHist(int hist, bool stintEnded)
        {
            if (!stintEnded)
            {
                return "";
            }

            return hist.ToString();
        }

        /// <summary>
        /// Works out, from the per-lap finish arrays that prepareFinish has just written, each
        /// driver's best sectors, best lap, theoretical lap (sum of the best sectors) and top speed,
        /// the overall best sectors with their drivers and the overall top speed with its position.
        /// The row of the fastest lap of the classification gets IsFastestLap.
        /// Values of 0 mean "no time"; they never count as a best time.
        /// </summary>
        public static void prepareFinishCheckBest()
        {
            int n = finishNumDrivers;
            if (n <= 0)
            {
                return;
            }

            EnsureFinishArray(ref finalBestS1, n);
            EnsureFinishArray(ref finalBestS2, n);
            EnsureFinishArray(ref finalBestS3, n);
            EnsureFinishArray(ref finalBestLap, n);
            EnsureFinishArray(ref finalTheoryLap, n);
            EnsureFinishArray(ref finalBestTopSpeed, n);

            finalBestS1R = 0; finalBestS2R = 0; finalBestS3R = 0;
            finalBestS1Driver = ""; finalBestS2Driver = ""; finalBestS3Driver = "";
            finalBestTopSpeedOverAll = 0;
            finalBestTopSpeedDriverOverAll = 0;

            for (int j = 1; j <= n; j++)
            {
                finalBestS1[j] = BestLapValue(finishDataS1, j);
                finalBestS2[j] = BestLapValue(finishDataS2, j);
                finalBestS3[j] = BestLapValue(finishDataS3, j);
                finalBestLap[j] = BestLapValue(finishDataLapTime, j);
                // A lap time from the classification packet counts when the lap history has none.
                if (finalBestLap[j] == 0 && finalBestLapTime != null && j < finalBestLapTime.Length)
                {
                    finalBestLap[j] = finalBestLapTime[j];
                }

                finalTheoryLap[j] = (finalBestS1[j] > 0 && finalBestS2[j] > 0 && finalBestS3[j] > 0)
                    ? finalBestS1[j] + finalBestS2[j] + finalBestS3[j] : 0;
                finalBestTopSpeed[j] = TopLapValue(finishDataTopSpeed, j);

                string name = (finalDriverName != null && j < finalDriverName.Length) ? finalDriverName[j] : "";
                if (finalBestS1[j] > 0 && (finalBestS1R == 0 || finalBestS1[j] < finalBestS1R)) { finalBestS1R = finalBestS1[j]; finalBestS1Driver = name; }
                if (finalBestS2[j] > 0 && (finalBestS2R == 0 || finalBestS2[j] < finalBestS2R)) { finalBestS2R = finalBestS2[j]; finalBestS2Driver = name; }
                if (finalBestS3[j] > 0 && (finalBestS3R == 0 || finalBestS3[j] < finalBestS3R)) { finalBestS3R = finalBestS3[j]; finalBestS3Driver = name; }
                if (finalBestTopSpeed[j] > finalBestTopSpeedOverAll)
                {
                    finalBestTopSpeedOverAll = finalBestTopSpeed[j];
                    finalBestTopSpeedDriverOverAll = j;
                }
            }

            if (finishListCollection != null)
            {
                int fastestPos = 0;
                double fastest = 0;
                for (int j = 1; j <= n; j++)
                {
                    if (finalBestLap[j] > 0 && (fastest == 0 || finalBestLap[j] < fastest))
                    {
                        fastest = finalBestLap[j];
                        fastestPos = j;
                    }
                }

                foreach (FinalClass row in finishListCollection)
                {
                    row.IsFastestLap = row.DriverPos == fastestPos;
                }
            }
        }

        /// <summary>The array is (re)created when it cannot hold positions 1..n.</summary>
        private static void EnsureFinishArray(ref double[] array, int n)
        {
            if (array == null || array.Length <= n)
            {
                array = new double[Math.Max(n + 1, FinalSlots)];
            }
        }

        /// <summary>Smallest value above 0 of row j over laps 1..finishMaxLaps; 0 if there is none.</summary>
        private static double BestLapValue(double[,] data, int j)
        {
            double best = 0;
            if (data == null || j >= data.GetLength(0))
            {
                return 0;
            }

            int laps = Math.Min(finishMaxLaps, data.GetLength(1) - 1);
            for (int lap = 1; lap <= laps; lap++)
            {
                double v = data[j, lap];
                if (v > 0 && (best == 0 || v < best))
                {
                    best = v;
                }
            }
            return best;
        }

        /// <summary>Largest value of row j over laps 1..finishMaxLaps; 0 if there is none.</summary>
        private static double TopLapValue(double[,] data, int j)
        {
            double top = 0;
            if (data == null || j >= data.GetLength(0))
            {
                return 0;
            }

            int laps = Math.Min(finishMaxLaps, data.GetLength(1) - 1);
            for (int lap = 1; lap <= laps; lap++)
            {
                if (data[j, lap] > top)
                {
                    top = data[j, lap];
                }
            }
            return top;
        }

        /// <summary>
        /// Rebuilds the lap history of the Finish window. Each finishing position gets a row with a
        /// check box "CheckBox&lt;pos&gt;" (click: ModuleCheckBoxClick, which toggles
        /// infoLapTimeLap0Checked and calls this again) and a label "Driver&lt;i&gt;" in the driver's
        /// colours (right click: ModuleMouseRightButtonDown, which opens DriverEdit). The lap times
        /// (finishDataLapTime) of every checked driver are drawn as a line in driverColor, lap 1 on
        /// the left, the fastest lap of all drawn lines at the bottom.
        /// Drivers without colours get their team colours and abbreviation first.
        /// </summary>
        public static void prepareFinishLapHistory()
        {
            if (WindowFinish == null)
            {
                return;
            }

            StackPanel rows = WindowFinish.gr_FinishLapHistory;
            Canvas canvas = WindowFinish.cv_FinishLapHistory;
            rows.Children.Clear();
            canvas.Children.Clear();

            int n = Math.Min(finishNumDrivers, Math.Min(driverColor.Length, driverColorText.Length) - 1);
            if (finalDriverName == null)
            {
                return;
            }
            n = Math.Min(n, finalDriverName.Length - 1);

            for (int i = 1; i <= n; i++)
            {
                int teamId = (finalDriverTeamId != null && i < finalDriverTeamId.Length) ? finalDriverTeamId[i] : -1;
                if (driverColor[i] == null)
                {
                    driverColor[i] = (teamColorsArray != null && teamId >= 0 && teamId < teamColorsArray.Length && teamColorsArray[teamId] != null)
                        ? teamColorsArray[teamId] : Brushes.Gray;
                }
                if (driverColorText[i] == null)
                {
                    driverColorText[i] = (teamColorsArrayText != null && teamId >= 0 && teamId < teamColorsArrayText.Length && teamColorsArrayText[teamId] != null)
                        ? teamColorsArrayText[teamId] : Brushes.White;
                }
                if (finalDriverNameAbrv != null && i < finalDriverNameAbrv.Length && string.IsNullOrEmpty(finalDriverNameAbrv[i]))
                {
                    int driverId = (finalDriverId != null && i < finalDriverId.Length) ? finalDriverId[i] : -1;
                    finalDriverNameAbrv[i] = (driverId >= 0 && driverId < driverAbr.Length) ? driverAbr[driverId] : "";
                }

                int pos = (finalDriverPos != null && i < finalDriverPos.Length) ? finalDriverPos[i] : i;

                CheckBox checkBox = new CheckBox
                {
                    Name = "CheckBox" + pos,
                    IsChecked = infoLapTimeLap0Checked[i],
                    VerticalAlignment = VerticalAlignment.Center
                };
                checkBox.Click += ModuleCheckBoxClick;

                Label label = new Label
                {
                    Name = "Driver" + i,
                    Content = i + ". " + finalDriverName[i],
                    Background = driverColor[i],
                    Foreground = driverColorText[i],
                    Width = 200,
                    Padding = new Thickness(4, 1, 4, 1)
                };
                label.MouseRightButtonDown += ModuleMouseRightButtonDown;

                StackPanel row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(2) };
                row.Children.Add(checkBox);
                row.Children.Add(label);
                rows.Children.Add(row);
            }

            // Lap-time lines of the checked drivers.
            if (finishDataLapTime == null)
            {
                return;
            }
            int laps = Math.Min(finishMaxLaps, finishDataLapTime.GetLength(1) - 1);
            n = Math.Min(n, finishDataLapTime.GetLength(0) - 1);
            double min = 0, max = 0;
            for (int i = 1; i <= n; i++)
            {
                if (!infoLapTimeLap0Checked[i]) continue;
                for (int lap = 1; lap <= laps; lap++)
                {
                    double v = finishDataLapTime[i, lap];
                    if (v <= 0) continue;
                    if (min == 0 || v < min) min = v;
                    if (v > max) max = v;
                }
            }
            if (laps < 2 || max <= 0)
            {
                return;
            }

            double width = canvas.ActualWidth > 0 ? canvas.ActualWidth : 900;
            double height = canvas.ActualHeight > 0 ? canvas.ActualHeight : 250;
            double span = max - min > 0 ? max - min : 1;
            for (int i = 1; i <= n; i++)
            {
                if (!infoLapTimeLap0Checked[i]) continue;
                Polyline line = new Polyline { Stroke = driverColor[i], StrokeThickness = 2 };
                for (int lap = 1; lap <= laps; lap++)
                {
                    double v = finishDataLapTime[i, lap];
                    if (v <= 0) continue;
                    double x = (lap - 1) * (width - 10) / (laps - 1) + 5;
                    double y = 5 + (max - v) / span * (height - 10);
                    line.Points.Add(new Point(x, y));
                }
                canvas.Children.Add(line);
            }
        }
    }
}
