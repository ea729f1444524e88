namespace TeamTelemetry_F1
{
    public partial class TabWindow : System.Windows.Window
    {
        /// <summary>
        /// Reads the first benchmark log into the mB1_ arrays (GPU load and power, CPU load, FPS,
        /// GPU and hotspot temperature); Click_LoadBench1 then draws them. The same parsing as
        /// LoadBenchmark2 for the second log.
        /// </summary>
        private void LoadBenchmark1(string filename)
        {
            System.Console.WriteLine("Measurement path: {0}", filename);
            using (System.IO.StreamReader stream = new System.IO.StreamReader(filename))
            {
                benchmarkCounter1 = TabWindowCalc.ReadBenchmarkLog(stream, mB1_GPU, mB1_GPUPower, mB1_CPUUsage, mB1_FPS, mB1_GPUTemp, mB1_GPUTempH);
            }
        }
    }
}
