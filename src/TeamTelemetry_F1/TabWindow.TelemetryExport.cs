/*
 * Event handlers for the race-prep window that export recorded lap measurements and keep pit-stop
 * and rival options in step across windows. Both export buttons build their file list from
 * TabWindow.infoLapTimeMeasurement and unpack any .gz copy first. The backup button joins the
 * files into one CSV and then converts it with ConvertCsvToExcel. The other button runs
 * ExportTelemetry on a worker thread, which writes Metadata, Setup and Telemetry sheets and
 * reports to a ProgressWindow. The option handlers write shared static fields on MainWindow and
 * mirror checkbox or text state into the race track window, so those windows must exist before the
 * handlers run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Diagnostics;    // For stopwatch
using Newtonsoft.Json;
using Microsoft.Win32;   // For .OpenFileDialog  Datei öffnen-->
using System.Threading.Tasks;
using LiveCharts;
using LiveCharts.Configurations;
using LiveCharts.Wpf;
using MySqlConnector;
using System.Security.Cryptography;
using System.Windows.Media.Media3D;
using System.Text.Json.Nodes;

using static TeamTelemetry_F1.MainWindow;
using Path = System.IO.Path;
using Microsoft.VisualBasic.FileIO;
using System.Linq;
using ClosedXML.Excel;
using SkiaSharp;
using Svg.Skia;
using TeamTelemetry.Code.TabWindow;
using Microsoft.Win32.SafeHandles;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Interaction logic for TabWindow.xaml, which is the preparation 'RACE prep' window
    /// for pit stop, tyre consumption, venue weather
    /// </summary>
    public partial class TabWindow : Window
    {
        //______________________________________________________________________________________________
        // Strategy: Data export with only telemetry data RIGHT BUTTON as CSV file
        //
        private void TabRacePrep_ExportSession_RightButtonClick(object sender, MouseButtonEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "*.csv|*.csv";
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.InitialDirectory = MainWindow.pathStrategyString;
            saveFileDlg.Filter = "*.csv|*.csv";
            // ShowDialog returns a nullable bool, and only true means the user confirmed a file.
            // On cancel nothing is written.
            if (saveFileDlg.ShowDialog() == true)
            {
                string fileName = saveFileDlg.FileName;
                // SaveFileDialog.FileName is already a full path, so Path.Combine returns it
                // unchanged and the strategy folder only serves as the dialog's starting point.
                string pathCsvFile = Path.Combine(MainWindow.pathStrategyString, fileName);
                StrategySaveSessionFile(pathCsvFile);
            }
        }

        private void tb_PolyRegressionOrder_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Text that is not an integer, such as an empty box while typing, is ignored, and
            // order keeps its previous value.
            if (int.TryParse(tb_PolyRegressionOrder.Text, out int value))
            {
                // Orders outside 1..10 fall back to 3. For example, typing "12" writes "3" back
                // into the box. That raises TextChanged again, and the nested call takes the else
                // branch.
                if (value <= 0 || value > 10)
                {
                    value = 3;
                    tb_PolyRegressionOrder.Text = "3";
                    order = value;
                }
                else
                {
                    order = value;
                }
                // For out-of-range input this runs twice: once in the nested TextChanged for "3",
                // and once here after it returns.
                UpdatePitStopScenario();
            }
        }

        private void UpdateTelemetryC_Rival(object sender, RoutedEventArgs e)
        {
            // SelectedIndex 6 needs the combo box to hold at least seven entries; a smaller list
            // would not select the rival scenario.
            telemetryScenariosSelection1 = 6;       // Rival has to be Scenario 6 Cars simulation
            this.cmd_TelemetryScenario1.SelectedIndex = telemetryScenariosSelection1;
        }

        private void RivalPitstopSimulation_Checked(object sender, RoutedEventArgs e)
        {
            pRivalPitstopSimulation = true;
            // The same flag is shown on the race track window and twice on the tab window. All
            // three boxes are set so they agree whichever one the user clicked. Setting IsChecked
            // to the value it already has raises no new Checked event. windowRaceTrack must
            // already exist here.
            MainWindow.windowRaceTrack.cmbTrackMapRivalPitStop.IsChecked = true;
            MainWindow.windowTab.cmbTrackMapRivalPitStop.IsChecked = true;
            MainWindow.windowTab.cmbRivalPitStop.IsChecked = true;
        }

        private void RivalPitstopSimulation_Unchecked(object sender, RoutedEventArgs e)
        {
            pRivalPitstopSimulation = false;
            // Mirror of the Checked handler: clears the flag and unticks the same three boxes.
            MainWindow.windowRaceTrack.cmbTrackMapRivalPitStop.IsChecked = false;
            MainWindow.windowTab.cmbTrackMapRivalPitStop.IsChecked = false;
            MainWindow.windowTab.cmbRivalPitStop.IsChecked = false;
        }

        private void tb_pitStopDur_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only whole numbers are taken; any other text leaves MainWindow.pitStopDur at its
            // last value.
            if (int.TryParse(tb_pitStopDur.Text, out int value))
            {
                // The duration is stored on MainWindow and then copied into the race track
                // window's box, after null checks on both the window and the control.
                MainWindow.pitStopDur = Convert.ToInt32(value);
                // The race track window (created at start with this one) shows the same value.
                if (MainWindow.windowRaceTrack != null && MainWindow.windowRaceTrack.tb_pitStopDur != null)
                {
                    // windowRaceTrack is the RaceTrackWindow wicht is running in parallel
                    MainWindow.windowRaceTrack.tb_pitStopDur.Text = pitStopDur.ToString();
                }
            }
        }

        private void chk_pitStop_Checked(object sender, RoutedEventArgs e)
        {
            pPitStopSim = true;
            // Keeps the pit-stop checkbox on both windows matched to pPitStopSim. Unlike
            // tb_pitStopDur_TextChanged, there is no null check on windowRaceTrack.
            MainWindow.windowTab.chk_pitStop.IsChecked = true;
            MainWindow.windowRaceTrack.chk_pitStop.IsChecked = true;
        }

        private void chk_pitStop_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clearing pPitStopSim and both boxes together keeps the two windows in agreement.
            pPitStopSim = false;
            MainWindow.windowTab.chk_pitStop.IsChecked = false;
            MainWindow.windowRaceTrack.chk_pitStop.IsChecked = false;
        }

        //___________________________________________________________________________________________
        // Extend the CSV file with Setup data and whole lap telemetry data
        //
        private void btn_SetupDataExportBackUp_Click(object sender, RoutedEventArgs e)
        {
            string fileName = "";

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "*.csv|*.csv";
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.InitialDirectory = MainWindow.pathMeasString;
            saveFileDlg.Filter = "*.csv|*.csv";

            // The second dialog is the one shown. It starts in the measurement folder and, as in
            // the strategy export, its full FileName passes through Path.Combine unchanged.
            if (saveFileDlg.ShowDialog() == true)
            {
                fileName = saveFileDlg.FileName;
                string pathCsvFile = Path.Combine(MainWindow.pathMeasString, fileName);
                FileInfo file;

                //---------------------------------------
                // Export All including setup
                //---------------------------------------

                // Read the measurements lines from each CSV file
                string[] csvFiles = new string[TabWindow.setupDataCount - 2];
                // Entries 1 to setupDataCount-2 of infoLapTimeMeasurement are used, so the first
                // and last entries are skipped. For example, setupDataCount = 5 gives i = 1, 2, 3
                // into csvFiles[0..2].
                for (int i = 1; i < (TabWindow.setupDataCount - 1); i++)
                {
                    file = new FileInfo(TabWindow.infoLapTimeMeasurement[i] + ".gz");
                    csvFiles[i - 1] = TabWindow.infoLapTimeMeasurement[i];
                    // Decompress runs only when the .gz file exists. Otherwise the plain path in
                    // csvFiles is used as it stands, and a missing file is skipped later.
                    if (File.Exists(file.ToString())) { Decompress(file); }
                }

                // Write output file
                string outputFile = pathCsvFile;

                try
                {
                    // append = false overwrites any existing file at the chosen path.
                    using (StreamWriter writetext = new StreamWriter(outputFile, false))
                    {
                        // The first line is a fixed text header describing the format.
                        // ConvertCsvToExcel later places it on the Metadata sheet, because it
                        // comes before the first LapStart row.
                        writetext.WriteLine("AI hint;The data comes from an F1 telemetry CSV export for several laps. Each new lap is stating with the line 'Measurement Format'. Keyword LapStart is indicating new lap data, followed by lap number and session type. Abbreviations RR: rear right tyre / RL: rear left tyre / FR: front right tyre / FL: front left tyre");
                        // Files are joined in list order, so laps appear in the output in the
                        // order of infoLapTimeMeasurement.
                        foreach (var file2 in csvFiles)
                        {
                            if (File.Exists(file2))
                            {
                                foreach (string line in File.ReadAllLines(file2))
                                {
                                    writetext.WriteLine(line);
                                }
                                // Each source file is deleted as soon as its lines are copied,
                                // before the Excel conversion below runs. If a later step fails,
                                // the joined CSV is the only remaining copy.
                                File.Delete(file2); // Delete the file after reading
                            }
                        }
                    }
                    System.Windows.MessageBox.Show("Measure data exported to " + pathCsvFile, "TeamTelemetry");


                    // Excel output
                    string excelFile = Path.ChangeExtension(pathCsvFile, ".xlsx");
                    // The workbook takes the CSV's name with an .xlsx extension in the same
                    // folder, and is built from the CSV just written.
                    ConvertCsvToExcel(pathCsvFile, excelFile);
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show($"Error writing to file: {ex.Message}", "TeamTelemetry Error");
                }
            }
        }

        //__________________________________________________________________________________________
        // Extend the CSV file with Setup data and whole lap telemetry data
        //
        private async void btn_SetupDataExport_Click(object sender, RoutedEventArgs e)
        {
            string pathCsvFile = "";

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "*.xlsx|*.xlsx";
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.InitialDirectory = MainWindow.pathMeasString;
            saveFileDlg.Filter = "*.xlsx|*.xlsx";

            if (saveFileDlg.ShowDialog() == true)
            {
                string fileName = saveFileDlg.FileName;
                // The database check runs only after a file was chosen. With the option off,
                // nothing is read, unpacked or written.
                if (!MainWindow.pDatabase)       // local database to be activated (via option menu)
                {
                    System.Windows.MessageBox.Show("Database is not activated. Please activate the local database in the Options to use the export function.", "TeamTelemetry Warning");
                    return;
                }
                try
                {
                    //----------------------------------------------------
                    // prepare background operation
                    //----------------------------------------------------

                    pathCsvFile = Path.Combine(MainWindow.pathMeasString, fileName);
                    Log.Info("[Export AI] Path to my excel-file: " + pathCsvFile);

                    // Read the measurements lines from each CSV file
                    string[] csvFiles = new string[TabWindow.setupDataCount - 2];
                    // Same file selection as the backup export: entries 1 to setupDataCount-2,
                    // unpacked from .gz when present.
                    for (int i = 1; i < (TabWindow.setupDataCount - 1); i++)
                    {
                        FileInfo file = new FileInfo(TabWindow.infoLapTimeMeasurement[i] + ".gz");
                        csvFiles[i - 1] = TabWindow.infoLapTimeMeasurement[i];
                        if (File.Exists(file.ToString())) { Decompress(file); }     // Unzip the file if it exists
                    }


                    // Define my excel-file name and path
                    string outputFile = pathCsvFile;

                    //----------------------------------------------------
                    // Fire the task/thread and Schow Progress Window for background operation
                    //----------------------------------------------------
                    var progressWindow = new ProgressWindow();
                    // The progress total equals the number of candidate files, and ExportTelemetry
                    // advances it once per entry.
                    progressWindow.SetTotal(TabWindow.setupDataCount - 2);
                    progressWindow.Show();

                    // The parsing and workbook writing run off the UI thread so the progress
                    // window can repaint. await resumes on the UI thread, so the window can be
                    // used directly afterwards.
                    await Task.Run(() =>
                    {
                        try
                        {
                            // ExportTelemetry reports its own failures and returns normally, so
                            // this catch only sees exceptions that escape its inner try.
                            ExportTelemetry(outputFile, csvFiles, progressWindow);
                        }
                        catch (Exception ex)
                        {
                            // Dispatcher.Invoke shows the message box on the UI thread, since this
                            // code runs on a worker thread.
                            Dispatcher.Invoke(() =>
                            {
                                MessageBox.Show("Error during export!\n" + ex.Message);
                            });
                        }
                    });

                    // Info PopUp
                    progressWindow.ShowCompleted();
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show($"Error writing to file: {ex.Message}", "TeamTelemetry Error");
                }
            }
        }

        //__________________________________________________________________________________________
        // Extend the CSV file with Setup data and whole lap telemetry data
        //
        private void ExportTelemetry(string pathCsvFile, string[] csvFiles, ProgressWindow progressWindow)
        {
            // fileCount and processed drive the progress bar. Every entry in csvFiles counts,
            // including files that do not exist.
            int fileCount = csvFiles.Length;
            int processed = 0;

            // My excel-file name and path
            string outputFile = Path.ChangeExtension(pathCsvFile, ".xlsx");

            // structure of my excel-file:
            //  -tab 1: Metadata          (containing all key:value pairs of the different .cvs measurement files)
            //  -tab 2: Setup             (containing all key:value pairs of the different .cvs measurement files)
            //  -tab 3: Telemetry         (containing all measurement data of the different .cvs measurement files)

            using (var wb = new ClosedXML.Excel.XLWorkbook())
            {
                // Sheets are added in this order, so Metadata is the first tab when the workbook
                // opens.
                var wsMetadata = wb.Worksheets.Add("Metadata");
                var wsSetup = wb.Worksheets.Add("Setup");
                var wsTelemetry = wb.Worksheets.Add("Telemetry");

                // Counter is required for the worksheets Metadata and Setup
                int rowMeta = 1;        // row counter
                int rowSetup = 1;       // row counter
                int rowTelemetry = 1;   // Excel Zeile (nicht .cvs!)
                // metadata and setup map each key to one value per measurement file. A list index
                // is the file's column, matching metaColumn or setupColumn at the time the value
                // was read.
                Dictionary<string, List<string>> metadata = new Dictionary<string, List<string>>();
                Dictionary<string, List<string>> setup = new Dictionary<string, List<string>>();
                List<string> laps = new List<string>();
                List<string> processedFiles = new List<string>();

                // The column counters start at -1 so that the first "Measurement Format" or "Setup
                // Name" row moves them to column 0.
                int metaColumn = -1;
                int setupColumn = -1;
                try
                {
                    foreach (string file in csvFiles)
                    {

                        // Increse progress and update UI
                        progressWindow.Dispatcher.Invoke(() => progressWindow.UpdateProgress(++processed, fileCount));

                        if (File.Exists(file))
                        {

                            // Copy the original .csv-file locally and read there because of "EMIF-error" problems, and the local copy is deleted afterwards.
                            // Create a temporary file
                            string tempFile = Path.GetTempFileName();
                            bool deleteOriginal = false;
                            try
                            {
                                File.Copy(file, tempFile, true); // Copy to temporary file

                                // Open the temporary file using FileStream
                                using (FileStream fileStream = new FileStream(tempFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                using (StreamReader reader = new StreamReader(fileStream)) // Allows sharing
                                using (var csv = new Microsoft.VisualBasic.FileIO.TextFieldParser(reader)
                                {
                                    TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited
                                })
                                {
                                    // Fields are split on semicolons, and quoted fields may
                                    // contain semicolons.
                                    csv.SetDelimiters(";");
                                    csv.HasFieldsEnclosedInQuotes = true;

                                    // The section flags are new for each file, so a file that ends
                                    // inside a block does not carry that state into the next file.
                                    bool inMetadata = false;
                                    bool inSetup = false;
                                    bool inTelemetry = false;

                                    while (!csv.EndOfData)
                                    {
                                        var stringFields = csv.ReadFields();
                                        // Rows with no fields are skipped, so stringFields[0]
                                        // below always exists.
                                        if (stringFields == null || stringFields.Length == 0) { continue; }
                                        var linePart = stringFields[0].Trim();

                                        // "Measurement Format" opens a metadata block for a new
                                        // column. This test comes first, so the header row itself
                                        // is never stored as a key.
                                        if (linePart.Equals("Measurement Format", StringComparison.OrdinalIgnoreCase))
                                        {
                                            metaColumn++;
                                            inMetadata = true;
                                            inSetup = false;
                                        }
                                        else if (inMetadata && stringFields.Length >= 2)
                                        {
                                            // A metadata row is read as key in field 0 and value
                                            // in field 1; any further fields are dropped.
                                            var key = stringFields[0].Trim();
                                            var value = stringFields[1].Trim();

                                            // Metadata
                                            if (!metadata.ContainsKey(key)) { metadata[key] = new List<string>(); }
                                            // The list is padded with blanks up to the current
                                            // column. For example, a key first seen in the third
                                            // file (metaColumn = 2) gets "", "" and then its value
                                            // at index 2, so it stays under the right lap.
                                            while (metadata[key].Count < metaColumn) { metadata[key].Add(""); }
                                            metadata[key].Add(value);

                                            // Each LapNumber value becomes a header column for
                                            // both the Metadata and Setup sheets.
                                            if (key.Equals("LapNumber", StringComparison.OrdinalIgnoreCase)) { laps.Add(value); }

                                            // TyreCompound is stored and then closes the metadata
                                            // block. Until that row appears, a "Setup Name" or
                                            // "LapStart" row with two or more fields is stored as
                                            // metadata, because the inMetadata branch is tested
                                            // before those keywords.
                                            if (key.Equals("TyreCompound", StringComparison.OrdinalIgnoreCase)) { inMetadata = false; }
                                        }
                                        else if (linePart.Equals("Setup Name", StringComparison.OrdinalIgnoreCase))
                                        {
                                            // "Setup Name" opens a setup block for the next column
                                            // and ends any metadata block.
                                            setupColumn++;
                                            inSetup = true;
                                            inMetadata = false;
                                            // If a file had no LapNumber, laps is filled with
                                            // running numbers so the header still has one entry
                                            // per setup column. For example, with laps empty and
                                            // setupColumn = 0, "1" is added.
                                            while (laps.Count <= setupColumn) { laps.Add((laps.Count + 1).ToString()); }

                                            // Setup value in same row
                                            if (stringFields.Length >= 2)
                                            {
                                                var key = stringFields[0].Trim();
                                                var value = stringFields[1].Trim();
                                                if (!setup.ContainsKey(key)) { setup[key] = new List<string>(); }
                                                while (setup[key].Count < setupColumn) { setup[key].Add(""); }
                                                setup[key].Add(value);
                                            }
                                        }
                                        else if (linePart.Equals("LapStart", StringComparison.OrdinalIgnoreCase))
                                        {
                                            // LapStart ends the setup block and starts copying
                                            // telemetry rows for this file.
                                            inSetup = false;
                                            inTelemetry = true;

                                            wsTelemetry.Cell(rowTelemetry, 1).Value = "LapStart";
                                            // Fields 1 and 2 (lap number and session type) go to
                                            // columns B and C only when the row has at least three
                                            // fields; otherwise only the keyword is written.
                                            if (stringFields.Length >= 3)
                                            {
                                                wsTelemetry.Cell(rowTelemetry, 2).Value = stringFields[1];
                                                wsTelemetry.Cell(rowTelemetry, 3).Value = stringFields[2];
                                            }
                                            rowTelemetry++;
                                        }
                                        else if (inSetup && stringFields.Length >= 2)
                                        {
                                            // Setup rows follow the same key/value and padding
                                            // rule as metadata, but stay open until LapStart,
                                            // because no key ends the setup block.
                                            var key = stringFields[0].Trim();
                                            var value = stringFields[1].Trim();

                                            // Setup
                                            if (!setup.ContainsKey(key)) { setup[key] = new List<string>(); }
                                            while (setup[key].Count < setupColumn) { setup[key].Add(""); }
                                            setup[key].Add(value);
                                        }
                                        else if (stringFields.Length == 1 && linePart.Equals("LapEnd", StringComparison.OrdinalIgnoreCase))
                                        {
                                            // Only a row that holds nothing but "LapEnd" stops
                                            // telemetry copying. Later rows of that file are
                                            // ignored unless a new keyword starts a block.
                                            inTelemetry = false;
                                        }
                                        else if (inTelemetry)
                                        {
                                            // Current part of the telemetry measurement data
                                            for (int c = 0; c < stringFields.Length; c++)
                                            {
                                                // Fields are trimmed before conversion, unlike
                                                // ConvertCsvToExcel, which keeps them as read.
                                                var value = stringFields[c].Trim();
                                                // recognize digits and format correctly (point vs comma)
                                                if (double.TryParse(value.Replace(",", "."), NumberStyles.Any, CultureInfo.InvariantCulture, out double d))
                                                {
                                                    wsTelemetry.Cell(rowTelemetry, c + 1).Value = d;
                                                }
                                                else
                                                {
                                                    wsTelemetry.Cell(rowTelemetry, c + 1).Value = value;
                                                }
                                            }
                                            // Every telemetry row from every file goes onto one
                                            // sheet in sequence, so the LapStart rows are what
                                            // separate the laps.
                                            rowTelemetry++;
                                        }
                                    }

                                    // Set only after the whole file was read without an exception;
                                    // the finally block uses it to mark the original for deletion.
                                    deleteOriginal = true;
                                }
                            }
                            catch (MalformedLineException mlx)
                            {
                                // The exception is rewrapped with the file name and line number.
                                // The outer catch shows it, and the workbook is then not saved.
                                // Files handled before the failing one are kept.
                                throw new InvalidOperationException(
                                    $"Malformed CSV structure in file '{Path.GetFileName(file)}' (line {mlx.LineNumber}).\n" +
                                    $"Details: {mlx.Message}",
                                    mlx);
                            }
                            catch (Exception ex)
                            {
                                // An exception thrown by the MalformedLineException handler above
                                // does not fall into this handler, so malformed lines keep their
                                // own message.
                                throw new InvalidOperationException(
                                    $"Error processing file '{Path.GetFileName(file)}'.\n" +
                                    $"Details: {ex.Message}",
                                    ex);
                            }
                            finally
                            {
                                // Delete the temporary file
                                if (File.Exists(tempFile)) { File.Delete(tempFile); }
                                // The temporary copy is always removed. The original is removed
                                // only after a successful read and a saved workbook, so a second
                                // export no longer finds files that were already processed.
                                if (deleteOriginal) { processedFiles.Add(file); }
                            }
                        }
                    }

                    // Update UI before writing the Excel file to ensure the progress window is displayed before the Excel writing step starts.
                    Application.Current.Dispatcher.Invoke(() => progressWindow.ShowWritingExcel());

                    // header row with lap numbers
                    wsMetadata.Cell(rowMeta, 1).Value = "Lap";
                    // Lap numbers fill row 1 from column B. A key's list index i therefore lands
                    // in column i + 2, under the matching lap.
                    for (int i = 0; i < laps.Count; i++)
                    {
                        wsMetadata.Cell(rowMeta, i + 2).Value = laps[i];
                    }

                    // metadata values
                    foreach (var key in metadata.Keys)
                    {
                        // Each metadata key takes one row below the header.
                        rowMeta++; // new line for eacH Key
                        wsMetadata.Cell(rowMeta, 1).Value = key;

                        var values = metadata[key];
                        // Lists are only padded up to the column being written, so a key missing
                        // from the last files simply leaves those cells empty.
                        for (int i = 0; i < values.Count; i++)
                        {
                            var value = values[i];
                            // Only S1, S2 and S3 are turned into numbers, using the same
                            // comma-to-point rule as telemetry; other metadata stays text.
                            if (key == "S1" || key == "S2" || key == "S3")
                            {
                                if (double.TryParse(value.Replace(",", "."), NumberStyles.Any, CultureInfo.InvariantCulture, out double d))
                                {
                                    wsMetadata.Cell(rowMeta, i + 2).Value = d;
                                }
                                else { wsMetadata.Cell(rowMeta, i + 2).Value = value; }
                            }
                            else
                            {
                                wsMetadata.Cell(rowMeta, i + 2).Value = value;
                            }
                        }
                    }

                    // setup header row with lap numbers
                    wsSetup.Cell(rowSetup, 1).Value = "Lap";
                    // The Setup sheet uses the same lap header as Metadata, so both sheets line up
                    // column by column.
                    for (int i = 0; i < laps.Count; i++)
                    {
                        wsSetup.Cell(rowSetup, i + 2).Value = laps[i];
                    }

                    // setup values
                    foreach (var key in setup.Keys)
                    {
                        // One row per setup key, with values as text and no number conversion.
                        rowSetup++; // new line for each Key
                        wsSetup.Cell(rowSetup, 1).Value = key;

                        var values = setup[key];
                        for (int i = 0; i < values.Count; i++)
                        {
                            wsSetup.Cell(rowSetup, i + 2).Value = values[i];
                        }
                    }

                    // Auto fit columns
                    wsTelemetry.Columns().AdjustToContents();
                    // Column widths are set once, after all cells are filled.
                    wsMetadata.Columns().AdjustToContents();
                    wsSetup.Columns().AdjustToContents();

                    // Light blue heading
                    var headerRangeMetadata = wsMetadata.Range(wsMetadata.Cell(1, 1), wsMetadata.Cell(1, laps.Count + 1));

                    // The header spans A1 to column laps.Count + 1. For example, three laps give
                    // A1:D1; with no laps only A1 is styled.
                    headerRangeMetadata.Style.Font.Bold = true;
                    headerRangeMetadata.Style.Fill.BackgroundColor = ClosedXML.Excel.XLColor.LightBlue;

                    var headerRangeSetup = wsSetup.Range(wsSetup.Cell(1, 1), wsSetup.Cell(1, laps.Count + 1));

                    headerRangeSetup.Style.Font.Bold = true;
                    headerRangeSetup.Style.Fill.BackgroundColor = ClosedXML.Excel.XLColor.LightBlue;


                    // saving Excel
                    wb.SaveAs(outputFile);
                    // Originals are deleted only after SaveAs returns. If saving throws, the catch
                    // below is reached and every source file stays in place.
                    foreach (string processedFile in processedFiles)
                    {
                        if (File.Exists(processedFile)) { File.Delete(processedFile); }
                    }

                    //------------------------------
                    Application.Current.Dispatcher.Invoke(() => progressWindow.ShowCompleted());
                    //------------------------------
                }
                catch (Exception ex)
                {
                    // This runs on the worker thread, so the message box is shown through the
                    // application dispatcher. The return leaves the workbook unsaved.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        MessageBox.Show("Export aborted.\n\n" +
                        "Possible root cause: corrupted/unexpected CSV structure or invalid rows in a measurement file.\n\n" +
                        ex.Message,
                        "TeamTelemetry - Export Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    });

                    return; // exit process
                }
            }
        }

        //-----------------------------------------------------------------------
        // CSV to Excel format (for backup processing as well)
        //
        public static void ConvertCsvToExcel(string csvFilePath, string excelFilePath)
        {
            // The CSV is split into two sheets: rows before the first three-field LapStart go to
            // Metadata, and every row from there on goes to Telemetry.
            using (var wb = new ClosedXML.Excel.XLWorkbook())
            {
                var wsMetadata = wb.Worksheets.Add("Metadata");
                var wsTelemetry = wb.Worksheets.Add("Telemetry");

                // TextFieldParser opens the file itself from the path and uses the same semicolon
                // and quoting rules as ExportTelemetry.
                using (var csv = new TextFieldParser(csvFilePath))
                {
                    csv.TextFieldType = FieldType.Delimited;
                    csv.SetDelimiters(";");
                    csv.HasFieldsEnclosedInQuotes = true;

                    int rowMeta = 1;
                    int rowTelemetry = 1;
                    // true while no three-field LapStart has been seen. It is never set back, so
                    // after the first lap all rows, including LapEnd and later metadata, go to
                    // Telemetry.
                    bool inTelemetryData = true;

                    while (!csv.EndOfData)
                    {
                        // Parse line into field
                        var stringFields = csv.ReadFields();

                        // Check if the line contains "LapStart"
                        if (stringFields.Length == 3 && stringFields[0].Trim().Equals("LapStart", StringComparison.OrdinalIgnoreCase))
                        {
                            // Only a LapStart row with exactly three fields switches sheets, and
                            // only the keyword is written, not the lap number or session type. A
                            // LapStart row with another field count is copied as an ordinary row.
                            inTelemetryData = false;

                            // Write "LapStart" to the first column of the Telemetry sheet
                            wsTelemetry.Cell(rowTelemetry, 1).Value = "LapStart";
                            rowTelemetry++;
                        }
                        // Lines before the first "LapStart" go to wsMetadata
                        else if (inTelemetryData)
                        {
                            // Fields are copied by position, with numbers converted by the
                            // comma-to-point rule and everything else kept as text. For example,
                            // "12,5" becomes 12.5.
                            for (int c = 0; c < stringFields.Length; c++)
                            {
                                var value = stringFields[c];

                                // recognize digits and format correctly (point vs comma)
                                if (double.TryParse(value.Replace(",", "."), NumberStyles.Any, CultureInfo.InvariantCulture, out double d))
                                {
                                    wsMetadata.Cell(rowMeta, c + 1).Value = d;
                                }
                                else
                                {
                                    wsMetadata.Cell(rowMeta, c + 1).Value = value;
                                }
                            }
                            rowMeta++;
                        }
                        // Lines after the first "LapStart" go to wsTelemetry
                        else
                        {
                            // Telemetry rows are copied in the same way, one Excel row per CSV
                            // line.
                            for (int c = 0; c < stringFields.Length; c++)
                            {
                                var value = stringFields[c];

                                // recognize digits and format correctly (point vs comma)
                                if (double.TryParse(value.Replace(",", "."), NumberStyles.Any, CultureInfo.InvariantCulture, out double d))
                                {
                                    wsTelemetry.Cell(rowTelemetry, c + 1).Value = d;
                                }
                                else
                                {
                                    wsTelemetry.Cell(rowTelemetry, c + 1).Value = value;
                                }
                            }
                            rowTelemetry++;
                        }
                    }

                    // auto column width
                    wsMetadata.Columns().AdjustToContents();
                    wsTelemetry.Columns().AdjustToContents();

                    // SaveAs overwrites an existing workbook at this path, which is the CSV path
                    // with an .xlsx extension when called from the backup export.
                    wb.SaveAs(excelFilePath);
                }
            }
        }


        //_____________________________________________________________
        // RIGHT BUTTON: Update pit stop scenario with changed option (tyre change / refuel)
        //
        private void TabRacePrep_RefreshButton_Click(object sender, MouseButtonEventArgs e)
        {
            // The right mouse button recomputes the pit-stop strategy so changed options such as
            // tyre change or refuel take effect.
            UpdatePitstopStrategyPreparation();
        }

        //-------------------------------------------------------------------------------
        // TyreConsumptionSectionEnd 
        //
        private void tb_TyreSectionEnd_TextChanged(object sender, TextChangedEventArgs e)
        {
            // This handler only logs the change; the tyre section value is not read here.
            Log.Info("tb_TyreSectionEnd_TextChanged");
        }


        //_________________________________________________________________________________________________________________________________________
        // Update the player engineer teaching text with a new suggestion
        //
        private void lb_m_sessionTimeLeftStatistics_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the session time label asks MainWindow for a new engineer message.
            MainWindow.UpdateEngineerTalk();
        }

        private void InsertLastLapTime_Click(object sender, RoutedEventArgs e)
        {
            // The player's car index is turned into a driver id, and that id selects both the
            // current lap and that lap's time in data_lapTime.
            int playerIndex = m_playerCarIndex;
            int driverId = m_DriverId[playerIndex];
            int actLap = data_lap[driverId];
            double lastLapTime = data_lapTime[driverId, actLap];
            // The placeholder text is replaced on first use; afterwards each time is appended
            // after a space. For example, a comment "soft" becomes "soft" followed by the
            // formatted lap time.
            if (tb_setupComment.Text == "Enter your comment here")
                tb_setupComment.Text = timeFormat(lastLapTime);
            else
                tb_setupComment.Text += " " + timeFormat(lastLapTime);
        }
    }
}
