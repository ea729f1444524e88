/*
 * Draws two track maps and handles the telemetry panel's mouse and layout events. The setup track
 * gets an energy heat map: ERS deploy and harvest rates are computed per measurement sample from
 * the recorded lap time and energy arrays, smoothed, normalised against the lap maximum, and drawn
 * as coloured line segments at each sample's world position. The rival map fits the recorded track
 * outline into a 320 by 200 canvas, splits it into sector polylines and adds the pit box path. The
 * rest drives the setup-compare panel animation and a drag-to-zoom selection on the telemetry
 * chart, which feeds the start and end sample indices to the diagram update methods.
 */
using LiveCharts;
using System;
using System.Net.Http;
using System.Net.Sockets;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace TeamTelemetry_F1
{
    public partial class TabWindow : Window, IComponentConnector, IStyleConnector
    {
        private void DrawEnergyHeatMapSetup()
        {
            // All three guards are needed: segments pair sample i with i-1, so fewer than two
            // samples draw nothing, and GetSetupTrackMeasurementPoint divides by fscaleSetup.
            if (!measurementLoaded || distance < 2 || fscaleSetup <= 0)
            {
                lb_tyreTempBest.Content = "Energy Heat Map: no measurement loaded";
                return;
            }

            // The first pass only finds the largest smoothed rates, so the second pass can scale
            // colours relative to this lap's peaks.
            double maxDeployRate = 0;
            double maxHarvestRate = 0;
            int validSegments = 0;

            for (int i = 1; i < distance; i++)
            {
                double deployRate;
                double harvestRate;

                if (!TryGetSmoothedEnergyRates(i, 3, out deployRate, out harvestRate))
                {
                    continue;
                }

                // A segment with neither deploy nor harvest is left undrawn, so the plain track
                // shows through there.
                if (deployRate <= 0 && harvestRate <= 0)
                {
                    continue;
                }

                validSegments++;
                maxDeployRate = Math.Max(maxDeployRate, deployRate);
                maxHarvestRate = Math.Max(maxHarvestRate, harvestRate);
            }

            if (validSegments == 0)
            {
                lb_tyreTempBest.Content = "Energy Heat Map: no deploy/harvest rate data";
                return;
            }

            // If only one kind of energy flow occurs, the other maximum stays 0; using 1 keeps the
            // brush division defined, and that brush is then never chosen anyway.
            double deployScale = maxDeployRate <= 0 ? 1 : maxDeployRate;
            double harvestScale = maxHarvestRate <= 0 ? 1 : maxHarvestRate;

            for (int i = 1; i < distance; i++)
            {
                double deployRate;
                double harvestRate;

                if (!TryGetSmoothedEnergyRates(i, 3, out deployRate, out harvestRate))
                {
                    continue;
                }

                if (deployRate <= 0 && harvestRate <= 0)
                {
                    continue;
                }

                // A sample at the world origin counts as having no position, so any segment
                // touching one is skipped instead of being drawn as a line to the map origin.
                if (!HasSetupWorldPosition(i - 1) || !HasSetupWorldPosition(i))
                {
                    continue;
                }

                System.Windows.Point start = GetSetupTrackMeasurementPoint(i - 1);
                System.Windows.Point end = GetSetupTrackMeasurementPoint(i);

                double dx = end.X - start.X;
                double dy = end.Y - start.Y;

                // Filtert physische Sprünge ab.
                if (Math.Sqrt(dx * dx + dy * dy) > 80)
                {
                    // The 80 limit is in canvas units, since start and end are already projected
                    // points.
                    continue;
                }

                // Deploy wins when its rate is at least the harvest rate.
                Brush canvasBrush;
                Brush borderBrush;
                double strokeThickness;
                double borderThickness;

                // Only one colour is used per segment; a tie such as 40 and 40 is drawn as deploy.
                if (deployRate >= harvestRate)
                {
                    canvasBrush = CreateDeployBrush(deployRate, deployScale);
                    borderBrush = CreateDeployBrush(deployRate, deployScale);
                    strokeThickness = 13;
                    borderThickness = 6;
                }
                else
                {
                    canvasBrush = CreateHarvestBrush(harvestRate, harvestScale);
                    borderBrush = CreateHarvestBrush(harvestRate, harvestScale);
                    strokeThickness = 13;
                    borderThickness = 6;
                }

                // 1. Soft, breites Unterlicht (Glass-Tube Effekt)
                Line canvasLine = new Line();
                // Both lines share the same endpoints; the wide, faint line is added first so the
                // narrow, almost opaque one renders on top of it.
                canvasLine.X1 = start.X;
                canvasLine.Y1 = start.Y;
                canvasLine.X2 = end.X;
                canvasLine.Y2 = end.Y;
                canvasLine.Stroke = canvasBrush;
                canvasLine.StrokeThickness = strokeThickness;
                canvasLine.StrokeStartLineCap = PenLineCap.Round;
                canvasLine.StrokeEndLineCap = PenLineCap.Round;
                canvasLine.Opacity = 0.28;

                my2CanvasRaceTrackSetup.Children.Add(canvasLine);

                // 2. Scharfe, dünne Linie in der Mitte für klare Pfadverfolgung
                Line borderLine = new Line();
                borderLine.X1 = start.X;
                borderLine.Y1 = start.Y;
                borderLine.X2 = end.X;
                borderLine.Y2 = end.Y;
                borderLine.Stroke = borderBrush;
                borderLine.StrokeThickness = borderThickness;
                borderLine.StrokeStartLineCap = PenLineCap.Round;
                borderLine.StrokeEndLineCap = PenLineCap.Round;
                borderLine.Opacity = 0.95;

                my2CanvasRaceTrackSetup.Children.Add(borderLine);
            }

            // The legend is added after all segments so it renders above them on the same canvas.
            DrawEnergyHeatMapLegend();

            // The rates shown are the smoothed maxima from the first pass, rounded to whole
            // numbers.
            lb_tyreTempBest.Content = "Energy Heat Map: Deploy max " + maxDeployRate.ToString("0") + " kJ/s | Harvest max " + maxHarvestRate.ToString("0") + " kJ/s";
        }

        private System.Windows.Point GetSetupTrackMeasurementPoint(int index)
        {
            // track_rotate is read in degrees and turned into radians on every call, so
            // rotateSetup always follows the current setupTrackId.
            rotateSetup = (MainWindow.track_rotate[MainWindow.setupTrackId] / 360d) * 2d * Math.PI;

            // Standard 2D rotation of the world x/z pair; at 90 degrees rotatedX becomes -z and
            // rotatedZ becomes x.
            double rotatedX = Math.Cos(rotateSetup) * m_world_x[index] - Math.Sin(rotateSetup) * m_world_z[index];
            double rotatedZ = Math.Sin(rotateSetup) * m_world_x[index] + Math.Cos(rotateSetup) * m_world_z[index];

            // Without flip, rotated X maps to canvas X and rotated Z to canvas Y: for rotatedX 250
            // and fscaleSetup 5, 250 * -1 / 5 = -50, so the point lands 50 units right of
            // zx_startSetup.
            if (!MainWindow.track_flip[MainWindow.setupTrackId])
            {
                return new System.Windows.Point(
                    zx_startSetup - (int)(rotatedX * -1d / fscaleSetup),
                    zy_startSetup - (int)(rotatedZ * -1d / fscaleSetup));
            }

            // With flip the axes swap: rotated Z runs leftward along canvas X and rotated X runs
            // downward along canvas Y. Each offset is truncated to an integer before it is added.
            return new System.Windows.Point(
                zx_startSetup + (int)(rotatedZ * -1d / fscaleSetup),
                zy_startSetup - (int)(rotatedX * -1d / fscaleSetup));
        }

        private bool HasSetupWorldPosition(int index)
        {
            // Both coordinate arrays are bounds-checked separately, so a shorter z array alone
            // also rejects the index.
            if (index < 0 || index >= m_world_x.Length || index >= m_world_z.Length)
            {
                return false;
            }

            // Exactly zero, or within 0.001 of it, on both axes is read as "no position recorded".
            return Math.Abs(m_world_x[index]) > 0.001 || Math.Abs(m_world_z[index]) > 0.001;
        }

        /// <summary>
        /// Averages per-sample rates over a window of up to 2 * radius + 1 samples centred on
        /// segmentIndex, clipped to 1..distance-1 so i-1 is always a valid index. For segmentIndex
        /// 2 and radius 3 the window is samples 1 to 5.
        /// </summary>
        private bool TryGetSmoothedEnergyRates(int segmentIndex, int radius, out double deployRate, out double harvestRate)
        {
            deployRate = 0;
            harvestRate = 0;

            int start = Math.Max(1, segmentIndex - radius);
            int end = Math.Min(distance - 1, segmentIndex + radius);

            int validCount = 0;

            for (int i = start; i <= end; i++)
            {
                double deltaTime = mR_Lap_t[i] - mR_Lap_t[i - 1];

                // Time deltas of zero or less, or above 5, are treated as gaps or restarts and
                // left out of the average instead of producing huge or negative rates.
                if (deltaTime <= 0 || deltaTime > 5)
                {
                    continue;
                }

                // Decreases in the cumulative energy counters are clamped to 0, so a counter reset
                // adds nothing rather than a negative rate.
                deployRate += Math.Max(0, mR_ersDeployed[i] - mR_ersDeployed[i - 1]) / deltaTime;
                harvestRate += Math.Max(0, mR_ersHarvestedThisLapMGUK[i] - mR_ersHarvestedThisLapMGUK[i - 1]) / deltaTime;
                validCount++;
            }

            // False means every sample in the window was rejected; callers then skip the segment.
            if (validCount == 0)
            {
                return false;
            }

            deployRate /= validCount;
            harvestRate /= validCount;

            return true;
        }

        private Brush CreateDeployBrush(double deployRate, double deployScale)
        {
            // Clamping keeps value in 0..1, which keeps the byte casts below within 0..255.
            double value = Clamp01(deployRate / deployScale);

            // Normal Deploy: Orange -> strong orange -> deep orange/red
            byte red = 255;
            // At value 0 the colour is (255,180,20), at 1 it is (255,25,10); at 0.5 green is 180 -
            // 77.5, truncated to 102, and blue is 15.
            byte green = (byte)(180 - 155 * value);
            byte blue = (byte)(20 - 10 * value);

            return new SolidColorBrush(Color.FromArgb(255, red, green, blue));
        }

        private Brush CreateHarvestBrush(double harvestRate, double harvestScale)
        {
            // Same normalisation as the deploy brush, against the harvest maximum.
            double value = Clamp01(harvestRate / harvestScale);

            // Harvest: blue -> cyan
            byte red = (byte)(10 + 20 * value);
            byte green = (byte)(90 + 140 * value);
            byte blue = 255;

            return new SolidColorBrush(Color.FromArgb(255, red, green, blue));
        }

        private double Clamp01(double value)
        {
            if (value < 0)
            {
                return 0;
            }

            if (value > 1)
            {
                return 1;
            }

            return value;
        }

        /// <summary>
        /// The legend swatches are fixed colours near the strong end of each gradient; they do not
        /// depend on the measured maxima.
        /// </summary>
        private void DrawEnergyHeatMapLegend()
        {
            AddEnergyHeatMapLegendItem(12, 12, new SolidColorBrush(Color.FromRgb(255, 80, 0)), "Deploy kJ/s");
            AddEnergyHeatMapLegendItem(12, 34, new SolidColorBrush(Color.FromRgb(0, 240, 255)), "Harvest kJ/s");
        }

        /// <summary>
        /// The swatch is shifted 6 units below y so it sits roughly level with the middle of the
        /// 10-point label placed 36 units to the right.
        /// </summary>
        private void AddEnergyHeatMapLegendItem(double x, double y, Brush brush, string text)
        {
            Rectangle rect = new Rectangle();
            rect.Width = 28;
            rect.Height = 6;
            rect.Fill = brush;
            rect.Opacity = 0.9;
            rect.RadiusX = 3;
            rect.RadiusY = 3;

            Canvas.SetLeft(rect, x);
            Canvas.SetTop(rect, y + 6);

            my2CanvasRaceTrackSetup.Children.Add(rect);

            TextBlock label = new TextBlock();
            label.Text = text;
            label.Foreground = Brushes.White;
            label.FontSize = 10;

            Canvas.SetLeft(label, x + 36);
            Canvas.SetTop(label, y);

            my2CanvasRaceTrackSetup.Children.Add(label);
        }

        public void DrawRaceTrackWindowRival(int m_track_number)
        {
            // Every call rebuilds the map from scratch; if there are no samples it returns after
            // clearing and the canvas stays empty.
            myCanvasRaceTrackRival.Children.Clear();
            rotateRival = MainWindow.track_rotate[MainWindow.m_trackId] / 360d * 2d * Math.PI;
            myTrackPolyline1 = new Polyline();
            myTrackPolyline2 = new Polyline();
            myTrackPolyline3 = new Polyline();
            myTrackPolylineBox = new Polyline();
            myTrackPolyline1.Stroke = Brushes.Red;
            myTrackPolyline1.StrokeThickness = 4.0;
            myTrackPolyline2.Stroke = Brushes.Green;
            myTrackPolyline2.StrokeThickness = 4.0;
            myTrackPolyline3.Stroke = new SolidColorBrush(Color.FromRgb(251, 202, 20));
            myTrackPolyline3.StrokeThickness = 4.0;
            myTrackPolylineBox.Stroke = Brushes.DarkGray;
            myTrackPolylineBox.StrokeThickness = 2.0;
            myPointCollection1 = new PointCollection();
            myPointCollection2 = new PointCollection();
            myPointCollection3 = new PointCollection();
            myPointCollectionBox = new PointCollection();
            myPointCollection = new PointCollection();
            // m1_gesamt1 is the sample count for trackX1d, trackZ1d and sector1; every loop below
            // is bounded by it.
            if (MainWindow.m1_gesamt1 <= 0L)
                return;
            double trackx;
            double trackz;
            int startIndexTrackX = 0; int endIndexTrackX = 0; int index = 0;
            // This preset scale is replaced by the fit calculation below in both flip branches.
            fscaleRival = Convert.ToDouble(MainWindow.track_scale[MainWindow.m_trackId] / 100f) * 3.0;
            // rasterStep thins the outline: only every rasterStep-th sample becomes a polyline
            // point.
            int rasterStep = MainWindow.track_raster[MainWindow.m_trackId];
            // The bounding box is seeded with ±9999.9, so coordinates beyond that range would not
            // be captured.
            double minX = 9999.9;
            double minZ = 9999.9;
            double maxX = -9999.9; double maxZ = -9999.9;
            double rangeX = 0.0;
            double rangeZ = 0.0;
            double marginX = 20.0; double marginY = 20.0;
            // Scans every sample to get the world bounding box used for fitting.
            for (int i = 0; i < MainWindow.m1_gesamt1; ++i)
            {
                if (MainWindow.trackX1d[i] < minX)
                    minX = MainWindow.trackX1d[i];
                if (MainWindow.trackX1d[i] > maxX)
                    maxX = MainWindow.trackX1d[i];
                if (MainWindow.trackZ1d[i] < minZ)
                    minZ = MainWindow.trackZ1d[i];
                if (MainWindow.trackZ1d[i] > maxZ)
                    maxZ = MainWindow.trackZ1d[i];
            }
            rangeX = maxX - minX;
            rangeZ = maxZ - minZ;
            // fscaleRival is world units per canvas unit; the larger of the two axis ratios is
            // taken so both axes fit inside the 20-unit margins. Example without flip: rangeX 5600
            // and rangeZ 2400 give scaleB = 5600 / 280 = 20 and scaleA = 2400 / 160 = 15, so
            // fscaleRival is 20 and marginY becomes (200 - 120) / 2 = 40, centring the track
            // vertically.
            if (!MainWindow.track_flip[MainWindow.m_trackId])
            {
                // Without flip, world X runs across the 320-wide canvas and world Z down the
                // 200-high one.
                double scaleA = rangeZ / (200.0 - marginY * 2.0);
                double scaleB = rangeX / (320.0 - marginX * 2.0);
                if (scaleB > scaleA)
                {
                    fscaleRival = scaleB;
                    marginX = 20.0;
                    marginY = Math.Max(20.0, (200.0 - rangeZ / fscaleRival) / 2.0);
                }
                else
                {
                    fscaleRival = scaleA;
                    marginY = 20.0;
                    marginX = Math.Max(20.0, (320.0 - rangeX / fscaleRival) / 2.0);
                }
            }
            else
            {
                // With flip the axes swap: world Z spans the 320 width and world X the 200 height.
                double scaleA = rangeZ / (320.0 - marginX * 2.0);
                double scaleB = rangeX / (200.0 - marginY * 2.0);
                if (scaleA > scaleB)
                {
                    fscaleRival = scaleA;
                    marginX = 20.0;
                    marginY = Math.Max(20.0, (200.0 - rangeX / fscaleRival) / 2.0);
                }
                else
                {
                    fscaleRival = scaleB;
                    marginY = 20.0;
                    marginX = Math.Max(20.0, (320.0 - rangeZ / fscaleRival) / 2.0);
                }
            }
            // The origins are chosen so the smallest coordinate lands on the margin. With flip,
            // canvas X falls as Z grows, so maxZ is the value pinned to marginX.
            if (!MainWindow.track_flip[MainWindow.m_trackId])
            {
                zx_startRival = (int)(-minX / fscaleRival) + (int)marginX;
                zy_startRival = (int)(-minZ / fscaleRival) + (int)marginY;
            }
            else
            {
                zx_startRival = (int)(maxZ / fscaleRival) + (int)marginX;
                zy_startRival = (int)(-minX / fscaleRival) + (int)marginY;
            }
            // The canvas position of sample 1 is stored in MainWindow.posx_old/posy_old; it is
            // appended to sector 3 at the end so the outline closes back at the start.
            trackx = MainWindow.trackX1d[1];
            trackz = MainWindow.trackZ1d[1];
            MainWindow.posx_old = (int)((trackz + zx_startRival) * -1.0 / fscaleRival);
            MainWindow.posy_old = (int)((trackx + zy_startRival) * -1.0 / fscaleRival);
            // The branch result replaces the values just assigned above.
            if (!MainWindow.track_flip[MainWindow.m_trackId])
            {
                MainWindow.posx_old = zx_startRival - (int)(trackx * -1.0 / fscaleRival);
                MainWindow.posy_old = zy_startRival - (int)(trackz * -1.0 / fscaleRival);
            }
            else
            {
                MainWindow.posx_old = zx_startRival + (int)(trackz * -1.0 / fscaleRival);
                MainWindow.posy_old = zy_startRival - (int)(trackx * -1.0 / fscaleRival);
            }
            // Sector values 0, 1 and 2 are expected in that order along the samples; each loop
            // consumes one run of matching values and stops at the first sample with a different
            // value.
            while (MainWindow.sector1[index] == 0.0 && index < MainWindow.m1_gesamt1)
            {
                trackx = MainWindow.trackX1d[index];
                trackz = MainWindow.trackZ1d[index];
                if (!MainWindow.track_flip[MainWindow.m_trackId])
                {
                    startIndexTrackX = zx_startRival - (int)(trackx * -1.0 / fscaleRival);
                    endIndexTrackX = zy_startRival - (int)(trackz * -1.0 / fscaleRival);
                }
                else
                {
                    startIndexTrackX = zx_startRival + (int)(trackz * -1.0 / fscaleRival);
                    endIndexTrackX = zy_startRival - (int)(trackx * -1.0 / fscaleRival);
                }
                myPoint = new System.Windows.Point(startIndexTrackX, endIndexTrackX);
                myPointCollection1.Add(myPoint);
                index += rasterStep;
            }

            // The last point of the previous sector starts the next polyline, so the coloured
            // sectors join without a gap.
            myPoint = new System.Windows.Point(startIndexTrackX, endIndexTrackX);
            myPointCollection2.Add(myPoint);
            // Sector 2 points go to the green polyline; they use the same projection as sector 1.
            while (MainWindow.sector1[index] == 1.0 && index < MainWindow.m1_gesamt1)
            {
                trackx = MainWindow.trackX1d[index];
                trackz = MainWindow.trackZ1d[index];
                if (!MainWindow.track_flip[MainWindow.m_trackId])
                {
                    startIndexTrackX = zx_startRival - (int)(trackx * -1.0 / fscaleRival);
                    endIndexTrackX = zy_startRival - (int)(trackz * -1.0 / fscaleRival);
                }
                else
                {
                    startIndexTrackX = zx_startRival + (int)(trackz * -1.0 / fscaleRival);
                    endIndexTrackX = zy_startRival - (int)(trackx * -1.0 / fscaleRival);
                }
                myPoint = new System.Windows.Point(startIndexTrackX, endIndexTrackX);
                myPointCollection2.Add(myPoint);
                index += rasterStep;
            }
            // Seeds sector 3 with the last sector 2 point before walking its samples.
            myPoint = new System.Windows.Point(startIndexTrackX, endIndexTrackX);
            myPointCollection3.Add(myPoint);
            while (MainWindow.sector1[index] == 2.0 && index < MainWindow.m1_gesamt1)
            {
                trackx = MainWindow.trackX1d[index];
                trackz = MainWindow.trackZ1d[index];
                if (!MainWindow.track_flip[MainWindow.m_trackId])
                {
                    startIndexTrackX = zx_startRival - (int)(trackx * -1.0 / fscaleRival);
                    endIndexTrackX = zy_startRival - (int)(trackz * -1.0 / fscaleRival);
                }
                else
                {
                    startIndexTrackX = zx_startRival + (int)(trackz * -1.0 / fscaleRival);
                    endIndexTrackX = zy_startRival - (int)(trackx * -1.0 / fscaleRival);
                }
                myPoint = new System.Windows.Point(startIndexTrackX, endIndexTrackX);
                myPointCollection3.Add(myPoint);
                // Sector 3 uses half the step, but never less than 1 so the loop always
                // advances.
                index += Math.Max(1, rasterStep / 2);
            }

            // The pit box path is a separate point set (trackBoxXd/trackBoxYd, m1_gesamtBox
            // points) projected with the same origin and scale, so it lines up with the track.
            index = 0;
            while (index < MainWindow.m1_gesamtBox)
            {
                trackx = MainWindow.trackBoxXd[index];
                trackz = MainWindow.trackBoxYd[index];
                if (!MainWindow.track_flip[MainWindow.m_trackId])
                {
                    startIndexTrackX = zx_startRival - (int)(trackx * -1.0 / fscaleRival);
                    endIndexTrackX = zy_startRival - (int)(trackz * -1.0 / fscaleRival);
                }
                else
                {
                    startIndexTrackX = zx_startRival + (int)(trackz * -1.0 / fscaleRival);
                    endIndexTrackX = zy_startRival - (int)(trackx * -1.0 / fscaleRival);
                }
                myPoint = new System.Windows.Point(startIndexTrackX, endIndexTrackX);
                myPointCollectionBox.Add(myPoint);
                index += rasterStep;
            }

            // Closes sector 3 on the start point saved earlier.
            myPoint = new System.Windows.Point(MainWindow.posx_old, MainWindow.posy_old);
            myPointCollection3.Add(myPoint);
            // Polylines are added in sector order with the box last, so the pit path renders on
            // top where it overlaps the track.
            myTrackPolyline1.Points = myPointCollection1;
            myCanvasRaceTrackRival.Children.Add(myTrackPolyline1);
            myTrackPolyline2.Points = myPointCollection2;
            myCanvasRaceTrackRival.Children.Add(myTrackPolyline2);
            myTrackPolyline3.Points = myPointCollection3;
            myCanvasRaceTrackRival.Children.Add(myTrackPolyline3);
            myTrackPolylineBox.Points = myPointCollectionBox;
            myCanvasRaceTrackRival.Children.Add(myTrackPolylineBox);
        }

        private void DrawRaceTrackWindowPositionSetup(int m_track_number)
        {
            // Replaces whatever the position canvas held with a fresh MyVisualHostSetup, which is
            // kept in hostVisualSetup for later use.
            my2CanvasRaceTrackPosition.Children.Clear();
            hostVisualSetup = new MyVisualHostSetup();
            my2CanvasRaceTrackPosition.Children.Add(hostVisualSetup);
        }

        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // PreviewKeyDown tunnels from the window down to the focused element, so
            // MainWindow.keyEngineer sees every key pressed in this window before any child
            // control handles it.
            MainWindow.keyEngineer(e);
        }

        /// <summary>
        /// Toggles the setup-compare panel: opening animates it to 429 wide while the misc and lap
        /// info grids shrink to 0, closing reverses this. All three animations last 400 ms and, by
        /// WPF default, hold their final width.
        /// </summary>
        private void btnSetUpCompare_Click(object sender, RoutedEventArgs e)
        {
            if (!showGrSetupCompare)
            {
                int width = 429;
                int hide = 0;
                var grSetupCompareWidth = new DoubleAnimation(width, new Duration(TimeSpan.FromMilliseconds(400)));
                var grMiscInfoWidth = new DoubleAnimation(hide, new Duration(TimeSpan.FromMilliseconds(400)));
                var grLapInfoWidth = new DoubleAnimation(hide, new Duration(TimeSpan.FromMilliseconds(400)));
                grSetupCompare.BeginAnimation(FrameworkElement.WidthProperty, grSetupCompareWidth);
                grMiscInfo.BeginAnimation(FrameworkElement.WidthProperty, grMiscInfoWidth);
                grLapInfo.BeginAnimation(FrameworkElement.WidthProperty, grLapInfoWidth);
                FocusManager.SetFocusedElement(this, grSetupCompare);
                // The flag records which state the next click should leave.
                showGrSetupCompare = true;
            }
            else
            {
                int show = 0;
                int hide = 429;
                var grSetupCompareWidth = new DoubleAnimation(show, new Duration(TimeSpan.FromMilliseconds(400)));
                var grMiscInfoWidth = new DoubleAnimation(hide, new Duration(TimeSpan.FromMilliseconds(400)));
                var grLapInfoWidth = new DoubleAnimation(hide, new Duration(TimeSpan.FromMilliseconds(400)));
                grSetupCompare.BeginAnimation(FrameworkElement.WidthProperty, grSetupCompareWidth);
                grMiscInfo.BeginAnimation(FrameworkElement.WidthProperty, grMiscInfoWidth);
                grLapInfo.BeginAnimation(FrameworkElement.WidthProperty, grLapInfoWidth);
                FocusManager.SetFocusedElement(this, grSetupCompare);
                showGrSetupCompare = false;
            }
        }

        /// <summary>
        /// Leaving the compare panel always collapses it and restores the two info grids, whatever
        /// state the button left.
        /// </summary>
        private void grSetupCompare_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The info grids are made visible first so that widening them actually shows them.
            grMiscInfo.Visibility = System.Windows.Visibility.Visible;
            grLapInfo.Visibility = System.Windows.Visibility.Visible;
            int hide = 0;
            int width = 429;
            var grSetupCompareWidth = new DoubleAnimation(hide, new Duration(TimeSpan.FromMilliseconds(400)));
            var grMiscInfoWidth = new DoubleAnimation(width, new Duration(TimeSpan.FromMilliseconds(400)));
            var grLapInfoWidth = new DoubleAnimation(width, new Duration(TimeSpan.FromMilliseconds(400)));
            grSetupCompare.BeginAnimation(FrameworkElement.WidthProperty, grSetupCompareWidth);
            grMiscInfo.BeginAnimation(FrameworkElement.WidthProperty, grMiscInfoWidth);
            grLapInfo.BeginAnimation(FrameworkElement.WidthProperty, grLapInfoWidth);
            // Resetting the flag means the next button click opens the panel again.
            showGrSetupCompare = false;
        }

        /// <summary>
        /// Draws the translucent red drag-selection rectangle over the telemetry chart; the cursor
        /// positions are chart X values in samples and are mapped to pixels via distance and
        /// myTDA.Width.
        /// </summary>
        private void DrawZoomWindow(double CursorPosX1, double CursorPosX2)
        {
            if (laengeMessung1 > 0)
            {
                myTDA.Children.Clear();
                // The overlay is not hit-testable, so mouse events keep reaching the chart
                // underneath while dragging.
                myTDA.IsHitTestVisible = false;
                double startX = 0.0;
                int zoomWidth = 0;
                // The selection may be dragged either way; the smaller position becomes the left
                // edge. Example: distance 5000, positions 1000 and 2000, myTDA.Width 1000 give a
                // width of 200 and a left margin of 200.
                if (CursorPosX2 >= CursorPosX1)
                {
                    zoomWidth = (int)((CursorPosX2 - CursorPosX1) / distance * myTDA.Width);
                    startX = (int)CursorPosX1;
                }
                else
                {
                    zoomWidth = (int)((CursorPosX1 - CursorPosX2) / distance * myTDA.Width);
                    startX = (int)CursorPosX2;
                }
                Rectangle element = new Rectangle()
                {
                    Width = zoomWidth,
                    Height = 300.0,
                    Fill = Brushes.Red,
                    Opacity = 0.2,
                    Stroke = Brushes.Red,
                    StrokeThickness = 2.0,
                    Margin = new Thickness(startX / distance * myTDA.Width, 20.0, 0.0, 0.0)
                };
                myTDA.Children.Add(element);
            }
        }

        /// <summary>
        /// Ignored while zoom is set, so a second selection cannot start on top of an existing
        /// zoom.
        /// </summary>
        private void myTelemetry1_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!zoom)
            {
                LiveCharts.Wpf.CartesianChart cartesianChart = (LiveCharts.Wpf.CartesianChart)sender;
                this.cursor1 = e.GetPosition(myTelemetry1);
                System.Windows.Point point = e.GetPosition(cartesianChart);
                // Converts the click pixel into chart axis values; only the X value (sample
                // position) is used.
                System.Windows.Point chartValuesX = LiveCharts.Wpf.Extentions.ConvertToChartValues((LiveCharts.Wpf.Charts.Base.Chart)cartesianChart, point, 0, 0);
                if (chartValuesX.X > 0.0)
                    TabWindow.cursor1X.X = chartValuesX.X;
                // The chart X is added to cursorXbegin.X, so the selection start includes whatever
                // offset cursorXbegin already held; right click sets that to 1.
                this.zoomWindowX_Start = this.cursorXbegin.X + chartValuesX.X;
                this.cursorXbegin.X = this.cursorXbegin.X + chartValuesX.X;
                this.mouseButtonDown = true;
            }
        }

        /// <summary>
        /// Finishes a drag: the start and end are ordered, then both diagrams are redrawn for that
        /// sample range.
        /// </summary>
        private void myTelemetry1_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.mouseButtonDown)
            {
                System.Windows.Point cursorXbegin = this.cursorXbegin;
                // A right-to-left drag leaves begin greater than end, so the two points are
                // swapped before use.
                if (this.cursorXbegin.X > this.cursorXend.X)
                {
                    this.cursorXbegin = this.cursorXend;
                    this.cursorXend = cursorXbegin;
                }
                this.zoomWindowX_Start = this.cursorXbegin.X;
                this.updateDiagram1((int)this.cursorXbegin.X, (int)this.cursorXend.X);
                this.updateDiagram3((int)this.cursorXbegin.X, (int)this.cursorXend.X);
            }
            this.mouseButtonDown = false;
            // zoom is set even when no drag was in progress, which makes MouseLeftButtonDown
            // ignore presses while it stays true.
            zoom = true;
        }

        private void myTelemetry1_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            LiveCharts.Wpf.CartesianChart cartesianChart = (LiveCharts.Wpf.CartesianChart)sender;
            this.cursor1 = e.GetPosition((LiveCharts.Wpf.CartesianChart)sender);
            Point point = e.GetPosition(cartesianChart);
            // Every move updates the shared cursor1X with the offset chart position, but only for
            // positive chart X values.
            System.Windows.Point chartValuesX = LiveCharts.Wpf.Extentions.ConvertToChartValues((LiveCharts.Wpf.Charts.Base.Chart)cartesianChart, point, 0, 0);
            if (chartValuesX.X > 0.0)
                TabWindow.cursor1X.X = this.cursorXbegin.X + chartValuesX.X;
            // While no button is held the vertical cursor follows the mouse; while dragging, the
            // zoom rectangle is drawn instead.
            if (!this.mouseButtonDown)
                this.DrawCursor(point.X, chartValuesX.Y);
            if (!this.mouseButtonDown)
                return;
            this.DrawZoomWindow(this.zoomWindowX_Start, chartValuesX.X);
            // The last drag position becomes the selection end read by MouseLeftButtonUp.
            this.cursorXend = chartValuesX;
        }

        /// <summary>
        /// Sets the selection to the full measurement, from sample 1 to distance; nothing is
        /// redrawn here.
        /// </summary>
        private void myTelemetry1_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.cursorXbegin.X = 1.0;
            this.cursorXend.X = TabWindow.distance;
        }

        /// <summary>
        /// myTDAActive marks whether the pointer is over one of the telemetry charts.
        /// </summary>
        private void myTelemetry1_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e) => this.myTDAActive = true;

        /// <summary>
        /// Leaving the chart moves the cursor back to 0,0.
        /// </summary>
        private void myTelemetry1_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.myTDAActive = false;
            this.DrawCursor(0.0, 0.0);
        }

        private void myTelemetry3_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e) => this.myTDAActive = true;

        /// <summary>
        /// Same behaviour as leaving myTelemetry1.
        /// </summary>
        private void myTelemetry3_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.myTDAActive = false;
            this.DrawCursor(0.0, 0.0);
        }
    }
}
