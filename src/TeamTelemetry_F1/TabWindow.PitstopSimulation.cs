/*
 * Simulates a race under the current pit-stop strategy and loads the result into a LiveCharts
 * chart. PitstopSimulation first runs the stint check and update methods, then builds a linear
 * tyre-wear curve for stint 1 and, depending on numStints, stints 2 and 3. It predicts each lap
 * time from a base time, a wear delta from CalcTyreWearDeltaTime and a fuel term, and sums them
 * into cumulative race timestamps. Those timestamps feed the race-time label, the point labels and
 * a piecewise-linear rain prediction, which also marks up to two rain sections on the lap axis.
 * PosSeries turns a tyre code into the index handed to CalcTyreWearDeltaTime.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using MySqlConnector;
using Microsoft.Win32;
using Path = System.IO.Path;
using System.Data.SQLite;
using System.Linq;


using LiveCharts;
using LiveCharts.Wpf;

namespace TeamTelemetry_F1
{
    public partial class TabWindow : Window
    {
        public void PitstopSimulation()
        {
            // Each holds the latest predicted lap time of its stint and is recomputed lap by lap
            // below.
            double timeLap = 0;
            double timeLapStint2 = 0;
            double timeLapStint3 = 0;

            // The whole simulation is skipped until the series collection exists; it must hold at
            // least seven series because indices 0 to 6 are used.
            if (SeriesCollectionPitstopStrategyInfo != null)
            {
                // These two calls run before any stint bound, tyre code or base rate is read
                // below, so everything after them works from the values left by the calls.
                PitStopStrategyStintValueCheck();

                UpdatePitstopStrategyStint();

                // Rows are indexed by stint number 1 to 3 and columns by lap 0 to raceLapLength;
                // the extra column gives a spare slot past the last lap.
                double[,] tyreWearStint = new double[6, raceLapLength + 2];
                double[,] tyreWearStint2 = new double[6, raceLapLength + 2];
                double[,] tyreWearStint3 = new double[6, raceLapLength + 2];

                // The axis range starts at 30 s for the maximum and 300 s for the minimum, so the
                // first lap time between those values replaces both.
                double maxTimeStamp = 30;
                double minTimeStamp = 300;

                // clear series
                for (int i = 0; i < 7; i++)
                {
                    // Series 0 to 6 are emptied so a repeated run does not append onto the
                    // previous results.
                    if (((ChartValues<double>)SeriesCollectionPitstopStrategyInfo[i].Values).Count > 0)
                    {
                        ((ChartValues<double>)SeriesCollectionPitstopStrategyInfo[i].Values).Clear();
                    }
                }

                // arrangements for pit stop strategy stints
                int stint1 = 1;
                // The stint number serves both as the row in the wear arrays and as the chart
                // series index of that stint's wear curve.
                int stint2 = 2;
                int stint3 = 3;

                int seriesPosTyreS1;
                int seriesPosTyreS2;
                int seriesPosTyreS3;

                // CalcTyreWearDeltaTime takes this mapped position, not the raw tyre code.
                seriesPosTyreS1 = PosSeries(stint1Tyre);
                seriesPosTyreS2 = PosSeries(stint2Tyre);
                seriesPosTyreS3 = PosSeries(stint3Tyre);

                tyreWearStint[stint1, 0] = 0;
                tyreWearStint2[stint2, stint2begin] = 0;
                tyreWearStint3[stint3, stint3begin] = 0;

                // Stint 1 wear grows linearly from 0, so lap i holds i * tyreWearStint1Base; with
                // a base of 2.5, lap 10 reads 25.
                for (int i = 1; i <= stint1end; i++)
                {
                    tyreWearStint[stint1, i] = tyreWearStint[stint1, i - 1] + tyreWearStint1Base;
                }

                if (numStints >= 2)
                {
                    // Laps before stint1end get the marker -10 so they are plotted as NaN. Columns
                    // from stint1end up to stint2begin keep 0 from the array default or from the
                    // earlier assignment.
                    for (int i = 0; i < stint1end; i++)
                    {
                        double stint1Start = -10;
                        tyreWearStint2[stint2, i] = stint1Start;
                    }

                    // Wear restarts from the value at stint2begin and grows by tyreWearStint2Base
                    // per lap up to stint2end.
                    for (int i = stint2begin + 1; i <= stint2end; i++)
                    {
                        tyreWearStint2[stint2, i] = tyreWearStint2[stint2, i - 1] + tyreWearStint2Base;
                    }
                }
                
                if (numStints >= 3)
                {
                    // Same marking as for stint 2, but every lap before stint2end is hidden on the
                    // stint 3 curve.
                    for (int i = 0; i < stint2end; i++)
                    {
                        double stint1Start;
                        stint1Start = -10;
                        tyreWearStint3[stint3, i] = stint1Start;
                    }

                    // Stint 3 wear grows by tyreWearStint3Base per lap from stint3begin to
                    // stint3end.
                    for (int i = stint3begin + 1; i <= stint3end; i++)
                    {
                        tyreWearStint3[stint3, i] = tyreWearStint3[stint3, i - 1] + tyreWearStint3Base;
                    }
                }

                // adding data to the tyre wear series (one per stint)
                for (int i = 0; i <= stint1end; i++)
                {
                    ((ChartValues<double>)SeriesCollectionPitstopStrategyInfo[stint1].Values).Add(tyreWearStint[stint1, i]);
                }

                if (numStints >= 2)
                {
                    for (int i = 0; i <= stint2end; i++)
                    {
                        // Negative marker values go in as NaN, and the label formatter below
                        // returns empty text for NaN points.
                        if (tyreWearStint2[stint2, i] >= 0)
                        {
                            ((ChartValues<double>)SeriesCollectionPitstopStrategyInfo[stint2].Values).Add(tyreWearStint2[stint2, i]);
                        }
                        else
                        {
                            ((ChartValues<double>)SeriesCollectionPitstopStrategyInfo[stint2].Values).Add(Double.NaN);
                        }
                    }
                }
                
                if (numStints >= 3)
                {
                    for (int i = 0; i <= stint3end; i++)
                    {
                        if (tyreWearStint3[stint3, i] >= 0)
                        {
                            ((ChartValues<double>)SeriesCollectionPitstopStrategyInfo[stint3].Values).Add(tyreWearStint3[stint3, i]);
                        }
                        else
                        {
                            ((ChartValues<double>)SeriesCollectionPitstopStrategyInfo[stint3].Values).Add(Double.NaN);
                        }
                    }
                }

                // updating the graphic
                ((LineSeries)PitstopStrategyInfo.Series[stint1]).Stroke = MainWindow.colorTyreBrushes[stint1Tyre];
                ((LineSeries)PitstopStrategyInfo.Series[stint2]).Stroke = MainWindow.colorTyreBrushes[stint2Tyre];
                ((LineSeries)PitstopStrategyInfo.Series[stint3]).Stroke = MainWindow.colorTyreBrushes[stint3Tyre];

                // clear y axis manually
                PitstopStrategyInfo.AxisY[0].MinValue = 0;
                // The wear axis is reset to 0 to 100 on each run, matching the "%" unit used for
                // these series.
                PitstopStrategyInfo.AxisY[0].MaxValue = 100;

                // ---------------------------------------------------------------------

                // lap time series: evaluate predicted lap times
                double[] lapTimeStampValue = new double[raceLapLength + 2];
                // lapTimeStampValue[i] holds cumulative seconds at the end of lap i, and
                // fuelLoadValue[i] the fuel left then; index 0 is the race start at 0 s.
                double[] fuelLoadValue = new double[raceLapLength + 2];

                lapTimeStampValue[0] = 0;
                fuelLoadValue[0] = pitstopStrategyFuelLoad;

                // The first point of series 6 stands for lap 0, evaluated with zero wear and the
                // full starting fuel.
                timeLap = lapTimeStint1Base;

                ((ChartValues<double>)SeriesCollectionPitstopStrategyInfo[6].Values).Add(timeLap + CalcTyreWearDeltaTime(tyreWearStint[stint1, 0], seriesPosTyreS1) + fuelLoadValue[0] * pitstopStrategyFuelFactor);

                double valueBT = 0;

                for (int i = 1; i <= stint1end; i++)
                {
                    // Lap time is base plus wear delta plus fuel at the start of the lap times the
                    // fuel factor. For example, base 90, delta 0.4, fuel 100 and factor 0.03 give
                    // 93.4 s.
                    timeLap = lapTimeStint1Base + CalcTyreWearDeltaTime(tyreWearStint[stint1, i], seriesPosTyreS1) + fuelLoadValue[i - 1] * pitstopStrategyFuelFactor;
                    // The += acts as plain assignment because entries start at zero and each lap
                    // index is written by only one stint loop while stint ranges do not overlap.
                    lapTimeStampValue[i] += lapTimeStampValue[i - 1] + timeLap;
                    // Fuel falls by stintFuelCons every lap, and the next lap uses the reduced
                    // value.
                    fuelLoadValue[i] = fuelLoadValue[i - 1] - stintFuelCons;

                    // The pit-stop time is split across the stop. Half goes on the last lap of
                    // stint 1 and half on the first lap of stint 2, so 24 s adds 12 s to each.
                    if (((i == stint1end) && (numStints > 1)))
                    {
                        lapTimeStampValue[i] += stintPitStopTime / 2;
                        // valueBT is the plotted bar, which includes any pit-stop share, while
                        // timeLap stays the pure lap time.
                        valueBT = timeLap + (stintPitStopTime / 2);
                        ((ChartValues<double>)SeriesCollectionPitstopStrategyInfo[6].Values).Add(valueBT);
                    }
                    else
                    {
                        valueBT = timeLap;
                        ((ChartValues<double>)SeriesCollectionPitstopStrategyInfo[6].Values).Add(valueBT);
                    }

                    // adjusting max and min value for chart LapTimeStamp
                    if (timeLap > maxTimeStamp)
                    {
                        // The test uses the pure lap time but stores the plotted value, so a pit
                        // lap can stretch the axis to its larger bar.
                        maxTimeStamp = valueBT;
                    }

                    if (timeLap < minTimeStamp)
                    {
                        minTimeStamp = valueBT;
                    }
                }

                // timeLapStint2 is seeded with the stint 2 base even when there is no second
                // stint.
                timeLapStint2 = lapTimeStint2Base;

                if (numStints >= 2)
                {
                    valueBT = 0;

                    for (int i = stint2begin + 1; i <= stint2end; i++)
                    {
                        // At i = stint2begin + 1 the fuel read is the value left at stint2begin,
                        // so fuel carries across the stop when stint 2 begins where stint 1 ended.
                        timeLapStint2 = lapTimeStint2Base + CalcTyreWearDeltaTime(tyreWearStint2[stint2, i], seriesPosTyreS2) + fuelLoadValue[i - 1] * pitstopStrategyFuelFactor;
                        lapTimeStampValue[i] += lapTimeStampValue[i - 1] + timeLapStint2;
                        fuelLoadValue[i] = fuelLoadValue[i - 1] - stintFuelCons;

                        // This second half of the first stop pairs with the half added to stint
                        // 1's last lap.
                        if (i == stint2begin + 1)
                        {
                            lapTimeStampValue[i] += stintPitStopTime / 2;
                            valueBT = timeLapStint2 + (stintPitStopTime / 2);
                            ((ChartValues<double>)SeriesCollectionPitstopStrategyInfo[6].Values).Add(valueBT);
                        }
                        else if ((i == stint2end) && (stint2end != raceLapLength))
                        {
                            // The first half of the second stop is added to the last lap of stint
                            // 2 unless that lap is the final race lap.
                            lapTimeStampValue[i] += stintPitStopTime / 2;
                            valueBT = timeLapStint2 + (stintPitStopTime / 2);
                            ((ChartValues<double>)SeriesCollectionPitstopStrategyInfo[6].Values).Add(valueBT);
                        }
                        else
                        {
                            valueBT = timeLapStint2;
                            ((ChartValues<double>)SeriesCollectionPitstopStrategyInfo[6].Values).Add(valueBT);
                        }

                        // adjusting max and min value for chart LapTimeStamp
                        if (timeLapStint2 > maxTimeStamp)
                        {
                            maxTimeStamp = valueBT;
                        }

                        if (timeLapStint2 < minTimeStamp)
                        {
                            minTimeStamp = valueBT;
                        }
                    }
                }

                timeLapStint3 = lapTimeStint3Base;

                if (numStints >= 3)
                {
                    // Stint 3 only adds a pit share on its first lap, since no stop follows it.
                    valueBT = 0;

                    for (int i = stint3begin + 1; i <= stint3end; i++)
                    {
                        timeLapStint3 = lapTimeStint3Base + CalcTyreWearDeltaTime(tyreWearStint3[stint3, i], seriesPosTyreS3) + fuelLoadValue[i - 1] * pitstopStrategyFuelFactor;
                        lapTimeStampValue[i] += lapTimeStampValue[i - 1] + timeLapStint3;
                        fuelLoadValue[i] = fuelLoadValue[i - 1] - stintFuelCons;

                        if (i == stint3begin + 1)
                        {
                            lapTimeStampValue[i] += stintPitStopTime / 2;
                            valueBT = timeLapStint3 + (stintPitStopTime / 2);
                            ((ChartValues<double>)SeriesCollectionPitstopStrategyInfo[6].Values).Add(valueBT);
                        }
                        else
                        {
                            valueBT = timeLapStint3;
                            ((ChartValues<double>)SeriesCollectionPitstopStrategyInfo[6].Values).Add(valueBT);
                        }

                        // adjusting max and min value for chart LapTimeStamp
                        if (timeLapStint3 > maxTimeStamp)
                        {
                            maxTimeStamp = valueBT;
                        }

                        if (timeLapStint3 < minTimeStamp)
                        {
                            minTimeStamp = valueBT;
                        }
                    }
                }

                // set min-max values for LapTimeStamp column chart
                PitstopStrategyInfo.AxisY[1].MinValue = Math.Max(minTimeStamp - (minTimeStamp * 0.15), 0);
                // The lap-time axis gets a 15% margin on both ends, and its minimum is clamped at
                // 0. For example, a min of 88 and a max of 112 give a range of 74.8 to 128.8.
                PitstopStrategyInfo.AxisY[1].MaxValue = maxTimeStamp + (maxTimeStamp * 0.15);

                // Adding Complete Race Time Value to Label
                LbRaceTimeComplete.Content = "Complete Race Time: " + MainWindow.timeFormatFinish(lapTimeStampValue[raceLapLength]);

                // -------------------------------------------------------------------

                // Adding Chart Values Label to Pit Strategy Series
                double[] capturedLapTimeStamp = lapTimeStampValue;
                // Series 0 to 5 are labelled in percent and series 6 in seconds; any further
                // series get no unit.
                string[] chartUnits = { "%", "%", "%", "%", "%", "%", "s" };

                // capturedLapTimeStamp refers to the same array as lapTimeStampValue, since arrays
                // are reference types, so the labels read these timestamps when drawn.
                for (int i = 0; i < SeriesCollectionPitstopStrategyInfo.Count; i++)
                {
                    // unit and isLapTimeSeries are declared inside the loop, so each lambda
                    // captures its own values rather than those of the last iteration.
                    string unit = (i < chartUnits.Length) ? chartUnits[i] : string.Empty;
                    bool isLapTimeSeries = (i == 6);

                    SeriesCollectionPitstopStrategyInfo[i].LabelPoint = chartPoint =>
                    {
                        if (double.IsNaN(chartPoint.Y))
                        {
                            return string.Empty;
                        }

                        // The point's Key is taken as the lap number; in series 6 the first point
                        // is lap 0, so the key matches the timestamp index.
                        int lap = (int)chartPoint.Key;

                        if (isLapTimeSeries)
                        {
                            string timeInfo = string.Empty;

                            // The bounds check keeps a key outside the timestamp array from
                            // throwing; in that case the label just shows empty brackets.
                            if (lap >= 0 && lap < capturedLapTimeStamp.Length)
                            {
                                double cumulativeSeconds = capturedLapTimeStamp[lap];
                                // For example, 4385.7 s gives 73 minutes and 5 seconds, shown as
                                // "73:05"; minutes are not wrapped into hours.
                                int minutes = (int)(cumulativeSeconds / 60);
                                int seconds = (int)(cumulativeSeconds % 60);
                                timeInfo = $"{minutes:00}:{seconds:00}";
                            }

                            return $"{MainWindow.timeFormat(chartPoint.Y)}\nLap {lap} ({timeInfo})";
                        }

                        return $"{chartPoint.Y:F2} {unit}";
                    };
                }

                // -------------------------------------------------------------------

                // Adding extra weather data to Pit Strategy Series (in order to display it on Chart)
                double fuelPredTimef = 0;
                // This array holds the weatherRain value interpolated at each lap's cumulative
                // timestamp.
                double[] fuelLoadPredValue = new double[raceLapLength + 2];
                double slope = 0;

                // The loop interpolates linearly between breakpoints, with offsets given in
                // minutes and converted to seconds. For example, rain going from 10 to 40 with
                // offset[1] = 10 gives a slope of 30/600 = 0.05 per second, so 300 s reads 25.
                for (int i = 0; i <= raceLapLength; i++)
                {
                    // defining weather trim timestamp data in minutes
                    if (lapTimeStampValue[i] < (weatherTimeOffset[1] * 60))
                    {
                        slope = (weatherRain[1] - weatherRain[0]) / (double)(weatherTimeOffset[1] * 60);
                        fuelPredTimef = weatherRain[0] + (slope * lapTimeStampValue[i]);
                    }
                    else if (lapTimeStampValue[i] < (weatherTimeOffset[2] * 60))
                    {
                        // When two adjacent offsets are equal, the branch test for that segment
                        // can never be true, so its zero-width division is never reached.
                        slope = (weatherRain[2] - weatherRain[1]) / (double)((weatherTimeOffset[2] - weatherTimeOffset[1]) * 60);
                        fuelPredTimef = weatherRain[1] + (slope * (lapTimeStampValue[i] - (weatherTimeOffset[1] * 60)));
                    }
                    else if (lapTimeStampValue[i] < (weatherTimeOffset[3] * 60))
                    {
                        slope = (weatherRain[3] - weatherRain[2]) / (double)((weatherTimeOffset[3] - weatherTimeOffset[2]) * 60);
                        fuelPredTimef = weatherRain[2] + (slope * (lapTimeStampValue[i] - (weatherTimeOffset[2] * 60)));
                    }
                    else if (lapTimeStampValue[i] < (weatherTimeOffset[4] * 60))
                    {
                        slope = (weatherRain[4] - weatherRain[3]) / (double)((weatherTimeOffset[4] - weatherTimeOffset[3]) * 60);
                        fuelPredTimef = weatherRain[3] + (slope * (lapTimeStampValue[i] - (weatherTimeOffset[3] * 60)));
                    }
                    else if (lapTimeStampValue[i] < (weatherTimeOffset[5] * 60))
                    {
                        slope = (weatherRain[5] - weatherRain[4]) / (double)((weatherTimeOffset[5] - weatherTimeOffset[4]) * 60);
                        fuelPredTimef = weatherRain[4] + (slope * (lapTimeStampValue[i] - (weatherTimeOffset[4] * 60)));
                    }
                    else if (lapTimeStampValue[i] < (weatherTimeOffset[6] * 60))
                    {
                        slope = (weatherRain[6] - weatherRain[5]) / (double)((weatherTimeOffset[6] - weatherTimeOffset[5]) * 60);
                        fuelPredTimef = weatherRain[5] + (slope * (lapTimeStampValue[i] - (weatherTimeOffset[5] * 60)));
                    }
                    else if (lapTimeStampValue[i] < (weatherTimeOffset[7] * 60))
                    {
                        slope = (weatherRain[7] - weatherRain[6]) / (double)((weatherTimeOffset[7] - weatherTimeOffset[6]) * 60);
                        fuelPredTimef = weatherRain[6] + (slope * (lapTimeStampValue[i] - (weatherTimeOffset[6] * 60)));
                    }
                    else if (lapTimeStampValue[i] < (weatherTimeOffset[8] * 60))
                    {
                        slope = (weatherRain[8] - weatherRain[7]) / (double)((weatherTimeOffset[8] - weatherTimeOffset[7]) * 60);
                        fuelPredTimef = weatherRain[7] + (slope * (lapTimeStampValue[i] - (weatherTimeOffset[7] * 60)));
                    }

                    // A timestamp at or past weatherTimeOffset[8] * 60 matches no branch, so it
                    // keeps the previous lap's value, or 0 on the first lap.
                    fuelLoadPredValue[i] = fuelPredTimef;
                }

                // --------------------------------------------------------

                // EVALUATE RAIN SECTION TIME STAMP
                int[] rainSectionLapIniTime = new int[raceLapLength + 2];
                // At most two rain sections are found, one start lap and one end lap each.
                int[] rainSectionLapEndTime = new int[raceLapLength + 2];
                int numSections = 0;
                bool sameSection = false;
                bool FinishSection = false;

                for (int i = 0; i < raceLapLength; i++)
                {
                    rainSectionLapIniTime[i] = 0;
                    rainSectionLapEndTime[i] = 0;
                }

                // Adding extra weather data to Pit Strategy Series (in order to display it on Chart)
                for (int i = 0; i <= raceLapLength; i++)
                {
                    ((ChartValues<double>)SeriesCollectionPitstopStrategyInfo[0].Values).Add(fuelLoadPredValue[i]);

                    // A section opens when rain is above the begin threshold and still rising. At
                    // the last lap, i + 1 reads the spare, never-written column, which is 0, so no
                    // section can open there.
                    if (fuelLoadPredValue[i] > MainWindow.pRainSectionBeginThd && !sameSection && numSections < 2 && fuelLoadPredValue[i + 1] > fuelLoadPredValue[i])
                    {
                        rainSectionLapIniTime[numSections] = i;
                        sameSection = true;
                    }

                    // This flag is set whenever rain exceeds the end threshold, even before a
                    // section opens, and is cleared only when a section closes.
                    if (fuelLoadPredValue[i] > MainWindow.pRainSectionEndThd)
                    {
                        FinishSection = true;
                    }

                    // A section closes when rain drops below the end threshold, and only if it
                    // opened after lap 0. A section that starts at lap 0 is never closed inside
                    // the loop.
                    if ((fuelLoadPredValue[i] < MainWindow.pRainSectionEndThd) && (rainSectionLapIniTime[numSections] > 0 && numSections < 2) & FinishSection & sameSection)
                    {
                        rainSectionLapEndTime[numSections] = i;
                        numSections++;
                        sameSection = false;
                        FinishSection = false;
                    }
                }

                // CHECKING RAIN SECTION TIMEMSTAMP
                if (sameSection && rainSectionLapEndTime[numSections] == 0)
                {
                    // A section still open at the end of the loop runs to the last race lap.
                    rainSectionLapEndTime[numSections] = raceLapLength;
                }

                // A section whose start lies after its end is dropped by zeroing both bounds.
                if (rainSectionLapIniTime[0] > rainSectionLapEndTime[0])
                {
                    rainSectionLapEndTime[0] = 0;
                    rainSectionLapIniTime[0] = 0;
                }

                if (rainSectionLapIniTime[1] > rainSectionLapEndTime[1])
                {
                    rainSectionLapEndTime[1] = 0;
                    rainSectionLapIniTime[1] = 0;
                }

                // These checks again extend an open first or second section to the race end,
                // according to how many sections have already closed.
                if (rainSectionLapIniTime[0] > 0 & sameSection && numSections == 0)
                {
                    rainSectionLapEndTime[0] = raceLapLength;
                }

                if (rainSectionLapIniTime[1] > 0 & sameSection && numSections == 1)
                {
                    rainSectionLapEndTime[1] = raceLapLength;
                }

                // (NOT A CHART, IT'S AN AREA SECTION) for rain data graph
                PitstopStrategyInfo.AxisX[0].Sections[0].Value = rainSectionLapIniTime[0];
                // Each axis section starts at its start lap and spans end minus start laps; 12 to
                // 30 gives a width of 18, and a dropped section gets width 0.
                PitstopStrategyInfo.AxisX[0].Sections[0].SectionWidth = rainSectionLapEndTime[0] - rainSectionLapIniTime[0];
                PitstopStrategyInfo.AxisX[0].Sections[1].Value = rainSectionLapIniTime[1];
                PitstopStrategyInfo.AxisX[0].Sections[1].SectionWidth = rainSectionLapEndTime[1] - rainSectionLapIniTime[1];

                // ----------------------------------------------------------------------
                // adding good or bad tyre section to predicted tyre wear
                PitstopStrategyInfo.AxisY[0].Sections[0].Value = MainWindow.pTyreSectionBeginThd;
                // The band on the wear axis spans from the begin threshold to the end threshold.
                PitstopStrategyInfo.AxisY[0].Sections[0].SectionWidth = MainWindow.pTyreSectionEndThd - MainWindow.pTyreSectionBeginThd;
            }
        }

        /// <summary>
        /// Maps a tyre code to the position passed to CalcTyreWearDeltaTime; codes 18 and 19 share
        /// position 3.
        /// </summary>
        private int PosSeries(int tyre)
        {
            int seriesPos = 0;

            switch (tyre)
            {
                case 16:
                    seriesPos = 1;
                    break;
                case 17:
                    seriesPos = 2;
                    break;
                case 18:
                    seriesPos = 3;
                    break;
                case 19:
                    seriesPos = 3;
                    break;
                case 7:
                    seriesPos = 4;
                    break;
                case 8:
                    seriesPos = 5;
                    break;
                // Any code not listed maps to position 0.
                default:
                    break;
            }
            return seriesPos;

        }

    }
}
