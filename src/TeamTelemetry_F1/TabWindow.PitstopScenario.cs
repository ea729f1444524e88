/*
 * Refreshes the pit-stop scenario charts of the tab window from the telemetry database, in one of
 * two modes chosen by pitstopScenarioSelection. Mode 0 queries the rows for the race-preparation
 * track and current era and plots each compound's positive tyre-wear samples as its own series.
 * Mode 1 queries rows by session type and era, plots worst tyre wear against the negated lap-time
 * delta per compound, fits a least-squares polynomial to each compound with enough points, and
 * samples that polynomial as a curve. Both modes read shared per-compound arrays and
 * counterPitStopStrategy right after calling PitstopStrategyGetData with their query, so those
 * fields must reflect that query by the time the call returns. Each mode shows its own chart and
 * hides the other one.
 */
using DocumentFormat.OpenXml.Office2010.ExcelAc;
using DocumentFormat.OpenXml.Vml.Spreadsheet;
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using LiveCharts.Wpf.Charts.Base;
using MaterialDesignThemes.Wpf;
using Microsoft.Win32;
using SkiaSharp;
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using System.Windows.Shapes;
using TeamTelemetry_F1;
using MaterialDesignColors.Recommended;
using Color = System.Windows.Media.Color;
using Application = System.Windows.Application;
using Image = System.Windows.Controls.Image;
using Path = System.IO.Path;
using M_ = TeamTelemetry_F1.MainWindow;
using UC = TeamTelemetry_F1.UserControls;
using UD = TeamTelemetry_F1.UserData;
using static CSVFile;
using static HardwareInfoHelper;


namespace TeamTelemetry_F1
{
    /// <summary>
    /// Interaktionslogik für TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Rebuilds the chart that pitstopScenarioSelection picks and sets both charts' Visibility
        /// so that only one of them is shown. It runs on the UI thread's chart objects directly,
        /// because it clears and fills live LiveCharts series and axes in place.
        /// </summary>
        private void UpdatePitStopScenario()
        {
            // Nothing happens unless the tyre-wear series collection exists and the database flag
            // is true. Once inside, the six tyre-wear series are emptied on every call whichever
            // mode runs, so samples from an earlier track or era never linger. A selection other
            // than 0 or 1 leaves only those emptied series behind.
            if (SeriesCollectionPitstopStrategyTyreWearInfo != null && MainWindow.pDatabase == true)
            {
                // Series 0 to 5 receive soft, medium, hard, intermediate, wet and the era-2-only
                // compound, in that order, below. The collection must hold at least six series or
                // this indexer throws.
                if (SeriesCollectionPitstopStrategyTyreWearInfo[0].Values.Count > 0)
                {
                    SeriesCollectionPitstopStrategyTyreWearInfo[0].Values.Clear();
                }

                if (SeriesCollectionPitstopStrategyTyreWearInfo[1].Values.Count > 0)
                {
                    SeriesCollectionPitstopStrategyTyreWearInfo[1].Values.Clear();
                }

                if (SeriesCollectionPitstopStrategyTyreWearInfo[2].Values.Count > 0)
                {
                    SeriesCollectionPitstopStrategyTyreWearInfo[2].Values.Clear();
                }

                if (SeriesCollectionPitstopStrategyTyreWearInfo[3].Values.Count > 0)
                {
                    SeriesCollectionPitstopStrategyTyreWearInfo[3].Values.Clear();
                }

                if (SeriesCollectionPitstopStrategyTyreWearInfo[4].Values.Count > 0)
                {
                    SeriesCollectionPitstopStrategyTyreWearInfo[4].Values.Clear();
                }

                if (SeriesCollectionPitstopStrategyTyreWearInfo[5].Values.Count > 0)
                {
                    SeriesCollectionPitstopStrategyTyreWearInfo[5].Values.Clear();
                }

                // Mode 0: per-compound tyre-wear samples for the track chosen in race preparation,
                // filtered by the current era.
                if (pitstopScenarioSelection == 0)
                {
                    string query;

                    // The track name comes from column 6 of row racePrepTrackId in
                    // MainWindow.trackInformation. Every single quote is doubled so that a name
                    // containing an apostrophe stays inside the SQL string literal. The era is
                    // inserted as its ToString text and compared as text.
                    query = "SELECT * FROM database WHERE Track='"+ Convert.ToString(MainWindow.trackInformation[racePrepTrackId,6])?.Replace("'", "''") + "' AND FormulaType = '"+MainWindow.m_era.ToString() + "'; ";

                    // Every tyreWearData array read below is expected to hold this query's result
                    // once the call returns.
                    PitstopStrategyGetData(query);

                    // tyreWearMax starts at 0 so that any positive sample replaces it. If it is
                    // still 0 after all passes, no positive sample was seen, and the fallback
                    // below applies.
                    double tyreWearMin = 100;
                    double tyreWearMax = 0;

                    // An array needs at least two entries to be looked at; a single entry is
                    // skipped completely and does not touch the bounds either.
                    if (tyreWearDataSoft.Length > 1)
                    {
                        for(int i = 0; i < tyreWearDataSoft.Length; i++)
                        {
                            // Zero and negative entries are left off the chart but still pass
                            // through the bounds checks that follow, so they can lower the running
                            // minimum.
                            if (tyreWearDataSoft[i] > 0)
                            {
                                SeriesCollectionPitstopStrategyTyreWearInfo[0].Values.Add(tyreWearDataSoft[i]);
                                
                            }

                            if (tyreWearDataSoft[i] < tyreWearMin)
                            {
                                tyreWearMin = tyreWearDataSoft[i];
                            }

                            if (tyreWearDataSoft[i] > tyreWearMax)
                            {
                                tyreWearMax = tyreWearDataSoft[i];
                            }
                        }
                    }

                    // The medium, hard, intermediate and wet passes repeat the soft pass step for
                    // step, differing only in source array and target series index 1 to 4.
                    if (tyreWearDataMedium.Length > 1)
                    {
                        for (int i = 0; i < tyreWearDataMedium.Length; i++)
                        {
                            if (tyreWearDataMedium[i] > 0)
                            {
                                SeriesCollectionPitstopStrategyTyreWearInfo[1].Values.Add(tyreWearDataMedium[i]); 
                            }

                            if (tyreWearDataMedium[i] < tyreWearMin)
                            {
                                tyreWearMin = tyreWearDataMedium[i];
                            }

                            if (tyreWearDataMedium[i] > tyreWearMax)
                            {
                                tyreWearMax = tyreWearDataMedium[i];
                            }
                        }
                    }

                    // Hard compound samples go to series 2 under the same length and positivity
                    // rules.
                    if (tyreWearDataHard.Length > 1)
                    {
                        for (int i = 0; i < tyreWearDataHard.Length; i++)
                        {
                            if (tyreWearDataHard[i] > 0)
                            {
                                SeriesCollectionPitstopStrategyTyreWearInfo[2].Values.Add(tyreWearDataHard[i]);
                            }

                            if (tyreWearDataHard[i] < tyreWearMin)
                            {
                                tyreWearMin = tyreWearDataHard[i];
                            }

                            if (tyreWearDataHard[i] > tyreWearMax)
                            {
                                tyreWearMax = tyreWearDataHard[i];
                            }
                        }
                    }

                    // Intermediate compound samples go to series 3 under the same rules.
                    if (tyreWearDataInter.Length > 1)
                    {
                        for (int i = 0; i < tyreWearDataInter.Length; i++)
                        {
                            if (tyreWearDataInter[i] > 0)
                            {
                                SeriesCollectionPitstopStrategyTyreWearInfo[3].Values.Add(tyreWearDataInter[i]);
                            }

                            if (tyreWearDataInter[i] < tyreWearMin)
                            {
                                tyreWearMin = tyreWearDataInter[i];
                            }

                            if (tyreWearDataInter[i] > tyreWearMax)
                            {
                                tyreWearMax = tyreWearDataInter[i];
                            }
                        }
                    }

                    // Wet compound samples go to series 4 under the same rules.
                    if (tyreWearDataWet.Length > 1)
                    {
                        for (int i = 0; i < tyreWearDataWet.Length; i++)
                        {
                            if (tyreWearDataWet[i] > 0)
                            {
                                SeriesCollectionPitstopStrategyTyreWearInfo[4].Values.Add(tyreWearDataWet[i]);
                            }

                            if (tyreWearDataWet[i] < tyreWearMin)
                            {
                                tyreWearMin = tyreWearDataWet[i];
                            }

                            if (tyreWearDataWet[i] > tyreWearMax)
                            {
                                tyreWearMax = tyreWearDataWet[i];
                            }
                        }
                    }

                    // The sixth compound is read only when MainWindow.m_era equals 2. In any other
                    // era series 5 stays empty after the clear above, and tyreWearDataSS has no
                    // effect on the bounds.
                    if (MainWindow.m_era == 2 && tyreWearDataSS.Length > 1)
                    {
                        for (int i = 0; i < tyreWearDataSS.Length; i++)
                        {
                            if (tyreWearDataSS[i] > 0)
                            {
                                SeriesCollectionPitstopStrategyTyreWearInfo[5].Values.Add(tyreWearDataSS[i]);
                            }

                            if (tyreWearDataSS[i] < tyreWearMin)
                            {
                                tyreWearMin = tyreWearDataSS[i];
                            }

                            if (tyreWearDataSS[i] > tyreWearMax)
                            {
                                tyreWearMax = tyreWearDataSS[i];
                            }
                        }
                    }

                    // With no positive value seen the maximum is still 0, and 0 plus ten percent
                    // would collapse the axis to zero height. Substituting 15 gives the chart its
                    // full default range.
                    if (tyreWearMax == 0)
                    {
                        tyreWearMax = 15;
                    }

                    PitstopStrategyTyreWearInfo.AxisY[0].MinValue = 0;
                    // Ten percent headroom, capped at 15. A maximum of 8 gives 8.8, a maximum of
                    // 20 gives min(15, 22) = 15, and the substituted 15 gives min(15, 16.5) = 15.
                    // Samples above 15 therefore lie outside the visible range.
                    PitstopStrategyTyreWearInfo.AxisY[0].MaxValue = Math.Min(15, (tyreWearMax + tyreWearMax*0.1));
                    // Only the wear chart is shown in this mode; mode 1 sets both flags the other
                    // way round.
                    PitstopStrategyTyreWearInfo.Visibility = Visibility.Visible;
                    pitstopScenarioPlot.Visibility = Visibility.Hidden;


                }
                else if (pitstopScenarioSelection == 1)
                {

                    // Mode 1 clears all eleven scenario series. Indices 0 to 4 receive measured
                    // scatter points and 6 to 10 the fitted curves, each in soft, medium, hard,
                    // intermediate, wet order. The collection must hold at least eleven series or
                    // the indexer throws.
                    if (SeriesCollectionPitStopScenario[0].Values.Count > 0)
                    {
                        SeriesCollectionPitStopScenario[0].Values.Clear();
                    }

                    if (SeriesCollectionPitStopScenario[1].Values.Count > 0)
                    {
                        SeriesCollectionPitStopScenario[1].Values.Clear();
                    }

                    if (SeriesCollectionPitStopScenario[2].Values.Count > 0)
                    {
                        SeriesCollectionPitStopScenario[2].Values.Clear();
                    }

                    if (SeriesCollectionPitStopScenario[3].Values.Count > 0)
                    {
                        SeriesCollectionPitStopScenario[3].Values.Clear();
                    }

                    if (SeriesCollectionPitStopScenario[4].Values.Count > 0)
                    {
                        SeriesCollectionPitStopScenario[4].Values.Clear();
                    }

                    if (SeriesCollectionPitStopScenario[5].Values.Count > 0)
                    {
                        SeriesCollectionPitStopScenario[5].Values.Clear();
                    }

                    if (SeriesCollectionPitStopScenario[6].Values.Count > 0)
                    {
                        SeriesCollectionPitStopScenario[6].Values.Clear();
                    }

                    if (SeriesCollectionPitStopScenario[7].Values.Count > 0)
                    {
                        SeriesCollectionPitStopScenario[7].Values.Clear();
                    }

                    if (SeriesCollectionPitStopScenario[8].Values.Count > 0)
                    {
                        SeriesCollectionPitStopScenario[8].Values.Clear();
                    }

                    if (SeriesCollectionPitStopScenario[9].Values.Count > 0)
                    {
                        SeriesCollectionPitStopScenario[9].Values.Clear();
                    }

                    if (SeriesCollectionPitStopScenario[10].Values.Count > 0)
                    {
                        SeriesCollectionPitStopScenario[10].Values.Clear();
                    }


                    string query;

                    // Unlike mode 0 this query has no track filter. It takes every row of the
                    // current era whose sessionType is at least 15 and below 18, so points from
                    // all tracks end up on one plot.
                    query = "SELECT * FROM database WHERE sessionType >= 15 AND sessionType < 18 AND FormulaType = '" + MainWindow.m_era.ToString() + "';";

                    // After this call the loops index the five tyreWearWorst arrays and the five
                    // tyreWearTimeDelta arrays up to counterPitStopStrategy. Each of those ten
                    // arrays must hold at least that many entries, or the indexing throws.
                    PitstopStrategyGetData(query);
                    double tyreWearMin = 100;
                    double tyreWearMax = 0;
                    double tyreWearTimeDeltaMin = 10000;
                    // The delta maximum starts at 0, so it only moves when a negated delta is
                    // positive. It drives the Y axis below.
                    double tyreWearTimeDeltaMax = 0;
                    // Counts accepted points across all five compounds together. It is therefore
                    // at least as large as any single compound's count, which is why it is used
                    // below to size every per-compound buffer.
                    int numberOfValidValues = 0;


                    // Time deltas are negated throughout, so a negative stored delta becomes a
                    // positive y value. The bounds take in every row, including rows the point
                    // filter further down rejects, so the Y range can be widened by deltas that
                    // are never drawn.
                    for (int i = 0; i < counterPitStopStrategy; i++)
                    {
                        if (tyreWearWorstSoft[i] < tyreWearMin)
                        {
                            tyreWearMin = tyreWearWorstSoft[i];
                        }

                        if (tyreWearWorstSoft[i] > tyreWearMax)
                        {
                            tyreWearMax = tyreWearWorstSoft[i];
                        }

                        if (tyreWearWorstMedium[i] < tyreWearMin)
                        {
                            tyreWearMin = tyreWearWorstMedium[i];
                        }

                        if (tyreWearWorstMedium[i] > tyreWearMax)
                        {
                            tyreWearMax = tyreWearWorstMedium[i];
                        }

                        if (tyreWearWorstHard[i] < tyreWearMin)
                        {
                            tyreWearMin = tyreWearWorstHard[i];
                        }

                        if (tyreWearWorstHard[i] > tyreWearMax)
                        {
                            tyreWearMax = tyreWearWorstHard[i];
                        }

                        if (tyreWearWorstInter[i] < tyreWearMin)
                        {
                            tyreWearMin = tyreWearWorstInter[i];
                        }

                        if (tyreWearWorstInter[i] > tyreWearMax)
                        {
                            tyreWearMax = tyreWearWorstInter[i];
                        }

                        if (tyreWearWorstWet[i] < tyreWearMin)
                        {
                            tyreWearMin = tyreWearWorstWet[i];
                        }

                        if (tyreWearWorstWet[i] > tyreWearMax)
                        {
                            tyreWearMax = tyreWearWorstWet[i];
                        }
                        

                        // Example: a stored delta of -350 becomes 350 here and can raise
                        // tyreWearTimeDeltaMax to 350. A stored delta of 200 becomes -200 and can
                        // only lower the minimum.
                        if ((-tyreWearTimeDeltaSoft[i]) < tyreWearTimeDeltaMin)
                        {
                            tyreWearTimeDeltaMin = (-tyreWearTimeDeltaSoft[i]);
                        }

                        if ((-tyreWearTimeDeltaSoft[i]) > tyreWearTimeDeltaMax)
                        {
                            tyreWearTimeDeltaMax = (-tyreWearTimeDeltaSoft[i]);
                        }

                        if ((-tyreWearTimeDeltaMedium[i]) < tyreWearTimeDeltaMin)
                        {
                            tyreWearTimeDeltaMin = (-tyreWearTimeDeltaMedium[i]);
                        }

                        if ((-tyreWearTimeDeltaMedium[i]) > tyreWearTimeDeltaMax)
                        {
                            tyreWearTimeDeltaMax = (-tyreWearTimeDeltaMedium[i]);
                        }

                        if ((-tyreWearTimeDeltaHard[i]) < tyreWearTimeDeltaMin)
                        {
                            tyreWearTimeDeltaMin = (-tyreWearTimeDeltaHard[i]);
                        }

                        if ((-tyreWearTimeDeltaHard[i]) > tyreWearTimeDeltaMax)
                        {
                            tyreWearTimeDeltaMax = (-tyreWearTimeDeltaHard[i]);
                        }

                        if ((-tyreWearTimeDeltaInter[i]) < tyreWearTimeDeltaMin)
                        {
                            tyreWearTimeDeltaMin = (-tyreWearTimeDeltaInter[i]);
                        }

                        if ((-tyreWearTimeDeltaInter[i]) > tyreWearTimeDeltaMax)
                        {
                            tyreWearTimeDeltaMax = (-tyreWearTimeDeltaInter[i]);
                        }

                        if ((-tyreWearTimeDeltaWet[i]) < tyreWearTimeDeltaMin)
                        {
                            tyreWearTimeDeltaMin = (-tyreWearTimeDeltaWet[i]);
                        }

                        if ((-tyreWearTimeDeltaWet[i]) > tyreWearTimeDeltaMax)
                        {
                            tyreWearTimeDeltaMax = (-tyreWearTimeDeltaWet[i]);
                        }



                        // A row becomes a point only when its negated delta is positive and its
                        // worst wear exceeds 1. X is the worst wear and y the negated delta, so
                        // wear 12 with delta -420 plots at (12, 420). Wear 0.5 or a delta of +30
                        // is dropped.
                        if ((-tyreWearTimeDeltaSoft[i]) > 0 && tyreWearWorstSoft[i] > 1)
                        {
                            SeriesCollectionPitStopScenario[0].Values.Add(new ScatterPoint(Convert.ToDouble(tyreWearWorstSoft[i]), Convert.ToDouble(-tyreWearTimeDeltaSoft[i])));
                            // Incremented once per accepted compound point, so one row can add up
                            // to five to the count.
                            numberOfValidValues++;
                        }
                        if ((-tyreWearTimeDeltaMedium[i]) > 0 && tyreWearWorstMedium[i] > 1)
                        {
                            SeriesCollectionPitStopScenario[1].Values.Add(new ScatterPoint(Convert.ToDouble(tyreWearWorstMedium[i]), Convert.ToDouble(-tyreWearTimeDeltaMedium[i])));
                            numberOfValidValues++;
                        }
                        if ((-tyreWearTimeDeltaHard[i]) > 0 && tyreWearWorstHard[i] > 1)
                        {
                            SeriesCollectionPitStopScenario[2].Values.Add(new ScatterPoint(Convert.ToDouble(tyreWearWorstHard[i]), Convert.ToDouble(-tyreWearTimeDeltaHard[i])));
                            numberOfValidValues++;
                        }
                        if ((-tyreWearTimeDeltaInter[i]) > 0 && tyreWearWorstInter[i] > 1)
                        {
                            SeriesCollectionPitStopScenario[3].Values.Add(new ScatterPoint(Convert.ToDouble(tyreWearWorstInter[i]), Convert.ToDouble(-tyreWearTimeDeltaInter[i])));
                            numberOfValidValues++;
                        }
                        if ((-tyreWearTimeDeltaWet[i]) > 0 && tyreWearWorstWet[i] > 1)
                        {
                            SeriesCollectionPitStopScenario[4].Values.Add(new ScatterPoint(Convert.ToDouble(tyreWearWorstWet[i]), Convert.ToDouble(-tyreWearTimeDeltaWet[i])));
                            numberOfValidValues++;
                        }
                    }

                    

                    // Provisional ranges with ten percent headroom and a floor of 10. A delta
                    // maximum of 250 gives 275, and one of 5 gives 10. Both Y and X are set again
                    // after the curves are added.
                    pitstopScenarioPlot.AxisY[0].MinValue = 0;
                    pitstopScenarioPlot.AxisY[0].MaxValue = Math.Max(10, tyreWearTimeDeltaMax + (tyreWearTimeDeltaMax * 0.1));
                    pitstopScenarioPlot.AxisX[0].MinValue = 0;
                    pitstopScenarioPlot.AxisX[0].MaxValue = Math.Max(10, tyreWearMax + (tyreWearMax * 0.1));
                    // Hide the wear chart and show the scatter plot, the reverse of mode 0.
                    PitstopStrategyTyreWearInfo.Visibility = Visibility.Hidden;
                    pitstopScenarioPlot.Visibility = Visibility.Visible;



                    //Least-squares estimation of best-fitting curve parameters

                    double[] xDataSoftRaw = new double[numberOfValidValues];
                    // Every buffer is sized to the all-compound count. That is always large
                    // enough, because the second pass accepts for each compound exactly the rows
                    // the first pass counted for it.
                    double[] yDataSoftRaw = new double[numberOfValidValues];
                    double[] xDataMediumRaw = new double[numberOfValidValues];
                    double[] yDataMediumRaw = new double[numberOfValidValues];
                    double[] xDataHardRaw = new double[numberOfValidValues];
                    double[] yDataHardRaw = new double[numberOfValidValues];
                    double[] xDataInterRaw = new double[numberOfValidValues];
                    double[] yDataInterRaw = new double[numberOfValidValues];
                    double[] xDataWetRaw = new double[numberOfValidValues];
                    double[] yDataWetRaw = new double[numberOfValidValues];

                    // Per-compound fill positions. After the pass each one equals that compound's
                    // number of accepted points.
                    int counterSoft = 0;
                    int counterMedium = 0;
                    int counterHard = 0;
                    int counterInter = 0;
                    int counterWet = 0;

                    // This pass repeats the first pass's filter exactly. The two conditions must
                    // stay identical, or a compound's points would no longer match what the
                    // scatter series shows.
                    for (int i = 0; i < counterPitStopStrategy; i++)
                    {
                        if ((-tyreWearTimeDeltaSoft[i]) > 0 && tyreWearWorstSoft[i] > 1)
                        {
                            xDataSoftRaw[counterSoft] = tyreWearWorstSoft[i];
                            yDataSoftRaw[counterSoft] = -tyreWearTimeDeltaSoft[i];
                            counterSoft++;
                        }
                        if ((-tyreWearTimeDeltaMedium[i]) > 0 && tyreWearWorstMedium[i] > 1)
                        {
                            xDataMediumRaw[counterMedium] = tyreWearWorstMedium[i];
                            yDataMediumRaw[counterMedium] = -tyreWearTimeDeltaMedium[i];
                            counterMedium++;
                        }
                        if ((-tyreWearTimeDeltaHard[i]) > 0 && tyreWearWorstHard[i] > 1)
                        {
                            xDataHardRaw[counterHard] = tyreWearWorstHard[i];
                            yDataHardRaw[counterHard] = -tyreWearTimeDeltaHard[i];
                            counterHard++;
                        }
                        if ((-tyreWearTimeDeltaInter[i]) > 0 && tyreWearWorstInter[i] > 1)
                        {
                            xDataInterRaw[counterInter] = tyreWearWorstInter[i];
                            yDataInterRaw[counterInter] = -tyreWearTimeDeltaInter[i];
                            counterInter++;
                        }
                        if ((-tyreWearTimeDeltaWet[i]) > 0 && tyreWearWorstWet[i] > 1)
                        {
                            xDataWetRaw[counterWet] = tyreWearWorstWet[i];
                            yDataWetRaw[counterWet] = -tyreWearTimeDeltaWet[i];
                            counterWet++;
                        }
                    }

                    // Each buffer is trimmed to its real length so that the sort and the fit see
                    // only filled entries and not the trailing zeros of the oversized buffer. A
                    // compound with no points ends up with empty arrays.
                    double[] xDataSoft = new double[counterSoft];
                    double[] yDataSoft = new double[counterSoft];
                    Array.Copy(xDataSoftRaw, xDataSoft, counterSoft);
                    Array.Copy(yDataSoftRaw, yDataSoft, counterSoft);
                    double[] xDataMedium = new double[counterMedium];
                    double[] yDataMedium = new double[counterMedium];
                    Array.Copy(xDataMediumRaw, xDataMedium, counterMedium);
                    Array.Copy(yDataMediumRaw, yDataMedium, counterMedium);
                    double[] xDataHard = new double[counterHard];
                    double[] yDataHard = new double[counterHard];
                    Array.Copy(xDataHardRaw, xDataHard, counterHard);
                    Array.Copy(yDataHardRaw, yDataHard, counterHard);
                    double[] xDataInter = new double[counterInter];
                    double[] yDataInter = new double[counterInter];
                    Array.Copy(xDataInterRaw, xDataInter, counterInter);
                    Array.Copy(yDataInterRaw, yDataInter, counterInter);
                    double[] xDataWet = new double[counterWet];
                    double[] yDataWet = new double[counterWet];
                    Array.Copy(xDataWetRaw, xDataWet, counterWet);
                    Array.Copy(yDataWetRaw, yDataWet, counterWet);

                    // Each x is paired with its y and the pairs are sorted by x, so both arrays
                    // stay aligned. OrderBy is stable, so points with equal wear keep their order
                    // of arrival.
                    var combinedSoft = xDataSoft
                    .Select((value, index) => new { Value1 = value, Value2 = yDataSoft[index] })
                    .OrderBy(pair => pair.Value1)
                    .ToList();

                    var combinedMedium = xDataMedium
                    .Select((value, index) => new { Value1 = value, Value2 = yDataMedium[index] })
                    .OrderBy(pair => pair.Value1)
                    .ToList();

                    var combinedHard = xDataHard
                    .Select((value, index) => new { Value1 = value, Value2 = yDataHard[index] })
                    .OrderBy(pair => pair.Value1)
                    .ToList();

                    var combinedInter = xDataInter
                    .Select((value, index) => new { Value1 = value, Value2 = yDataInter[index] })
                    .OrderBy(pair => pair.Value1)
                    .ToList();

                    var combinedWet = xDataWet
                    .Select((value, index) => new { Value1 = value, Value2 = yDataWet[index] })
                    .OrderBy(pair => pair.Value1)
                    .ToList();

                    // The sorted pairs are split back into parallel arrays, which replace the
                    // trimmed ones.
                    xDataSoft = combinedSoft.Select(pair => pair.Value1).ToArray();
                    yDataSoft = combinedSoft.Select(pair => pair.Value2).ToArray();

                    xDataMedium = combinedMedium.Select(pair => pair.Value1).ToArray();
                    yDataMedium = combinedMedium.Select(pair => pair.Value2).ToArray();

                    xDataHard = combinedHard.Select(pair => pair.Value1).ToArray();
                    yDataHard = combinedHard.Select(pair => pair.Value2).ToArray();

                    xDataInter = combinedInter.Select(pair => pair.Value1).ToArray();
                    yDataInter = combinedInter.Select(pair => pair.Value2).ToArray();

                    xDataWet = combinedWet.Select(pair => pair.Value1).ToArray();
                    yDataWet = combinedWet.Select(pair => pair.Value2).ToArray();

                    // Curves are sampled from x = 0 up to, but not including, this value.
                    int numberOfPlotPointsX = 70;

                    CultureInfo ci = CultureInfo.CreateSpecificCulture("en-US");


                    // A fit is attempted only with five or more soft points. With fewer, series 6
                    // stays empty after the clear above.
                    if (counterSoft > 4)
                    {
                        // Least-squares polynomial of degree order through the soft points, solved
                        // by QR decomposition. p holds MathNet's coefficients, lowest power first.
                        double[] p = MathNet.Numerics.Fit.Polynomial(xDataSoft, yDataSoft, order, MathNet.Numerics.LinearRegression.DirectRegressionMethod.QR);

                        // Stepping by 0.1 through repeated addition gives roughly 700 samples,
                        // from 0 to about 69.9. Accumulated rounding can shift the exact last
                        // sample.
                        for (double i = 0; i < numberOfPlotPointsX; i = i + 0.1)
                        {
                            double y = 0;
                            // Each curve point is the value CalcTyreWearDeltaTimeP returns for x =
                            // i, the fitted coefficients and a per-compound third argument,
                            // multiplied by 1000. It is drawn on the same axes as the measured
                            // points.
                            y = 1000.0 * CalcTyreWearDeltaTimeP(i, p, 16);

                            SeriesCollectionPitStopScenario[6].Values.Add(new ScatterPoint(Convert.ToDouble(i), Convert.ToDouble(y)));
                            // Curve samples also widen the delta bounds, so a curve that climbs
                            // steeply toward x = 70 can raise the final Y maximum.
                            if (y < tyreWearTimeDeltaMin)
                            {
                                tyreWearTimeDeltaMin = y;
                            }

                            if (y > tyreWearTimeDeltaMax)
                            {
                                tyreWearTimeDeltaMax = y;
                            }
                        }
                    }
                    // Medium, hard, intermediate and wet repeat the soft fit with their own data
                    // and the same five-point minimum. Each targets series 7 to 10 in turn and
                    // passes its own third argument to CalcTyreWearDeltaTimeP.
                    if (counterMedium > 4)
                    {
                        double[] p = MathNet.Numerics.Fit.Polynomial(xDataMedium, yDataMedium, order, MathNet.Numerics.LinearRegression.DirectRegressionMethod.QR);
                        for (double i = 0; i < numberOfPlotPointsX; i = i + 0.1)
                        {
                            double y = 0;
                            y = 1000.0 * CalcTyreWearDeltaTimeP(i, p, 17);

                            SeriesCollectionPitStopScenario[7].Values.Add(new ScatterPoint(Convert.ToDouble(i), Convert.ToDouble(y)));
                            if (y < tyreWearTimeDeltaMin)
                            {
                                tyreWearTimeDeltaMin = y;
                            }

                            if (y > tyreWearTimeDeltaMax)
                            {
                                tyreWearTimeDeltaMax = y;
                            }
                        }
                    }
                    // Hard compound fit, drawn into series 8.
                    if (counterHard > 4)
                    {
                        double[] p = MathNet.Numerics.Fit.Polynomial(xDataHard, yDataHard, order, MathNet.Numerics.LinearRegression.DirectRegressionMethod.QR);
                        for (double i = 0; i < numberOfPlotPointsX; i = i + 0.1)
                        {
                            double y = 0;
                            y = 1000.0 * CalcTyreWearDeltaTimeP(i, p, 18);

                            SeriesCollectionPitStopScenario[8].Values.Add(new ScatterPoint(Convert.ToDouble(i), Convert.ToDouble(y)));
                            if (y < tyreWearTimeDeltaMin)
                            {
                                tyreWearTimeDeltaMin = y;
                            }

                            if (y > tyreWearTimeDeltaMax)
                            {
                                tyreWearTimeDeltaMax = y;
                            }
                        }
                    }
                    // Intermediate compound fit, drawn into series 9.
                    if (counterInter > 4)
                    {
                        double[] p = MathNet.Numerics.Fit.Polynomial(xDataInter, yDataInter, order, MathNet.Numerics.LinearRegression.DirectRegressionMethod.QR);
                        for (double i = 0; i < numberOfPlotPointsX; i = i + 0.1)
                        {
                            double y = 0;
                            y = 1000.0 * CalcTyreWearDeltaTimeP(i, p, 7);

                            SeriesCollectionPitStopScenario[9].Values.Add(new ScatterPoint(Convert.ToDouble(i), Convert.ToDouble(y)));
                            if (y < tyreWearTimeDeltaMin)
                            {
                                tyreWearTimeDeltaMin = y;
                            }

                            if (y > tyreWearTimeDeltaMax)
                            {
                                tyreWearTimeDeltaMax = y;
                            }
                        }
                    }
                    // Wet compound fit, drawn into series 10.
                    if (counterWet > 4)
                    {
                        double[] p = MathNet.Numerics.Fit.Polynomial(xDataWet, yDataWet, order, MathNet.Numerics.LinearRegression.DirectRegressionMethod.QR);
                        for (double i = 0; i < numberOfPlotPointsX; i = i + 0.1)
                        {
                            double y = 0;
                            y = 1000.0 * CalcTyreWearDeltaTimeP(i, p, 8);

                            SeriesCollectionPitStopScenario[10].Values.Add(new ScatterPoint(Convert.ToDouble(i), Convert.ToDouble(y)));
                            if (y < tyreWearTimeDeltaMin)
                            {
                                tyreWearTimeDeltaMin = y;
                            }

                            if (y > tyreWearTimeDeltaMax)
                            {
                                tyreWearTimeDeltaMax = y;
                            }
                        }
                    }

                    // Final ranges. Y is recomputed from the delta maximum, which now includes
                    // curve samples, using the same floor of 10 and ten percent headroom. X is
                    // fixed at 0 to 60 and replaces the data-driven range set earlier, so curve
                    // samples between 60 and 70 fall outside the view.
                    pitstopScenarioPlot.AxisY[0].MinValue = 0;
                    pitstopScenarioPlot.AxisY[0].MaxValue = Math.Max(10, tyreWearTimeDeltaMax + (tyreWearTimeDeltaMax * 0.1));
                    pitstopScenarioPlot.AxisX[0].MinValue = 0;
                    pitstopScenarioPlot.AxisX[0].MaxValue = 60;
                }
            }
        }
    }
}
