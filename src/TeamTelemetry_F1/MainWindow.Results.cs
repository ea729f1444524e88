/*
 * importFinish loads a result file through FinishResultsCsv.ReadFile, which returns the rows and
 * fills a header list of key/value pairs. The rows replace the contents of the shared
 * finishListCollection, which is created first if it is still null. Fastest-lap marks on the rows
 * shown before the import are matched by DriverPos and copied onto the new rows. When the Finish
 * window exists, the header sets its captions and its list is bound to the collection again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TeamTelemetry_F1
{
    public partial class MainWindow
    {
        /// <summary>
        /// Reads a result file written by Finish.exportResults back into finishListCollection and
        /// the captions of the Finish window. A fastest-lap mark already set on the shown rows
        /// (prepareFinishCheckBest runs between export and import) is kept.
        /// </summary>
        public static void importFinish(string path)
        {
            // A missing path or file returns without changing the list or the captions.
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return;
            }
            try
            {
                var header = new List<KeyValuePair<string, string>>();
                List<FinalClass> rows = FinishResultsCsv.ReadFile(path, header);

                if (finishListCollection == null)
                {
                    finishListCollection = new Helpers.OptimizedObservableCollection<FinalClass>();
                }
                // The marks are collected before ReplaceAll drops the old rows. For example, if
                // the shown row with DriverPos 3 is marked, the imported row 3 is marked too.
                var fastestShown = new HashSet<int>(finishListCollection.Where(r => r.IsFastestLap).Select(r => r.DriverPos));
                foreach (FinalClass row in rows)
                {
                    if (fastestShown.Contains(row.DriverPos))
                        row.IsFastestLap = true;
                }
                finishListCollection.ReplaceAll(rows);

                if (WindowFinish != null)
                {
                    foreach (var kv in header)
                    {
                        // Header keys without a matching case are ignored.
                        switch (kv.Key)
                        {
                            case "Track": WindowFinish.LbFinishTrack.Content = kv.Value; break;
                            case "Date": WindowFinish.LbFinishDate.Content = kv.Value; break;
                            case "Classification": WindowFinish.LbFinishClassification.Content = kv.Value; break;
                            case "TrackLength": WindowFinish.LbFinishTrackLength.Content = kv.Value; break;
                            case "FastestLap": WindowFinish.LbFinishFastestLap.Content = kv.Value; break;
                            case "TopSpeed": WindowFinish.LbFinishTopSpeed.Content = kv.Value; break;
                        }
                    }
                    // The list is bound again because the collection may have been created by this
                    // call.
                    WindowFinish.FinishList.ItemsSource = finishListCollection;
                }
            }
            catch (Exception ex)
            {
                // Read errors are only logged, so the caller gets no sign that the import failed.
                SimpleDebugText(DateTime.Now.ToString() + ": Result file can't be read: " + path + " Reason: " + ex.Message);
            }
        }
    }
}
