/*
 * Reads one saved lap measurement, plain or gzip-compressed, into this telemetry tab and into the
 * shared setup fields on MainWindow. LoadMeasurement first works out the track id from the file
 * name and decompresses the file if needed. It then reads a semicolon-separated text file in three
 * parts: a format line that must name V4.1 or a later listed version, a fixed run of header lines
 * with lap and car setup values, and one data row per sample whose field count picks the column
 * layout. Each sample is written into per-channel arrays at a shared row index, and every channel
 * is then passed through PrepareOptimizer against lap distance. The track id taken from the file
 * name drives track loading and drawing, and exceptions inside the reading block end in a message
 * box.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.RightsManagement;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using System.Windows.Shapes;
using System.Xml.Linq;
using System.Data.SqlTypes;
using System.Windows.Shell;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Data.SQLite;
using MySqlConnector;
using SkiaSharp;
using Svg.Skia;
using MathNet.Numerics;
using Window = System.Windows.Window;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Interaction logic for TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Takes a file name relative to MainWindow.pathMeasString, with or without a trailing
        /// ".gz", and returns nothing. Results reach the user as label contents, MainWindow static
        /// fields and the channel arrays of this window. Errors are reported through message boxes
        /// instead of being thrown. The order is fixed: name handling, track guess, optional
        /// decompression, format check, header, setup, data rows, channel processing, then track
        /// drawing.
        /// </summary>
        public void LoadMeasurement(string file)
        {
            // Points at the compressed file on disk. It is only built after the ".gz" suffix has
            // been stripped and appended again, so it always names the ".gz" file.
            System.IO.FileInfo FileToDecompress;
            bool unzip = false;
            // The test matches ".gz" anywhere in the name, while the next step always removes the
            // last three characters. For example, "Lap_Monza.csv.gz" becomes "Lap_Monza.csv".
            if (file.Contains(".gz"))
            {
                file = file.Substring(0, file.Length - 3);
                // The same flag later decides whether the decompressed copy is deleted, both on
                // the early format rejections and after a successful read.
                unzip = true;
            }
            else
            {
                unzip = false;
            }

            // The selection label shows the name without ".gz", the same text used to build the
            // path below.
            lb_selection.Content = file            ;
            // Stays empty when no track value is found after the first character of the name. In
            // that case the reverse lookup below falls back to the default entry.
            string trackName = "";
            // The loop goes through every entry and has no break, so a later matching entry
            // overwrites both trackName and tda_tracknumber set by an earlier one.
            foreach (var mt in MainWindow.mTrack)
            {
                // Start position of the track text in the name, or -1 when the name does not
                // contain it.
                int lenghtTrack = file.IndexOf(mt.Value.ToString());
                // Length from that start up to the last dot. For "Lap_Monza.csv" and a value
                // "Monza", the start is 4, the last dot is at 9, and the length is 5, which gives
                // "Monza".
                int lenghtFile = file.LastIndexOf(".") - lenghtTrack;

                // Using > 0 rules out both a missing match (-1) and a match at position 0, so a
                // name that begins with the track text is not recognized here.
                if (lenghtTrack > 0)
                {
                    trackName = file.Substring(lenghtTrack, lenghtFile);
                    // Keeps the key of the last matching entry for the rest of the tab.
                    tda_tracknumber = mt.Key;
                }
            }
            // Reverse lookup by exact value equality. If trackName is empty or differs from every
            // value, FirstOrDefault yields the default pair, whose key is 0 for a numeric key
            // type.
            int trackRecognized = MainWindow.mTrack.FirstOrDefault(x => x.Value == trackName).Key;
            // Text index 102 is read from the localized table in the column of the current
            // language. The label shows the name and numeric id found from the file name. It is
            // replaced by the header's track line once the format check passes.
            lb_trackName.Content = MainWindow.langOptionsTabWindowVehicleStatus[102, MainWindow.pLanguage] + ": " + trackName + "     " + trackRecognized.ToString();

            // This id, not the track line inside the file, is what the loading and drawing calls
            // at the end use.
            MainWindow.setupTrackId = trackRecognized;

            // Path of the uncompressed file. It is read below and, for compressed input, deleted
            // afterwards.
            string pathString = System.IO.Path.Combine(MainWindow.pathMeasString, file);
            // ".gz" is appended again so this names the compressed file that Decompress receives.
            FileToDecompress = new System.IO.FileInfo(pathString + ".gz");

            // Internal ordinal of the format: V2.5→1, V3.0→2, V4.1→3, V4.2→4, V4.3→5, V4.4→6,
            // V5.1→7, V5.2→8. Starting at 1 means an unlisted version string is treated like the
            // oldest one.
            int measVersion = 1;

            try
            {
                // The reader below opens pathString, so the uncompressed copy has to exist at that
                // path before the reader is created.
                if (unzip)
                {
                    Decompress(FileToDecompress);
                }

                // Every header line has the form "label;value" and only arr[1] is used. Each
                // ReadLine assumes the line exists: at end of file it returns null, Split then
                // throws, and control goes to the catch below.
                using (StreamReader sr = new StreamReader(pathString))
                {
                    // The first line carries the format marker and the version string.
                    string str = sr.ReadLine();
                    string[] arr = str.Split(';');
                    // check if proper format
                    if (arr[0] == "Measurement Format")
                    {
                        // Exact, case-sensitive string comparisons. For example, "V4.3" sets 5,
                        // while "v4.3" or "V4.0" match nothing and keep the value 1.
                        if (arr[1] == "V2.5")
                        {
                            measVersion = 1;
                        }
                        else if (arr[1] == "V3.0")
                        {
                            measVersion = 2;
                        }
                        else if (arr[1] == "V4.1")
                        {
                            measVersion = 3;
                        }
                        else if (arr[1] == "V4.2")
                        {
                            measVersion = 4;
                        }
                        else if (arr[1] == "V4.3")
                        {
                            measVersion = 5;
                        }
                        else if (arr[1] == "V4.4")
                        {
                            measVersion = 6;
                        }
                        else if (arr[1] == "V5.1")
                        {
                            measVersion = 7;
                        }
                        else if (arr[1] == "V5.2")
                        {
                            measVersion = 8;
                        }

                        // Rejects V2.5, V3.0 and any unlisted version string, since all of them
                        // leave the ordinal below 3.
                        if (measVersion < 3)
                        {
                            MessageBox.Show("This measurement file has format " + arr[1] + " but V4.1 or greater is required.");
                            // The reader is still inside its using block and keeps the file open,
                            // so it is closed here before the decompressed copy is deleted.
                            sr.Close();
                            if (unzip)
                            {
                                // Only the temporary uncompressed copy is removed. The ".gz" file
                                // stays where it was.
                                File.Delete(pathString);
                            }
                            return;
                        }
                    }
                    else
                    {
                        // Reached when the first field is not the format marker, for example when
                        // the file is in another format or has a different first line.
                        MessageBox.Show("The measurement format is not correct. May be too old.");
                        sr.Close();
                        if (unzip)
                        {
                            File.Delete(pathString);
                        }
                        return;
                    }
                    // The header lines come in fixed order after the format line: track, date,
                    // weather, air temperature, track temperature, car, lap number, lap time,
                    // validity, three sector times, tyre, and compound. An extra or missing line
                    // would shift every later value by one.
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    // Replaces the file-name based label with the track text stored in the file,
                    // dropping the numeric id shown before.
                    lb_trackName.Content = MainWindow.langOptionsTabWindowVehicleStatus[102, MainWindow.pLanguage] + ": " + arr[1];
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    // The date is shown exactly as written in the file, without parsing.
                    lb_dateVal.Content = arr[1];
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    lb_weather.Content = MainWindow.langOptionsTabWindowVehicleStatus[104, MainWindow.pLanguage];
                    // Weather text is shown as written.
                    lb_weatherVal.Content = arr[1];
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    LbAirtempTxt.Content = MainWindow.langOptionsTabWindowVehicleStatus[105, MainWindow.pLanguage];
                    // Air temperature stays text and only gets the unit appended, so no number
                    // format is enforced.
                    LbAirtempVal.Content = arr[1] + " °C";
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    lb_tracktemp.Content = MainWindow.langOptionsTabWindowVehicleStatus[106, MainWindow.pLanguage];
                    // Track temperature is handled the same way as air temperature.
                    lb_tracktempVal.Content = arr[1] + " °C";
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    // The car name is shown as written.
                    lb_carVal.Content = arr[1];
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    // The lap number is shown as text, not parsed.
                    LbLabNumVal.Content = arr[1];
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    // The lap time string is shown unchanged. Its color is decided by the next
                    // line of the file.
                    lb_lapTimeVal.Content = arr[1];
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    // Only the exact word "valid" keeps the time white. Any other text, including
                    // an empty field, turns it red.
                    if (arr[1] == "valid")
                    {
                        lb_lapTimeVal.Foreground = System.Windows.Media.Brushes.White;
                    }
                    else
                    {
                        lb_lapTimeVal.Foreground = System.Windows.Media.Brushes.Red;
                    }
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    // The three sector lines follow the validity line in the order S1, S2, S3.
                    lb_S1Val.Content = arr[1];
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    lb_S2Val.Content = arr[1];
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    lb_S3Val.Content = arr[1];
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    // Long tyre name. Its position in mTyreLong selects the short name at the same
                    // position in mTyre, so the two arrays must stay parallel.
                    string tyre = arr[1];
                    // Array.IndexOf returns -1 for a name that is not in the list.
                    int indTyrCla = Array.IndexOf(MainWindow.mTyreLong, tyre);

                    lb_tyre.Content = MainWindow.langOptionsTabWindowVehicleStatus[108, MainWindow.pLanguage];
                    // Defaults of 80 to 100 °C for the optimal tyre temperature window, used
                    // unless compound thresholds are read below.
                    optTyreTempAreaMin = 80;
                    optTyreTempAreaMax = 100;
                    // For every file that passes the format check the ordinal is at least 3, so
                    // this branch always runs.
                    if (measVersion >= 2)
                    {
                        str = sr.ReadLine();
                        arr = str.Split(';');
                        // Shows "short name / compound". indTyrCla still holds the index from
                        // mTyreLong at this point and is only reused on the following lines.
                        lb_tyreVal.Content = MainWindow.mTyre[indTyrCla] + " / " + arr[1];
                        tyre = arr[1];
                        // indTyrCla now indexes the compound tables, which run parallel to
                        // mTyreCompound. An unknown compound gives -1, the array access throws,
                        // and the load ends in the catch message.
                        indTyrCla = Array.IndexOf(MainWindow.mTyreCompound, tyre);
                        // Tooltip range built from the compound thresholds. For thresholds 90 and
                        // 110 it reads "90-110 °C".
                        lb_tyreVal.ToolTip = MainWindow.mTyreCompoundThresMin[indTyrCla].ToString() + "-" + MainWindow.mTyreCompoundThresMax[indTyrCla].ToString() + " °C";
                        // The tab's optimal temperature window is replaced by the compound's own
                        // thresholds.
                        optTyreTempAreaMin = MainWindow.mTyreCompoundThresMin[indTyrCla];
                        optTyreTempAreaMax = MainWindow.mTyreCompoundThresMax[indTyrCla];
                    }

                    // skip the description
                    str = sr.ReadLine();
                    // skip one unused line
                    str = sr.ReadLine();

                    ////Load Setup
                    str = sr.ReadLine();
                    // Setup section: each value is shown as raw text in a label and also parsed
                    // into a static meas* field on MainWindow, so the parsed setup lives in shared
                    // state.
                    arr = str.Split(';');
                    lb_setupMeas_FrontWingAero.Content = arr[1];
                    // InvariantCulture makes parsing independent of the system locale. Int32.Parse
                    // accepts only whole numbers, so a value like "5.0" throws and ends in the
                    // catch.
                    MainWindow.measfrontWing = Int32.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    lb_setupMeas_RearWingAero.Content = arr[1];
                    MainWindow.measrearWing = Int32.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    lb_setupMeas_DiffOnThrottle.Content = arr[1];
                    MainWindow.measonThrottle = Int32.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    lb_setupMeas_DiffOffThrottle.Content = arr[1];
                    MainWindow.measoffThrottle = Int32.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    // tempNum is reused as a display buffer for the formatted setup values below.
                    double tempNum = 0;
                    if (measVersion >= 3)
                    {
                        str = sr.ReadLine();
                        arr = str.Split(';');
                        // The engine braking value is read as an integer, held as a double and
                        // shown with format "0", so the label never has decimals.
                        tempNum = Int32.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                        lb_setupMeas_EngineBraking.Content = tempNum.ToString("0");
                        MainWindow.measEngineBraking = Int32.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        lb_setupMeas_EngineBraking.Content = "n.a.";
                    }
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    // Camber is shown rounded to two decimals. For example, "-3.5" is displayed as
                    // "-3.50".
                    tempNum = Double.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    lb_setupMeas_FrontCamber.Content = tempNum.ToString("0.00");
                    // The same text is parsed again as float for the shared field, so the stored
                    // value keeps the file's digits up to float precision rather than the rounded
                    // display.
                    MainWindow.measfrontCamber = float.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    tempNum = Double.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    lb_setupMeas_RearCamber.Content = tempNum.ToString("0.00");
                    MainWindow.measrearCamber = float.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    tempNum = Double.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    // Toe values follow the same display-and-store pattern as camber.
                    lb_setupMeas_FrontToe.Content = tempNum.ToString("0.00");
                    MainWindow.measfrontToe = float.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    tempNum = Double.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    lb_setupMeas_RearToe.Content = tempNum.ToString("0.00");
                    MainWindow.measrearToe = float.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    // Suspension, anti-roll bar and ride height values are whole numbers. The
                    // label shows the raw text and the shared field gets the parsed integer.
                    lb_setupMeas_FrontSusp.Content = arr[1];
                    MainWindow.measfrontSuspension = Int32.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    lb_setupMeas_RearSusp.Content = arr[1];
                    MainWindow.measrearSuspension = Int32.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    lb_setupMeas_FrontRollBar.Content = arr[1];
                    MainWindow.measfrontAntiRollBar = Int32.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    lb_setupMeas_RearRollBar.Content = arr[1];
                    MainWindow.measrearAntiRollBar = Int32.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    lb_setupMeas_FrontRideHeight.Content = arr[1];
                    MainWindow.measfrontSuspensionHeight = Int32.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    lb_setupMeas_RearRideHeight.Content = arr[1];
                    MainWindow.measrearSuspensionHeight = Int32.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    // Brake pressure and brake bias are also expected to be whole numbers.
                    lb_setupMeas_BrakePressure.Content = arr[1];
                    MainWindow.measbrakePressure = Int32.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    lb_setupMeas_FrontBrakeBias.Content = arr[1];
                    MainWindow.measbrakeBias = Int32.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    // Tyre pressures come in the order front right, front left, rear right, rear
                    // left, and are parsed as float so decimals are accepted.
                    lb_setupMeas_FrontRightTyrePressure.Content = arr[1];
                    MainWindow.measfrontRightTyrePressure = float.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    lb_setupMeas_FrontLeftTyrePressure.Content = arr[1];
                    MainWindow.measfrontLeftTyrePressure = float.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    lb_setupMeas_RearRightTyrePressure.Content = arr[1];
                    MainWindow.measrearRightTyrePressure = float.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    lb_setupMeas_RearLeftTyrePressure.Content = arr[1];
                    MainWindow.measrearLeftTyrePressure = float.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    // One line between the tyre pressures and the fuel load is read and discarded.
                    str = sr.ReadLine();
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    lb_setupMeas_FuelLoad.Content = arr[1];
                    // Fuel load must be integer text, or the parse throws.
                    MainWindow.measfuelLoad = Int32.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    str = sr.ReadLine();
                    arr = str.Split(';');
                    // The setup comment only appears as a tooltip, not as label content.
                    lb_measSetupComment.ToolTip = arr[1];

                    // V4.3 and later add two lines here. Together with the next two steps, V4.1
                    // and V4.2 skip one line and V4.3 and later skip four lines before the data
                    // rows. If this does not match the writer's layout, header lines are read as
                    // data rows.
                    if (measVersion >= 5)
                    {
                        str = sr.ReadLine();
                        str = sr.ReadLine();
                    }
                    // skip 2 unused line
                    str = sr.ReadLine();
                    // Fourth skipped line, again only for V4.3 and later.
                    if (measVersion >= 5)
                    {
                        str = sr.ReadLine();
                    }


                    // Row index into every channel array. After the loop it is the number of data
                    // lines read.
                    int i = 0;
                    // Starts at 0, so a lap with no positive speed shows "0.0" as top speed.
                    double maxVelocity = 0;
                    ////Load data
                    while (true)
                    {
                        // The loop only ends at end of file. No row limit is applied in this
                        // method.
                        str = sr.ReadLine();
                        // Each raw data line is echoed to the console.
                        Console.WriteLine(str);
                        if (str == null)
                        {
                            break;
                        }
                        arr = str.Split(';');
                        // The column layout is chosen by field count, not by the header's format
                        // ordinal. This 46-field layout has columns 0 to 45, with column 41 (air
                        // temperature) skipped, and has no tyre pressure, ERS, wear, DRS or power
                        // columns.
                        if (arr.Length == 46) ////V.4.1 & V4.2
                        {
                            mR_lapDistance[i] = Double.Parse(arr[0], System.Globalization.CultureInfo.InvariantCulture);
                            mR_Lap_t[i] = Double.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                            mR_engine[i] = Double.Parse(arr[2], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gear[i] = Double.Parse(arr[3], System.Globalization.CultureInfo.InvariantCulture);
                            mR_veh[i] = Double.Parse(arr[4], System.Globalization.CultureInfo.InvariantCulture);
                            // Running maximum of the raw speed, taken before any channel
                            // processing.
                            if (mR_veh[i] > maxVelocity)
                            {
                                maxVelocity = mR_veh[i];
                            }
                            mR_app[i] = Double.Parse(arr[5], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brk[i] = Double.Parse(arr[6], System.Globalization.CultureInfo.InvariantCulture);
                            m_world_x[i] = Double.Parse(arr[7], System.Globalization.CultureInfo.InvariantCulture);
                            m_world_z[i] = Double.Parse(arr[8], System.Globalization.CultureInfo.InvariantCulture);
                            // Sector number is stored as a double like every other channel.
                            mR_sector[i] = Double.Parse(arr[9], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susRL[i] = Double.Parse(arr[10], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susRR[i] = Double.Parse(arr[11], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susFL[i] = Double.Parse(arr[12], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susFR[i] = Double.Parse(arr[13], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susVelRL[i] = Double.Parse(arr[14], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susVelRR[i] = Double.Parse(arr[15], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susVelFL[i] = Double.Parse(arr[16], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susVelFR[i] = Double.Parse(arr[17], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gLat[i] = Double.Parse(arr[18], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gLon[i] = Double.Parse(arr[19], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gVer[i] = Double.Parse(arr[20], System.Globalization.CultureInfo.InvariantCulture);
                            // Combined value from lateral and vertical acceleration only: the
                            // square root of their squares. For example, gLat 3 and gVer 4 give 5.
                            // The longitudinal value is not part of it.
                            mR_gGes[i] = Math.Sqrt(mR_gLat[i] * mR_gLat[i] + mR_gVer[i] * mR_gVer[i]);
                            // The file stores angles in radians and they are converted to degrees
                            // here. For example, 0.1 rad becomes about 5.73°.
                            mR_yaw[i] = Double.Parse(arr[21], System.Globalization.CultureInfo.InvariantCulture) * 180 / Math.PI;
                            mR_pitch[i] = Double.Parse(arr[22], System.Globalization.CultureInfo.InvariantCulture) * 180 / Math.PI;
                            mR_roll[i] = Double.Parse(arr[23], System.Globalization.CultureInfo.InvariantCulture) * 180 / Math.PI;
                            // Rake is a separate copy of the pitch in degrees and is processed on
                            // its own later.
                            mR_rakeAngle[i] = mR_pitch[i];
                            mR_tempSurfaceRL[i] = Double.Parse(arr[24], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempSurfaceRR[i] = Double.Parse(arr[25], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempSurfaceFL[i] = Double.Parse(arr[26], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempSurfaceFR[i] = Double.Parse(arr[27], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempInnerRL[i] = Double.Parse(arr[28], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempInnerRR[i] = Double.Parse(arr[29], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempInnerFL[i] = Double.Parse(arr[30], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempInnerFR[i] = Double.Parse(arr[31], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brakeRL[i] = Double.Parse(arr[32], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brakeRR[i] = Double.Parse(arr[33], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brakeFL[i] = Double.Parse(arr[34], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brakeFR[i] = Double.Parse(arr[35], System.Globalization.CultureInfo.InvariantCulture);
                            // In this layout wheel slip is stored as read, without the ±500 limit
                            // applied in the larger layouts.
                            mR_wheelSlipRL[i] = Double.Parse(arr[36], System.Globalization.CultureInfo.InvariantCulture);
                            mR_wheelSlipRR[i] = Double.Parse(arr[37], System.Globalization.CultureInfo.InvariantCulture);
                            mR_wheelSlipFL[i] = Double.Parse(arr[38], System.Globalization.CultureInfo.InvariantCulture);
                            mR_wheelSlipFR[i] = Double.Parse(arr[39], System.Globalization.CultureInfo.InvariantCulture);
                            // Steering angle is stored as read, without unit conversion.
                            mR_steerAngle[i] = Double.Parse(arr[40], System.Globalization.CultureInfo.InvariantCulture);
                            //air temp [41]
                            mR_wheelSpeedRL[i] = Double.Parse(arr[42], System.Globalization.CultureInfo.InvariantCulture);
                            mR_wheelSpeedRR[i] = Double.Parse(arr[43], System.Globalization.CultureInfo.InvariantCulture);
                            mR_wheelSpeedFL[i] = Double.Parse(arr[44], System.Globalization.CultureInfo.InvariantCulture);
                            mR_wheelSpeedFR[i] = Double.Parse(arr[45], System.Globalization.CultureInfo.InvariantCulture);

                            mR_wheelSpeedFR[i] = Double.Parse(arr[45], System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else if (arr.Length == 51) ////V.4.3
                        {
                            // 51-field layout: the same columns 0 to 45 as the 46-field layout,
                            // plus four tyre pressures at 46 to 49 and ERS deployment at 50.
                            mR_lapDistance[i] = Double.Parse(arr[0], System.Globalization.CultureInfo.InvariantCulture);
                            mR_Lap_t[i] = Double.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                            mR_engine[i] = Double.Parse(arr[2], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gear[i] = Double.Parse(arr[3], System.Globalization.CultureInfo.InvariantCulture);
                            mR_veh[i] = Double.Parse(arr[4], System.Globalization.CultureInfo.InvariantCulture);
                            if (mR_veh[i] > maxVelocity)
                            {
                                maxVelocity = mR_veh[i];
                            }
                            mR_app[i] = Double.Parse(arr[5], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brk[i] = Double.Parse(arr[6], System.Globalization.CultureInfo.InvariantCulture);
                            m_world_x[i] = Double.Parse(arr[7], System.Globalization.CultureInfo.InvariantCulture);
                            m_world_z[i] = Double.Parse(arr[8], System.Globalization.CultureInfo.InvariantCulture);
                            mR_sector[i] = Double.Parse(arr[9], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susRL[i] = Double.Parse(arr[10], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susRR[i] = Double.Parse(arr[11], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susFL[i] = Double.Parse(arr[12], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susFR[i] = Double.Parse(arr[13], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susVelRL[i] = Double.Parse(arr[14], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susVelRR[i] = Double.Parse(arr[15], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susVelFL[i] = Double.Parse(arr[16], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susVelFR[i] = Double.Parse(arr[17], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gLat[i] = Double.Parse(arr[18], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gLon[i] = Double.Parse(arr[19], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gVer[i] = Double.Parse(arr[20], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gGes[i] = Math.Sqrt(mR_gLat[i] * mR_gLat[i] + mR_gVer[i] * mR_gVer[i]);
                            mR_yaw[i] = Double.Parse(arr[21], System.Globalization.CultureInfo.InvariantCulture) * 180 / Math.PI;
                            mR_pitch[i] = Double.Parse(arr[22], System.Globalization.CultureInfo.InvariantCulture) * 180 / Math.PI;
                            mR_roll[i] = Double.Parse(arr[23], System.Globalization.CultureInfo.InvariantCulture) * 180 / Math.PI;
                            mR_rakeAngle[i] = mR_pitch[i];
                            mR_tempSurfaceRL[i] = Double.Parse(arr[24], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempSurfaceRR[i] = Double.Parse(arr[25], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempSurfaceFL[i] = Double.Parse(arr[26], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempSurfaceFR[i] = Double.Parse(arr[27], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempInnerRL[i] = Double.Parse(arr[28], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempInnerRR[i] = Double.Parse(arr[29], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempInnerFL[i] = Double.Parse(arr[30], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempInnerFR[i] = Double.Parse(arr[31], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brakeRL[i] = Double.Parse(arr[32], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brakeRR[i] = Double.Parse(arr[33], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brakeFL[i] = Double.Parse(arr[34], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brakeFR[i] = Double.Parse(arr[35], System.Globalization.CultureInfo.InvariantCulture);
                            // Wheel slip is limited to the range -500 to 500. For example, 750
                            // becomes 500, -900 becomes -500, and 12.3 stays 12.3.
                            mR_wheelSlipRL[i] = Math.Max(-500, Math.Min(500, Double.Parse(arr[36], System.Globalization.CultureInfo.InvariantCulture)));
                            mR_wheelSlipRR[i] = Math.Max(-500, Math.Min(500, Double.Parse(arr[37], System.Globalization.CultureInfo.InvariantCulture)));
                            mR_wheelSlipFL[i] = Math.Max(-500, Math.Min(500, Double.Parse(arr[38], System.Globalization.CultureInfo.InvariantCulture)));
                            mR_wheelSlipFR[i] = Math.Max(-500, Math.Min(500, Double.Parse(arr[39], System.Globalization.CultureInfo.InvariantCulture)));
                            mR_steerAngle[i] = Double.Parse(arr[40], System.Globalization.CultureInfo.InvariantCulture);
                            //air temp [41]
                            mR_wheelSpeedRL[i] = Double.Parse(arr[42], System.Globalization.CultureInfo.InvariantCulture);
                            mR_wheelSpeedRR[i] = Double.Parse(arr[43], System.Globalization.CultureInfo.InvariantCulture);
                            mR_wheelSpeedFL[i] = Double.Parse(arr[44], System.Globalization.CultureInfo.InvariantCulture);
                            mR_wheelSpeedFR[i] = Double.Parse(arr[45], System.Globalization.CultureInfo.InvariantCulture);
                            // Per-sample tyre pressures, in the order rear left, rear right, front
                            // left, front right, matching the other per-wheel channels.
                            mR_tyrePressureRL[i] = Double.Parse(arr[46], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyrePressureRR[i] = Double.Parse(arr[47], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyrePressureFL[i] = Double.Parse(arr[48], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyrePressureFR[i] = Double.Parse(arr[49], System.Globalization.CultureInfo.InvariantCulture);
                            // ERS deployment value per sample.
                            mR_ersDeployed[i] = Double.Parse(arr[50], System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else if (arr.Length == 55) ////V4.4 without ERS Store Energy
                        {
                            // 55-field layout: the 51-field columns plus tyre wear at 51 to 54.
                            mR_lapDistance[i] = Double.Parse(arr[0], System.Globalization.CultureInfo.InvariantCulture);
                            mR_Lap_t[i] = Double.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                            mR_engine[i] = Double.Parse(arr[2], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gear[i] = Double.Parse(arr[3], System.Globalization.CultureInfo.InvariantCulture);
                            mR_veh[i] = Double.Parse(arr[4], System.Globalization.CultureInfo.InvariantCulture);
                            if (mR_veh[i] > maxVelocity)
                            {
                                maxVelocity = mR_veh[i];
                            }
                            mR_app[i] = Double.Parse(arr[5], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brk[i] = Double.Parse(arr[6], System.Globalization.CultureInfo.InvariantCulture);
                            m_world_x[i] = Double.Parse(arr[7], System.Globalization.CultureInfo.InvariantCulture);
                            m_world_z[i] = Double.Parse(arr[8], System.Globalization.CultureInfo.InvariantCulture);
                            mR_sector[i] = Double.Parse(arr[9], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susRL[i] = Double.Parse(arr[10], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susRR[i] = Double.Parse(arr[11], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susFL[i] = Double.Parse(arr[12], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susFR[i] = Double.Parse(arr[13], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susVelRL[i] = Double.Parse(arr[14], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susVelRR[i] = Double.Parse(arr[15], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susVelFL[i] = Double.Parse(arr[16], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susVelFR[i] = Double.Parse(arr[17], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gLat[i] = Double.Parse(arr[18], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gLon[i] = Double.Parse(arr[19], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gVer[i] = Double.Parse(arr[20], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gGes[i] = Math.Sqrt(mR_gLat[i] * mR_gLat[i] + mR_gVer[i] * mR_gVer[i]);
                            mR_yaw[i] = Double.Parse(arr[21], System.Globalization.CultureInfo.InvariantCulture) * 180 / Math.PI;
                            mR_pitch[i] = Double.Parse(arr[22], System.Globalization.CultureInfo.InvariantCulture) * 180 / Math.PI;
                            mR_roll[i] = Double.Parse(arr[23], System.Globalization.CultureInfo.InvariantCulture) * 180 / Math.PI;
                            mR_rakeAngle[i] = mR_pitch[i];
                            mR_tempSurfaceRL[i] = Double.Parse(arr[24], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempSurfaceRR[i] = Double.Parse(arr[25], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempSurfaceFL[i] = Double.Parse(arr[26], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempSurfaceFR[i] = Double.Parse(arr[27], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempInnerRL[i] = Double.Parse(arr[28], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempInnerRR[i] = Double.Parse(arr[29], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempInnerFL[i] = Double.Parse(arr[30], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempInnerFR[i] = Double.Parse(arr[31], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brakeRL[i] = Double.Parse(arr[32], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brakeRR[i] = Double.Parse(arr[33], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brakeFL[i] = Double.Parse(arr[34], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brakeFR[i] = Double.Parse(arr[35], System.Globalization.CultureInfo.InvariantCulture);
                            mR_wheelSlipRL[i] = Math.Max(-500, Math.Min(500, Double.Parse(arr[36], System.Globalization.CultureInfo.InvariantCulture)));
                            mR_wheelSlipRR[i] = Math.Max(-500, Math.Min(500, Double.Parse(arr[37], System.Globalization.CultureInfo.InvariantCulture)));
                            mR_wheelSlipFL[i] = Math.Max(-500, Math.Min(500, Double.Parse(arr[38], System.Globalization.CultureInfo.InvariantCulture)));
                            mR_wheelSlipFR[i] = Math.Max(-500, Math.Min(500, Double.Parse(arr[39], System.Globalization.CultureInfo.InvariantCulture)));
                            mR_steerAngle[i] = Double.Parse(arr[40], System.Globalization.CultureInfo.InvariantCulture);
                            //air temp [41]
                            mR_wheelSpeedRL[i] = Double.Parse(arr[42], System.Globalization.CultureInfo.InvariantCulture);
                            mR_wheelSpeedRR[i] = Double.Parse(arr[43], System.Globalization.CultureInfo.InvariantCulture);
                            mR_wheelSpeedFL[i] = Double.Parse(arr[44], System.Globalization.CultureInfo.InvariantCulture);
                            mR_wheelSpeedFR[i] = Double.Parse(arr[45], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyrePressureRL[i] = Double.Parse(arr[46], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyrePressureRR[i] = Double.Parse(arr[47], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyrePressureFL[i] = Double.Parse(arr[48], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyrePressureFR[i] = Double.Parse(arr[49], System.Globalization.CultureInfo.InvariantCulture);
                            mR_ersDeployed[i] = Double.Parse(arr[50], System.Globalization.CultureInfo.InvariantCulture);

                            // Tyre wear per wheel, in the same rear-left-first order.
                            mR_tyreWearRL[i] = Double.Parse(arr[51], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyreWearRR[i] = Double.Parse(arr[52], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyreWearFL[i] = Double.Parse(arr[53], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyreWearFR[i] = Double.Parse(arr[54], System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else if (arr.Length == 56) ////V5.0 with DRS
                        {
                            // 56-field layout: the 55-field columns plus the DRS value at 55.
                            mR_lapDistance[i] = Double.Parse(arr[0], System.Globalization.CultureInfo.InvariantCulture);
                            mR_Lap_t[i] = Double.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                            mR_engine[i] = Double.Parse(arr[2], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gear[i] = Double.Parse(arr[3], System.Globalization.CultureInfo.InvariantCulture);
                            mR_veh[i] = Double.Parse(arr[4], System.Globalization.CultureInfo.InvariantCulture);
                            if (mR_veh[i] > maxVelocity)
                            {
                                maxVelocity = mR_veh[i];
                            }
                            mR_app[i] = Double.Parse(arr[5], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brk[i] = Double.Parse(arr[6], System.Globalization.CultureInfo.InvariantCulture);
                            m_world_x[i] = Double.Parse(arr[7], System.Globalization.CultureInfo.InvariantCulture);
                            m_world_z[i] = Double.Parse(arr[8], System.Globalization.CultureInfo.InvariantCulture);
                            mR_sector[i] = Double.Parse(arr[9], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susRL[i] = Double.Parse(arr[10], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susRR[i] = Double.Parse(arr[11], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susFL[i] = Double.Parse(arr[12], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susFR[i] = Double.Parse(arr[13], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susVelRL[i] = Double.Parse(arr[14], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susVelRR[i] = Double.Parse(arr[15], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susVelFL[i] = Double.Parse(arr[16], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susVelFR[i] = Double.Parse(arr[17], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gLat[i] = Double.Parse(arr[18], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gLon[i] = Double.Parse(arr[19], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gVer[i] = Double.Parse(arr[20], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gGes[i] = Math.Sqrt(mR_gLat[i] * mR_gLat[i] + mR_gVer[i] * mR_gVer[i]);
                            mR_yaw[i] = Double.Parse(arr[21], System.Globalization.CultureInfo.InvariantCulture) * 180 / Math.PI;
                            mR_pitch[i] = Double.Parse(arr[22], System.Globalization.CultureInfo.InvariantCulture) * 180 / Math.PI;
                            mR_roll[i] = Double.Parse(arr[23], System.Globalization.CultureInfo.InvariantCulture) * 180 / Math.PI;
                            mR_rakeAngle[i] = mR_pitch[i];
                            mR_tempSurfaceRL[i] = Double.Parse(arr[24], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempSurfaceRR[i] = Double.Parse(arr[25], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempSurfaceFL[i] = Double.Parse(arr[26], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempSurfaceFR[i] = Double.Parse(arr[27], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempInnerRL[i] = Double.Parse(arr[28], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempInnerRR[i] = Double.Parse(arr[29], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempInnerFL[i] = Double.Parse(arr[30], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempInnerFR[i] = Double.Parse(arr[31], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brakeRL[i] = Double.Parse(arr[32], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brakeRR[i] = Double.Parse(arr[33], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brakeFL[i] = Double.Parse(arr[34], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brakeFR[i] = Double.Parse(arr[35], System.Globalization.CultureInfo.InvariantCulture);
                            mR_wheelSlipRL[i] = Math.Max(-500, Math.Min(500, Double.Parse(arr[36], System.Globalization.CultureInfo.InvariantCulture)));
                            mR_wheelSlipRR[i] = Math.Max(-500, Math.Min(500, Double.Parse(arr[37], System.Globalization.CultureInfo.InvariantCulture)));
                            mR_wheelSlipFL[i] = Math.Max(-500, Math.Min(500, Double.Parse(arr[38], System.Globalization.CultureInfo.InvariantCulture)));
                            mR_wheelSlipFR[i] = Math.Max(-500, Math.Min(500, Double.Parse(arr[39], System.Globalization.CultureInfo.InvariantCulture)));
                            mR_steerAngle[i] = Double.Parse(arr[40], System.Globalization.CultureInfo.InvariantCulture);
                            //air temp [41]
                            mR_wheelSpeedRL[i] = Double.Parse(arr[42], System.Globalization.CultureInfo.InvariantCulture);
                            mR_wheelSpeedRR[i] = Double.Parse(arr[43], System.Globalization.CultureInfo.InvariantCulture);
                            mR_wheelSpeedFL[i] = Double.Parse(arr[44], System.Globalization.CultureInfo.InvariantCulture);
                            mR_wheelSpeedFR[i] = Double.Parse(arr[45], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyrePressureRL[i] = Double.Parse(arr[46], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyrePressureRR[i] = Double.Parse(arr[47], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyrePressureFL[i] = Double.Parse(arr[48], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyrePressureFR[i] = Double.Parse(arr[49], System.Globalization.CultureInfo.InvariantCulture);
                            mR_ersDeployed[i] = Double.Parse(arr[50], System.Globalization.CultureInfo.InvariantCulture);

                            mR_tyreWearRL[i] = Double.Parse(arr[51], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyreWearRR[i] = Double.Parse(arr[52], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyreWearFL[i] = Double.Parse(arr[53], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyreWearFR[i] = Double.Parse(arr[54], System.Globalization.CultureInfo.InvariantCulture);
                            // DRS is parsed as float and then stored in the DRS channel.
                            mR_DRS[i] = float.Parse(arr[55], System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else if (arr.Length >= 61) ////V5.1 ersHarvestedThisLapMGUK; later V5.2 overtakeActive
                        {
                            // 61 or more fields: the 56-field columns plus ICE power, MGU-K power,
                            // ERS store energy, ERS deploy mode and harvested MGU-K energy at 56
                            // to 60. Fields beyond 61 are ignored, and counts from 57 to 60 match
                            // no branch.
                            mR_lapDistance[i] = Double.Parse(arr[0], System.Globalization.CultureInfo.InvariantCulture);
                            mR_Lap_t[i] = Double.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                            mR_engine[i] = Double.Parse(arr[2], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gear[i] = Double.Parse(arr[3], System.Globalization.CultureInfo.InvariantCulture);
                            mR_veh[i] = Double.Parse(arr[4], System.Globalization.CultureInfo.InvariantCulture);
                            if (mR_veh[i] > maxVelocity)
                            {
                                maxVelocity = mR_veh[i];
                            }
                            mR_app[i] = Double.Parse(arr[5], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brk[i] = Double.Parse(arr[6], System.Globalization.CultureInfo.InvariantCulture);
                            m_world_x[i] = Double.Parse(arr[7], System.Globalization.CultureInfo.InvariantCulture);
                            m_world_z[i] = Double.Parse(arr[8], System.Globalization.CultureInfo.InvariantCulture);
                            mR_sector[i] = Double.Parse(arr[9], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susRL[i] = Double.Parse(arr[10], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susRR[i] = Double.Parse(arr[11], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susFL[i] = Double.Parse(arr[12], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susFR[i] = Double.Parse(arr[13], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susVelRL[i] = Double.Parse(arr[14], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susVelRR[i] = Double.Parse(arr[15], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susVelFL[i] = Double.Parse(arr[16], System.Globalization.CultureInfo.InvariantCulture);
                            mR_susVelFR[i] = Double.Parse(arr[17], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gLat[i] = Double.Parse(arr[18], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gLon[i] = Double.Parse(arr[19], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gVer[i] = Double.Parse(arr[20], System.Globalization.CultureInfo.InvariantCulture);
                            mR_gGes[i] = Math.Sqrt(mR_gLat[i] * mR_gLat[i] + mR_gVer[i] * mR_gVer[i]);
                            mR_yaw[i] = Double.Parse(arr[21], System.Globalization.CultureInfo.InvariantCulture) * 180 / Math.PI;
                            mR_pitch[i] = Double.Parse(arr[22], System.Globalization.CultureInfo.InvariantCulture) * 180 / Math.PI;
                            mR_roll[i] = Double.Parse(arr[23], System.Globalization.CultureInfo.InvariantCulture) * 180 / Math.PI;
                            mR_rakeAngle[i] = mR_pitch[i];
                            mR_tempSurfaceRL[i] = Double.Parse(arr[24], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempSurfaceRR[i] = Double.Parse(arr[25], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempSurfaceFL[i] = Double.Parse(arr[26], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempSurfaceFR[i] = Double.Parse(arr[27], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempInnerRL[i] = Double.Parse(arr[28], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempInnerRR[i] = Double.Parse(arr[29], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempInnerFL[i] = Double.Parse(arr[30], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tempInnerFR[i] = Double.Parse(arr[31], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brakeRL[i] = Double.Parse(arr[32], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brakeRR[i] = Double.Parse(arr[33], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brakeFL[i] = Double.Parse(arr[34], System.Globalization.CultureInfo.InvariantCulture);
                            mR_brakeFR[i] = Double.Parse(arr[35], System.Globalization.CultureInfo.InvariantCulture);
                            mR_wheelSlipRL[i] = Math.Max(-500, Math.Min(500, Double.Parse(arr[36], System.Globalization.CultureInfo.InvariantCulture)));
                            mR_wheelSlipRR[i] = Math.Max(-500, Math.Min(500, Double.Parse(arr[37], System.Globalization.CultureInfo.InvariantCulture)));
                            mR_wheelSlipFL[i] = Math.Max(-500, Math.Min(500, Double.Parse(arr[38], System.Globalization.CultureInfo.InvariantCulture)));
                            mR_wheelSlipFR[i] = Math.Max(-500, Math.Min(500, Double.Parse(arr[39], System.Globalization.CultureInfo.InvariantCulture)));
                            mR_steerAngle[i] = Double.Parse(arr[40], System.Globalization.CultureInfo.InvariantCulture);
                            //air temp [41]
                            mR_wheelSpeedRL[i] = Double.Parse(arr[42], System.Globalization.CultureInfo.InvariantCulture);
                            mR_wheelSpeedRR[i] = Double.Parse(arr[43], System.Globalization.CultureInfo.InvariantCulture);
                            mR_wheelSpeedFL[i] = Double.Parse(arr[44], System.Globalization.CultureInfo.InvariantCulture);
                            mR_wheelSpeedFR[i] = Double.Parse(arr[45], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyrePressureRL[i] = Double.Parse(arr[46], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyrePressureRR[i] = Double.Parse(arr[47], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyrePressureFL[i] = Double.Parse(arr[48], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyrePressureFR[i] = Double.Parse(arr[49], System.Globalization.CultureInfo.InvariantCulture);
                            mR_ersDeployed[i] = Double.Parse(arr[50], System.Globalization.CultureInfo.InvariantCulture);

                            mR_tyreWearRL[i] = Double.Parse(arr[51], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyreWearRR[i] = Double.Parse(arr[52], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyreWearFL[i] = Double.Parse(arr[53], System.Globalization.CultureInfo.InvariantCulture);
                            mR_tyreWearFR[i] = Double.Parse(arr[54], System.Globalization.CultureInfo.InvariantCulture);
                            mR_DRS[i] = Double.Parse(arr[55], System.Globalization.CultureInfo.InvariantCulture);
                            // Engine power split into the combustion part and the electric MGU-K
                            // part. Only the MGU-K channel gets the zero-filter processing later.
                            mR_enginePowerICE[i] = Double.Parse(arr[56], System.Globalization.CultureInfo.InvariantCulture);
                            mR_enginePowerMGUK[i] = Double.Parse(arr[57], System.Globalization.CultureInfo.InvariantCulture);
                            // ERS store energy, deploy mode and harvested energy are only present
                            // from this layout on.
                            mR_ersStoreEnergy[i] = Double.Parse(arr[58], System.Globalization.CultureInfo.InvariantCulture);
                            mR_ersDeployMode[i] = Double.Parse(arr[59], System.Globalization.CultureInfo.InvariantCulture);
                            mR_ersHarvestedThisLapMGUK[i] = Double.Parse(arr[60], System.Globalization.CultureInfo.InvariantCulture);
                            // A row with exactly 61 fields writes 0 rather than leaving the slot
                            // unchanged. From 62 fields on, column 61 is parsed.
                            mR_overtakeActive[i] = (arr.Length >= 62) ? Double.Parse(arr[61], System.Globalization.CultureInfo.InvariantCulture) : 0;
                        }
                        // The index advances for every non-null line, including lines whose field
                        // count matched no branch. The slots for such a line keep whatever the
                        // arrays already held.
                        i = i + 1;
                    }
                    // Number of data lines read. It is passed to every channel processing call as
                    // the count of valid entries.
                    laengeMessung1 = i;


                    // Closed explicitly, as in the early returns, because the decompressed copy is
                    // deleted before the using block ends.
                    sr.Close();
                    // Text index 114 is used as the caption for the top speed.
                    lb_topSpeedMeas.Content = MainWindow.langOptionsTabWindowVehicleStatus[114, MainWindow.pLanguage];
                    // Shown with one decimal. For example, 312.46 becomes "312.5".
                    lb_topSpeedMeasVal.Content = maxVelocity.ToString("0.0");

                    if (unzip)
                    {
                        // On a successful read the temporary uncompressed copy is removed and only
                        // the ".gz" file remains.
                        File.Delete(pathString);
                    }
                    //Lapdistance optimizer

                    mR_Lap_t = PrepareOptimizer(mR_Lap_t, mR_lapDistance, laengeMessung1);
                    // Each channel is replaced by PrepareOptimizer's result, with lap distance as
                    // the reference and laengeMessung1 as the count. mR_lapDistance itself is
                    // never reassigned here, so every call sees the same distance values.
                    mR_engine = PrepareOptimizer(mR_engine, mR_lapDistance, laengeMessung1);
                    mR_gear = PrepareOptimizer(mR_gear, mR_lapDistance, laengeMessung1);
                    mR_veh = PrepareOptimizer(mR_veh, mR_lapDistance, laengeMessung1);
                    mR_app = PrepareOptimizer(mR_app, mR_lapDistance, laengeMessung1);
                    mR_brk = PrepareOptimizer(mR_brk, mR_lapDistance, laengeMessung1);
                    // World coordinates are processed like the other channels, so the position
                    // trace follows the same distance reference.
                    m_world_x = PrepareOptimizer(m_world_x, mR_lapDistance, laengeMessung1);
                    m_world_z = PrepareOptimizer(m_world_z, mR_lapDistance, laengeMessung1);
                    mR_sector = PrepareOptimizer(mR_sector, mR_lapDistance, laengeMessung1);
                    mR_susRL = PrepareOptimizer(mR_susRL, mR_lapDistance, laengeMessung1);
                    mR_susRR = PrepareOptimizer(mR_susRR, mR_lapDistance, laengeMessung1);
                    mR_susFL = PrepareOptimizer(mR_susFL, mR_lapDistance, laengeMessung1);
                    mR_susFR = PrepareOptimizer(mR_susFR, mR_lapDistance, laengeMessung1);
                    mR_susVelRL = PrepareOptimizer(mR_susVelRL, mR_lapDistance, laengeMessung1);
                    mR_susVelRR = PrepareOptimizer(mR_susVelRR, mR_lapDistance, laengeMessung1);
                    mR_susVelFL = PrepareOptimizer(mR_susVelFL, mR_lapDistance, laengeMessung1);
                    mR_susVelFR = PrepareOptimizer(mR_susVelFR, mR_lapDistance, laengeMessung1);
                    mR_gLat = PrepareOptimizer(mR_gLat, mR_lapDistance, laengeMessung1);
                    mR_gLon = PrepareOptimizer(mR_gLon, mR_lapDistance, laengeMessung1);
                    mR_gVer = PrepareOptimizer(mR_gVer, mR_lapDistance, laengeMessung1);
                    // The combined acceleration is processed on its own array, not rebuilt from
                    // the processed lateral and vertical channels.
                    mR_gGes = PrepareOptimizer(mR_gGes, mR_lapDistance, laengeMessung1);
                    mR_yaw = PrepareOptimizer(mR_yaw, mR_lapDistance, laengeMessung1);
                    mR_pitch = PrepareOptimizer(mR_pitch, mR_lapDistance, laengeMessung1);
                    mR_roll = PrepareOptimizer(mR_roll, mR_lapDistance, laengeMessung1);
                    // Rake is processed independently of pitch, even though both started from the
                    // same values.
                    mR_rakeAngle = PrepareOptimizer(mR_rakeAngle, mR_lapDistance, laengeMessung1);
                    mR_tempSurfaceRL = PrepareOptimizer(mR_tempSurfaceRL, mR_lapDistance, laengeMessung1);
                    mR_tempSurfaceRR = PrepareOptimizer(mR_tempSurfaceRR, mR_lapDistance, laengeMessung1);
                    mR_tempSurfaceFL = PrepareOptimizer(mR_tempSurfaceFL, mR_lapDistance, laengeMessung1);
                    mR_tempSurfaceFR = PrepareOptimizer(mR_tempSurfaceFR, mR_lapDistance, laengeMessung1);
                    mR_tempInnerRL = PrepareOptimizer(mR_tempInnerRL, mR_lapDistance, laengeMessung1);
                    mR_tempInnerRR = PrepareOptimizer(mR_tempInnerRR, mR_lapDistance, laengeMessung1);
                    mR_tempInnerFL = PrepareOptimizer(mR_tempInnerFL, mR_lapDistance, laengeMessung1);
                    mR_tempInnerFR = PrepareOptimizer(mR_tempInnerFR, mR_lapDistance, laengeMessung1);
                    mR_brakeRL = PrepareOptimizer(mR_brakeRL, mR_lapDistance, laengeMessung1);
                    mR_brakeRR = PrepareOptimizer(mR_brakeRR, mR_lapDistance, laengeMessung1);
                    mR_brakeFL = PrepareOptimizer(mR_brakeFL, mR_lapDistance, laengeMessung1);
                    mR_brakeFR = PrepareOptimizer(mR_brakeFR, mR_lapDistance, laengeMessung1);
                    mR_wheelSlipRL = PrepareOptimizer(mR_wheelSlipRL, mR_lapDistance, laengeMessung1);
                    mR_wheelSlipRR = PrepareOptimizer(mR_wheelSlipRR, mR_lapDistance, laengeMessung1);
                    mR_wheelSlipFL = PrepareOptimizer(mR_wheelSlipFL, mR_lapDistance, laengeMessung1);
                    mR_wheelSlipFR = PrepareOptimizer(mR_wheelSlipFR, mR_lapDistance, laengeMessung1);
                    mR_wheelSpeedRL = PrepareOptimizer(mR_wheelSpeedRL, mR_lapDistance, laengeMessung1);
                    mR_wheelSpeedRR = PrepareOptimizer(mR_wheelSpeedRR, mR_lapDistance, laengeMessung1);
                    mR_wheelSpeedFL = PrepareOptimizer(mR_wheelSpeedFL, mR_lapDistance, laengeMessung1);
                    mR_wheelSpeedFR = PrepareOptimizer(mR_wheelSpeedFR, mR_lapDistance, laengeMessung1);
                    mR_steerAngle = PrepareOptimizer(mR_steerAngle, mR_lapDistance, laengeMessung1);
                    // Channels that the row layout did not provide are processed too, using
                    // whatever their arrays hold.
                    mR_tyrePressureRL = PrepareOptimizer(mR_tyrePressureRL, mR_lapDistance, laengeMessung1);
                    mR_tyrePressureRR = PrepareOptimizer(mR_tyrePressureRR, mR_lapDistance, laengeMessung1);
                    mR_tyrePressureFL = PrepareOptimizer(mR_tyrePressureFL, mR_lapDistance, laengeMessung1);
                    mR_tyrePressureFR = PrepareOptimizer(mR_tyrePressureFR, mR_lapDistance, laengeMessung1);
                    mR_ersDeployed = PrepareOptimizer(mR_ersDeployed, mR_lapDistance, laengeMessung1);
                    mR_tyreWearRL = PrepareOptimizer(mR_tyreWearRL, mR_lapDistance, laengeMessung1);
                    mR_tyreWearRR = PrepareOptimizer(mR_tyreWearRR, mR_lapDistance, laengeMessung1);
                    mR_tyreWearFL = PrepareOptimizer(mR_tyreWearFL, mR_lapDistance, laengeMessung1);
                    mR_tyreWearFR = PrepareOptimizer(mR_tyreWearFR, mR_lapDistance, laengeMessung1);
                    // The DRS channel is processed with the same distance reference as the others.
                    mR_DRS = PrepareOptimizer(mR_DRS, mR_lapDistance, laengeMessung1);
                    mR_enginePowerICE = PrepareOptimizer(mR_enginePowerICE, mR_lapDistance, laengeMessung1);
                    // MGU-K power is the only channel sent through the zero-filter variant, with
                    // the extra argument 3.
                    mR_enginePowerMGUK = PrepareOptimizerZeroFilter(mR_enginePowerMGUK, mR_lapDistance, laengeMessung1, 3);
                    mR_ersStoreEnergy = PrepareOptimizer(mR_ersStoreEnergy, mR_lapDistance, laengeMessung1);
                    mR_ersDeployMode = PrepareOptimizer(mR_ersDeployMode, mR_lapDistance, laengeMessung1);
                    // Harvested energy and the overtake flag are the last channels processed.
                    mR_ersHarvestedThisLapMGUK = PrepareOptimizer(mR_ersHarvestedThisLapMGUK, mR_lapDistance, laengeMessung1);
                    mR_overtakeActive = PrepareOptimizer(mR_overtakeActive, mR_lapDistance, laengeMessung1);

                    // The track id comes from the file-name match, not from the file's header. The
                    // shared track is loaded first, then the tab's setup track is loaded, rotated,
                    // drawn, and drawn with positions, all with the same id.
                    MainWindow.LoadTrack(MainWindow.setupTrackId);
                    LoadTrackSetup(MainWindow.setupTrackId);
                    RotateTrackSetup(MainWindow.setupTrackId);
                    DrawRaceTrackWindowSetup(MainWindow.setupTrackId);
                    DrawRaceTrackWindowPositionSetup(MainWindow.setupTrackId);

                    //Measurement analysis

                    cursorXbegin.X = 1;
                    // The cursor span is reset to run from 1 to the value held in distance.
                    cursorXend.X = distance;
                }
            }
            catch (Exception e)
            {
                // Exceptions anywhere inside the reading block end here: parse failures, missing
                // lines, unknown tyre names and failing calls. The message names the file without
                // ".gz". Labels, MainWindow meas* fields and channel slots assigned before the
                // failure stay as set.
                MessageBox.Show("Can't read measurement file: " + file + " / Reason: " + e.Message, "TeamTelemetry Warning");
            }
        }
    }
}
