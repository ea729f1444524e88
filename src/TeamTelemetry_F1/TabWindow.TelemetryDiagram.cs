/*
 * Redraws the first telemetry chart of the tab window for a slice of the recorded samples and
 * fills its summary labels. updateDiagram1 first empties all eight chart series and resolves the
 * end index. If the slice is not empty, it takes the branch chosen by
 * telemetryScenariosSelection1. That branch copies one kind of per-sample data from the mR_ arrays
 * into the series, and several branches also copy from the mC_ comparison arrays when
 * lapCompChecked is set. Each branch works out its own minimum and maximum, writes the labels and
 * sets the Y axis range and chart width from them, and a single Update call then redraws the
 * chart. The method shares the chart, its series collection, the labels, the sample arrays,
 * distance and lapCompChecked with the rest of the window.
 */
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using MySqlConnector;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Interaktionslogik für TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Shows the samples from index begin up to but not including end; an end of 99999 means up
        /// to distance. The arrays read by the selected branch need at least end entries, and the
        /// series collection needs at least eight series, because all eight are indexed on every
        /// call. When end is not greater than begin, the series are only emptied and no redraw is
        /// requested.
        /// </summary>
        public void updateDiagram1(int begin, int end)
        {
            // Both extra labels are cleared on every call. Only the wheel slip and lap time
            // branches write label1 again, and only wheel slip writes label2, so these labels stay
            // blank for every other selection.
            lb_Telemetry1_label1.Content = "";
            lb_Telemetry1_label2.Content = "";
            // One set of accumulators serves every branch. min is seeded high and max at zero, so
            // a shown minimum can never exceed its seed and a shown maximum never drops below
            // zero. For example, suspension values that are all 250 still report a minimum of
            // 200.0 mm.
            double avg = 0;
            double sum = 0;
            double max = 0;
            double min = 200;
            double good = 0;
            double overheated = 0;
            double percentage = 0;
            double percnOverheated = 0;
            double percnGood = 0;
            double tyreTempArea = 0;

            // Every series is emptied before refilling, so samples from the previous call do not
            // stay on the chart. In the branches below, indices 0 to 3 carry the four wheels in
            // the order RL, RR, FL, FR, index 4 carries the comparison lap and index 5 carries the
            // lap time delta.
            if (SeriesCollectionTelemetry1[0].Values.Count > 0)
            {
                SeriesCollectionTelemetry1[0].Values.Clear();
            }
            if (SeriesCollectionTelemetry1[1].Values.Count > 0)
            {
                SeriesCollectionTelemetry1[1].Values.Clear();
            }
            if (SeriesCollectionTelemetry1[2].Values.Count > 0)
            {
                SeriesCollectionTelemetry1[2].Values.Clear();
            }
            if (SeriesCollectionTelemetry1[3].Values.Count > 0)
            {
                SeriesCollectionTelemetry1[3].Values.Clear();
            }
            if (SeriesCollectionTelemetry1[4].Values.Count > 0)
            {
                SeriesCollectionTelemetry1[4].Values.Clear();
            }
            if (SeriesCollectionTelemetry1[5].Values.Count > 0)
            {
                SeriesCollectionTelemetry1[5].Values.Clear();
            }
            if (SeriesCollectionTelemetry1[6].Values.Count > 0)
            {
                SeriesCollectionTelemetry1[6].Values.Clear();
            }
            if (SeriesCollectionTelemetry1[7].Values.Count > 0)
            {
                SeriesCollectionTelemetry1[7].Values.Clear();
            }
            // 99999 is treated as a sentinel and replaced by distance, which the loops below then
            // use as their exclusive upper bound. Any other end is used exactly as passed in, with
            // no check against the lengths of the arrays.
            if (end == 99999)
            {
                end = distance;
            }
            // Default width for the chart. Most branches then set their own width a few pixels
            // apart. The wheel slip, lap time and tyre wear branches change it again depending on
            // how large the values turn out to be.
            myTelemetry1.Width = 966;
            // An empty or reversed range skips every branch and the final Update. This also keeps
            // the later average and percentage divisions by end - begin away from zero.
            if (end > begin)
            {
                // Only one branch runs per call, so the resets at the start of each branch restate
                // the starting values the locals already hold. A selection outside 0 to 19 matches
                // no branch and leaves the chart with empty series before the Update below.
                if (telemetryScenariosSelection1 == 0)
                {
                    avg = 0;
                    sum = 0;
                    tyreTempArea = 0;
                    max = 0;
                    min = 200;
                    overheated = 0;
                    percentage = 0;
                    percnOverheated = 0;
                    percnGood = 0;
                    // The suspension branch fills the four wheel series and gives every value the
                    // same weight. There is no filter for zero or negative readings, so any of
                    // them can set the minimum.
                    myTelemetry1.AxisY[0].Title = "Suspension in mm";
                    myTelemetry1.Width = 964;
                    for (int i = begin; i < end; i++)
                    {
                        SeriesCollectionTelemetry1[0].Values.Add(mR_susRL[i]);
                        SeriesCollectionTelemetry1[1].Values.Add(mR_susRR[i]);
                        SeriesCollectionTelemetry1[2].Values.Add(mR_susFL[i]);
                        SeriesCollectionTelemetry1[3].Values.Add(mR_susFR[i]);
                        // Each sample adds four values to sum, one per wheel, which is why the
                        // average further down divides by 4 as well as by the sample count.
                        sum = sum + mR_susRL[i];
                        sum = sum + mR_susRR[i];
                        sum = sum + mR_susFL[i];
                        sum = sum + mR_susFR[i];
                        max = Math.Max(max, mR_susRL[i]);
                        max = Math.Max(max, mR_susRR[i]);
                        max = Math.Max(max, mR_susFL[i]);
                        max = Math.Max(max, mR_susFR[i]);
                        min = Math.Min(min, mR_susRL[i]);
                        min = Math.Min(min, mR_susRR[i]);
                        min = Math.Min(min, mR_susFL[i]);
                        min = Math.Min(min, mR_susFR[i]);
                    } // for i
                    // The average is taken over every wheel reading. For example, 10 samples whose
                    // 40 values add up to 1200 give 1200 / 10 / 4 = 30.0 mm.
                    avg = sum / (end - begin) / 4;
                    lbDiagr1_Avg.Content = "Susp Avg: " + avg.ToString("0.0") + " mm";
                    lbDiagr1_Min.Content = "Susp Min: " + min.ToString("0.0") + " mm";
                    lbDiagr1_Max.Content = "Susp Max: " + max.ToString("0.0") + " mm";
                    lbDiagr1_100.Content = "";
                    lbDiagr1_80.Content = "";
                    // Collapses the first Y axis section to a zero-width band at 0, so it marks no
                    // range for this data. This assumes the axis has at least one section, which
                    // most branches below also rely on.
                    myTelemetry1.AxisY[0].Sections[0].Value = 0;
                    myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;
                    // The axis is padded by a fixed 5 mm beyond the extremes. For example, a
                    // minimum of 20 and a maximum of 60 give an axis from 15 to 65.
                    myTelemetry1.AxisY[0].MinValue = min - 5;
                    myTelemetry1.AxisY[0].MaxValue = max + 5;
                } else if (telemetryScenariosSelection1 == 1)
                {
                    // The surface temperature branch plots all four wheels and also counts
                    // readings below and above the optimal window set by optTyreTempAreaMin and
                    // optTyreTempAreaMax.
                    myTelemetry1.AxisY[0].Title = "Surface Tyre Temp in °C";
                    avg = 0;
                    sum = 0;
                    tyreTempArea = 0;
                    // max starts at 105 instead of 0, so the axis top is never below 105 + 10 =
                    // 115 °C, even when every tyre is colder than that.
                    max = 105;
                    min = 200;
                    overheated = 0;
                    percentage = 0;
                    percnOverheated = 0;
                    percnGood = 0;
                    // Every reading is plotted and counts toward max. Only readings above 0 enter
                    // sum, min and the below-window count, so zero samples cannot drag the minimum
                    // to 0.
                    for (int i = begin; i < end; i++)
                    {
                        SeriesCollectionTelemetry1[0].Values.Add(mR_tempSurfaceRL[i]);
                        SeriesCollectionTelemetry1[1].Values.Add(mR_tempSurfaceRR[i]);
                        SeriesCollectionTelemetry1[2].Values.Add(mR_tempSurfaceFL[i]);
                        SeriesCollectionTelemetry1[3].Values.Add(mR_tempSurfaceFR[i]);
                        max = Math.Max(max, mR_tempSurfaceRL[i]);
                        max = Math.Max(max, mR_tempSurfaceRR[i]);
                        max = Math.Max(max, mR_tempSurfaceFL[i]);
                        max = Math.Max(max, mR_tempSurfaceFR[i]);
                        // tyreTempArea counts the positive readings that lie below
                        // optTyreTempAreaMin, one count per wheel and sample, so one sample can
                        // add up to four.
                        if (mR_tempSurfaceRL[i] > 0)
                        {
                            sum = sum + mR_tempSurfaceRL[i];
                            min = Math.Min(min, mR_tempSurfaceRL[i]);
                            if (mR_tempSurfaceRL[i] < optTyreTempAreaMin)
                            {
                                tyreTempArea = tyreTempArea + 1;
                            }
                        }
                        if (mR_tempSurfaceRR[i] > 0)
                        {
                            sum = sum + mR_tempSurfaceRR[i];
                            min = Math.Min(min, mR_tempSurfaceRR[i]);
                            if (mR_tempSurfaceRR[i] < optTyreTempAreaMin)
                            {
                                tyreTempArea = tyreTempArea + 1;
                            }
                        }
                        if (mR_tempSurfaceFL[i] > 0)
                        {
                            sum = sum + mR_tempSurfaceFL[i];
                            min = Math.Min(min, mR_tempSurfaceFL[i]);
                            if (mR_tempSurfaceFL[i] < optTyreTempAreaMin)
                            {
                                tyreTempArea = tyreTempArea + 1;
                            }
                        }
                        if (mR_tempSurfaceFR[i] > 0)
                        {
                            sum = sum + mR_tempSurfaceFR[i];
                            min = Math.Min(min, mR_tempSurfaceFR[i]);
                            if (mR_tempSurfaceFR[i] < optTyreTempAreaMin)
                            {
                                tyreTempArea = tyreTempArea + 1;
                            }
                        }
                        // The overheat counts use every reading, without the positive check,
                        // compared against optTyreTempAreaMax. Each wheel adds at most one per
                        // sample.
                        if (mR_tempSurfaceRL[i] > optTyreTempAreaMax)
                        {
                            overheated = overheated + 1;
                        }
                        if (mR_tempSurfaceRR[i] > optTyreTempAreaMax)
                        {
                            overheated = overheated + 1;
                        }
                        if (mR_tempSurfaceFL[i] > optTyreTempAreaMax)
                        {
                            overheated = overheated + 1;
                        }
                        if (mR_tempSurfaceFR[i] > optTyreTempAreaMax)
                        {
                            overheated = overheated + 1;
                        }
                    } // for i
                    // The divisor counts all four wheels of every sample, including zero readings
                    // that were not added to sum, so zeros lower the average. For example, 10
                    // samples with 36 positive readings of 90 give 3240 / 10 / 4 = 81.0 °C.
                    avg = sum / (end - begin) / 4;
                    // Both shares are percentages of all wheel readings. For example, 6 overheated
                    // readings over 15 samples give 6 / 15 / 4 * 100 = 10.
                    percnOverheated = overheated / (end - begin) / 4 * 100;
                    percnGood = tyreTempArea / (end - begin) / 4 * 100;
                    lbDiagr1_Avg.Content = "Temp Avg: " + avg.ToString("0.0") + " °C";
                    lbDiagr1_Min.Content = "Temp Min: " + min.ToString("0.0") + " °C";
                    lbDiagr1_Max.Content = "Temp Max: " + max.ToString("0.0") + " °C";
                    lbDiagr1_100.Content = "";
                    lbDiagr1_80.Content = "";
                    myTelemetry1.AxisY[0].Sections[0].Value = 0;
                    myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;
                    // The axis is padded by 10 °C on each side. With a minimum of 70 and a maximum
                    // of 105, it runs from 60 to 115.
                    myTelemetry1.AxisY[0].MinValue = min - 10;
                    myTelemetry1.AxisY[0].MaxValue = max + 10;
                } else if (telemetryScenariosSelection1 == 2)
                {
                    avg = 0;
                    sum = 0;
                    tyreTempArea = 0;
                    max = 0;
                    min = 200;
                    overheated = 0;
                    percentage = 0;
                    percnOverheated = 0;
                    percnGood = 0;
                    // The inner temperature branch uses the same counting rules as the surface
                    // branch. Here max starts at 0, so the axis top follows the readings down, and
                    // this branch does not touch the first axis section.
                    myTelemetry1.AxisY[0].Title = "Inner Tyre Temp in °C";
                    for (int i = begin; i < end; i++)
                    {
                        SeriesCollectionTelemetry1[0].Values.Add(mR_tempInnerRL[i]);
                        SeriesCollectionTelemetry1[1].Values.Add(mR_tempInnerRR[i]);
                        SeriesCollectionTelemetry1[2].Values.Add(mR_tempInnerFL[i]);
                        SeriesCollectionTelemetry1[3].Values.Add(mR_tempInnerFR[i]);
                        max = Math.Max(max, mR_tempInnerRL[i]);
                        max = Math.Max(max, mR_tempInnerRR[i]);
                        max = Math.Max(max, mR_tempInnerFL[i]);
                        max = Math.Max(max, mR_tempInnerFR[i]);
                        // Readings at or below 0 are plotted and can raise max, but they are left
                        // out of sum, min and the below-window count.
                        if (mR_tempInnerRL[i] > 0)
                        {
                            sum = sum + mR_tempInnerRL[i];
                            min = Math.Min(min, mR_tempInnerRL[i]);
                            if (mR_tempInnerRL[i] < optTyreTempAreaMin)
                            {
                                tyreTempArea = tyreTempArea + 1;
                            }
                        }
                        if (mR_tempInnerRR[i] > 0)
                        {
                            sum = sum + mR_tempInnerRR[i];
                            min = Math.Min(min, mR_tempInnerRR[i]);
                            if (mR_tempInnerRR[i] < optTyreTempAreaMin)
                            {
                                tyreTempArea = tyreTempArea + 1;
                            }
                        }
                        if (mR_tempInnerFL[i] > 0)
                        {
                            sum = sum + mR_tempInnerFL[i];
                            min = Math.Min(min, mR_tempInnerFL[i]);
                            if (mR_tempInnerFL[i] < optTyreTempAreaMin)
                            {
                                tyreTempArea = tyreTempArea + 1;
                            }
                        }
                        if (mR_tempInnerFR[i] > 0)
                        {
                            sum = sum + mR_tempInnerFR[i];
                            min = Math.Min(min, mR_tempInnerFR[i]);
                            if (mR_tempInnerFR[i] < optTyreTempAreaMin)
                            {
                                tyreTempArea = tyreTempArea + 1;
                            }
                        }
                        // As in the surface branch, overheated counts readings above
                        // optTyreTempAreaMax with no positive check.
                        if (mR_tempInnerRL[i] > optTyreTempAreaMax)
                        {
                            overheated = overheated + 1;
                        }
                        if (mR_tempInnerRR[i] > optTyreTempAreaMax)
                        {
                            overheated = overheated + 1;
                        }
                        if (mR_tempInnerFL[i] > optTyreTempAreaMax)
                        {
                            overheated = overheated + 1;
                        }
                        if (mR_tempInnerFR[i] > optTyreTempAreaMax)
                        {
                            overheated = overheated + 1;
                        }
                    } // for i
                    // Same per-wheel average as above. Zero readings are left out of sum but still
                    // counted in the divisor.
                    avg = sum / (end - begin) / 4;
                    percnOverheated = overheated / (end - begin) / 4 * 100;
                    percnGood = tyreTempArea / (end - begin) / 4 * 100;
                    lbDiagr1_Avg.Content = "Temp Avg: " + avg.ToString("0.0") + " °C";
                    lbDiagr1_Min.Content = "Temp Min: " + min.ToString("0.0") + " °C";
                    lbDiagr1_Max.Content = "Temp Max: " + max.ToString("0.0") + " °C";
                    lbDiagr1_100.Content = "";
                    lbDiagr1_80.Content = "";
                    // The padding here is 15 °C. With a minimum of 60 and a maximum of 100, the
                    // axis spans 45 to 115.
                    myTelemetry1.AxisY[0].MinValue = min - 15;
                    myTelemetry1.AxisY[0].MaxValue = max + 15;
                }
                else if (telemetryScenariosSelection1 == 3)
                {
                    avg = 0;
                    sum = 0;
                    max = 0;
                    // min starts at 2000 rather than 200, so brake minima up to 2000 can be shown
                    // before the seed caps them.
                    min = 2000;
                    overheated = 0;
                    percentage = 0;
                    percnOverheated = 0;
                    percnGood = 0;
                    myTelemetry1.AxisY[0].Title = "Brake Temp in °C";
                    for (int i = begin; i < end; i++)
                    {
                        SeriesCollectionTelemetry1[0].Values.Add(mR_brakeRL[i]);
                        SeriesCollectionTelemetry1[1].Values.Add(mR_brakeRR[i]);
                        SeriesCollectionTelemetry1[2].Values.Add(mR_brakeFL[i]);
                        SeriesCollectionTelemetry1[3].Values.Add(mR_brakeFR[i]);

                        // All brake readings enter sum and max. Only positive ones enter min, so
                        // samples reading 0 do not set the minimum.
                        sum = sum + mR_brakeRL[i];
                        sum = sum + mR_brakeRR[i];
                        sum = sum + mR_brakeFL[i];
                        sum = sum + mR_brakeFR[i];

                        max = Math.Max(max, mR_brakeRL[i]);
                        max = Math.Max(max, mR_brakeRR[i]);
                        max = Math.Max(max, mR_brakeFL[i]);
                        max = Math.Max(max, mR_brakeFR[i]);

                        if (mR_brakeRL[i] > 0)
                        {
                            min = Math.Min(min, mR_brakeRL[i]);
                        }
                        if (mR_brakeRR[i] > 0)
                        {
                            min = Math.Min(min, mR_brakeRR[i]);
                        }
                        if (mR_brakeFL[i] > 0)
                        {
                            min = Math.Min(min, mR_brakeFL[i]);
                        }
                        if (mR_brakeFR[i] > 0)
                        {
                            min = Math.Min(min, mR_brakeFR[i]);
                        }
                    } // for i
                    // For example, 5 samples whose 20 readings total 8000 give 8000 / 5 / 4 =
                    // 400.0 °C. Zero readings still count in the divisor here.
                    avg = sum / (end - begin) / 4;
                    lbDiagr1_Avg.Content = "Temp Avg: " + avg.ToString("0.0") + " °C";
                    lbDiagr1_Min.Content = "Temp Min: " + min.ToString("0.0") + " °C";
                    lbDiagr1_Max.Content = "Temp Max: " + max.ToString("0.0") + " °C";
                    lbDiagr1_100.Content = "";
                    lbDiagr1_80.Content = "";
                    myTelemetry1.AxisY[0].Sections[0].Value = 0;
                    myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;
                    // The axis is padded by 10 °C on each side of the brake extremes.
                    myTelemetry1.AxisY[0].MinValue = min - 10;
                    myTelemetry1.AxisY[0].MaxValue = max + 10;
                } else if (telemetryScenariosSelection1 == 4)
                {
                    // negativ and positiv are sample counts, not percentages. negativ counts
                    // braking samples with rear slip and positiv counts braking samples with front
                    // slip, matching the Rear and Front labels further down.
                    double percnnegativ = 0;
                    double percnpositiv = 0;
                    int negativ = 0;
                    int positiv = 0;
                    avg = 0;
                    sum = 0;
                    max = 0;
                    min = 2000;
                    overheated = 0;
                    percentage = 0;
                    percnOverheated = 0;
                    percnGood = 0;
                    myTelemetry1.AxisY[0].Title = "Wheel Slip";
                    for (int i = begin; i < end; i++)
                    {
                        // A sample counts only when mR_brk is above 90 and at least one wheel of
                        // the axle has slip below -0.1. One sample can count for both axles, but
                        // for each axle at most once. For example, brk 95 with RL -0.2 and RR 0.0
                        // adds one to negativ.
                        if (mR_brk[i] > 90)
                        {
                            if (mR_wheelSlipRL[i] < -0.1 || mR_wheelSlipRR[i] < -0.1)
                            {
                                negativ = negativ + 1;
                            }
                        }
                        if (mR_brk[i] > 90)
                        {
                            if (mR_wheelSlipFL[i] < -0.1 || mR_wheelSlipFR[i] < -0.1)
                            {
                                positiv = positiv + 1;
                            }
                        }
                        // All four slip values are plotted and go into sum, max and min with no
                        // positive filter, so negative slip can set the minimum. Because min
                        // starts at 2000, any slip value below that lowers it.
                        SeriesCollectionTelemetry1[0].Values.Add(mR_wheelSlipRL[i]);
                        SeriesCollectionTelemetry1[1].Values.Add(mR_wheelSlipRR[i]);
                        SeriesCollectionTelemetry1[2].Values.Add(mR_wheelSlipFL[i]);
                        SeriesCollectionTelemetry1[3].Values.Add(mR_wheelSlipFR[i]);
                        sum = sum + mR_wheelSlipRL[i];
                        sum = sum + mR_wheelSlipRR[i];
                        sum = sum + mR_wheelSlipFL[i];
                        sum = sum + mR_wheelSlipFR[i];
                        max = Math.Max(max, mR_wheelSlipRL[i]);
                        max = Math.Max(max, mR_wheelSlipRR[i]);
                        max = Math.Max(max, mR_wheelSlipFL[i]);
                        max = Math.Max(max, mR_wheelSlipFR[i]);
                        min = Math.Min(min, mR_wheelSlipRL[i]);
                        min = Math.Min(min, mR_wheelSlipRR[i]);
                        min = Math.Min(min, mR_wheelSlipFL[i]);
                        min = Math.Min(min, mR_wheelSlipFR[i]);
                    } // for i
                    // Same per-wheel average as the other branches: sum divided by the sample
                    // count and by 4.
                    avg = sum / (end - begin) / 4;
                    // The two shares split the braking slip events between the axles and add up to
                    // 100; 3 front and 1 rear events give 75.0 % and 25.0 %. With no events, both
                    // divisions are 0.0 / 0.0, which is NaN for double, and ToString shows NaN.
                    percnpositiv = (double)positiv / (double)(positiv + negativ) * 100;
                    percnnegativ = (double)negativ / (double)(positiv + negativ) * 100;
                    lb_Telemetry1_label1.Content = "Wheel Slip Brake Front: " + percnpositiv.ToString("0.0") + " %";

                    lb_Telemetry1_label2.Content = "Wheel Slip Brake Rear: " + percnnegativ.ToString("0.0") + " %";
                    lbDiagr1_Avg.Content = "Wheel Slip Avg: " + avg.ToString("0.0");
                    lbDiagr1_Min.Content = "Wheel Slip Min: " + min.ToString("0.0");
                    lbDiagr1_Max.Content = "Wheel Slip Max: " + max.ToString("0.0");
                    lbDiagr1_100.Content = "";
                    lbDiagr1_80.Content = "";
                    myTelemetry1.AxisY[0].Sections[0].Value = 0;
                    myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;
                    // Larger magnitudes make the chart a few pixels wider. A maximum of 1000 or
                    // more gives 971 and a minimum at or below -100 gives 970. When both hold, the
                    // minimum check runs last and wins.
                    if (max >= 1000)
                    {
                        myTelemetry1.Width = 971;
                    }
                    if (min <= -100)
                    {
                        myTelemetry1.Width = 970;
                    }
                    // The padding is half the magnitude on each side, and Math.Abs makes a
                    // negative minimum move further down. For example, a minimum of -0.4 and a
                    // maximum of 0.6 give an axis from -0.6 to 0.9.
                    myTelemetry1.AxisY[0].MinValue = min - Math.Abs(min) * 0.50;
                    myTelemetry1.AxisY[0].MaxValue = max + Math.Abs(max) * 0.50;
                }
                else if (telemetryScenariosSelection1 == 5)
                {
                    avg = 0;
                    sum = 0;
                    max = 0;
                    min = 200;
                    overheated = 0;
                    percentage = 0;
                    percnOverheated = 0;
                    percnGood = 0;
                    myTelemetry1.Width = 961;
                    // The wheel speed branch plots the four wheels and fills the same average,
                    // minimum and maximum labels, but without units.
                    myTelemetry1.AxisY[0].Title = "Wheel Speed";
                    for (int i = begin; i < end; i++)
                    {
                        SeriesCollectionTelemetry1[0].Values.Add(mR_wheelSpeedRL[i]);
                        SeriesCollectionTelemetry1[1].Values.Add(mR_wheelSpeedRR[i]);
                        SeriesCollectionTelemetry1[2].Values.Add(mR_wheelSpeedFL[i]);
                        SeriesCollectionTelemetry1[3].Values.Add(mR_wheelSpeedFR[i]);
                        // Every speed enters sum and max. The checks below let only positive
                        // speeds into min, so wheels standing at 0 do not pull it down.
                        sum = sum + mR_wheelSpeedRL[i];
                        sum = sum + mR_wheelSpeedRR[i];
                        sum = sum + mR_wheelSpeedFL[i];
                        sum = sum + mR_wheelSpeedFR[i];
                        max = Math.Max(max, mR_wheelSpeedRL[i]);
                        max = Math.Max(max, mR_wheelSpeedRR[i]);
                        max = Math.Max(max, mR_wheelSpeedFL[i]);
                        max = Math.Max(max, mR_wheelSpeedFR[i]);
                        if (mR_wheelSpeedRL[i] > 0)
                        {
                            min = Math.Min(min, mR_wheelSpeedRL[i]);
                        }
                        if (mR_wheelSpeedRR[i] > 0)
                        {
                            min = Math.Min(min, mR_wheelSpeedRR[i]);
                        }
                        if (mR_wheelSpeedFL[i] > 0)
                        {
                            min = Math.Min(min, mR_wheelSpeedFL[i]);
                        }
                        if (mR_wheelSpeedFR[i] > 0)
                        {
                            min = Math.Min(min, mR_wheelSpeedFR[i]);
                        }
                    } // for i
                    // Zero speeds are included in sum and in the divisor, so samples taken while
                    // stationary lower the average. For example, 4 samples with 16 readings
                    // totalling 1600 give 100.0.
                    avg = sum / (end - begin) / 4;
                    lbDiagr1_Avg.Content = "Wheel Speed Avg: " + avg.ToString("0.0");
                    lbDiagr1_Min.Content = "Wheel Speed Min: " + min.ToString("0.0");
                    lbDiagr1_Max.Content = "Wheel Speed Max: " + max.ToString("0.0");
                    lbDiagr1_100.Content = "";
                    lbDiagr1_80.Content = "";
                    myTelemetry1.AxisY[0].Sections[0].Value = 0;
                    myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;
                    // Each bound is widened by 10 percent of itself. For example, a minimum of 50
                    // and a maximum of 300 give an axis from 45 to 330. Because min is seeded at
                    // 200, speeds that are all above 200 still start the axis at 180.
                    myTelemetry1.AxisY[0].MinValue = min - min * 0.1;
                    myTelemetry1.AxisY[0].MaxValue = max + max * 0.1;
                }
                else if (telemetryScenariosSelection1 == 6) // lap time
                {
                    avg = 0;
                    sum = 0;
                    max = 0;
                    min = 200;
                    myTelemetry1.Width = 961;
                    // The lap time branch draws a single trace, not four wheels. It shows only the
                    // range length in label1 and leaves the statistics labels blank.
                    myTelemetry1.AxisY[0].Title = "Lap Time";
                    // The loop skips the first five samples of the range. If the range holds five
                    // or fewer, nothing is plotted, and max and min keep their seeds of 0 and 200
                    // for the axis calculation.
                    for (int i = begin + 5; i < end; i++)
                    {
                        // With lap comparison on, the branch plots the difference to the
                        // comparison lap, scaled by 1000, on series 5. Without it, the raw lap
                        // time goes to series 0.
                        if (lapCompChecked)
                        {
                            // For example, mR_Lap_t 61.25 and mC_Lap_t 61.10 give (61.25 - 61.10)
                            // * 1000 = 150. A negative result means the current value is below the
                            // comparison value.
                            double lapTime = (mR_Lap_t[i] - mC_Lap_t[i]) * 1000;
                            SeriesCollectionTelemetry1[5].Values.Add(lapTime);
                            // Every delta is plotted, but it enters max and min only when both lap
                            // times are positive. Samples where either lap has no time yet
                            // therefore do not set the axis range.
                            if ((mR_Lap_t[i] > 0) && (mC_Lap_t[i] > 0))
                            {
                                max = Math.Max(max, lapTime);
                            }
                            if ((mR_Lap_t[i] > 0) && (mC_Lap_t[i] > 0))
                            {
                                min = Math.Min(min, lapTime);
                            }
                        }
                        else
                        {
                            // Raw lap times all count toward max and min, with no positive filter
                            // and with min seeded at 200.
                            SeriesCollectionTelemetry1[0].Values.Add(mR_Lap_t[i]);
                            max = Math.Max(max, mR_Lap_t[i]);
                            min = Math.Min(min, mR_Lap_t[i]);
                        }
                    } // for i
                    // The label reports the length of the requested range in metres, end minus
                    // begin, including the five skipped samples. For example, begin 100 and end
                    // 600 show 500.0 m.
                    lb_Telemetry1_label1.Content = "Distance: " + (end - begin).ToString("0.0") + " m";
                    lbDiagr1_Avg.Content = "";
                    lbDiagr1_Min.Content = "";
                    lbDiagr1_Max.Content = "";
                    lbDiagr1_100.Content = "";
                    lbDiagr1_80.Content = "";
                    myTelemetry1.AxisY[0].Sections[0].Value = 0;
                    myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;
                    // The width grows with the magnitude of the values. Outside ±100 it is 969 and
                    // outside ±1000 it is 975, which overrides the earlier setting; otherwise it
                    // stays at 961.
                    if (max > 100 || min < -100)
                    {
                        myTelemetry1.Width = 969;
                    } else
                    {
                        myTelemetry1.Width = 961;
                    }
                    if (min < -1000 || max > 1000)
                    {
                        myTelemetry1.Width = 975;
                    }
                    // Each bound moves by 1 percent of itself. A minimum of -200 and a maximum of
                    // 300 give -202 and 303; a positive minimum moves up by the same rule, so 50
                    // becomes 50.5.
                    myTelemetry1.AxisY[0].MinValue = min + min * 0.01;
                    myTelemetry1.AxisY[0].MaxValue = max + max * 0.01;
                }
                else if (telemetryScenariosSelection1 == 7)
                {
                    avg = 0;
                    sum = 0;
                    max = 0;
                    min = 200;
                    overheated = 0;
                    percentage = 0;
                    percnOverheated = 0;
                    percnGood = 0;
                    myTelemetry1.Width = 961;
                    // The tyre pressure branch uses the counting pattern of the temperature
                    // branches, but with the fixed limits 80 and 100 in place of
                    // optTyreTempAreaMin and optTyreTempAreaMax.
                    myTelemetry1.AxisY[0].Title = "Tyre pressures in PSI";
                    for (int i = begin; i < end; i++)
                    {
                        SeriesCollectionTelemetry1[0].Values.Add(mR_tyrePressureRL[i]);
                        SeriesCollectionTelemetry1[1].Values.Add(mR_tyrePressureRR[i]);
                        SeriesCollectionTelemetry1[2].Values.Add(mR_tyrePressureFL[i]);
                        SeriesCollectionTelemetry1[3].Values.Add(mR_tyrePressureFR[i]);
                        max = Math.Max(max, mR_tyrePressureRL[i]);
                        max = Math.Max(max, mR_tyrePressureRR[i]);
                        max = Math.Max(max, mR_tyrePressureFL[i]);
                        max = Math.Max(max, mR_tyrePressureFR[i]);
                        // Only positive pressures enter sum, min and the below-80 count. A reading
                        // of 0 fails the positive check before the limit is tested.
                        if (mR_tyrePressureRL[i] > 0)
                        {
                            sum = sum + mR_tyrePressureRL[i];
                            min = Math.Min(min, mR_tyrePressureRL[i]);
                            if (mR_tyrePressureRL[i] < 80)
                            {
                                tyreTempArea = tyreTempArea + 1;
                            }
                        }
                        if (mR_tyrePressureRR[i] > 0)
                        {
                            sum = sum + mR_tyrePressureRR[i];
                            min = Math.Min(min, mR_tyrePressureRR[i]);
                            if (mR_tyrePressureRR[i] < 80)
                            {
                                tyreTempArea = tyreTempArea + 1;
                            }
                        }
                        if (mR_tyrePressureFL[i] > 0)
                        {
                            sum = sum + mR_tyrePressureFL[i];
                            min = Math.Min(min, mR_tyrePressureFL[i]);
                            if (mR_tyrePressureFL[i] < 80)
                            {
                                tyreTempArea = tyreTempArea + 1;
                            }
                        }
                        if (mR_tyrePressureFR[i] > 0)
                        {
                            sum = sum + mR_tyrePressureFR[i];
                            min = Math.Min(min, mR_tyrePressureFR[i]);
                            if (mR_tyrePressureFR[i] < 80)
                            {
                                tyreTempArea = tyreTempArea + 1;
                            }
                        }
                        // Pressures above 100 are counted in overheated, the same counter the
                        // temperature branches use, with no positive check.
                        if (mR_tyrePressureRL[i] > 100)
                        {
                            overheated = overheated + 1;
                        }
                        if (mR_tyrePressureRR[i] > 100)
                        {
                            overheated = overheated + 1;
                        }
                        if (mR_tyrePressureFL[i] > 100)
                        {
                            overheated = overheated + 1;
                        }
                        if (mR_tyrePressureFR[i] > 100)
                        {
                            overheated = overheated + 1;
                        }
                    } // for i
                    // Same per-wheel average. Zero readings left out of sum still count in the
                    // divisor, so a tyre reading 0 lowers the shown average.
                    avg = sum / (end - begin) / 4;
                    percnOverheated = overheated / (end - begin) / 4 * 100;
                    percnGood = tyreTempArea / (end - begin) / 4 * 100;
                    lbDiagr1_Avg.Content = "Pressure Avg: " + avg.ToString("0.0") + " PSI";
                    lbDiagr1_Min.Content = "Pressure Min: " + min.ToString("0.0") + " PSI";
                    lbDiagr1_Max.Content = "Pressure Max: " + max.ToString("0.0") + " PSI";
                    lbDiagr1_100.Content = "";
                    lbDiagr1_80.Content = "";
                    myTelemetry1.AxisY[0].Sections[0].Value = 0;
                    myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;
                    // The axis is padded by a fixed 0.3 PSI. For example, a minimum of 21.5 and a
                    // maximum of 23.0 give an axis from 21.2 to 23.3.
                    myTelemetry1.AxisY[0].MinValue = min - 0.3;
                    myTelemetry1.AxisY[0].MaxValue = max + 0.3;
                }
                else if (telemetryScenariosSelection1 == 8)
                {
                    // Orientation
                    myTelemetry1.AxisY[0].Title = "Pitch Angle in °";
                    // This branch reads mR_rakeAngle and has no comparison trace, no statistics
                    // labels and no use of lapCompChecked, unlike the angle branches 11 to 13.
                    myTelemetry1.Width = 959;
                    avg = 0;
                    sum = 0;
                    max = 0;
                    min = 200;
                    // Every angle enters max and min. An all-negative trace keeps max at its seed
                    // of 0, so the axis top stays at 0.
                    for (int i = begin; i < end; i++)
                    {
                        SeriesCollectionTelemetry1[0].Values.Add(mR_rakeAngle[i]);
                        max = Math.Max(max, mR_rakeAngle[i]);
                        min = Math.Min(min, mR_rakeAngle[i]);
                    } // for i
                    lbDiagr1_Avg.Content = "";
                    lbDiagr1_Min.Content = "";
                    lbDiagr1_Max.Content = "";
                    lbDiagr1_100.Content = "";
                    lbDiagr1_80.Content = "";
                    myTelemetry1.AxisY[0].Sections[0].Value = 0;
                    myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;
                    // Math.Abs keeps the padding pointing outward for negative values. For
                    // example, a minimum of -1.5 and a maximum of 2.0 give an axis from -1.65 to
                    // 2.2.
                    myTelemetry1.AxisY[0].MinValue = min - Math.Abs(min) * 0.1;
                    myTelemetry1.AxisY[0].MaxValue = max + Math.Abs(max) * 0.1;
                }
                else if (telemetryScenariosSelection1 == 9)
                {
                    // The longitudinal force branch is the first of several single-channel
                    // branches that can overlay the comparison lap.
                    myTelemetry1.AxisY[0].Title = "Longitudinal G-Forces m/s2";
                    myTelemetry1.Width = 960;
                    avg = 0;
                    sum = 0;
                    max = 0;
                    min = 200;
                    // With lap comparison on, the comparison lap's value at the same index goes to
                    // series 4 and also into max and min, so both traces fit the axis. The mC_
                    // array then needs at least end entries too.
                    for (int i = begin; i < end; i++)
                    {
                        SeriesCollectionTelemetry1[0].Values.Add(mR_gLon[i]);
                        max = Math.Max(max, mR_gLon[i]);
                        min = Math.Min(min, mR_gLon[i]);
                        if (lapCompChecked)
                        {
                            max = Math.Max(max, mC_gLon[i]);
                            min = Math.Min(min, mC_gLon[i]);
                            SeriesCollectionTelemetry1[4].Values.Add(mC_gLon[i]);
                        }
                    } // for i
                    lbDiagr1_Avg.Content = "";
                    lbDiagr1_Min.Content = "";
                    lbDiagr1_Max.Content = "";
                    lbDiagr1_100.Content = "";
                    lbDiagr1_80.Content = "";
                    myTelemetry1.AxisY[0].Sections[0].Value = 0;
                    myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;
                    // For example, a minimum of -12.0 and a maximum of 8.0 give an axis from -13.2
                    // to 8.8.
                    myTelemetry1.AxisY[0].MinValue = min - Math.Abs(min) * 0.1;
                    myTelemetry1.AxisY[0].MaxValue = max + Math.Abs(max) * 0.1;
                }
                else if (telemetryScenariosSelection1 == 10)
                {
                    // Same layout as the longitudinal branch, reading mR_gLat and, with comparison
                    // on, mC_gLat into series 4.
                    myTelemetry1.AxisY[0].Title = "Lateral G-Forces m/s2";
                    myTelemetry1.Width = 960;
                    avg = 0;
                    sum = 0;
                    max = 0;
                    min = 200;
                    // Both laps feed the same max and min, so the axis is sized to whichever lap
                    // reaches further in either direction.
                    for (int i = begin; i < end; i++)
                    {
                        SeriesCollectionTelemetry1[0].Values.Add(mR_gLat[i]);
                        max = Math.Max(max, mR_gLat[i]);
                        min = Math.Min(min, mR_gLat[i]);
                        if (lapCompChecked)
                        {
                            max = Math.Max(max, mC_gLat[i]);
                            min = Math.Min(min, mC_gLat[i]);
                            SeriesCollectionTelemetry1[4].Values.Add(mC_gLat[i]);
                        }
                    } // for i
                    lbDiagr1_Avg.Content = "";
                    lbDiagr1_Min.Content = "";
                    lbDiagr1_Max.Content = "";
                    lbDiagr1_100.Content = "";
                    lbDiagr1_80.Content = "";
                    myTelemetry1.AxisY[0].Sections[0].Value = 0;
                    myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;
                    // If every lateral value is negative, max stays at its seed of 0 and the axis
                    // top ends at 0.
                    myTelemetry1.AxisY[0].MinValue = min - Math.Abs(min) * 0.1;
                    myTelemetry1.AxisY[0].MaxValue = max + Math.Abs(max) * 0.1;
                }
                else if (telemetryScenariosSelection1 == 11)
                {
                    // Same layout again, plotting mR_yaw and, with comparison on, mC_yaw on series
                    // 4.
                    myTelemetry1.AxisY[0].Title = "Yaw angle";
                    myTelemetry1.Width = 960;
                    avg = 0;
                    sum = 0;
                    max = 0;
                    min = 200;
                    // The comparison values join max and min only while lapCompChecked is true, so
                    // turning it off lets the axis shrink to the current lap.
                    for (int i = begin; i < end; i++)
                    {
                        SeriesCollectionTelemetry1[0].Values.Add(mR_yaw[i]);
                        max = Math.Max(max, mR_yaw[i]);
                        min = Math.Min(min, mR_yaw[i]);
                        if (lapCompChecked)
                        {
                            max = Math.Max(max, mC_yaw[i]);
                            min = Math.Min(min, mC_yaw[i]);
                            SeriesCollectionTelemetry1[4].Values.Add(mC_yaw[i]);
                        }
                    } // for i
                    lbDiagr1_Avg.Content = "";
                    lbDiagr1_Min.Content = "";
                    lbDiagr1_Max.Content = "";
                    lbDiagr1_100.Content = "";
                    lbDiagr1_80.Content = "";
                    myTelemetry1.AxisY[0].Sections[0].Value = 0;
                    myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;
                    // Ten percent padding on each side, outward for both signs because Math.Abs is
                    // used.
                    myTelemetry1.AxisY[0].MinValue = min - Math.Abs(min) * 0.1;
                    myTelemetry1.AxisY[0].MaxValue = max + Math.Abs(max) * 0.1;
                }
                else if (telemetryScenariosSelection1 == 12)
                {
                    // Plots mR_pitch, with mC_pitch on series 4 when comparison is on. This branch
                    // is separate from the selection 8 branch, which reads mR_rakeAngle.
                    myTelemetry1.AxisY[0].Title = "Pitch angle";
                    myTelemetry1.Width = 960;
                    avg = 0;
                    sum = 0;
                    max = 0;
                    min = 200;
                    // Current and comparison pitch values share one min and max, seeded at 200 and
                    // 0.
                    for (int i = begin; i < end; i++)
                    {
                        SeriesCollectionTelemetry1[0].Values.Add(mR_pitch[i]);
                        max = Math.Max(max, mR_pitch[i]);
                        min = Math.Min(min, mR_pitch[i]);
                        if (lapCompChecked)
                        {
                            max = Math.Max(max, mC_pitch[i]);
                            min = Math.Min(min, mC_pitch[i]);
                            SeriesCollectionTelemetry1[4].Values.Add(mC_pitch[i]);
                        }
                    } // for i
                    lbDiagr1_Avg.Content = "";
                    lbDiagr1_Min.Content = "";
                    lbDiagr1_Max.Content = "";
                    lbDiagr1_100.Content = "";
                    lbDiagr1_80.Content = "";
                    myTelemetry1.AxisY[0].Sections[0].Value = 0;
                    myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;
                    myTelemetry1.AxisY[0].MinValue = min - Math.Abs(min) * 0.1;
                    myTelemetry1.AxisY[0].MaxValue = max + Math.Abs(max) * 0.1;
                }
                else if (telemetryScenariosSelection1 == 13)
                {
                    // Plots mR_roll, with mC_roll on series 4 when comparison is on, using the
                    // same axis rule as the other angle branches.
                    myTelemetry1.AxisY[0].Title = "Roll angle";
                    myTelemetry1.Width = 960;
                    avg = 0;
                    sum = 0;
                    max = 0;
                    min = 200;
                    // For example, roll values from -3.0 to 2.5 give an axis from -3.3 to 2.75.
                    for (int i = begin; i < end; i++)
                    {
                        SeriesCollectionTelemetry1[0].Values.Add(mR_roll[i]);
                        max = Math.Max(max, mR_roll[i]);
                        min = Math.Min(min, mR_roll[i]);
                        if (lapCompChecked)
                        {
                            max = Math.Max(max, mC_roll[i]);
                            min = Math.Min(min, mC_roll[i]);
                            SeriesCollectionTelemetry1[4].Values.Add(mC_roll[i]);
                        }
                    } // for i
                    lbDiagr1_Avg.Content = "";
                    lbDiagr1_Min.Content = "";
                    lbDiagr1_Max.Content = "";
                    lbDiagr1_100.Content = "";
                    lbDiagr1_80.Content = "";
                    myTelemetry1.AxisY[0].Sections[0].Value = 0;
                    myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;
                    myTelemetry1.AxisY[0].MinValue = min - Math.Abs(min) * 0.1;
                    myTelemetry1.AxisY[0].MaxValue = max + Math.Abs(max) * 0.1;
                }
                else if (telemetryScenariosSelection1 == 14)
                {
                    // The steering branch uses a width of 964 instead of 960 but otherwise follows
                    // the same pattern as the angle branches.
                    myTelemetry1.AxisY[0].Title = "Steerangle";
                    myTelemetry1.Width = 964;
                    avg = 0;
                    sum = 0;
                    max = 0;
                    min = 200;
                    // mR_steerAngle is plotted on series 0 and mC_steerAngle on series 4; both
                    // feed the shared min and max.
                    for (int i = begin; i < end; i++)
                    {
                        SeriesCollectionTelemetry1[0].Values.Add(mR_steerAngle[i]);
                        max = Math.Max(max, mR_steerAngle[i]);
                        min = Math.Min(min, mR_steerAngle[i]);
                        if (lapCompChecked)
                        {
                            max = Math.Max(max, mC_steerAngle[i]);
                            min = Math.Min(min, mC_steerAngle[i]);
                            SeriesCollectionTelemetry1[4].Values.Add(mC_steerAngle[i]);
                        }
                    } // for i
                    lbDiagr1_Avg.Content = "";
                    lbDiagr1_Min.Content = "";
                    lbDiagr1_Max.Content = "";
                    lbDiagr1_100.Content = "";
                    lbDiagr1_80.Content = "";
                    myTelemetry1.AxisY[0].Sections[0].Value = 0;
                    myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;
                    myTelemetry1.AxisY[0].MinValue = min - Math.Abs(min) * 0.1;
                    myTelemetry1.AxisY[0].MaxValue = max + Math.Abs(max) * 0.1;
                }
                else if (telemetryScenariosSelection1 == 15)
                {
                    avg = 0;
                    sum = 0;
                    max = 0;
                    min = 200;
                    overheated = 0;
                    percentage = 0;
                    percnOverheated = 0;
                    percnGood = 0;
                    myTelemetry1.Width = 961;
                    // The tyre wear branch counts with the limits 80 and 100 like the pressure
                    // branch. The average label is left blank here, so only the minimum and
                    // maximum are shown.
                    myTelemetry1.AxisY[0].Title = "Tyre wear in %";
                    for (int i = begin; i < end; i++)
                    {
                        SeriesCollectionTelemetry1[0].Values.Add(mR_tyreWearRL[i]);
                        SeriesCollectionTelemetry1[1].Values.Add(mR_tyreWearRR[i]);
                        SeriesCollectionTelemetry1[2].Values.Add(mR_tyreWearFL[i]);
                        SeriesCollectionTelemetry1[3].Values.Add(mR_tyreWearFR[i]);
                        max = Math.Max(max, mR_tyreWearRL[i]);
                        max = Math.Max(max, mR_tyreWearRR[i]);
                        max = Math.Max(max, mR_tyreWearFL[i]);
                        max = Math.Max(max, mR_tyreWearFR[i]);
                        // Only positive wear values enter sum, min and the below-80 count, so
                        // tyres with no wear at 0 do not set the minimum.
                        if (mR_tyreWearRL[i] > 0)
                        {
                            sum = sum + mR_tyreWearRL[i];
                            min = Math.Min(min, mR_tyreWearRL[i]);
                            if (mR_tyreWearRL[i] < 80)
                            {
                                tyreTempArea = tyreTempArea + 1;
                            }
                        }
                        if (mR_tyreWearRR[i] > 0)
                        {
                            sum = sum + mR_tyreWearRR[i];
                            min = Math.Min(min, mR_tyreWearRR[i]);
                            if (mR_tyreWearRR[i] < 80)
                            {
                                tyreTempArea = tyreTempArea + 1;
                            }
                        }
                        if (mR_tyreWearFL[i] > 0)
                        {
                            sum = sum + mR_tyreWearFL[i];
                            min = Math.Min(min, mR_tyreWearFL[i]);
                            if (mR_tyreWearFL[i] < 80)
                            {
                                tyreTempArea = tyreTempArea + 1;
                            }
                        }
                        if (mR_tyreWearFR[i] > 0)
                        {
                            sum = sum + mR_tyreWearFR[i];
                            min = Math.Min(min, mR_tyreWearFR[i]);
                            if (mR_tyreWearFR[i] < 80)
                            {
                                tyreTempArea = tyreTempArea + 1;
                            }
                        }
                        // Wear above 100 is counted in overheated, using every reading without the
                        // positive check.
                        if (mR_tyreWearRL[i] > 100)
                        {
                            overheated = overheated + 1;
                        }
                        if (mR_tyreWearRR[i] > 100)
                        {
                            overheated = overheated + 1;
                        }
                        if (mR_tyreWearFL[i] > 100)
                        {
                            overheated = overheated + 1;
                        }
                        if (mR_tyreWearFR[i] > 100)
                        {
                            overheated = overheated + 1;
                        }
                    } // for i
                    // Same per-wheel average and percentage calculations as the pressure branch,
                    // with zero readings still counted in the divisor.
                    avg = sum / (end - begin) / 4;
                    percnOverheated = overheated / (end - begin) / 4 * 100;
                    percnGood = tyreTempArea / (end - begin) / 4 * 100;
                    lbDiagr1_Avg.Content = "";
                    lbDiagr1_Min.Content = "Tyre Wear Min: " + min.ToString("0.0") + " %";
                    lbDiagr1_Max.Content = "Tyre Wear Max: " + max.ToString("0.0") + " %";
                    lbDiagr1_100.Content = "";
                    lbDiagr1_80.Content = "";
                    myTelemetry1.AxisY[0].Sections[0].Value = 0;
                    myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;
                    // Fixed padding of 0.3 percentage points. For example, wear from 2.0 to 6.5
                    // gives an axis from 1.7 to 6.8.
                    myTelemetry1.AxisY[0].MinValue = min - 0.3;
                    myTelemetry1.AxisY[0].MaxValue = max + 0.3;
                    // When the maximum wear is below 10, the chart narrows to 955. This check runs
                    // after the axis is set and overrides the 961 set at the start of the branch.
                    if (max < 10)
                    {
                        myTelemetry1.Width = 955;
                    }
                } else if (telemetryScenariosSelection1 == 16)
                {
                    // Plots mR_enginePowerICE, with mC_enginePowerICE on series 4 when comparison
                    // is on, and no statistics labels.
                    myTelemetry1.AxisY[0].Title = "Engine Power ICE";
                    myTelemetry1.Width = 964;
                    avg = 0;
                    sum = 0;
                    max = 0;
                    // Because min is seeded at 200, the minimum is capped at 200 when every
                    // reading is larger. In that case the axis starts at 200 - 20 = 180 rather
                    // than just below the lowest reading.
                    min = 200;
                    for (int i = begin; i < end; i++)
                    {
                        SeriesCollectionTelemetry1[0].Values.Add(mR_enginePowerICE[i]);
                        max = Math.Max(max, mR_enginePowerICE[i]);
                        min = Math.Min(min, mR_enginePowerICE[i]);
                        if (lapCompChecked)
                        {
                            max = Math.Max(max, mC_enginePowerICE[i]);
                            min = Math.Min(min, mC_enginePowerICE[i]);
                            SeriesCollectionTelemetry1[4].Values.Add(mC_enginePowerICE[i]);
                        }
                    } // for i
                    lbDiagr1_Avg.Content = "";
                    lbDiagr1_Min.Content = "";
                    lbDiagr1_Max.Content = "";
                    lbDiagr1_100.Content = "";
                    lbDiagr1_80.Content = "";
                    myTelemetry1.AxisY[0].Sections[0].Value = 0;
                    myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;
                    myTelemetry1.AxisY[0].MinValue = min - Math.Abs(min) * 0.1;
                    myTelemetry1.AxisY[0].MaxValue = max + Math.Abs(max) * 0.1;
                }
                else if (telemetryScenariosSelection1 == 17)
                {
                    // Same pattern for mR_enginePowerMGUK and mC_enginePowerMGUK.
                    myTelemetry1.AxisY[0].Title = "Engine Power MGUK";
                    myTelemetry1.Width = 964;
                    avg = 0;
                    sum = 0;
                    max = 0;
                    // With the 200 seed, MGUK power readings that never fall below 200 still give
                    // an axis starting at 180.
                    min = 200;
                    for (int i = begin; i < end; i++)
                    {
                        SeriesCollectionTelemetry1[0].Values.Add(mR_enginePowerMGUK[i]);
                        max = Math.Max(max, mR_enginePowerMGUK[i]);
                        min = Math.Min(min, mR_enginePowerMGUK[i]);
                        if (lapCompChecked)
                        {
                            max = Math.Max(max, mC_enginePowerMGUK[i]);
                            min = Math.Min(min, mC_enginePowerMGUK[i]);
                            SeriesCollectionTelemetry1[4].Values.Add(mC_enginePowerMGUK[i]);
                        }
                    } // for i
                    lbDiagr1_Avg.Content = "";
                    lbDiagr1_Min.Content = "";
                    lbDiagr1_Max.Content = "";
                    lbDiagr1_100.Content = "";
                    lbDiagr1_80.Content = "";
                    myTelemetry1.AxisY[0].Sections[0].Value = 0;
                    myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;
                    myTelemetry1.AxisY[0].MinValue = min - Math.Abs(min) * 0.1;
                    myTelemetry1.AxisY[0].MaxValue = max + Math.Abs(max) * 0.1;
                }
                else if (telemetryScenariosSelection1 == 18)
                {
                    // The stored energy branch rescales each value before plotting and uses a
                    // narrower width of 956.
                    myTelemetry1.AxisY[0].Title = "ERS Energy Stored [GJ]";
                    myTelemetry1.Width = 956;
                    avg = 0;
                    sum = 0;
                    max = 0;
                    min = 200;
                    for (int i = begin; i < end; i++)
                    {
                        // The value is divided by 1000 twice, so a reading of 3,500,000 is plotted
                        // as 3.5. The rescaled value, not the raw one, feeds max and min.
                        double tempVal = mR_ersStoreEnergy[i] / 1000 / 1000;
                        SeriesCollectionTelemetry1[0].Values.Add(tempVal);
                        max = Math.Max(max, tempVal);
                        min = Math.Min(min, tempVal);
                        if (lapCompChecked)
                        {
                            // The comparison value is rescaled the same way before it joins max,
                            // min and series 4, so both traces share one scale.
                            double tempVal1 = mC_ersStoreEnergy[i] / 1000 / 1000;
                            max = Math.Max(max, tempVal1);
                            min = Math.Min(min, tempVal1);
                            SeriesCollectionTelemetry1[4].Values.Add(tempVal1);
                        }
                    } // for i
                    lbDiagr1_Avg.Content = "";
                    lbDiagr1_Min.Content = "";
                    lbDiagr1_Max.Content = "";
                    lbDiagr1_100.Content = "";
                    lbDiagr1_80.Content = "";
                    myTelemetry1.AxisY[0].Sections[0].Value = 0;
                    myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;
                    myTelemetry1.AxisY[0].MinValue = min - Math.Abs(min) * 0.1;
                    myTelemetry1.AxisY[0].MaxValue = max + Math.Abs(max) * 0.1;
                }
                else if (telemetryScenariosSelection1 == 19)
                {
                    // The harvested energy branch follows the stored energy branch, reading
                    // mR_ersHarvestedThisLapMGUK and mC_ersHarvestedThisLapMGUK.
                    myTelemetry1.AxisY[0].Title = "Harvested MGUK [GJ]";
                    myTelemetry1.Width = 956;
                    avg = 0;
                    sum = 0;
                    max = 0;
                    min = 200;
                    for (int i = begin; i < end; i++)
                    {
                        // Scaled by the same factor of one million as the stored energy, so
                        // 1,200,000 is plotted as 1.2.
                        double tempVal = mR_ersHarvestedThisLapMGUK[i] / 1000 / 1000;
                        SeriesCollectionTelemetry1[0].Values.Add(tempVal);
                        max = Math.Max(max, tempVal);
                        min = Math.Min(min, tempVal);
                        if (lapCompChecked)
                        {
                            double tempVal1 = mC_ersHarvestedThisLapMGUK[i] / 1000 / 1000;
                            max = Math.Max(max, tempVal1);
                            min = Math.Min(min, tempVal1);
                            SeriesCollectionTelemetry1[4].Values.Add(tempVal1);
                        }
                    } // for i
                    lbDiagr1_Avg.Content = "";
                    lbDiagr1_Min.Content = "";
                    lbDiagr1_Max.Content = "";
                    lbDiagr1_100.Content = "";
                    lbDiagr1_80.Content = "";
                    myTelemetry1.AxisY[0].Sections[0].Value = 0;
                    myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;
                    // Ten percent outward padding. For example, values from 0.4 to 2.0 give an
                    // axis from 0.36 to 2.2.
                    myTelemetry1.AxisY[0].MinValue = min - Math.Abs(min) * 0.1;
                    myTelemetry1.AxisY[0].MaxValue = max + Math.Abs(max) * 0.1;
                }
                // A single redraw follows whichever branch ran, including when the selection
                // matched none. It is skipped entirely for an empty or reversed range.
                myTelemetry1.Update(false, false);
            } // end > begin
        }
    }
}
