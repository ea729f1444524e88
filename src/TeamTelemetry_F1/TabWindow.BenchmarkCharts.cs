/*
 * Loads two benchmark CSV logs for a side-by-side comparison in the window's charts and labels,
 * and runs queries on the local Career table. Each load handler opens a file dialog, reads the
 * chosen log into per-benchmark arrays plus a sample count, clears that benchmark's chart series,
 * then walks the arrays once per metric to fill the series and compute max, average and min.
 * Benchmark 1 uses series index 0 (and 2 for the second temperature), and benchmark 2 uses index 1
 * (and 3), so both runs share one chart per metric. The two menu handlers build SQL text and hand
 * it to CareerDatabaseLoad.
 */
using LiveCharts;
using Microsoft.Win32;
using QuestPDF;
using QuestPDF.Infrastructure;
using RestSharp;
using System;
using System.Diagnostics.Eventing.Reader;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Interaktionslogik für TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window, IComponentConnector, IStyleConnector

    {
        /// <summary>
        /// Fills the benchmark 2 arrays from a CSV log; Click_LoadBench2 depends on this having run
        /// first, because its loops read those arrays.
        /// </summary>
        private void LoadBenchmark2(string filename)
        {
            System.Console.WriteLine("Measurement path: {0}", filename);
            // The using block closes the reader once parsing returns, even if ReadBenchmarkLog
            // throws.
            using (System.IO.StreamReader stream = new System.IO.StreamReader(filename))
            {
                // ReadBenchmarkLog fills the six mB2 arrays in place and returns the number of
                // samples read; that count is the upper bound for every loop over the arrays in
                // Click_LoadBench2.
                benchmarkCounter2 = TabWindowCalc.ReadBenchmarkLog(stream, mB2_GPU, mB2_GPUPower, mB2_CPUUsage, mB2_FPS, mB2_GPUTemp, mB2_GPUTempH);
            }
        }

        private void Click_LoadBench1(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // The dialog only uses this string as its starting folder.
            string Programmordner = @"C:\%userprofile%\SampleUser\AppData\Local\AMD\CN";
            openFileDialog.InitialDirectory = Programmordner;
            openFileDialog.Filter = "*.csv|*.csv";

            // ShowDialog returns a nullable bool, so comparing with true treats both cancel
            // (false) and null as "no file chosen".
            if (openFileDialog.ShowDialog() == true)
            {
                String filename = openFileDialog.FileName;
                // FileName from the dialog is already a full path, and Path.Combine returns its
                // second argument unchanged when that argument is rooted, so fullfilename ends up
                // equal to filename.
                String fullfilename = System.IO.Path.Combine(Programmordner, filename);

                lb_benchmarkFile1.Content = System.Convert.ToString(fullfilename);

                LoadBenchmark1(fullfilename);
            }
            // Clear old data

            if (SeriesCollectionGPUUsage[0].Values.Count > 0)
            {
                SeriesCollectionGPUUsage[0].Values.Clear();
            }

            if (SeriesCollectionGPUPower[0].Values.Count > 0)
            {
                SeriesCollectionGPUPower[0].Values.Clear();
            }

            if (SeriesCollectionCPUUsage[0].Values.Count > 0)
            {
                SeriesCollectionCPUUsage[0].Values.Clear();
            }

            if (SeriesCollectionFPS[0].Values.Count > 0)
            {
                SeriesCollectionFPS[0].Values.Clear();
            }

            // The temperature chart holds four series: index 0 and 2 belong to benchmark 1, and
            // index 1 and 3 to benchmark 2, so only benchmark 1's pair is cleared here.
            if (SeriesCollectionTempFan[0].Values.Count > 0)
            {
                SeriesCollectionTempFan[0].Values.Clear();
            }

            if (SeriesCollectionTempFan[2].Values.Count > 0)
            {
                SeriesCollectionTempFan[2].Values.Clear();
            }

            // Auswertung GPU-Auslastung
            double GPUmax = 0;
            double GPUsum = 0;
            double GPUmin = 999;
            int Schwelle = 0;
            // One pass over the samples both plots each value and updates the running max, min and
            // sum, so chart and labels always describe the same data.
            for (int zaehler = 0; zaehler < benchmarkCounter1; zaehler++)
            {
                SeriesCollectionGPUUsage[0].Values.Add(mB1_GPU[zaehler]);
                if (mB1_GPU[zaehler] > GPUmax)
                {
                    GPUmax = mB1_GPU[zaehler];
                }
                if (mB1_GPU[zaehler] < GPUmin)
                {
                    GPUmin = mB1_GPU[zaehler];
                }
                GPUsum += mB1_GPU[zaehler];
                // Schwelle counts samples strictly above 95 percent. For example, 30 of 120
                // samples give a ">95%" label of 25.00 %.
                if (mB1_GPU[zaehler] > 95)
                {
                    Schwelle++;
                }
            }
            lb_b1GPUmax.Content = "Max: " + GPUmax.ToString() + " %";
            // The max label turns red outside the 80–95 band and white inside it. For example, a
            // peak of 97 or of 75 shows red, and a peak of 90 shows white.
            if (GPUmax > 95)
            {
                lb_b1GPUmax.Foreground = Brushes.Red;
            }
            else if (GPUmax < 80)
            {
                lb_b1GPUmax.Foreground = Brushes.Red;
            }
            else
            {
                lb_b1GPUmax.Foreground = Brushes.White;
            }
            // The average uses the sample count from the log and the "0" format, so a mean of 72.4
            // is shown as 72.
            lb_b1GPUavg.Content = "Avg: " + (GPUsum / benchmarkCounter1).ToString("0") + " %";
            lb_b1GPUmin.Content = "Min: " + GPUmin.ToString() + " %";
            lb_b1GPU95.Content = ">95%: " + ((double)Schwelle / (double)benchmarkCounter1 * 100).ToString("0.00") + " %";

            // The Y axis for usage is fixed at 0–110 so 100 percent sits below the top edge.
            chart_GPUUsage.AxisY[0].MaxValue = 110;
            chart_GPUUsage.AxisY[0].MinValue = 0;

            // Auswertung GPU-Power
            GPUmax = 0;
            GPUsum = 0;
            GPUmin = 999;
            for (int zaehler = 0; zaehler < benchmarkCounter1; zaehler++)
            {
                SeriesCollectionGPUPower[0].Values.Add(mB1_GPUPower[zaehler]);
                if (mB1_GPUPower[zaehler] > GPUmax)
                {
                    GPUmax = mB1_GPUPower[zaehler];
                }
                if (mB1_GPUPower[zaehler] < GPUmin)
                {
                    GPUmin = mB1_GPUPower[zaehler];
                }
                GPUsum += mB1_GPUPower[zaehler];
            }
            lb_b1PowerMax.Content = "Max: " + GPUmax.ToString() + " W";
            lb_b1PowerAvg.Content = "Avg: " + (GPUsum / benchmarkCounter1).ToString("0") + " W";
            lb_b1PowerMin.Content = "Min: " + GPUmin.ToString() + " W";

            // Only the lower bound is fixed for power, so the upper bound follows the plotted
            // data.
            chart_GPUPower.AxisY[0].MinValue = 0;

            // Auswertung CPU-Auslastung
            GPUmax = 0;
            GPUsum = 0;
            // Same sentinel idea as above. Max and min here use the "0" format, unlike the GPU
            // labels, which print the raw value.
            GPUmin = 999.9;
            for (int zaehler = 0; zaehler < benchmarkCounter1; zaehler++)
            {
                SeriesCollectionCPUUsage[0].Values.Add(mB1_CPUUsage[zaehler]);
                if (mB1_CPUUsage[zaehler] > GPUmax)
                {
                    GPUmax = mB1_CPUUsage[zaehler];
                }
                if (mB1_CPUUsage[zaehler] < GPUmin)
                {
                    GPUmin = mB1_CPUUsage[zaehler];
                }
                GPUsum += mB1_CPUUsage[zaehler];
            }
            lb_b1CPUMax.Content = "Max: " + GPUmax.ToString("0") + " %";
            lb_b1CPUAvg.Content = "Avg: " + (GPUsum / benchmarkCounter1).ToString("0") + " %";
            lb_b1CPUMin.Content = "Min: " + GPUmin.ToString("0") + " %";

            chart_CPUUsage.AxisY[0].MaxValue = 110;
            chart_CPUUsage.AxisY[0].MinValue = 0;

            // Auswertung FPS
            GPUmax = 0;
            GPUsum = 0;
            GPUmin = 999;
            for (int zaehler = 0; zaehler < benchmarkCounter1; zaehler++)
            {
                SeriesCollectionFPS[0].Values.Add(mB1_FPS[zaehler]);
                if (mB1_FPS[zaehler] > GPUmax)
                {
                    GPUmax = mB1_FPS[zaehler];
                }
                if (mB1_FPS[zaehler] < GPUmin)
                {
                    GPUmin = mB1_FPS[zaehler];
                }
                GPUsum += mB1_FPS[zaehler];
            }
            lb_b1FPSMax.Content = "Max: " + GPUmax.ToString("0");
            lb_b1FPSAvg.Content = "Avg: " + (GPUsum / benchmarkCounter1).ToString("0");
            lb_b1FPSMin.Content = "Min: " + GPUmin.ToString("0");

            chart_FPS.AxisY[0].MinValue = 0;

            // Auswertung Temp
            GPUmax = 0.0;
            GPUsum = 0;
            GPUmin = 999;
            double Hmax = 0.0;
            double Hsum = 0;
            double Hmin = 999;

            for (int zaehler = 0; zaehler < benchmarkCounter1; zaehler++)
            {
                SeriesCollectionTempFan[0].Values.Add(mB1_GPUTemp[zaehler]);
                SeriesCollectionTempFan[2].Values.Add(mB1_GPUTempH[zaehler]);
                if (mB1_GPUTemp[zaehler] > GPUmax)
                {
                    GPUmax = mB1_GPUTemp[zaehler];
                }
                if (mB1_GPUTemp[zaehler] < GPUmin)
                {
                    GPUmin = mB1_GPUTemp[zaehler];
                }
                GPUsum += mB1_GPUTemp[zaehler];

                if (mB1_GPUTempH[zaehler] > Hmax)
                {
                    Hmax = mB1_GPUTempH[zaehler];
                }
                if (mB1_GPUTempH[zaehler] < Hmin)
                {
                    Hmin = mB1_GPUTempH[zaehler];
                }
                Hsum += mB1_GPUTempH[zaehler];
            }

            lb_b1TempMax.Content = "Max: " + GPUmax.ToString("0");
            lb_b1TempAvg.Content = "Avg: " + (GPUsum / benchmarkCounter1).ToString("0");
            lb_b1TempMin.Content = "Min: " + GPUmin.ToString("0");

            lb_b1TempHMax.Content = "Max: " + Hmax.ToString("0");
            lb_b1TempHAvg.Content = "Avg: " + (Hsum / benchmarkCounter1).ToString("0");
            lb_b1TempHMin.Content = "Min: " + Hmin.ToString("0");

            // The axis spans both temperature series with a 50-degree margin on each side. For
            // example, maxima of 78 and 92 give a top of 142, and minima of 40 and 45 give a
            // bottom of -10. This axis is shared, so loading either benchmark resets it.
            chart_TempFan.AxisY[0].MaxValue = Math.Max(GPUmax, Hmax) + 50;
            chart_TempFan.AxisY[0].MinValue = Math.Min(GPUmin, Hmin) - 50;



        }

        /// <summary>
        /// Mirrors Click_LoadBench1 for the second benchmark, using the mB2 arrays,
        /// benchmarkCounter2 and series index 1 (and 3 for the second temperature).
        /// </summary>
        private void Click_LoadBench2(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            string Programmordner = @"C:\%userprofile%\SampleUser\AppData\Local\AMD\CN";
            openFileDialog.InitialDirectory = Programmordner;
            openFileDialog.Filter = "*.csv|*.csv";

            if (openFileDialog.ShowDialog() == true)
            {
                String filename = openFileDialog.FileName;
                String fullfilename = System.IO.Path.Combine(Programmordner, filename);

                lb_benchmarkFile2.Content = (System.Convert.ToString(fullfilename));

                // This call refills the mB2 arrays and benchmarkCounter2 before the loops below
                // read them.
                LoadBenchmark2(fullfilename);
            }

            // Clear old data

            if (SeriesCollectionGPUUsage[1].Values.Count > 0)
            {
                SeriesCollectionGPUUsage[1].Values.Clear();
            }

            if (SeriesCollectionGPUPower[1].Values.Count > 0)
            {
                SeriesCollectionGPUPower[1].Values.Clear();
            }

            if (SeriesCollectionCPUUsage[1].Values.Count > 0)
            {
                SeriesCollectionCPUUsage[1].Values.Clear();
            }

            if (SeriesCollectionFPS[1].Values.Count > 0)
            {
                SeriesCollectionFPS[1].Values.Clear();
            }

            if (SeriesCollectionTempFan[1].Values.Count > 0)
            {
                SeriesCollectionTempFan[1].Values.Clear();
            }

            if (SeriesCollectionTempFan[3].Values.Count > 0)
            {
                SeriesCollectionTempFan[3].Values.Clear();
            }


            // Auswertung GPU-Auslastung
            double GPUmax = 0;
            double GPUsum = 0;
            double GPUmin = 999;
            int Schwelle = 0;
            // Same single pass as benchmark 1: plot each sample, track max and min, sum for the
            // average, and count samples above 95 percent.
            for (int zaehler = 0; zaehler < benchmarkCounter2; zaehler++)
            {
                SeriesCollectionGPUUsage[1].Values.Add(mB2_GPU[zaehler]);
                if (mB2_GPU[zaehler] > GPUmax)
                {
                    GPUmax = mB2_GPU[zaehler];
                }
                if (mB2_GPU[zaehler] < GPUmin)
                {
                    GPUmin = mB2_GPU[zaehler];
                }
                GPUsum += mB2_GPU[zaehler];
                if (mB2_GPU[zaehler] > 95)
                {
                    Schwelle++;
                }
            }
            lb_b2GPUmax.Content = "Max: " + GPUmax.ToString() + " %";
            // The color rule matches benchmark 1: red above 95 or below 80, white otherwise.
            if (GPUmax > 95)
            {
                lb_b2GPUmax.Foreground = Brushes.Red;
            }
            else if (GPUmax < 80)
            {
                lb_b2GPUmax.Foreground = Brushes.Red;
            }
            else
            {
                lb_b2GPUmax.Foreground = Brushes.White;
            }
            lb_b2GPUavg.Content = "Avg: " + (GPUsum / benchmarkCounter2).ToString("0") + " %";
            lb_b2GPUmin.Content = "Min: " + GPUmin.ToString() + " %";
            lb_b2GPU95.Content = ">95%: " + ((double)Schwelle / (double)benchmarkCounter2 * 100).ToString("0.00") + " %";

            // Auswertung GPU-Power
            GPUmax = 0;
            GPUsum = 0;
            GPUmin = 999;
            for (int zaehler = 0; zaehler < benchmarkCounter2; zaehler++)
            {
                SeriesCollectionGPUPower[1].Values.Add(mB2_GPUPower[zaehler]);
                if (mB2_GPUPower[zaehler] > GPUmax)
                {
                    GPUmax = mB2_GPUPower[zaehler];
                }
                if (mB2_GPUPower[zaehler] < GPUmin)
                {
                    GPUmin = mB2_GPUPower[zaehler];
                }
                GPUsum += mB2_GPUPower[zaehler];
            }
            lb_b2PowerMax.Content = "Max: " + GPUmax.ToString() + " W";
            lb_b2PowerAvg.Content = "Avg: " + (GPUsum / benchmarkCounter2).ToString("0") + " W";
            lb_b2PowerMin.Content = "Min: " + GPUmin.ToString() + " W";

            // Auswertung CPU-Auslastung
            GPUmax = 0;
            GPUsum = 0;
            GPUmin = 999;
            for (int zaehler = 0; zaehler < benchmarkCounter2; zaehler++)
            {
                SeriesCollectionCPUUsage[1].Values.Add(mB2_CPUUsage[zaehler]);
                if (mB2_CPUUsage[zaehler] > GPUmax)
                {
                    GPUmax = mB2_CPUUsage[zaehler];
                }
                if (mB2_CPUUsage[zaehler] < GPUmin)
                {
                    GPUmin = mB2_CPUUsage[zaehler];
                }
                GPUsum += mB2_CPUUsage[zaehler];
            }
            lb_b2CPUMax.Content = "Max: " + GPUmax.ToString("0") + " %";
            lb_b2CPUAvg.Content = "Avg: " + (GPUsum / benchmarkCounter2).ToString("0") + " %";
            lb_b2CPUMin.Content = "Min: " + GPUmin.ToString("0") + " %";

            // Auswertung FPS
            GPUmax = 0;
            GPUsum = 0;
            GPUmin = 999;
            for (int zaehler = 0; zaehler < benchmarkCounter2; zaehler++)
            {
                SeriesCollectionFPS[1].Values.Add(mB2_FPS[zaehler]);
                if (mB2_FPS[zaehler] > GPUmax)
                {
                    GPUmax = mB2_FPS[zaehler];
                }
                if (mB2_FPS[zaehler] < GPUmin)
                {
                    GPUmin = mB2_FPS[zaehler];
                }
                GPUsum += mB2_FPS[zaehler];
            }
            lb_b2FPSMax.Content = "Max: " + GPUmax.ToString("0");
            lb_b2FPSAvg.Content = "Avg: " + (GPUsum / benchmarkCounter2).ToString("0");
            lb_b2FPSMin.Content = "Min: " + GPUmin.ToString("0");

            // Auswertung Temp
            T2max = 0.0;
            T2avgSum = 0.0;
            T2min = 999;

            T2maxH = 0.0;
            T2avgSumH = 0.0;
            T2minH = 999;

            for (int zaehler = 0; zaehler < benchmarkCounter2; zaehler++)
            {
                SeriesCollectionTempFan[1].Values.Add(mB2_GPUTemp[zaehler]);
                SeriesCollectionTempFan[3].Values.Add(mB2_GPUTempH[zaehler]);
                if (mB2_GPUTemp[zaehler] > T2max)
                {
                    T2max = mB2_GPUTemp[zaehler];
                }
                if (mB2_GPUTemp[zaehler] < T2min)
                {
                    T2min = mB2_GPUTemp[zaehler];
                }
                T2avgSum += mB2_GPUTemp[zaehler];

                if (mB2_GPUTempH[zaehler] > T2maxH)
                {
                    T2maxH = mB2_GPUTempH[zaehler];
                }
                if (mB2_GPUTempH[zaehler] < T2minH)
                {
                    T2minH = mB2_GPUTempH[zaehler];
                }
                T2avgSumH += mB2_GPUTempH[zaehler];
            }

            lb_b2TempMax.Content = "Max: " + T2max.ToString("0");
            lb_b2TempAvg.Content = "Avg: " + (T2avgSum / benchmarkCounter2).ToString("0");
            lb_b2TempMin.Content = "Min: " + T2min.ToString("0");

            lb_b2TempHMax.Content = "Max: " + T2maxH.ToString("0");
            lb_b2TempHAvg.Content = "Avg: " + (T2avgSumH / benchmarkCounter2).ToString("0");
            lb_b2TempHMin.Content = "Min: " + T2minH.ToString("0");

            // This overwrites the range set by benchmark 1, so the temperature axis fits only
            // whichever benchmark was loaded last. For example, loading benchmark 2 with a maximum
            // of 70 after benchmark 1 peaked at 92 gives a top of 120, which cuts off benchmark
            // 1's peak.
            chart_TempFan.AxisY[0].MaxValue = Math.Max(T2max, T2maxH) + 50;
            chart_TempFan.AxisY[0].MinValue = Math.Min(T2min, T2minH) - 50;

        }

        /*
         * Query Local Database and show all data on screen 
         */
        private void MenuItem_ShowAll(object sender, RoutedEventArgs e)
        {
            // Load Databse from local file
            string query = "SELECT * FROM Career ORDER BY Date DESC;";
            // The query sorts newest first by Date, and the log records the exact SQL before it
            // runs.
            Log.Info("[Local Database] MenuItem_ShowAll: " + query);

            // When the database flag is off, nothing is queried and the on-screen data stays as it
            // was.
            if (MainWindow.pDatabase)
            {
                CareerDatabaseLoad(query);
            }
            else
            {
                Log.Info("[Local Database] MenuItem_ShowAll: But Database is not activated.");
            }
        }

        /*
         * Query Local Database ans show all data of a selected Season 
         */
        private void MenuItem_ShowSeason(object sender, RoutedEventArgs e)
        {
            // Starts empty and is overwritten once per selected item.
            String curSeason = "";
            String query ="";


            // The query string is rebuilt for each selected item, so CareerDatabaseLoad below only
            // receives the query for the last item in selectedCareerItems.
            foreach (CareerHistory item in selectedCareerItems)
            {
                curSeason = item.SeasonId.ToString();

                // Load Databse from local file
                MainWindow.Datenbank_Laden();

                MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                // The SeasonId is inserted as a quoted string literal into the WHERE clause, with
                // results ordered newest first.
                query = "SELECT * FROM Career WHERE SeasonId = '" + curSeason + "' ORDER BY Date DESC;";
                System.Console.WriteLine(query);
                MainWindow.sqlite_cmd.CommandText = query;
                MainWindow.sqlite_cmd.ExecuteNonQuery();
            }

            // This runs once, after the loop, with whichever query the final pass built.
            CareerDatabaseLoad(query);
        }

    }


}
