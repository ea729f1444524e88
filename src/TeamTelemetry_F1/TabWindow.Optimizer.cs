using System;
using System.IO;

namespace TeamTelemetry_F1
{
    public partial class TabWindow : System.Windows.Window
    {
        /// <summary>
        /// Lapdistance optimizer. Resamples one channel, recorded once per UDP sample, onto one value
        /// per metre of lap distance, so index i of every channel (and of the comparison lap, the
        /// rival lap and the track map) means "i metres after the line". Only the first
        /// <paramref name="count"/> samples are used. Sets <see cref="distance"/> to the last whole
        /// metre reached; the diagrams run from 1 to distance.
        /// </summary>
        public static double[] PrepareOptimizer(double[] values, double[] lapDistance, int count)
        {
            double[] result = TabWindowCalc.ResampleByLapDistance(values, lapDistance, count, out int lastMetre);
            distance = lastMetre;
            return result;
        }

        /// <summary>
        /// Same as <see cref="PrepareOptimizer"/>, but first closes runs of at most
        /// <paramref name="maxZeroRun"/> zero samples between two non-zero samples (the MGU-K power
        /// drops to 0 for single packets), so they do not pull the curve down after resampling.
        /// </summary>
        public static double[] PrepareOptimizerZeroFilter(double[] values, double[] lapDistance, int count, int maxZeroRun)
        {
            return PrepareOptimizer(TabWindowCalc.FillShortZeroRuns(values, count, maxZeroRun), lapDistance, count);
        }

        /// <summary>
        /// Unpacks a gzip measurement ("lap.csv.gz") next to itself ("lap.csv"). The archive stays;
        /// the callers delete the plain file once they have read it.
        /// </summary>
        public static void Decompress(FileInfo fileToDecompress) => TabWindowCalc.Decompress(fileToDecompress);
    }
}
