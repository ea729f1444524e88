/*
 * Declares the values that this window's charts bind to: LiveCharts series collections, axis label
 * arrays and axis value formatters. Each is a plain auto-property that other code fills and that
 * the chart controls read through data binding. A few are static, so every TabWindow instance
 * shares them, while the rest belong to one window each.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Microsoft.Win32;
using MySqlConnector;
using System.Windows.Threading;
using LiveCharts;

namespace TeamTelemetry_F1
{
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Each SeriesCollection holds the series that one chart draws. A chart bound to it redraws
        /// when series are added or removed, because LiveCharts collections raise change
        /// notifications.
        /// </summary>
        public SeriesCollection SeriesCollectionFuel { get; set; }
        public SeriesCollection SeriesCollectionTyreWear { get; set; }
        public SeriesCollection SeriesCollectionRivalLapTimes { get; set; }
        public SeriesCollection SeriesCollectionTyreTemp { get; set; }
        public SeriesCollection SeriesCollectionEngineTemp { get; set; }
        public SeriesCollection SeriesCollectionEnginePower { get; set; }
        public SeriesCollection SeriesCollectionTelemetry1 { get; set; }
        /// <summary>
        /// This is static, so every TabWindow shares one collection. Replacing it affects all open
        /// windows, and XAML has to bind to it through the type rather than the instance.
        /// </summary>
        public static SeriesCollection SeriesCollectionTelemetry3 { get; set; }
        public SeriesCollection SeriesCollectionTelemetryEPMGear { get; set; }        
        public SeriesCollection SeriesCollectionPitStopScenario { get; set; }
        public SeriesCollection SeriesCollectionHistogramFL { get; set; }
        public SeriesCollection SeriesCollectionHistogramFR { get; set; }
        public SeriesCollection SeriesCollectionHistogramRL { get; set; }
        public SeriesCollection SeriesCollectionHistogramRR { get; set; }
        /// <summary>
        /// These arrays supply axis label text by position: the label at index i is shown at axis
        /// value i.
        /// </summary>
        public string[] Labels { get; set; }
        public string[] LabelsX { get; set; }
        public string[] LabelsT { get; set; }
        /// <summary>
        /// Each formatter turns an axis value into the text shown for it, for example 1.5 into a
        /// formatted string.
        /// </summary>
        public Func<double, string> YFormatter { get; set; }
        public Func<double, string> YFormatterN { get; set; }
        public Func<double, string> YFormatterF1 { get; set; }
        public Func<double, string> YFormatterF2 { get; set; }
        public Func<double, string> YFormatterLapTimes { get; set; }
        public Func<double, string> XFormatterLap { get; set; }
        public Func<double, string> XFormatterF1 { get; set; }
        public Func<double, string> XFormatterLapTimes { get; set; }
        public Func<double, string> XFormatterLapSetup { get; set; }
        public string[] xLabelRival { get; set; }
        public Func<double, string> Formatter { get; set; }
        public SeriesCollection SeriesCollectionRivalComparison { get; set; }        
        public SeriesCollection SeriesCollectionRacePrepWeatherInfo1 { get; set; }
        public SeriesCollection SeriesCollectionRacePrepWeatherInfo2 { get; set; }
        /// <summary>
        /// These static weather and rain collections are shared across instances in the same way as
        /// SeriesCollectionTelemetry3.
        /// </summary>
        public static SeriesCollection SeriesCollectionRace2PrepWeatherInfo1 { get; set; }
        public static SeriesCollection SeriesCollectionRace2PrepWeatherInfo2 { get; set; }
        public SeriesCollection SeriesCollectionPitstopStrategyInfo { get; set; }
        public SeriesCollection SeriesCollectionPitstopStrategyTyreWearInfo { get; set; }
        public static SeriesCollection SeriesCollectionRainPredictionInfo { get; set; }
        public SeriesCollection SeriesCollectionCareerHistory { get; set; }        
        public SeriesCollection SeriesCollectionGPUUsage { get; set; }
        public SeriesCollection SeriesCollectionGPUPower { get; set; }
        public SeriesCollection SeriesCollectionCPUUsage { get; set; }
        public SeriesCollection SeriesCollectionFPS { get; set; }
        public SeriesCollection SeriesCollectionTempFan { get; set; }
        /// <summary>
        /// This static ObservableCollection notifies bound list controls when items are added or
        /// removed. All windows see the same list.
        /// </summary>
        public static ObservableCollection<RaceTrackDescription> myTrackDescSetup { get; set; }
    }
}
