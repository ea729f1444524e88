using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Saving the classification of the Finish window as a result file (FinishResultsCsv): the
    /// AutoSave copy that prepareFinish reads back through MainWindow.importFinish, and the named
    /// result when auto save is on.
    /// </summary>
    public partial class Finish : Window
    {
        /// <summary>File name of the last named result written by prepareFinish.</summary>
        public string lastResultFileName;

        /// <summary>Writes the captions and the rows of FinishList to the given file.</summary>
        public void exportResults(string path)
        {
            var header = new List<KeyValuePair<string, string>>
            {
                new("Track", Convert.ToString(LbFinishTrack.Content)),
                new("Date", Convert.ToString(LbFinishDate.Content)),
                new("Classification", Convert.ToString(LbFinishClassification.Content)),
                new("TrackLength", Convert.ToString(LbFinishTrackLength.Content)),
                new("FastestLap", Convert.ToString(LbFinishFastestLap.Content)),
                new("TopSpeed", Convert.ToString(LbFinishTopSpeed.Content)),
            };
            IEnumerable<FinalClass> rows = (FinishList.ItemsSource as IEnumerable<FinalClass>)
                ?? MainWindow.finishListCollection
                ?? Enumerable.Empty<FinalClass>();
            FinishResultsCsv.WriteFile(path, header, rows.ToList());
        }
    }
}
