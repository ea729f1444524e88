/*
 * Rebuilds the third telemetry chart for samples begin to end-1, choosing one of thirteen channel
 * layouts (0 to 12) by telemetryScenariosSelection3. Each branch fills freshly emptied series from
 * the mR_ arrays, and in several branches also from the mC_ arrays when lapCompChecked is set. It
 * then sets the Y axis title, limits and separator, and recolours the lines. Width and
 * cursorX_offset are reset to defaults first and then adjusted per branch. The four-corner
 * branches also accumulate sums, extremes and threshold counts as they load values, and a single
 * chart update at the end applies everything.
 */
using System;
using System.Windows;
using LiveCharts.Wpf;

namespace TeamTelemetry_F1
{
    public partial class TabWindow : Window
    {
        /// <summary>
        /// begin is inclusive and end exclusive, so every array read in the chosen branch must hold
        /// at least end entries or indexing throws an out-of-range exception. If begin is not below
        /// end, no values are added. A selection outside 0 to 12 matches no branch, leaving all
        /// four series empty before the final update.
        /// </summary>
        public void updateDiagram3(int begin, int end)
        {
            // All four series are emptied on every call so values from an earlier range or
            // scenario never mix with the new ones. Single-channel branches then leave series 1
            // and 2 empty.
            if (SeriesCollectionTelemetry3[0].Values.Count > 0)
                SeriesCollectionTelemetry3[0].Values.Clear();
            if (SeriesCollectionTelemetry3[1].Values.Count > 0)
                SeriesCollectionTelemetry3[1].Values.Clear();
            if (SeriesCollectionTelemetry3[2].Values.Count > 0)
                SeriesCollectionTelemetry3[2].Values.Clear();
            if (SeriesCollectionTelemetry3[3].Values.Count > 0)
                SeriesCollectionTelemetry3[3].Values.Clear();
            // Starting bounds shared by the branches. Branches 11 and 12 do not reset them, so
            // there the computed minimum can never exceed 200 and the maximum can never fall below
            // 0.
            double sum = 0, anzahl = 0, minWert = 200;
            double maxWert=0,hot=0;
            // 99999 acts as a marker for the whole recording: it is replaced by distance, so the
            // loops run up to distance-1.
            if (end == 99999) end = distance;

            // Width and cursorX_offset are reset here so that branches which set neither (6, 7 and
            // 8) start from 966 and 0 rather than from the previous scenario's values.
            myTelemetry3.Width = 966;
            cursorX_offset = 0.0;
            // Pedal layout: the two mR_ channels share axis 0 from -10 to 110, which puts the 0
            // and 100 percent levels inside the plot with a margin of 10 on each side.
            if (telemetryScenariosSelection3 == 0)
            {
                cursorX_offset = -2;
                myTelemetry3.Width = 966 - 2.0;

                myTelemetry3.AxisY[0].Title = "App / Brake in %";
                myTelemetry3.AxisY[0].Separator.StrokeThickness = 1;
                myTelemetry3.AxisY[0].Separator.Step = 50;
                myTelemetry3.AxisY[0].Separator.IsEnabled = true;
                // Series 0 and 1 are both bound to axis 0, so the two pedal lines are drawn on one
                // scale.
                SeriesCollectionTelemetry3[0].ScalesYAt = 0;

                SeriesCollectionTelemetry3[1].ScalesYAt = 0;
                myTelemetry3.AxisY[0].MinValue = -10;
                myTelemetry3.AxisY[0].MaxValue = 110;

                for (int i = begin; i < end; i++)
                {
                    SeriesCollectionTelemetry3[0].Values.Add(mR_app[i]);
                    SeriesCollectionTelemetry3[1].Values.Add(mR_brk[i]);
                    // Here the mC_ pedals fill series 2 and 3, whereas the other branches that use
                    // lapCompChecked put their mC_ data only in series 3.
                    if (lapCompChecked)
                    {
                        SeriesCollectionTelemetry3[2].Values.Add(mC_app[i]);
                        SeriesCollectionTelemetry3[3].Values.Add(mC_brk[i]);
                    }
                }
                (myTelemetry3.Series[0] as LineSeries).Stroke = System.Windows.Media.Brushes.Yellow;
                (myTelemetry3.Series[1] as LineSeries).Stroke = System.Windows.Media.Brushes.Red;
            }
            else if (telemetryScenariosSelection3 == 1)
            {
                // Values are divided by 100, so the fixed axis 0 to 180 covers raw values up to
                // 18000; for example 11500 is plotted at 115.
                myTelemetry3.AxisY[0].Title = "Engine Speed * 100";
                cursorX_offset = 0.0;
                myTelemetry3.Width = 966;
                SeriesCollectionTelemetry3[0].ScalesYAt = 0;

                myTelemetry3.AxisY[0].Separator.StrokeThickness = 1;
                myTelemetry3.AxisY[0].Separator.Step = 50;
                myTelemetry3.AxisY[0].Separator.IsEnabled = true;
                for (int i = begin; i < end; i++)
                {
                    // Dividing by 100.0 rather than 100 keeps the fractional part even when the
                    // array holds integers, so 11550 plots as 115.5 and not 115.
                    SeriesCollectionTelemetry3[0].Values.Add(mR_engine[i] / 100.0);
                    if (lapCompChecked)
                        SeriesCollectionTelemetry3[3].Values.Add(mC_engine[i] / 100.0);
                }

                myTelemetry3.AxisY[0].MinValue = 000;
                myTelemetry3.AxisY[0].MaxValue = 180;

                (myTelemetry3.Series[0] as LineSeries).Stroke = System.Windows.Media.Brushes.Orange;
            }
            else if (telemetryScenariosSelection3 == 2)
            {
                // Gear layout with a fixed axis from 0 to 9 and a separator every 2 units; width
                // and cursorX_offset are shifted together here.
                myTelemetry3.AxisY[0].Title = "Gear";
                cursorX_offset = -10.0;
                myTelemetry3.Width = 966 - 11.0;

                SeriesCollectionTelemetry3[0].ScalesYAt = 0;

                myTelemetry3.AxisY[0].Separator.StrokeThickness = 1;
                myTelemetry3.AxisY[0].Separator.Step = 2;
                myTelemetry3.AxisY[0].Separator.IsEnabled = true;
                for (int i = begin; i < end; i++)
                {
                    SeriesCollectionTelemetry3[0].Values.Add(mR_gear[i]);
                    if (lapCompChecked)
                        SeriesCollectionTelemetry3[3].Values.Add(mC_gear[i]);
                }

                myTelemetry3.AxisY[0].MinValue = 0;
                myTelemetry3.AxisY[0].MaxValue = 9;

                (myTelemetry3.Series[0] as LineSeries).Stroke = System.Windows.Media.Brushes.CornflowerBlue;
            }
            else if (telemetryScenariosSelection3 == 3)
            {
                // Step is set to 100 but IsEnabled is not touched, so the separator's visibility
                // is whatever the current Separator object had from an earlier call.
                myTelemetry3.AxisY[0].Title = "Vehicle speed";

                myTelemetry3.Width = 966;

                SeriesCollectionTelemetry3[0].ScalesYAt = 0;
                myTelemetry3.AxisY[0].Separator.StrokeThickness = 1;
                myTelemetry3.AxisY[0].Separator.Step = 100;
                for (int i = begin; i < end; i++)
                {
                    SeriesCollectionTelemetry3[0].Values.Add(mR_veh[i]);
                    if (lapCompChecked)
                        SeriesCollectionTelemetry3[3].Values.Add(mC_veh[i]);
                }

                myTelemetry3.AxisY[0].MinValue = 0;
                myTelemetry3.AxisY[0].MaxValue = 370;

                (myTelemetry3.Series[0] as LineSeries).Stroke = System.Windows.Media.Brushes.OrangeRed;
            }
            else if (telemetryScenariosSelection3 == 4)
            {
                // minWert restarts at 9999.9 so real samples below it set the minimum. Only mR_
                // samples drive the bounds, so mC_ values added to series 3 do not widen the axis.
                sum = 0;
                maxWert = 0;minWert = 9999.9;
                myTelemetry3.AxisY[0].Title = "ERS deployed";
                myTelemetry3.Width = 966.0+5.0;

                SeriesCollectionTelemetry3[0].ScalesYAt = 0;
                myTelemetry3.AxisY[0].Separator.StrokeThickness = 1;
                myTelemetry3.AxisY[0].Separator.Step = 100;
                for (int i = begin; i < end; i++)
                {
                    SeriesCollectionTelemetry3[0].Values.Add(mR_ersDeployed[i]);
                    maxWert = Math.Max(maxWert, mR_ersDeployed[i]);
                    minWert = Math.Min(minWert, mR_ersDeployed[i]);
                    if (lapCompChecked)
                        SeriesCollectionTelemetry3[3].Values.Add(mC_ersDeployed[i]);
                }

                // No padding in this branch: samples from 120 to 3400 give an axis from exactly
                // 120 to 3400.
                myTelemetry3.AxisY[0].MinValue = minWert;
                myTelemetry3.AxisY[0].MaxValue = maxWert;

                (myTelemetry3.Series[0] as LineSeries).Stroke = System.Windows.Media.Brushes.OrangeRed;

                // Replacing the Separator object discards the Step of 100 set above, so 1000
                // applies. Any later call into branches 0 to 3 then edits this new object rather
                // than the original one.
                myTelemetry3.AxisY[0].Separator = new LiveCharts.Wpf.Separator { Step =1000};
            }
            else if (telemetryScenariosSelection3 == 5)
            {
                sum = 0;
                // The bounds restart at 0 and 200 before the loop, so after the ±10 padding the
                // lower limit is at most 190 and the upper limit is at least 10.
                maxWert = 0; minWert = 200;
                hot = 0;

                myTelemetry3.Width = 966 - 2.0;
                myTelemetry3.AxisY[0].Title = "Suspension in mm";
                
                // All four corners fill all four series whatever lapCompChecked says, so no mC_
                // data is shown in this branch (the same holds for branches 6 to 10).
                for (int i = begin; i < end; i++)
                {
                    // Werte hinzufügen
                    SeriesCollectionTelemetry3[0].Values.Add(mR_susRL[i]);
                    SeriesCollectionTelemetry3[1].Values.Add(mR_susRR[i]);
                    SeriesCollectionTelemetry3[2].Values.Add(mR_susFL[i]);
                    SeriesCollectionTelemetry3[3].Values.Add(mR_susFR[i]);

                    // sum adds every corner, zero readings included, for the mean computed after
                    // the loop.
                    sum += mR_susRL[i];
                    sum += mR_susRR[i];
                    sum += mR_susFL[i];
                    sum += mR_susFR[i];

                    maxWert = Math.Max(maxWert, mR_susRL[i]);
                    maxWert = Math.Max(maxWert, mR_susRR[i]);
                    maxWert = Math.Max(maxWert, mR_susFL[i]);
                    maxWert = Math.Max(maxWert, mR_susFR[i]);

                    minWert = Math.Min(minWert, mR_susRL[i]);
                    minWert = Math.Min(minWert, mR_susRR[i]);
                    minWert = Math.Min(minWert, mR_susFL[i]);
                    minWert = Math.Min(minWert, mR_susFR[i]);
                }
                // The mean per corner reading is sum divided by the sample count and by 4: a sum
                // of 20000 over 100 samples gives 50. With an empty range this is 0/0, which in
                // double arithmetic yields NaN rather than an exception.
                anzahl = sum / (end - begin) / 4.0;

                // Padding of 10 on both ends: corner values from 30 to 80 give an axis from 20 to
                // 90.
                myTelemetry3.AxisY[0].MinValue = minWert - 10;
                myTelemetry3.AxisY[0].MaxValue = maxWert + 10;

                // Linienfarben einstellen
                (myTelemetry3.Series[0] as LineSeries).Stroke = System.Windows.Media.Brushes.Green;
                (myTelemetry3.Series[1] as LineSeries).Stroke = System.Windows.Media.Brushes.LightGreen;
                (myTelemetry3.Series[2] as LineSeries).Stroke = System.Windows.Media.Brushes.CornflowerBlue;
                (myTelemetry3.Series[3] as LineSeries).Stroke = System.Windows.Media.Brushes.LightBlue;

                myTelemetry3.AxisY[0].Separator = new LiveCharts.Wpf.Separator { Step = 20 };

            }
            else if (telemetryScenariosSelection3 == 6)
            {
                // maxWert starts at 105 instead of 0, so the padded axis top is never below 115,
                // even when every tyre reads cooler than that.
                myTelemetry3.AxisY[0].Title = "Surface Tyre Temp in °C";
                sum = 0;
                maxWert = 105; minWert = 200;
                hot = 0;
                double cold = 0;
                for (int i = begin; i < end; i++)
                {
                    // Werte hinzufügen
                    SeriesCollectionTelemetry3[0].Values.Add(mR_tempSurfaceRL[i]);
                    SeriesCollectionTelemetry3[1].Values.Add(mR_tempSurfaceRR[i]);
                    SeriesCollectionTelemetry3[2].Values.Add(mR_tempSurfaceFL[i]);
                    SeriesCollectionTelemetry3[3].Values.Add(mR_tempSurfaceFR[i]);

                    // Höchsten Wert finden
                    maxWert = Math.Max(maxWert, mR_tempSurfaceRL[i]);
                    maxWert = Math.Max(maxWert, mR_tempSurfaceRR[i]);
                    maxWert = Math.Max(maxWert, mR_tempSurfaceFL[i]);
                    maxWert = Math.Max(maxWert, mR_tempSurfaceFR[i]);

                    // Only positive readings enter sum and minWert, so zero entries cannot drag
                    // the axis minimum down. The mean below still divides by every corner slot of
                    // every sample.
                    if (mR_tempSurfaceRL[i] > 0)
                    {
                        sum += mR_tempSurfaceRL[i];
                        // Niedrigsten Wert finden
                        minWert = Math.Min(minWert, mR_tempSurfaceRL[i]);
                        // cold counts corner samples below optTyreTempAreaMin. Hot
                        // counts those above optTyreTempAreaMax, and zeros are included there
                        // because they never exceed a positive maximum.
                        if (mR_tempSurfaceRL[i] < optTyreTempAreaMin)
                            cold++;
                    }
                    if (mR_tempSurfaceRR[i] > 0)
                    {
                        sum += mR_tempSurfaceRR[i];
                        // Niedrigsten Wert finden
                        minWert = Math.Min(minWert, mR_tempSurfaceRR[i]);
                        if (mR_tempSurfaceRR[i] < optTyreTempAreaMin)
                            cold++;
                    }
                    if (mR_tempSurfaceFL[i] > 0)
                    {
                        sum += mR_tempSurfaceFL[i];
                        // Niedrigsten Wert finden
                        minWert = Math.Min(minWert, mR_tempSurfaceFL[i]);
                        if (mR_tempSurfaceFL[i] < optTyreTempAreaMin)
                            cold++;
                    }
                    if (mR_tempSurfaceFR[i] > 0)
                    {
                        sum += mR_tempSurfaceFR[i];
                        // Niedrixten Wert finden
                        minWert = Math.Min(minWert, mR_tempSurfaceFR[i]);
                        if (mR_tempSurfaceFR[i] < optTyreTempAreaMin)
                            cold++;
                    }

                    if (mR_tempSurfaceRL[i] > optTyreTempAreaMax)
                    {
                        hot++;
                    }
                    if (mR_tempSurfaceRR[i] > optTyreTempAreaMax)
                    {
                        hot++;
                    }
                    if (mR_tempSurfaceFL[i] > optTyreTempAreaMax)
                    {
                        hot++;
                    }
                    if (mR_tempSurfaceFR[i] > optTyreTempAreaMax)
                    {
                        hot++;
                    }
                }
                anzahl = sum / (end - begin) / 4.0;
                // hot and cold become percentages of all corner readings in the range. With 100
                // samples (400 readings) and 40 above optTyreTempAreaMax, hot is 40 / 100 / 4 *
                // 100 = 10.
                hot = hot / (end - begin) / 4.0 * 100.0;
                cold = cold / (end - begin) / 4.0 * 100.0;
                // These two labels are blanked only in this branch; the other branches leave their
                // content unchanged.
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";

                // With a lowest positive reading of 80 and a highest of 110, the axis runs from 70
                // to 120.
                myTelemetry3.AxisY[0].MinValue = minWert - 10;
                myTelemetry3.AxisY[0].MaxValue = maxWert + 10;

                // Linienfarben einstellen
                (myTelemetry3.Series[0] as LineSeries).Stroke = System.Windows.Media.Brushes.Green;
                (myTelemetry3.Series[1] as LineSeries).Stroke = System.Windows.Media.Brushes.LightGreen;
                (myTelemetry3.Series[2] as LineSeries).Stroke = System.Windows.Media.Brushes.CornflowerBlue;
                (myTelemetry3.Series[3] as LineSeries).Stroke = System.Windows.Media.Brushes.LightBlue;

                myTelemetry3.AxisY[0].Separator = new LiveCharts.Wpf.Separator { Step = 50 };
            }
            else if (telemetryScenariosSelection3 == 7)
            {
                // Same corner logic as the surface branch, except that maxWert starts at 0, the
                // padding is 15 and the separators fall every 10. The two labels are not cleared
                // here.
                sum = 0;
                maxWert = 0; minWert = 200;
                hot = 0;
                double cold = 0;
                myTelemetry3.AxisY[0].Title = "Inner Tyre Temp in °C";
                for (int i = begin; i < end; i++)
                {
                    // Werte hinzufügen
                    SeriesCollectionTelemetry3[0].Values.Add(mR_tempInnerRL[i]);
                    SeriesCollectionTelemetry3[1].Values.Add(mR_tempInnerRR[i]);
                    SeriesCollectionTelemetry3[2].Values.Add(mR_tempInnerFL[i]);
                    SeriesCollectionTelemetry3[3].Values.Add(mR_tempInnerFR[i]);

                    // Höchsten Wert finden
                    maxWert = Math.Max(maxWert, mR_tempInnerRL[i]);
                    maxWert = Math.Max(maxWert, mR_tempInnerRR[i]);
                    maxWert = Math.Max(maxWert, mR_tempInnerFL[i]);
                    maxWert = Math.Max(maxWert, mR_tempInnerFR[i]);

                    if (mR_tempInnerRL[i] > 0)
                    {
                        sum += mR_tempInnerRL[i];
                        // Niedrigsten Wert finden
                        minWert = Math.Min(minWert, mR_tempInnerRL[i]);
                        if (mR_tempInnerRL[i] < optTyreTempAreaMin)
                            cold++;
                    }
                    if (mR_tempInnerRR[i] > 0)
                    {
                        sum += mR_tempInnerRR[i];
                        // Niedrigsten Wert finden
                        minWert = Math.Min(minWert, mR_tempInnerRR[i]);
                        if (mR_tempInnerRR[i] < optTyreTempAreaMin)
                            cold++;
                    }
                    if (mR_tempInnerFL[i] > 0)
                    {
                        sum += mR_tempInnerFL[i];
                        // Niedrigsten Wert finden
                        minWert = Math.Min(minWert, mR_tempInnerFL[i]);
                        if (mR_tempInnerFL[i] < optTyreTempAreaMin)
                            cold++;
                    }
                    if (mR_tempInnerFR[i] > 0)
                    {
                        sum += mR_tempInnerFR[i];
                        // Niedrigsten Wert finden
                        minWert = Math.Min(minWert, mR_tempInnerFR[i]);
                        if (mR_tempInnerFR[i] < optTyreTempAreaMin)
                            cold++;
                    }

                    if (mR_tempInnerRL[i] > optTyreTempAreaMax)
                    {
                        hot++;
                    }
                    if (mR_tempInnerRR[i] > optTyreTempAreaMax)
                    {
                        hot++;
                    }
                    if (mR_tempInnerFL[i] > optTyreTempAreaMax)
                    {
                        hot++;
                    }
                    if (mR_tempInnerFR[i] > optTyreTempAreaMax)
                    {
                        hot++;
                    }
                }
                anzahl = sum / (end - begin) / 4.0;
                hot = hot / (end - begin) / 4.0 * 100.0;
                cold = cold / (end - begin) / 4.0 * 100.0;

                // Readings from 75 to 100 give an axis from 60 to 115.
                myTelemetry3.AxisY[0].MinValue = minWert - 15;
                myTelemetry3.AxisY[0].MaxValue = maxWert + 15;

                // Linienfarben einstellen
                (myTelemetry3.Series[0] as LineSeries).Stroke = System.Windows.Media.Brushes.Green;
                (myTelemetry3.Series[1] as LineSeries).Stroke = System.Windows.Media.Brushes.LightGreen;
                (myTelemetry3.Series[2] as LineSeries).Stroke = System.Windows.Media.Brushes.CornflowerBlue;
                (myTelemetry3.Series[3] as LineSeries).Stroke = System.Windows.Media.Brushes.LightBlue;

                myTelemetry3.AxisY[0].Separator = new LiveCharts.Wpf.Separator { Step = 10 };
            }
            else if (telemetryScenariosSelection3 == 8)
            {
                // minWert starts at 2000, so any positive reading below 2000 can set the minimum;
                // the 200 start used in other branches would let only readings under 200 do that.
                myTelemetry3.AxisY[0].Title = "Brake Temp in °C";
                sum = 0;
                maxWert = 0; minWert = 2000;
                hot = 0;
                for (int i = begin; i < end; i++)
                {
                    // Werte hinzufügen
                    SeriesCollectionTelemetry3[0].Values.Add(mR_brakeRL[i]);
                    SeriesCollectionTelemetry3[1].Values.Add(mR_brakeRR[i]);
                    SeriesCollectionTelemetry3[2].Values.Add(mR_brakeFL[i]);
                    SeriesCollectionTelemetry3[3].Values.Add(mR_brakeFR[i]);

                    // sum includes zero readings, while the minimum below considers only positive
                    // ones.
                    sum += mR_brakeRL[i];
                    sum += mR_brakeRR[i];
                    sum += mR_brakeFL[i];
                    sum += mR_brakeFR[i];

                    // Höchsten Wert finden
                    maxWert = Math.Max(maxWert, mR_brakeRL[i]);
                    maxWert = Math.Max(maxWert, mR_brakeRR[i]);
                    maxWert = Math.Max(maxWert, mR_brakeFL[i]);
                    maxWert = Math.Max(maxWert, mR_brakeFR[i]);

                    if (mR_brakeRL[i] > 0)
                    {
                        // Niedrigsten Wert finden
                        minWert = Math.Min(minWert, mR_brakeRL[i]);
                    }
                    if (mR_brakeRR[i] > 0)
                    {
                        // Niedrigsten Wert finden
                        minWert = Math.Min(minWert, mR_brakeRR[i]);
                    }
                    if (mR_brakeFL[i] > 0)
                    {
                        // Niedrigsten Wert finden
                        minWert = Math.Min(minWert, mR_brakeFL[i]);
                    }
                    if (mR_brakeFR[i] > 0)
                    {
                        // Niedrixten Wert finden
                        minWert = Math.Min(minWert, mR_brakeFR[i]);
                    }
                }
                anzahl = sum / (end - begin) / 4.0;

                // Padding of 10: readings from 300 to 900 give an axis from 290 to 910, with
                // separators every 300.
                myTelemetry3.AxisY[0].MinValue = minWert - 10;
                myTelemetry3.AxisY[0].MaxValue = maxWert + 10;

                // Linienfarben einstellen
                (myTelemetry3.Series[0] as LineSeries).Stroke = System.Windows.Media.Brushes.Green;
                (myTelemetry3.Series[1] as LineSeries).Stroke = System.Windows.Media.Brushes.LightGreen;
                (myTelemetry3.Series[2] as LineSeries).Stroke = System.Windows.Media.Brushes.CornflowerBlue;
                (myTelemetry3.Series[3] as LineSeries).Stroke = System.Windows.Media.Brushes.LightBlue;

                myTelemetry3.AxisY[0].Separator = new LiveCharts.Wpf.Separator { Step = 300 };

            }
            else if (telemetryScenariosSelection3 == 9)
            {
                // Slip layout: anzahl1minus counts samples where mR_brk is above 90 and RL or RR
                // slip is below -0.1, and anzahl2minus counts the same for FL or FR. Each counter
                // grows by at most one per sample.
                myTelemetry3.AxisY[0].Title = "Wheel Slip";

                myTelemetry3.Width = 966 + 3;

                int anzahl1minus = 0, anzahl2minus=0;
                sum = 0;
                maxWert = 0; minWert = 2000;
                hot = 0;
                
                for (int i = begin; i < end; i++)
                {
                    if (mR_brk[i] > 90)
                    {
                        if (mR_wheelSlipRL[i] < -0.1 || mR_wheelSlipRR[i] < -0.1)
                            anzahl1minus++;
                    }
                    if (mR_brk[i] > 90)
                    {
                        if (mR_wheelSlipFL[i] < -0.1 || mR_wheelSlipFR[i] < -0.1)
                            anzahl2minus++;
                    }

                    // Werte hinzufügen
                    SeriesCollectionTelemetry3[0].Values.Add(mR_wheelSlipRL[i]);
                    SeriesCollectionTelemetry3[1].Values.Add(mR_wheelSlipRR[i]);
                    SeriesCollectionTelemetry3[2].Values.Add(mR_wheelSlipFL[i]);
                    SeriesCollectionTelemetry3[3].Values.Add(mR_wheelSlipFR[i]);

                    // sum adds signed slip values, so negative and positive readings offset each
                    // other in the mean.
                    sum += mR_wheelSlipRL[i];
                    sum += mR_wheelSlipRR[i];
                    sum += mR_wheelSlipFL[i];
                    sum += mR_wheelSlipFR[i];

                    // Höchsten Wert finden
                    maxWert = Math.Max(maxWert, mR_wheelSlipRL[i]);
                    maxWert = Math.Max(maxWert, mR_wheelSlipRR[i]);
                    maxWert = Math.Max(maxWert, mR_wheelSlipFL[i]);
                    maxWert = Math.Max(maxWert, mR_wheelSlipFR[i]);

                    // Niedrigsten Wert finden
                    minWert = Math.Min(minWert, mR_wheelSlipRL[i]);
                    minWert = Math.Min(minWert, mR_wheelSlipRR[i]);
                    minWert = Math.Min(minWert, mR_wheelSlipFL[i]);
                    minWert = Math.Min(minWert, mR_wheelSlipFR[i]);
                }
                anzahl = sum / (end - begin) / 4.0;

                // Each end is padded by half its own magnitude: a minimum of -0.4 gives -0.6 and a
                // maximum of 0.2 gives 0.3. Since maxWert starts at 0, the top is never below 0,
                // and a maximum of exactly 0 gets no padding.
                myTelemetry3.AxisY[0].MinValue = minWert - Math.Abs(minWert) * 0.50;
                myTelemetry3.AxisY[0].MaxValue = maxWert + Math.Abs(maxWert) * 0.50;

                // Linienfarben einstellen
                (myTelemetry3.Series[0] as LineSeries).Stroke = System.Windows.Media.Brushes.Green;
                (myTelemetry3.Series[1] as LineSeries).Stroke = System.Windows.Media.Brushes.LightGreen;
                (myTelemetry3.Series[2] as LineSeries).Stroke = System.Windows.Media.Brushes.CornflowerBlue;
                (myTelemetry3.Series[3] as LineSeries).Stroke = System.Windows.Media.Brushes.LightBlue;

                myTelemetry3.AxisY[0].Separator = new LiveCharts.Wpf.Separator { Step = 500 };
            }
            else if (telemetryScenariosSelection3 == 10)
            {
                myTelemetry3.AxisY[0].Title = "Wheel Speed";

                myTelemetry3.Width = 966 - 5;

                sum = 0;
                // minWert starts at 200 and takes only positive readings, so stationary zero
                // readings do not pull the lower bound to 0.
                maxWert = 0; minWert = 200;
                hot = 0;
                for (int i = begin; i < end; i++)
                {
                    // Werte hinzufügen
                    SeriesCollectionTelemetry3[0].Values.Add(mR_wheelSpeedRL[i]);
                    SeriesCollectionTelemetry3[1].Values.Add(mR_wheelSpeedRR[i]);
                    SeriesCollectionTelemetry3[2].Values.Add(mR_wheelSpeedFL[i]);
                    SeriesCollectionTelemetry3[3].Values.Add(mR_wheelSpeedFR[i]);

                    sum += mR_wheelSpeedRL[i];
                    sum += mR_wheelSpeedRR[i];
                    sum += mR_wheelSpeedFL[i];
                    sum += mR_wheelSpeedFR[i];

                    // Höchsten Wert finden
                    maxWert = Math.Max(maxWert, mR_wheelSpeedRL[i]);
                    maxWert = Math.Max(maxWert, mR_wheelSpeedRR[i]);
                    maxWert = Math.Max(maxWert, mR_wheelSpeedFL[i]);
                    maxWert = Math.Max(maxWert, mR_wheelSpeedFR[i]);


                    if (mR_wheelSpeedRL[i] > 0)
                    {
                        // Niedrigsten Wert finden
                        minWert = Math.Min(minWert, mR_wheelSpeedRL[i]);
                    }
                    if (mR_wheelSpeedRR[i] > 0)
                    {
                        // Niedrigsten Wert finden
                        minWert = Math.Min(minWert, mR_wheelSpeedRR[i]);
                    }
                    if (mR_wheelSpeedFL[i] > 0)
                    {
                        // Niedrigsten Wert finden
                        minWert = Math.Min(minWert, mR_wheelSpeedFL[i]);
                    }
                    if (mR_wheelSpeedFR[i] > 0)
                    {
                        // Niedrixten Wert finden
                        minWert = Math.Min(minWert, mR_wheelSpeedFR[i]);
                    }
                }
                anzahl = sum / (end - begin) / 4.0;

                // Padding scales with the value itself: a positive minimum of 50 gives 45 and a
                // maximum of 300 gives 330. If no reading is positive, minWert stays 200 and the
                // lower bound is 180.
                myTelemetry3.AxisY[0].MinValue = minWert - minWert * 0.10;
                myTelemetry3.AxisY[0].MaxValue = maxWert + maxWert * 0.10;

                // Linienfarben einstellen
                (myTelemetry3.Series[0] as LineSeries).Stroke = System.Windows.Media.Brushes.Green;
                (myTelemetry3.Series[1] as LineSeries).Stroke = System.Windows.Media.Brushes.LightGreen;
                (myTelemetry3.Series[2] as LineSeries).Stroke = System.Windows.Media.Brushes.CornflowerBlue;
                (myTelemetry3.Series[3] as LineSeries).Stroke = System.Windows.Media.Brushes.LightBlue;

                myTelemetry3.AxisY[0].Separator = new LiveCharts.Wpf.Separator { Step = 20 };
            }
            else if(telemetryScenariosSelection3 == 11)
            {
                // minWert and maxWert carry the 200 and 0 set at the top of the method. With
                // lapCompChecked, the mC_ angles also widen the range here, unlike in branch 4.
                myTelemetry3.AxisY[0].Title = "Steer angle";
                myTelemetry3.Width = 966-2;
                SeriesCollectionTelemetry3[0].ScalesYAt = 0;
                myTelemetry3.AxisY[0].Separator.StrokeThickness = 1;
                myTelemetry3.AxisY[0].Separator.Step = 100;

                for (int i = begin; i < end; i++)
                {
                    maxWert = Math.Max(maxWert, mR_steerAngle[i]);
                    minWert = Math.Min(minWert, mR_steerAngle[i]);
                    SeriesCollectionTelemetry3[0].Values.Add(mR_steerAngle[i]);
                    if (lapCompChecked)
                    {
                        maxWert = Math.Max(maxWert, mC_steerAngle[i]);
                        minWert = Math.Min(minWert, mC_steerAngle[i]);
                        SeriesCollectionTelemetry3[3].Values.Add(mC_steerAngle[i]);
                    }
                }

                // Padding of 10 percent of each end's magnitude: angles from -0.5 to 0.3 give
                // -0.55 to 0.33. Because maxWert starts at 0, an all-negative range still tops out
                // at 0.
                myTelemetry3.AxisY[0].MinValue = minWert- Math.Abs(minWert)*0.1;
                myTelemetry3.AxisY[0].MaxValue = maxWert + Math.Abs(maxWert) * 0.1;

                (myTelemetry3.Series[0] as LineSeries).Stroke = System.Windows.Media.Brushes.OrangeRed;
                // Replacing the Separator object overrides the Step of 100 set above, so 20
                // applies.
                myTelemetry3.AxisY[0].Separator = new LiveCharts.Wpf.Separator { Step = 20 };

            }
            else if (telemetryScenariosSelection3 == 12)
            {
                // Follows the steering branch for the ersDeployMode arrays, including the 200 and
                // 0 starting bounds. Values from 0 to 3 give an axis from 0 to 3.3.
                myTelemetry3.AxisY[0].Title = "ERS DeployMode";
                myTelemetry3.Width = 966 - 2;
                SeriesCollectionTelemetry3[0].ScalesYAt = 0;
                myTelemetry3.AxisY[0].Separator.StrokeThickness = 1;
                myTelemetry3.AxisY[0].Separator.Step = 100;

                for (int i = begin; i < end; i++)
                {
                    maxWert = Math.Max(maxWert, mR_ersDeployMode[i]);
                    minWert = Math.Min(minWert, mR_ersDeployMode[i]);
                    SeriesCollectionTelemetry3[0].Values.Add(mR_ersDeployMode[i]);
                    if (lapCompChecked)
                    {
                        maxWert = Math.Max(maxWert, mC_ersDeployMode[i]);
                        minWert = Math.Min(minWert, mC_ersDeployMode[i]);
                        SeriesCollectionTelemetry3[3].Values.Add(mC_ersDeployMode[i]);
                    }
                }

                myTelemetry3.AxisY[0].MinValue = minWert - Math.Abs(minWert) * 0.1;
                myTelemetry3.AxisY[0].MaxValue = maxWert + Math.Abs(maxWert) * 0.1;

                (myTelemetry3.Series[0] as LineSeries).Stroke = System.Windows.Media.Brushes.OrangeRed;
                myTelemetry3.AxisY[0].Separator = new LiveCharts.Wpf.Separator { Step = 20 };
            }

            // One explicit chart update runs after every branch, so the new values, axis limits,
            // separators and line colours are applied together.
            myTelemetry3.Update(false, false);
        }
    }
}
