using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// The arithmetic of the tab window (resampling, strategy checks, parsing), kept apart from
    /// the window so it runs without WPF.
    /// </summary>
    public static class TabWindowCalc
    {
        /// <summary>
        /// A drop of the lap distance by more than this many metres ends the lap: the samples after
        /// it belong to the next lap (the distance restarts at 0) or to an older, longer recording
        /// still standing in the 120000-sample buffers.
        /// </summary>
        public const double LapDistanceRestartDrop = 50.0;

        /// <summary>
        /// Linear interpolation of (lapDistance[i], values[i]) at every whole metre 0..lastMetre.
        /// Samples with a negative distance (before the line) are skipped, as are samples that do
        /// not move forward; a drop by more than <see cref="LapDistanceRestartDrop"/> metres ends
        /// the lap. Metres before the first sample take its value. The result is at least as long
        /// as <paramref name="values"/>, so the buffer can be filled again by the next load;
        /// entries after lastMetre stay 0. With no usable sample lastMetre is 0.
        /// </summary>
        public static double[] ResampleByLapDistance(double[] values, double[] lapDistance, int count, out int lastMetre)
        {
            int n = Math.Max(0, Math.Min(count, Math.Min(values.Length, lapDistance.Length)));

            // First pass: the last metre reached fixes the length of the result.
            double last = double.NaN;
            for (int i = 0; i < n; i++)
            {
                double d = lapDistance[i];
                if (double.IsNaN(d) || d < 0)
                    continue;
                if (!double.IsNaN(last) && d <= last)
                {
                    if (last - d > LapDistanceRestartDrop)
                        break;
                    continue;
                }
                last = d;
            }

            lastMetre = double.IsNaN(last) ? 0 : (int)last;
            double[] result = new double[Math.Max(values.Length, lastMetre + 1)];
            if (double.IsNaN(last))
                return result;

            // Second pass: fill metre by metre between two accepted samples.
            double prevD = double.NaN;
            double prevV = 0;
            int m = 0;
            for (int i = 0; i < n; i++)
            {
                double d = lapDistance[i];
                double v = values[i];
                if (double.IsNaN(d) || d < 0)
                    continue;
                if (double.IsNaN(prevD))
                {
                    for (; m <= (int)d && m <= lastMetre; m++)
                        result[m] = v;
                    prevD = d;
                    prevV = v;
                    continue;
                }
                if (d <= prevD)
                {
                    if (prevD - d > LapDistanceRestartDrop)
                        break;
                    continue;
                }
                for (; m <= (int)d && m <= lastMetre; m++)
                    result[m] = prevV + (v - prevV) * (m - prevD) / (d - prevD);
                prevD = d;
                prevV = v;
            }

            // The last sample may end exactly on lastMetre after the loop; keep its value.
            for (; m <= lastMetre; m++)
                result[m] = prevV;

            return result;
        }

        /// <summary>
        /// Returns a copy of <paramref name="values"/> in which every run of 1 to
        /// <paramref name="maxZeroRun"/> zeros inside the first <paramref name="count"/> samples that
        /// has a non-zero sample on both sides is replaced by the straight line between those two
        /// neighbours. Longer runs (real zero phases) and runs at either end stay as they are.
        /// </summary>
        public static double[] FillShortZeroRuns(double[] values, int count, int maxZeroRun)
        {
            double[] result = (double[])values.Clone();
            int n = Math.Max(0, Math.Min(count, values.Length));
            int i = 0;
            while (i < n)
            {
                if (result[i] != 0)
                {
                    i++;
                    continue;
                }
                int start = i;
                while (i < n && result[i] == 0)
                    i++;
                int runLength = i - start;
                if (start > 0 && i < n && runLength <= maxZeroRun)
                {
                    double before = result[start - 1];
                    double after = result[i];
                    for (int k = 0; k < runLength; k++)
                        result[start + k] = before + (after - before) * (k + 1) / (runLength + 1);
                }
            }
            return result;
        }

        /// <summary>
        /// Unpacks a gzip measurement ("lap.csv.gz") next to itself ("lap.csv"). The archive stays;
        /// the callers delete the plain file once they have read it.
        /// </summary>
        public static void Decompress(FileInfo fileToDecompress)
        {
            string currentFileName = fileToDecompress.FullName;
            string newFileName = currentFileName.Remove(currentFileName.Length - fileToDecompress.Extension.Length);

            using (FileStream originalFileStream = fileToDecompress.OpenRead())
            using (FileStream decompressedFileStream = File.Create(newFileName))
            using (GZipStream decompressionStream = new GZipStream(originalFileStream, CompressionMode.Decompress))
            {
                decompressionStream.CopyTo(decompressedFileStream);
            }
        }

        /// <summary>
        /// Brings the stint ends into the race: every used stint keeps at least one lap where the
        /// race is long enough, the last used stint ends on the last lap, and the ends of unused
        /// stints are set to the race length. Stint 2 starts where stint 1 ends and stint 3 where
        /// stint 2 ends, so the ends alone describe the plan. Example: 2 stints, 20 laps, ends
        /// (25, 32) give (19, 20, 20).
        /// </summary>
        public static (int end1, int end2, int end3) CheckStintEnds(int numStints, int raceLaps, int end1, int end2)
        {
            numStints = Math.Clamp(numStints, 1, 3);
            raceLaps = Math.Max(raceLaps, 1);

            if (numStints == 1)
                return (raceLaps, raceLaps, raceLaps);

            // Stint 1 leaves one lap for each following stint, but never ends before lap 1.
            end1 = Math.Clamp(end1, 1, Math.Max(1, raceLaps - (numStints - 1)));

            if (numStints == 2)
                return (end1, raceLaps, raceLaps);

            end2 = Math.Clamp(end2, Math.Min(end1 + 1, raceLaps), Math.Max(Math.Min(end1 + 1, raceLaps), raceLaps - 1));
            return (end1, end2, raceLaps);
        }

        /// <summary>
        /// The tyre codes the strategy buttons cycle through: 16 soft, 17 medium, 18 hard, 7 inter,
        /// 8 wet, and 19 (super soft) only in era 2.
        /// </summary>
        public static bool IsStintTyre(int tyreCode, int era)
        {
            return tyreCode == 7 || tyreCode == 8 || (tyreCode >= 16 && tyreCode <= 18) || (tyreCode == 19 && era == 2);
        }

        /// <summary>
        /// Reads a lap time as the strategy boxes show it ("1:32.456", minutes and seconds) or as
        /// typed there (seconds only, "92.456"; the boxes accept digits and one '.').
        /// </summary>
        public static bool TryParseLapTime(string text, out double seconds)
        {
            seconds = 0;
            if (string.IsNullOrWhiteSpace(text))
                return false;

            string[] parts = text.Trim().Split(':');
            double total = 0;
            foreach (string part in parts)
            {
                if (!double.TryParse(part, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double value) || value < 0)
                    return false;
                total = total * 60 + value;
            }
            seconds = total;
            return true;
        }

        /// <summary>
        /// Finds the tyre value (surface or inner temperature, or pressure) at which the car had the
        /// most grip: the samples with x inside [minX, maxX] are put into classes of
        /// <paramref name="binWidth"/> (1 °C, 0.1 psi), and the class with the highest mean g wins,
        /// counting only classes with at least <paramref name="minSamples"/> samples. Returns false
        /// when no class qualifies.
        /// </summary>
        public static bool BestGripValue(double[] x, double[] g, int count, double minX, double maxX, double binWidth, int minSamples, out double bestX)
        {
            bestX = 0;
            int n = Math.Max(0, Math.Min(count, Math.Min(x.Length, g.Length)));
            var sums = new System.Collections.Generic.Dictionary<long, (double sum, int count)>();
            for (int i = 0; i < n; i++)
            {
                if (double.IsNaN(x[i]) || double.IsNaN(g[i]) || x[i] < minX || x[i] > maxX || x[i] <= 0)
                    continue;
                long key = (long)Math.Round(x[i] / binWidth);
                sums.TryGetValue(key, out var entry);
                sums[key] = (entry.sum + g[i], entry.count + 1);
            }

            bool found = false;
            double bestMean = double.MinValue;
            foreach (var pair in sums)
            {
                if (pair.Value.count < minSamples)
                    continue;
                double mean = pair.Value.sum / pair.Value.count;
                // On equal grip the lower value wins, so the result does not depend on the
                // dictionary order.
                if (mean > bestMean || (mean == bestMean && pair.Key * binWidth < bestX))
                {
                    bestMean = mean;
                    bestX = pair.Key * binWidth;
                    found = true;
                }
            }
            return found;
        }

        /// <summary>
        /// Reads a GPU/CPU benchmark log (comma separated, first line the column names) into the
        /// given arrays, one row per index, and returns the number of rows read. The tab window
        /// reads both of its logs here: LoadBenchmark1 into the mB1_ arrays, LoadBenchmark2 into
        /// the mB2_ arrays.
        /// </summary>
        public static long ReadBenchmarkLog(TextReader stream, double[] mB2_GPU, double[] mB2_GPUPower, double[] mB2_CPUUsage, double[] mB2_FPS, double[] mB2_GPUTemp, double[] mB2_GPUTempH)
        {
            int GPUID = -1;
            int GPUPowerID = -1;
            int CPUUsageID = -1;
            int FPSID = -1;
            int GPUTempID = -1;
            int GPUTempHID = -1;

            {
                // An empty file gives a null header, and Split then throws before any row is read.
                var header = stream.ReadLine();
                string[] data = header.Split(',');
                // Column labels are matched exactly, in English or German. An absent column keeps
                // its index at -1 and its array is never written. If a label appears twice, the
                // later index wins.
                for (int i = 0; i < data.Count(); i++)
                {
                    if ((data[i] == "GPU UTIL") || (data[i] == "GPU-AUSLASTUNG"))
                    {
                        GPUID = i;
                    }
                    if ((data[i] == "GPU PWR") || (data[i] == "GPU-LEISTUNG"))
                    {
                        GPUPowerID = i;
                    }
                    if ((data[i] == "CPU UTIL") || (data[i] == "CPU-AUSLASTUNG"))
                    {
                        CPUUsageID = i;
                    }
                    if (data[i] == "FPS")
                    {
                        FPSID = i;
                    }
                    if ((data[i] == "GPU TEMP") || (data[i] == "GPU-TEMP."))
                    {
                        GPUTempID = i;
                    }
                    if ((data[i] == "GPU HOTSPOT TEMP") || (data[i] == "GPU-HOTSPOT-TEMP"))
                    {
                        GPUTempHID = i;
                    }
                }

                // Values from a longer earlier file stay in the arrays past the new count, but
                // they are never read, since every consumer loops below the returned count.
                long benchmarkCounter2 = 0;

                // Reads one data row per pass until end of file or 120000 rows, so each mB2_ array
                // must hold at least 120000 entries. benchmarkCounter2 ends as the number of rows
                // stored.
                do
                {
                    header = stream.ReadLine();
                    System.Console.WriteLine(header);
                    if (header == null)
                        return benchmarkCounter2;
                    // Fields are split on every comma with no quote handling. Each parse uses the
                    // invariant culture, so decimals must use a point, and an empty or non-numeric
                    // field throws FormatException.
                    data = header.Split(',');
                    if (GPUID >= 0)
                    {
                        mB2_GPU[benchmarkCounter2] = Double.Parse(data[GPUID], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    }
                    if (GPUPowerID >= 0)
                    {
                        mB2_GPUPower[benchmarkCounter2] = Double.Parse(data[GPUPowerID], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    }
                    if (CPUUsageID >= 0)
                    {
                        mB2_CPUUsage[benchmarkCounter2] = Double.Parse(data[CPUUsageID], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    }
                    if (FPSID >= 0)
                    {
                        // An "N/A" field is skipped, so that slot of mB2_FPS keeps whatever an
                        // earlier load left there and still counts toward the FPS statistics.
                        if (data[FPSID] != "N/A")
                        {
                            mB2_FPS[benchmarkCounter2] = Double.Parse(data[FPSID], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                        }
                    }
                    if (GPUTempID >= 0)
                    {
                        mB2_GPUTemp[benchmarkCounter2] = Double.Parse(data[GPUTempID], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    }
                    if (GPUTempHID >= 0)
                    {
                        mB2_GPUTempH[benchmarkCounter2] = Double.Parse(data[GPUTempHID], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    }
                    benchmarkCounter2++;
                } while (benchmarkCounter2 != 120000);
                return benchmarkCounter2;
            }
        }

        /// <summary>
        /// The sector (1 to 3) in which the driver's best sector time is furthest behind the
        /// session best, with the gap in seconds. Returns 0 (and gap 0) while a sector time is
        /// missing; a driver who holds all three bests gets the sector with gap 0.
        /// </summary>
        public static int WeakestSector(double own1, double own2, double own3, double best1, double best2, double best3, out double gap)
        {
            gap = 0;
            double[] own = { own1, own2, own3 };
            double[] best = { best1, best2, best3 };
            int sector = 0;
            for (int i = 0; i < 3; i++)
            {
                if (own[i] <= 0 || best[i] <= 0)
                {
                    gap = 0;
                    return 0;
                }
                double loss = own[i] - best[i];
                if (sector == 0 || loss > gap)
                {
                    gap = loss;
                    sector = i + 1;
                }
            }
            return sector;
        }
    }
}
