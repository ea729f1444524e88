/*
 * Refreshes the second telemetry view of the tab window, choosing between a LiveCharts scatter
 * chart and the race track canvases based on telemetryScenariosSelection2. The method first
 * empties all eight series of SeriesCollectionTelemetryEPMGear and hides the legend. One branch
 * then sets the axes, titles, separator step and the lb_tyreTempBest label for the selected
 * scenario. Scenario 13 fills the series itself from the per-sample gear, speed and engine arrays,
 * scenarios 1 to 12 pass a tyre channel and mR_gGes to drawScatter or drawScatterP, and 0 and 14
 * draw on the track canvases. A final check decides which of the chart and the canvases is
 * visible.
 */
using LiveCharts;
using LiveCharts.Configurations;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using MahApps.Metro.IconPacks;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using TeamTelemetry_F1_Util;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Interaction logic for TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window
    {
        
        /// <summary>
        /// Rebuilds the chart or track view for the current telemetryScenariosSelection2; call it
        /// again after the selection or the sample arrays change, since it starts by discarding
        /// every previously plotted point.
        /// </summary>
        public void updateDiagram2()
        {

            // These two values are passed unchanged to drawScatter in scenarios 1 to 8; scenarios
            // 9 to 12 overwrite them with 19 and 10 before calling drawScatterP.
            int tempMinTyre = 70;
            int tempMaxTyre = 60;



            // The eight series are indexed 0 to 7, which matches gears 1 to 8 in scenario 13. Each
            // series is emptied on every call, whatever the scenario, so points from an earlier
            // selection never mix with the new plot.
            if ((SeriesCollectionTelemetryEPMGear[0].Values).Count > 0)
            {
                (SeriesCollectionTelemetryEPMGear[0].Values).Clear();
            }
            if ((SeriesCollectionTelemetryEPMGear[1].Values).Count > 0)
            {
                (SeriesCollectionTelemetryEPMGear[1].Values).Clear();
            }
            if ((SeriesCollectionTelemetryEPMGear[2].Values).Count > 0)
            {
                (SeriesCollectionTelemetryEPMGear[2].Values).Clear();
            }
            if ((SeriesCollectionTelemetryEPMGear[3].Values).Count > 0)
            {
                (SeriesCollectionTelemetryEPMGear[3].Values).Clear();
            }

            if ((SeriesCollectionTelemetryEPMGear[4].Values).Count > 0)
            {
                (SeriesCollectionTelemetryEPMGear[4].Values).Clear();
            }
            if ((SeriesCollectionTelemetryEPMGear[5].Values).Count > 0)
            {
                (SeriesCollectionTelemetryEPMGear[5].Values).Clear();
            }
            if ((SeriesCollectionTelemetryEPMGear[6].Values).Count > 0)
            {
                (SeriesCollectionTelemetryEPMGear[6].Values).Clear();
            }
            if ((SeriesCollectionTelemetryEPMGear[7].Values).Count > 0)
            {
                (SeriesCollectionTelemetryEPMGear[7].Values).Clear();
            }



            // The legend starts hidden on every call, and only the gear scenario (13) makes it
            // visible again, because only there do the eight series stand for different gears.
            myTelemetryEPMGear.ChartLegend.Visibility=Visibility.Hidden;


            // The branches compare one selection value against fixed numbers, so at most one of
            // them runs. A value with no branch, such as 15, leaves the series empty and the axes
            // unchanged, but the final check still shows the chart.
            if (telemetryScenariosSelection2 == 13)
            {
                // The best-temperature label has no meaning for the RPM-versus-speed plot, so it
                // is cleared here.
                this.lb_tyreTempBest.Content = "";
                // Scenario 13 is the only branch that sets the X axis limits, fixing them at 0 to
                // 350. The tyre branches set only the Y limits to -3 to 8, so their X range is
                // whatever drawScatter or drawScatterP leaves, or the last value assigned.
                myTelemetryEPMGear.AxisY[0].MinValue = 2000;
                myTelemetryEPMGear.AxisY[0].MaxValue = 15500;
                myTelemetryEPMGear.AxisX[0].MinValue = 0;
                myTelemetryEPMGear.AxisX[0].MaxValue = 350;
                myTelemetryEPMGear.AxisY[0].Title = "RPM";
                myTelemetryEPMGear.AxisX[0].Title = "Vehicle Speed";
                myTelemetryEPMGear.ChartLegend.Visibility = Visibility.Visible;
                // Walks the first distance samples, so mR_gear, mR_veh and mR_engine must each
                // hold at least distance entries. If distance is zero, nothing is added and the
                // chart stays empty.
                for (int i = 0; i < distance; i++)
                {
                    // Each sample goes into the series for its gear: gear g goes to index g-1. For
                    // example, a sample with gear 3, speed 180 and engine 11000 becomes the point
                    // (180, 11000) in series 2. Samples with a gear outside 1 to 8 are not
                    // plotted.
                    if (mR_gear[i] == 1)
                    {
                        (SeriesCollectionTelemetryEPMGear[0].Values).Add(new ScatterPoint(Convert.ToDouble(mR_veh[i]), Convert.ToDouble(mR_engine[i])));
                    }
                    if (mR_gear[i] == 2)
                    {
                        (SeriesCollectionTelemetryEPMGear[1].Values).Add(new ScatterPoint(Convert.ToDouble(mR_veh[i]), Convert.ToDouble(mR_engine[i])));
                    }
                    if (mR_gear[i] == 3)
                    {
                        (SeriesCollectionTelemetryEPMGear[2].Values).Add(new ScatterPoint(Convert.ToDouble(mR_veh[i]), Convert.ToDouble(mR_engine[i])));
                    }
                    if (mR_gear[i] == 4)
                    {
                        (SeriesCollectionTelemetryEPMGear[3].Values).Add(new ScatterPoint(Convert.ToDouble(mR_veh[i]), Convert.ToDouble(mR_engine[i])));
                    }
                    if (mR_gear[i] == 5)
                    {
                        (SeriesCollectionTelemetryEPMGear[4].Values).Add(new ScatterPoint(Convert.ToDouble(mR_veh[i]), Convert.ToDouble(mR_engine[i])));
                    }
                    if (mR_gear[i] == 6)
                    {
                        (SeriesCollectionTelemetryEPMGear[5].Values).Add(new ScatterPoint(Convert.ToDouble(mR_veh[i]), Convert.ToDouble(mR_engine[i])));
                    }
                    if (mR_gear[i] == 7)
                    {
                        (SeriesCollectionTelemetryEPMGear[6].Values).Add(new ScatterPoint(Convert.ToDouble(mR_veh[i]), Convert.ToDouble(mR_engine[i])));
                    }
                    if (mR_gear[i] == 8)
                    {
                        (SeriesCollectionTelemetryEPMGear[7].Values).Add(new ScatterPoint(Convert.ToDouble(mR_veh[i]), Convert.ToDouble(mR_engine[i])));
                    }
                }
                // The legend is placed at the bottom and the X axis gets a separator every 20
                // units, so the 0 to 350 range shows about 18 gridlines.
                myTelemetryEPMGear.LegendLocation = LiveCharts.LegendLocation.Bottom;
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator { Step = 20 };

            }
            else if (telemetryScenariosSelection2 == 1)
            {
                // Scenarios 1 to 4 plot tyre surface temperature against mR_gGes, one wheel per
                // branch. The last argument, 0 to 3, selects FL, FR, RL or RR, in the same order
                // as the array passed in.
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Surface Temperature FL";
                // The label text is built from the value drawScatter returns, so drawScatter runs
                // and plots before the label is updated.
                this.lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempSurfaceFL, mR_gGes, tempMinTyre, tempMaxTyre, 0) + " °C";

                // The tyre views use a single plotted channel, so the legend is hidden again and
                // its location removed after drawScatter has run.
                myTelemetryEPMGear.ChartLegend.Visibility = Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LiveCharts.LegendLocation.None;
                // Surface temperature views use a gridline every 5 units, and the inner
                // temperature views below use every 2.
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator { Step = 5 };
            }

            else if (telemetryScenariosSelection2 == 2)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Surface Temperature FR";
                this.lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempSurfaceFR, mR_gGes, tempMinTyre, tempMaxTyre, 1) + " °C";
                myTelemetryEPMGear.ChartLegend.Visibility = Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LiveCharts.LegendLocation.None;
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator { Step = 5 };
            }

            else if (telemetryScenariosSelection2 == 3)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Surface Temperature RL";
                this.lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempSurfaceRL, mR_gGes, tempMinTyre, tempMaxTyre, 2) + " °C";
                myTelemetryEPMGear.ChartLegend.Visibility = Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LiveCharts.LegendLocation.None;
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator { Step = 5 };
            }
            else if (telemetryScenariosSelection2 == 4)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Surface Temperature RR";
                this.lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempSurfaceRR, mR_gGes, tempMinTyre, tempMaxTyre, 3) + " °C";
                myTelemetryEPMGear.ChartLegend.Visibility = Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LiveCharts.LegendLocation.None;
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator { Step = 5 };
            }
            else if (telemetryScenariosSelection2 == 5)
            {
                // Scenarios 5 to 8 follow the same pattern as 1 to 4, but take the inner
                // temperature arrays and keep the wheel index 0 to 3.
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Inner Temperature FL";
                this.lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempInnerFL, mR_gGes, tempMinTyre, tempMaxTyre, 0) + " °C";
                myTelemetryEPMGear.ChartLegend.Visibility = Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LiveCharts.LegendLocation.None;
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator { Step = 2 };
            }
            else if (telemetryScenariosSelection2 == 6)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Inner Temperature FR";
                this.lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempInnerFR, mR_gGes, tempMinTyre, tempMaxTyre, 1) + " °C";
                myTelemetryEPMGear.ChartLegend.Visibility = Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LiveCharts.LegendLocation.None;
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator { Step = 2 };
            }
            else if (telemetryScenariosSelection2 == 7)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Inner Temperature RL";
                this.lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempInnerRL, mR_gGes, tempMinTyre, tempMaxTyre, 2) + " °C";
                myTelemetryEPMGear.ChartLegend.Visibility = Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LiveCharts.LegendLocation.None;
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator { Step = 2 };

            }
            else if (telemetryScenariosSelection2 == 8)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Inner Temperature RR";
                this.lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempInnerRR, mR_gGes, tempMinTyre, tempMaxTyre, 3) + " °C";
                myTelemetryEPMGear.ChartLegend.Visibility = Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LiveCharts.LegendLocation.None;
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator { Step = 2 };
            }

            else if (telemetryScenariosSelection2 == 9)
            {
                // For the pressure scenarios 9 to 12, the limit values are replaced by 19 and 10
                // before drawScatterP is called. All four pressure branches pass 3 as the last
                // argument, whichever wheel's array is plotted.
                tempMinTyre = 19;
                tempMaxTyre = 10;
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Pressure FL";
                // drawScatterP still runs here and draws the pressure chart, but the label text
                // built from its result is overwritten with an empty string a few lines later. The
                // pressure views therefore show no label.
                this.lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatterP(mR_tyrePressureFL, mR_gGes, tempMinTyre, tempMaxTyre, 3) + " °C";
                myTelemetryEPMGear.ChartLegend.Visibility = Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LiveCharts.LegendLocation.None;
                this.lb_tyreTempBest.Content = "";
                // A 0.1 separator step gives fine gridlines for the small numeric range of the
                // pressure values.
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator { Step = 0.1 };
            }

            else if (telemetryScenariosSelection2 == 10)
            {
                // Same as scenario 9 for the FR pressure array. The label is cleared right after
                // drawScatterP returns, and the legend is hidden after the separator is set; the
                // order of these steps does not change the result.
                tempMinTyre = 19;
                tempMaxTyre = 10;
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Pressure FR";
                this.lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatterP(mR_tyrePressureFR, mR_gGes, tempMinTyre, tempMaxTyre, 3) + " °C";
                this.lb_tyreTempBest.Content = "";
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator { Step = 0.1 };
                myTelemetryEPMGear.ChartLegend.Visibility = Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LiveCharts.LegendLocation.None;
            }

            else if (telemetryScenariosSelection2 == 11)
            {
                // Same as scenario 9 for the RL pressure array.
                tempMinTyre = 19;
                tempMaxTyre = 10;
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Pressure RL";
                this.lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatterP(mR_tyrePressureRL, mR_gGes, tempMinTyre, tempMaxTyre, 3) + " °C";
                this.lb_tyreTempBest.Content = "";
                myTelemetryEPMGear.ChartLegend.Visibility = Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LiveCharts.LegendLocation.None;
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator { Step = 0.1 };
            }

            else if (telemetryScenariosSelection2 == 12)
            {
                // Same as scenario 9 for the RR pressure array.
                tempMinTyre = 19;
                tempMaxTyre = 10;
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Pressure RR";
                this.lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatterP(mR_tyrePressureRR, mR_gGes, tempMinTyre, tempMaxTyre, 3) + " °C";
                this.lb_tyreTempBest.Content = "";
                myTelemetryEPMGear.ChartLegend.Visibility = Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LiveCharts.LegendLocation.None;
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator { Step = 0.1 };
            }
            else if (telemetryScenariosSelection2 == 0)
            {
                // Scenario 0 swaps the chart for the two race track canvases and clears the label.
                // The series were already emptied above, so switching back later starts from a
                // blank chart.
                this.myTelemetryEPMGear.Visibility = Visibility.Hidden;
                this.my2CanvasRaceTrackSetup.Visibility = Visibility.Visible;
                this.my2CanvasRaceTrackPosition.Visibility = Visibility.Visible;
                this.lb_tyreTempBest.Content = "";
                // The track is drawn for MainWindow.setupTrackId, a static value shared with the
                // main window, so the track is whichever one that value names at the time of the
                // call.
                this.DrawRaceTrackWindowSetup(MainWindow.setupTrackId);

            }
            else if (telemetryScenariosSelection2 == 14)
            {
                // Scenario 14 shows the same track canvases as scenario 0 but does not clear
                // lb_tyreTempBest, so any earlier label text remains.
                this.myTelemetryEPMGear.Visibility = Visibility.Hidden;
                this.my2CanvasRaceTrackSetup.Visibility = Visibility.Visible;
                this.my2CanvasRaceTrackPosition.Visibility = Visibility.Visible;
                this.DrawRaceTrackWindowSetup(MainWindow.setupTrackId);
                // The energy heat map is drawn after the track setup, so it is drawn on top of
                // what DrawRaceTrackWindowSetup has just drawn.
                this.DrawEnergyHeatMapSetup();
            }

            // This check runs after every branch, including an unmatched selection, and is the
            // only place where the canvases are hidden and the chart is shown. Scenarios 0 and 14
            // skip it because their branches already hid the chart and showed the canvases.
            if (telemetryScenariosSelection2 != 0 && telemetryScenariosSelection2 != 14)
            {
                this.my2CanvasRaceTrackSetup.Visibility = Visibility.Hidden;
                this.my2CanvasRaceTrackPosition.Visibility = Visibility.Hidden;
                this.myTelemetryEPMGear.Visibility = Visibility.Visible;
            }
        }
    }
}
