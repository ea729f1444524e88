/*
 * Exports recorded setup and telemetry measurements to CSV or Excel, and appends the last lap time
 * to the setup comment box. Both export buttons build the same list of per-lap measurement CSV
 * paths from infoLapTimeMeasurement, pass any existing .gz sibling to Decompress first, and delete
 * each source CSV once it has been read. The backup button joins the CSVs into one file under an
 * AI hint line, then converts that file with ConvertCsvToExcel into a two-sheet workbook. The main
 * export button runs ExportTelemetry on a background task while a ProgressWindow counts processed
 * files. ExportTelemetry reads each CSV as a small state machine and pivots metadata and setup
 * values into one column per lap.
 */
using System.Windows.Controls;
using Microsoft.Win32;
using RestSharp.Extensions;
using SkiaSharp;
using SkiaSharp.Views.WPF;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra.Double;
using System.Collections.Generic;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using MessageBox = System.Windows.MessageBox;
using Point = System.Windows.Point;
using Image = System.Windows.Controls.Image;
using Color = System.Windows.Media.Color;
using FontFamily = System.Windows.Media.FontFamily;
using SaveFileDialog = Microsoft.Win32.SaveFileDialog;
using Path = System.IO.Path;
using System.Windows.Controls.Primitives;
using MySqlConnector;
using ClosedXML.Excel;
using System.Threading.Tasks;
using TeamTelemetry.Code.PostRaceWindow;
using TeamTelemetry.Code.Helper;
using TeamTelemetry.Code.TabWindow;
using Microsoft.VisualBasic.FileIO;
using System.ComponentModel;
using System.Windows.Media.Animation;
using MathNet.Numerics.LinearAlgebra.Complex;
using static TeamTelemetry.Code.Helper.SystemSoundPlayer;
using System.Net.Sockets;
using System.Data.Common;

namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow : Window
    {
        #region setup-export
        /// <summary>
        /// Puts the player's lap time into the setup comment box. If the box still holds the
        /// placeholder text, the time replaces it; otherwise the time is appended after a space.
        /// </summary>
        private void InsertLastLapTime_Click(object sender, RoutedEventArgs e)
        {
            // Last lap is the lap-count for this driver
            int vehicleIdx = MainWindow.m_playerCarIndex;
            // The driver's current lap count is used as the second index into data_lapTime, so the
            // time is read from the slot for that lap number.
            int lap = MainWindow.data_lap[vehicleIdx];
            double lapTimeSec = MainWindow.data_lapTime[vehicleIdx, lap];
            if (tb_setupComment.Text == "Enter your comment here")
            {
                // An exact match with the placeholder means nothing has been typed yet, so the
                // formatted time replaces the text instead of following it.
                tb_setupComment.Text = MainWindow.timeFormat(lapTimeSec);
            }
            else
            {
                tb_setupComment.Text = tb_setupComment.Text + " " + MainWindow.timeFormat(lapTimeSec);
            }
        }

        /// <summary>
        /// Writes every measured lap CSV, in infoLapTimeMeasurement order, into one semicolon CSV
        /// chosen by the user. It then builds an .xlsx with the same base name next to it. The
        /// source CSVs are deleted as they are copied.
        /// </summary>
        private void btn_SetupDataExportBackUp_Click(object sender, RoutedEventArgs e)
        {
            string pathCsvFile = "";
            var dlg = new SaveFileDialog();
            dlg.Filter = "*.csv|*.csv";
            var OpenOutputFileDialog = new SaveFileDialog();
            OpenOutputFileDialog.InitialDirectory = MainWindow.pathMeasString;
            OpenOutputFileDialog.Filter = "*.csv|*.csv";
            if (OpenOutputFileDialog.ShowDialog() == true)
            {
                var fileName = OpenOutputFileDialog.FileName;
                // SaveFileDialog.FileName is a full path, and Path.Combine returns its second
                // argument unchanged when that argument is rooted. The result is therefore the
                // chosen path, not a path under pathMeasString.
                string zippedFilePath = Path.Combine(MainWindow.pathMeasString, fileName);

                pathCsvFile = zippedFilePath;

                // The loop fills slots for indices 1 to setupDataCount-2, skipping entry 0 and the
                // last entry. For example, setupDataCount = 5 copies entries 1, 2 and 3 into slots
                // 0 to 2. A count below 2 gives a negative array size, which throws.
                string[] currFilesGz = new string[setupDataCount-2];
                for (int counter = 1; counter < setupDataCount - 1; counter++)
                  {
                    // Each measurement path is stored without an extension suffix; a compressed
                    // copy is looked for under the same path plus ".gz".
                    FileInfo zippedFile = new FileInfo(infoLapTimeMeasurement[counter] + ".gz");
                    // The uncompressed path is queued whether or not a .gz exists. Files that are
                    // still missing after decompression are skipped later by the File.Exists
                    // check.
                    currFilesGz[counter - 1] = infoLapTimeMeasurement[counter];
                    if (File.Exists(zippedFile.ToString()))
                    {
                        Decompress(zippedFile);
                    }
                }


                string sFilePath = pathCsvFile;

                try
                {
                    // Passing false creates the file or truncates an existing one, so a repeated
                    // export to the same name replaces the old contents.
                    using (StreamWriter sw = new StreamWriter(sFilePath, false)) // append == true: dont overwrite, only append
                    {
                        // This single header line comes before all lap data. ConvertCsvToExcel
                        // later places it in the Metadata sheet, because it appears before the
                        // first LapStart row.
                        sw.WriteLine("AI hint;The data comes from an F1 telemetry CSV export for several laps. Each new lap is stating with the line 'Measurement Format'. Keyword LapStart is indicating new lap data, followed by lap number and session type. Abbreviations RR: rear right tyre / RL: rear left tyre / FR: front right tyre / FL: front left tyre");
                        foreach (string csvFile in currFilesGz)
                        {
                            // Paths whose file was never created or decompressed are skipped
                            // silently; they add no lines to the output.
                            if (!File.Exists(csvFile)) continue;
                            string[] lines = File.ReadAllLines(csvFile);
                            foreach (string line in lines)
                            {
                                sw.WriteLine(line);
                            }
                            // Each source CSV is deleted as soon as its lines are copied. A second
                            // export of the same laps therefore finds only the .gz files, if those
                            // still exist.
                            File.Delete(csvFile);
                        }

                    }

                    // The success message appears before the Excel conversion. A conversion
                    // failure is then reported by the catch below, after this message.
                    MessageBox.Show("Measure data exported to " + pathCsvFile, "TeamTelemetry");


                    // Konvertieren von CSV nach Excel
                    string excelFilePath = Path.ChangeExtension(pathCsvFile, ".xlsx");
                    // The workbook goes next to the combined CSV with the extension swapped, for
                    // example laps.csv becomes laps.xlsx. Any existing file of that name is
                    // overwritten by SaveAs.
                    ConvertCsvToExcel(pathCsvFile, excelFilePath);

                    
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error writing to file: " + ex.Message, "TeamTelemetry Error");
                }

            }
        }

        /// <summary>
        /// Collects the same measurement CSVs as the backup export, then builds a three-sheet Excel
        /// workbook on a thread-pool task so the window stays responsive. The async void form lets
        /// the handler await the task; exceptions thrown inside the task are caught there and never
        /// reach this method.
        /// </summary>
        private async void btn_SetupDataExport_Click(object sender, RoutedEventArgs e)
        {
            string pathCsvFile = "";
            var dlg = new SaveFileDialog();
            dlg.Filter = "*.xlsx|*.xlsx";
            var OpenOutputFileDialog = new SaveFileDialog();
            OpenOutputFileDialog.InitialDirectory = MainWindow.pathMeasString;
            OpenOutputFileDialog.Filter = "*.xlsx|*.xlsx";
            if (OpenOutputFileDialog.ShowDialog() == true)
            {
                var fileName = OpenOutputFileDialog.FileName;
                string zippedFilePath = Path.Combine(MainWindow.pathMeasString, fileName);

                // The name holds the chosen .xlsx path despite saying csv. ExportTelemetry changes
                // the extension to .xlsx, which leaves this path as it is.
                pathCsvFile = zippedFilePath;

                // Same index window as the backup export: entries 1 to setupDataCount-2 of
                // infoLapTimeMeasurement.
                string[] currFilesGz = new string[setupDataCount - 2];
                for (int counter = 1; counter < setupDataCount - 1; counter++)
                {
                    FileInfo zippedFile = new FileInfo(infoLapTimeMeasurement[counter] + ".gz");
                    currFilesGz[counter - 1] = infoLapTimeMeasurement[counter];
                    if (File.Exists(zippedFile.ToString()))
                    {
                        Decompress(zippedFile);
                    }
                }


                string sFilePath = pathCsvFile;

                // Dateien, die verarbeitet werden sollen
                string[] csvFiles = currFilesGz;
                // Fortschrittsfenster anzeigen
                string[] downloadFiles = csvFiles;
                var downloadWindow = new ProgressWindow();
                // The total equals the number of queued paths, including paths that will be
                // skipped because no file exists.
                downloadWindow.SetTotal(downloadFiles.Length);
                downloadWindow.Show();

                // Exportaufgabe asynchron im Hintergrund ausführen
                await Task.Run(() =>
                {
                    try
                    {
                        ExportTelemetry(pathCsvFile, csvFiles, downloadWindow);
                    }
                    catch (Exception ex)
                    {
                        // The message box is shown through the Dispatcher because this code runs
                        // on a thread-pool thread, not on the window's UI thread.
                        Dispatcher.Invoke(() =>
                        {
                            MessageBox.Show("Error during export!\n" + ex.Message);
                        });
                    }
                });

                // Runs on the UI thread after the await, whether the task succeeded or reported an
                // error.
                downloadWindow.ShowCompleted();
            }
        }

        /// <summary>
        /// Reads each CSV once and splits its rows into three sheets. Metadata and Setup rows are
        /// pivoted so that each attribute is a row and each lap is a column. Telemetry rows are
        /// copied in sequence. Each source CSV is deleted after it is read, even if parsing fails.
        /// Errors in parsing or saving are shown in a message box instead of being thrown.
        /// </summary>
        private void ExportTelemetry(string pathCsvFile,
                             string[] csvFiles,
                             ProgressWindow progressWindow)
        {
            int totalFiles = csvFiles.Length;
            int processedFiles = 0;

            // Wir schreiben die Ausgabe in die .xlsx-Datei:
            string excelFilePath = Path.ChangeExtension(pathCsvFile, ".xlsx");

            // Excel-Workbook erstellen
            using (var wb = new ClosedXML.Excel.XLWorkbook())
            {
                var wsMeta = wb.Worksheets.Add("Metadata");
                var wsSetups = wb.Worksheets.Add("Setup");
                var wsTele = wb.Worksheets.Add("Telemetry");

                int rowMeta = 1;    // Zeile für Metadata
                int rowSetup = 1;   // Zeile für Setup
                int rowTele = 1;    // Zeile für Telemetry

                // Dictionaries, um Metadata & Setup zu sammeln
                // key = Feldname, value = Liste an Einträgen pro Lap
                Dictionary<string, List<string>> metadataDict = new Dictionary<string, List<string>>();
                Dictionary<string, List<string>> setupDict = new Dictionary<string, List<string>>();

                // Lap-Nummern für die Kopfzeile
                List<string> lapHeader = new List<string>();

                // Both indices start at -1 and are raised by one at each block header, so the
                // first lap's values sit at list index 0.
                int indexMetaData = -1;
                int indexSetup = -1;

                try
                {
                    // Beginne zu durchlaufen
                    foreach (var csvFile in csvFiles)
                    {
                        // Update Progressbar
                        processedFiles++;
                        // Progress counts a file before the existence check, so skipped paths
                        // still advance the bar.
                        progressWindow.UpdateProgress(processedFiles, totalFiles);

                        if (!File.Exists(csvFile)) continue;

                        // 1) Temporäre Datei anlegen und Quelldatei hineinkopieren
                        string tempFile = Path.GetTempFileName();
                        try
                        {
                            // The parser reads a temporary copy, not the measurement file itself;
                            // the file is opened below with FileShare.ReadWrite.
                            File.Copy(csvFile, tempFile, true); // overwrite = true

                            // 2) Datei mit einem FileStream im ReadOnly-Modus öffnen
                            using (var fs = new FileStream(tempFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            using (var sr = new StreamReader(fs))
                            using (var tfp = new TextFieldParser(sr))
                            {
                                tfp.TextFieldType = FieldType.Delimited;
                                tfp.SetDelimiters(";");
                                tfp.HasFieldsEnclosedInQuotes = true;

                                // Flags
                                bool isReadingMetaData = false;
                                bool isReadingSetup = false;
                                bool isReadingLapData = false;

                                // Every row is tested against one chain of checks in a fixed
                                // order: the metadata header, an open metadata block, the setup
                                // header, LapStart, an open setup block, LapEnd, then lap data.
                                // The block flags are reset for each file.
                                while (!tfp.EndOfData)
                                {
                                    var fields = tfp.ReadFields();
                                    if (fields.Length == 0)
                                        continue;

                                    string firstField = fields[0].Trim();

                                    // -------------------------------------------------
                                    // (A) Block: "Measurement Format"
                                    // -------------------------------------------------
                                    if (firstField.Equals("Measurement Format", StringComparison.OrdinalIgnoreCase))
                                    {
                                        // Each Measurement Format header begins a new lap column
                                        // for metadata; a file holding three laps moves
                                        // indexMetaData from -1 to 2 over its blocks.
                                        indexMetaData++;
                                        isReadingMetaData = true;
                                        isReadingSetup = false;
                                        continue;
                                    }
                                    else if (isReadingMetaData && fields.Length >= 2)
                                    {
                                        string colName = fields[0].Trim();
                                        string colValue = fields[1].Trim();

                                        if (!metadataDict.ContainsKey(colName))
                                        {
                                            // Neue Spalte => alle bisherigen Laps mit "" auffüllen
                                            metadataDict[colName] = new List<string>();
                                        }
                                        // Pads the list so that the new value lands at the index
                                        // of the current lap. Example: a key first seen in the
                                        // third block (indexMetaData 2) gets "" and "" before its
                                        // value. Keys missing from later laps are not padded at
                                        // the end, so their trailing cells stay empty.
                                        while (metadataDict[colName].Count < indexMetaData)
                                        {
                                            metadataDict[colName].Add("");
                                        }

                                        // Neuen Wert an die Liste "colName" anhängen
                                        metadataDict[colName].Add(colValue);

                                        // Falls die Spalte "LapNumber" heißt, merken wir sie als "Lap-Header"
                                        if (colName.Equals("LapNumber", StringComparison.OrdinalIgnoreCase))
                                        {
                                            // LapNumber values supply the column headings of both
                                            // the Metadata and Setup sheets, in the order the
                                            // blocks appear.
                                            lapHeader.Add(colValue);
                                        }

                                        // Falls wir die letzte erwartete Zeile (TyreCompound) erreicht haben, beenden wir den Metadata-Block
                                        if (colName.Equals("TyreCompound", StringComparison.OrdinalIgnoreCase))
                                        {
                                            // TyreCompound is treated as the last metadata row;
                                            // any row after it falls through to the later checks.
                                            isReadingMetaData = false;
                                        }
                                        continue;
                                    }
                                    // -------------------------------------------------
                                    // (B) Block: "Setup Name"
                                    // -------------------------------------------------
                                    else if (firstField.Equals("Setup Name", StringComparison.OrdinalIgnoreCase))
                                    {
                                        // Each Setup Name header begins a new lap column for setup
                                        // values, using the same padding scheme as metadata.
                                        indexSetup++;
                                        isReadingSetup = true;
                                        isReadingMetaData = false;

                                        // Falls es bisher weniger Laps als indexSetup gibt, fülle Lap-Liste
                                        while (lapHeader.Count <= indexSetup)
                                        {
                                            // Fills in headings for laps that have setup data but
                                            // no LapNumber metadata, numbering them from 1.
                                            // Example: with no LapNumber rows, the first setup
                                            // block (indexSetup 0) adds heading "1".
                                            lapHeader.Add((lapHeader.Count + 1).ToString());
                                        }

                                        // The Setup Name row is itself stored as a setup
                                        // attribute, so the setup name shows up as a row in the
                                        // Setup sheet.
                                        if (fields.Length >= 2)
                                        {
                                            string colName = fields[0].Trim();
                                            string colValue = fields[1].Trim();

                                            if (!setupDict.ContainsKey(colName))
                                            {
                                                setupDict[colName] = new List<string>();
                                            }
                                            while (setupDict[colName].Count < indexSetup)
                                            {
                                                setupDict[colName].Add("");
                                            }
                                            setupDict[colName].Add(colValue);
                                        }
                                        continue;
                                    }
                                    // -------------------------------------------------
                                    // (C) Block: LapStart
                                    // -------------------------------------------------
                                    else if (firstField.Equals("LapStart", StringComparison.OrdinalIgnoreCase))
                                    {
                                        // LapStart closes any setup block; rows up to LapEnd are
                                        // then copied to Telemetry as lap data.
                                        isReadingSetup = false;
                                        isReadingLapData = true;

                                        // Kopf
                                        wsTele.Cell(rowTele, 1).Value = "LapStart";
                                        if (fields.Length >= 3)
                                        {
                                            // The second and third fields are copied as text; the
                                            // file's own hint line describes them as the lap
                                            // number and the session type.
                                            wsTele.Cell(rowTele, 2).Value = fields[1];
                                            wsTele.Cell(rowTele, 3).Value = fields[2];
                                        }
                                        rowTele++;
                                        continue;
                                    }
                                    // -------------------------------------------------
                                    // (D) Ggf. weitere "Setup" Zeilen (crashDamage etc.)
                                    // -------------------------------------------------
                                    else if (isReadingSetup && fields.Length >= 2)
                                    {
                                        string colName = fields[0].Trim();
                                        string colValue = fields[1].Trim();

                                        if (!setupDict.ContainsKey(colName))
                                        {
                                            setupDict[colName] = new List<string>();
                                        }
                                        while (setupDict[colName].Count < indexSetup)
                                        {
                                            setupDict[colName].Add("");
                                        }
                                        setupDict[colName].Add(colValue);
                                        continue;
                                    }
                                    // -------------------------------------------------
                                    // (E) Block: LapEnd
                                    // -------------------------------------------------
                                    else if (fields.Length == 1 && firstField.Equals("LapEnd", StringComparison.OrdinalIgnoreCase))
                                    {
                                        // LapData-Block ist zu Ende
                                        isReadingLapData = false;
                                        // Die LapEnd-Zeile selbst überspringen wir
                                        continue;
                                    }
                                    // -------------------------------------------------
                                    // (F) Telemetriedaten
                                    // -------------------------------------------------
                                    else if (isReadingLapData)
                                    {
                                        // In Spalten schreiben
                                        for (int col = 0; col < fields.Length; col++)
                                        {
                                            string raw = fields[col].Trim();
                                            // Numerik?
                                            if (double.TryParse(raw.Replace(",", "."), NumberStyles.Any, CultureInfo.InvariantCulture, out double dVal))
                                            {
                                                wsTele.Cell(rowTele, col + 1).Value = dVal;
                                            }
                                            else
                                            {
                                                wsTele.Cell(rowTele, col + 1).Value = raw;
                                            }
                                        }
                                        rowTele++;
                                        continue;
                                    }
                                }
                            }
                        }
                        finally
                        {
                            // 3) Temporäre Datei am Ende löschen
                            if (File.Exists(tempFile))
                                File.Delete(tempFile);

                            // Dann die Originaldatei löschen
                            if (File.Exists(csvFile))
                                File.Delete(csvFile);
                        }
                    }

                    // Am Ende sind alle CSV fertig verarbeitet worden und die progressBar läuft voll. Nun dann alles in die Excel schreiben.
                    progressWindow.ShowWritingExcel();

                    // ------------------------------------------------------------
                    // 1) Metadata-Sheet befüllen
                    // ------------------------------------------------------------
                    // a) Header-Zeile (Lap-Nummern)
                    wsMeta.Cell(rowMeta, 1).Value = "Lap";
                    // Lap headings fill row 1 from column 2 on; column 1 holds attribute names.
                    for (int i = 0; i < lapHeader.Count; i++)
                    {
                        wsMeta.Cell(rowMeta, i + 2).Value = lapHeader[i];
                    }

                    // b) Daten
                    foreach (var attribute in metadataDict.Keys)
                    {
                        rowMeta++;
                        wsMeta.Cell(rowMeta, 1).Value = attribute;
                        List<string> values = metadataDict[attribute];
                        // List index i maps to column i+2, so index 0 (the first lap) is column B.
                        for (int i = 0; i < values.Count; i++)
                        {
                            string val = values[i];
                            // Only the S1, S2 and S3 sector values become numbers in the Metadata
                            // sheet; all other metadata stays text.
                            if ((attribute == "S1" || attribute == "S2" || attribute == "S3"))
                            {
                                if (double.TryParse(val.Replace(",", "."), NumberStyles.Any, CultureInfo.InvariantCulture, out double dVal))
                                {
                                    wsMeta.Cell(rowMeta, i + 2).Value = dVal;
                                }
                                else
                                {
                                    wsMeta.Cell(rowMeta, i + 2).Value = val;
                                }
                                continue;
                            }
                            wsMeta.Cell(rowMeta, i + 2).Value = val;
                        }
                    }

                    // ------------------------------------------------------------
                    // 2) Setup-Sheet befüllen
                    // ------------------------------------------------------------
                    // a) Header-Zeile
                    wsSetups.Cell(rowSetup, 1).Value = "Lap";
                    for (int i = 0; i < lapHeader.Count; i++)
                    {
                        wsSetups.Cell(rowSetup, i + 2).Value = lapHeader[i];
                    }

                    // b) Daten
                    foreach (var attribute in setupDict.Keys)
                    {
                        rowSetup++;
                        wsSetups.Cell(rowSetup, 1).Value = attribute;

                        List<string> values = setupDict[attribute];
                        // Setup values are written as text, with no number conversion.
                        for (int i = 0; i < values.Count; i++)
                        {
                            wsSetups.Cell(rowSetup, i + 2).Value = values[i];
                        }
                    }

                    // ------------------------------------------------------------
                    // 3) Auto-Column-Width
                    // ------------------------------------------------------------
                    wsTele.Columns().AdjustToContents();
                    wsMeta.Columns().AdjustToContents();
                    wsSetups.Columns().AdjustToContents();

                    // ------------------------------------------------------------
                    // 4) Kopf-Zeilen optisch hervorheben
                    // ------------------------------------------------------------
                    var headerMeta = wsMeta.Range(wsMeta.Cell(1, 1), wsMeta.Cell(1, lapHeader.Count + 1));
                    headerMeta.Style.Font.SetBold();
                    headerMeta.Style.Fill.BackgroundColor = ClosedXML.Excel.XLColor.LightBlue;

                    var headerSetup = wsSetups.Range(wsSetups.Cell(1, 1), wsSetups.Cell(1, lapHeader.Count + 1));
                    headerSetup.Style.Font.SetBold();
                    headerSetup.Style.Fill.BackgroundColor = ClosedXML.Excel.XLColor.LightBlue;

                    // ------------------------------------------------------------
                    // 5) Excel-Datei abspeichern
                    // ------------------------------------------------------------
                    wb.SaveAs(excelFilePath);
                    // Marks completion from inside the worker; the calling handler calls
                    // ShowCompleted again after its await.
                    progressWindow.ShowCompleted();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error during export:\n" + ex.Message, "TeamTelemetry - Error");
                }
            }
        }

        /// <summary>
        /// Converts one combined CSV into a workbook with a Metadata sheet and a Telemetry sheet.
        /// Every row before the first LapStart row goes to Metadata; every row from there on goes
        /// to Telemetry. Fields that parse as numbers after comma-to-dot replacement are stored as
        /// numbers. The workbook is saved to excelFilePath.
        /// </summary>
        public static void ConvertCsvToExcel(string csvFilePath, string excelFilePath)
        {
            // Erstelle ein neues Excel-Arbeitsbuch
            using (var workbook = new XLWorkbook())
            {
                // Erstelle ein Arbeitsblatt für die Metadaten und ein weiteres für die Telemetrie
                var worksheetSetups = workbook.Worksheets.Add("Metadata");
                // Despite their names, worksheetSetups is the Metadata sheet and worksheethSetup
                // is the Telemetry sheet.
                var worksheethSetup = workbook.Worksheets.Add("Telemetry");

                using (TextFieldParser parser = new TextFieldParser(csvFilePath))
                {
                    parser.TextFieldType = FieldType.Delimited;
                    parser.SetDelimiters(";");
                    parser.HasFieldsEnclosedInQuotes = true;     // Kannst du aktivieren oder deaktivieren – je nachdem, wie deine CSV-Felder aufgebaut sind

                    int wsRow = 1;
                    int tlsRow = 1;
                    // Starts true and is never set back. Metadata and setup rows of the second and
                    // later laps in the combined file therefore land in the Telemetry sheet.
                    bool isReadingSetup = true;

                    while (!parser.EndOfData)
                    {
                        string[] fields = parser.ReadFields();
                        // A LapStart row counts as a lap marker only with exactly three fields.
                        // Only the word LapStart is written, so the lap number and session type in
                        // that row are not carried over.
                        if (fields.Length == 3 && fields[0].Trim().Equals("LapStart", StringComparison.OrdinalIgnoreCase))
                        {
                            isReadingSetup = false;
                            worksheethSetup.Cell(tlsRow, 1).Value = "LapStart";
                            tlsRow++;
                        }
                        else if (!isReadingSetup)
                        {
                            for (int i = 0; i < fields.Length; i++)
                            {
                                // Comma-to-dot replacement lets decimal-comma values parse under
                                // the invariant culture; the raw field is kept when parsing fails.
                                var cleaned = fields[i].Replace(",", ".");
                                if (double.TryParse(cleaned, NumberStyles.Any, CultureInfo.InvariantCulture, out double dVal))
                                    worksheethSetup.Cell(tlsRow, i + 1).Value = dVal;
                                else
                                    worksheethSetup.Cell(tlsRow, i + 1).Value = fields[i];
                            }
                            tlsRow++;
                        }
                        else
                        {
                            for (int i = 0; i < fields.Length; i++)
                            {
                                var cleaned = fields[i].Replace(",", ".");
                                if (double.TryParse(cleaned, NumberStyles.Any, CultureInfo.InvariantCulture, out double dVal))
                                    worksheetSetups.Cell(wsRow, i + 1).Value = dVal;
                                else
                                    worksheetSetups.Cell(wsRow, i + 1).Value = fields[i];
                            }
                            wsRow++;
                        }

                    }

                    // Optional: Automatische Spaltenbreite anpassen
                    worksheetSetups.Columns().AdjustToContents();
                    worksheethSetup.Columns().AdjustToContents();

                    // Speichere die Excel-Datei
                    workbook.SaveAs(excelFilePath);
                }
            }
        }

        #endregion
    }
}
