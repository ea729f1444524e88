/*
 * Handles the main window's keys and the race-track driver list. F1 and F2 move displayCycle and
 * displayTabCycle past disabled views and tabs and raise trigger flags; F2 also calls
 * SelectTabCycle. showDriversSetup rebuilds the driver checkboxes and labels from the position and
 * driver tables. The label and checkbox handlers find the clicked driver by control Name, change a
 * per-driver flag and, for labels, rebuild the list. Other members load session ID pairs from a
 * file, copy the session UID, format chart values and log memory use.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Net.Sockets;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using ClosedXML.Excel;
using MahApps.Metro.IconPacks;
using MaterialDesignThemes.Wpf;
using MathNet.Numerics.Statistics;
using MySqlConnector;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using SkiaSharp;
using Microsoft.Win32;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using VerticalAlignment = System.Windows.VerticalAlignment;

namespace TeamTelemetry_F1
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Loads "key;value" lines from the session ID file into dirSessionId. The "0" entry is
        /// always present, even when the file cannot be read. A key already in the dictionary is
        /// kept and later duplicates are ignored. A line without ';' makes fields[1] throw, which
        /// ends the loop early and shows the error box.
        /// </summary>
        public static void getDirectorySessionId()
        {
            // Added outside the try, so this entry is in place before any read can fail.
            if (!dirSessionId.ContainsKey("0"))
            {
                dirSessionId.Add("0", "");
            }

            try
            {
                using StreamReader streamReader = new StreamReader(new FileStream(pathOwnSeasonIDTable, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default);
                while (true)
                {
                    string line = streamReader.ReadLine();
                    if (line == null)
                    {
                        break;
                    }

                    string[] fields = line.Split(';');
                    // Each pair is logged before the duplicate check, so duplicates that are
                    // ignored still show up in the log.
                    Log.Info("[Preferences] OwnSession Ids: " + fields[0] + " => " + fields[1]);
                    if (!dirSessionId.ContainsKey(fields[0]))
                    {
                        dirSessionId.Add(fields[0], fields[1]);
                    }
                }

                streamReader.Close();
            }
            catch
            {
                MessageBox.Show("Can't read file \n" + pathOwnSeasonIDTable);
            }
        }

        /// <summary>
        /// Handles a right-click on a finishing driver's label. It opens or reuses the DriverEdit
        /// window and loads that driver's name, abbreviation and two colors into it. Only labels
        /// named "Driver1" through "Driver" plus finishNumDrivers match; other senders change
        /// nothing.
        /// </summary>
        public static void ModuleMouseRightButtonDown(object sender, RoutedEventArgs e)
        {
            if (sender is Label label)
            {
                string key = label.Name;
                for (int i = 1; i <= finishNumDrivers; i++)
                {
                    if (!(key == "Driver" + i))
                    {
                        continue;
                    }

                    // An editor that is not visible is replaced by a new window rather than shown
                    // again.
                    if (windowDriverEdit == null || windowDriverEdit.IsVisible == false)
                    {
                        windowDriverEdit = new DriverEdit();
                        windowDriverEdit.Show();
                    }
                    else
                    {
                        windowDriverEdit.Activate();
                    }

                    // Stores the chosen index in shared state.
                    finishSelectDriver = i;
                    windowDriverEdit.lbFinishDriverName.Text = finalDriverName[i];
                    windowDriverEdit.lbFinishDriverNameAbrv.Text = finalDriverNameAbrv[i];
                    windowDriverEdit.recLineColor.Fill = driverColor[i];
                    windowDriverEdit.recTextColor.Fill = driverColorText[i];
                    // The pickers take Color values, which are structs and so are copied, while
                    // the rectangles share the brush objects.
                    windowDriverEdit.cp_LineColor.Color = driverColor[i].Color;
                    windowDriverEdit.cp_TextColor.Color = driverColorText[i].Color;
                }
            }
        }

        /// <summary>
        /// Handles a click on a lap-history checkbox. The name carries a finishing position, and
        /// every driver i whose finalDriverPos[i] equals it has infoLapTimeLap0Checked[i] flipped.
        /// Example: "CheckBox5" with finalDriverPos[3] = 5 flips index 3.
        /// </summary>
        public static void ModuleCheckBoxClick(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox checkBox)
            {
                string key = checkBox.Name;
                for (int i = 1; i <= finishNumDrivers; i++)
                {
                    if (!(key == "CheckBox" + finalDriverPos[i]))
                    {
                        continue;
                    }

                    if (infoLapTimeLap0Checked[i])
                    {
                        infoLapTimeLap0Checked[i] = false;
                    }
                    else
                    {
                        infoLapTimeLap0Checked[i] = true;
                    }
                }
            }

            // Called for any sender, so the lap history is rebuilt after every click.
            prepareFinishLapHistory();
        }

        /// <summary>
        /// Recreates the race-track driver list: one 40 by 40 checkbox and one 300-wide label per
        /// car, ordered by list position. Each control's Name ends in the car index, which is how
        /// ModuleMouseLeftButtonDown and ModuleRaceTrackCheckBoxClick find their flag.
        /// windowRaceTrack must exist and the lookup tables must be filled first.
        /// </summary>
        public static void showDriversSetup()
        {
            // _maxRunde supplies the base height here. For 22 cars the outer grid is 200 + 22*50 =
            // 1300 and the inner grid is 22*25 = 550.
            windowRaceTrack.grRaceTrackSetup.Height = _maxRunde + m_num_cars_calc * 50;
            // Old controls are removed before new ones are added. The new controls carry their own
            // handlers.
            windowRaceTrack.gr_driverSetup.Children.Clear();
            windowRaceTrack.gr_driverSetup.Height = m_num_cars_calc * 25;
            CheckBox[] driverCheckBoxes = new CheckBox[50];
            Label[] driverLabels = new Label[50];
            // Recounted in the loop from infoRaceTrackDriverChecked.
            cnt_infoRaceTrackDriverChecked = 0;
            int carIndex = 0;
            for (int i = 1; i <= m_num_cars_calc; i++)
            {
                // i is the list position and sets the row; carIndex keys the arrays and the
                // control names.
                carIndex = m_Platz[i];
                driverCheckBoxes[carIndex] = new CheckBox();
                // This is set before the Checked and Unchecked handlers are attached, so restoring
                // the state does not cause a flip.
                driverCheckBoxes[carIndex].IsChecked = infoRaceTrackDriverCheckBox[carIndex];
                driverCheckBoxes[carIndex].Name = "CheckBox" + carIndex;
                driverCheckBoxes[carIndex].Width = 40.0;
                driverCheckBoxes[carIndex].Height = 40.0;
                driverCheckBoxes[carIndex].HorizontalAlignment = HorizontalAlignment.Left;
                driverCheckBoxes[carIndex].VerticalAlignment = VerticalAlignment.Top;
                // Checkbox rows are 20 units apart: position 1 sits at top 0 and position 5 at top
                // 80.
                driverCheckBoxes[carIndex].Margin = new Thickness(2.0, 20 * (i - 1), 0.0, 0.0);
                // Both events go to one handler, which flips the stored flag instead of reading
                // IsChecked.
                driverCheckBoxes[carIndex].Checked += ModuleRaceTrackCheckBoxClick;
                driverCheckBoxes[carIndex].Unchecked += ModuleRaceTrackCheckBoxClick;
                windowRaceTrack.gr_driverSetup.Children.Add(driverCheckBoxes[carIndex]);
                double labelIndent = 0.0;
                // A highlighted driver gets 20 extra units of left indent and adds one to the
                // count.
                if (infoRaceTrackDriverChecked[carIndex])
                {
                    labelIndent = 20.0;
                    cnt_infoRaceTrackDriverChecked++;
                }

                driverLabels[carIndex] = new Label();
                driverLabels[carIndex].FontFamily = family;
                driverLabels[carIndex].FontSize = 14.0;
                driverLabels[carIndex].Height = 30.0;
                driverLabels[carIndex].Width = 300.0;
                driverLabels[carIndex].HorizontalAlignment = HorizontalAlignment.Left;
                driverLabels[carIndex].VerticalAlignment = VerticalAlignment.Top;
                driverLabels[carIndex].VerticalContentAlignment = VerticalAlignment.Center;
                driverLabels[carIndex].HorizontalContentAlignment = HorizontalAlignment.Left;
                // The name comes from m_driverIdAbr into driverName, and the same mapped index
                // then picks m_teamID for the color below.
                driverLabels[carIndex].Content = driverName[m_driverIdAbr[carIndex]];
                driverLabels[carIndex].Name = "Driver" + carIndex;
                driverLabels[carIndex].MouseLeftButtonDown += ModuleMouseLeftButtonDown;
                driverLabels[carIndex].Foreground = teamColorsArray[m_teamID[m_driverIdAbr[carIndex]]];
                // Labels start 8 units above their checkbox. Position 2 sits at top 12 with left
                // 20, or left 40 when highlighted.
                driverLabels[carIndex].Margin = new Thickness(20.0 + labelIndent, -8 + 20 * (i - 1), 0.0, 0.0);
                windowRaceTrack.gr_driverSetup.Children.Add(driverLabels[carIndex]);
            }
        }

        /// <summary>
        /// A left-click on a driver label toggles its highlight and redraws the list. A new
        /// highlight is allowed only while the count from the last redraw is 0 or 1, so at most two
        /// are set. With two set, clicking a third leaves it unchanged, and clicking a highlighted
        /// one clears it.
        /// </summary>
        public static void ModuleMouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            if (sender is Label label)
            {
                string key = label.Name;
                // Searches car indices 0 to m_num_cars_calc - 1 for the label's name.
                for (int i = 0; i < m_num_cars_calc; i++)
                {
                    if (!(key == "Driver" + i))
                    {
                        continue;
                    }

                    if (!infoRaceTrackDriverChecked[i] && cnt_infoRaceTrackDriverChecked <= 1)
                    {
                        infoRaceTrackDriverChecked[i] = true;
                    }
                    else
                    {
                        infoRaceTrackDriverChecked[i] = false;
                    }
                }
            }

            // The redraw applies the new indent and refreshes the count that the next click reads.
            showDriversSetup();
        }

        /// <summary>
        /// Flips infoRaceTrackDriverCheckBox for the car named in the checkbox. The list is not
        /// redrawn; the next showDriversSetup restores IsChecked from this flag.
        /// </summary>
        public static void ModuleRaceTrackCheckBoxClick(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox checkBox)
            {
                string key = checkBox.Name;
                for (int i = 0; i < m_num_cars_calc; i++)
                {
                    if (!(key == "CheckBox" + i))
                    {
                        continue;
                    }

                    if (infoRaceTrackDriverCheckBox[i])
                    {
                        infoRaceTrackDriverCheckBox[i] = false;
                    }
                    else
                    {
                        infoRaceTrackDriverCheckBox[i] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Formats a chart axis value. Values up to 22 that parse as a number are shown as whole
        /// numbers. Larger values, and values that fail to parse, go through timeFormat, which in
        /// the failure case receives 0 as its result.
        /// </summary>
        public static string yFormatChart(double m_time)
        {
            double result = 0.0;
            // NumberStyles.Float accepts a decimal separator, so a fractional value such as 3.5
            // parses with its fractional part kept.
            if (!double.TryParse(m_time.ToString("#.###"), NumberStyles.Float, CultureInfo.CurrentCulture, out result) || m_time > 22.0)
            {
                // Example: 95.4567 is above 22, so 95.457 is passed to timeFormat.
                return timeFormat(result);
            }

            // The "0" format rounds to the nearest whole number, so 21.6 prints "22" and 21.4
            // prints "21".
            return m_time.ToString("0");
        }

        private void LabelItem_SessionId_Copy_Click(object sender, RoutedEventArgs e)
        {
            // Copies the session UID to the clipboard as a decimal string.
            Clipboard.SetText(m_sessionUID.ToString());
        }

        private void btn_Help_Click(object sender, RoutedEventArgs e)
        {
        }

        private void LbVersion_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Routes every previewed key to keyEngineer. Keys other than F1 and F2 have no effect
            // there.
            keyEngineer(e);
        }

        /// <summary>
        /// F1 moves displayCycle and F2 moves displayTabCycle to the next position whose flag
        /// allows it. After one increment the checks run in ascending order, so several disabled
        /// positions are passed in one press, and the value wraps to 0 past the end. F1 sets
        /// triggerButton; F2 sets the tab flags and then calls SelectTabCycle.
        /// </summary>
        public static void keyEngineer(KeyEventArgs e)
        {
            if (e.Key == Key.F1)
            {
                // Practice and qualifying never show F1 positions 1, 2 or 5. Example: from 6 with
                // pW2lastLap on but m_sessionTypeR false, position 7 is skipped and 8 wraps to 0.
                if (m_sessionTypePQ)
                {
                    displayCycle++;
                    if (displayCycle == 1)
                    {
                        displayCycle++;
                    }

                    if (displayCycle == 2)
                    {
                        displayCycle++;
                    }

                    if (displayCycle == 3 && !pW2Interval)
                    {
                        displayCycle++;
                    }

                    if (displayCycle == 4 && !pW2LastLapTimes)
                    {
                        displayCycle++;
                    }

                    if (displayCycle == 5)
                    {
                        displayCycle++;
                    }

                    if (displayCycle == 6 && !pW2PositionOnly)
                    {
                        displayCycle++;
                    }

                    // Position 7 needs both pW2lastLap and m_sessionTypeR.
                    if (displayCycle == 7 && (!pW2lastLap || !m_sessionTypeR))
                    {
                        displayCycle++;
                    }

                    if (displayCycle > 7)
                    {
                        displayCycle = 0;
                    }
                }
                else
                {
                    // Outside practice and qualifying, each position from 1 to 7 has its own flag.
                    // Example: from 2 with pW2Interval off and pW2LastLapTimes on, the press lands
                    // on 4.
                    displayCycle++;
                    if (displayCycle == 1 && !pW2Penalty)
                    {
                        displayCycle++;
                    }

                    if (displayCycle == 2 && !pW2Stops)
                    {
                        displayCycle++;
                    }

                    if (displayCycle == 3 && !pW2Interval)
                    {
                        displayCycle++;
                    }

                    if (displayCycle == 4 && !pW2LastLapTimes)
                    {
                        displayCycle++;
                    }

                    if (displayCycle == 5 && !pW2PositionChange)
                    {
                        displayCycle++;
                    }

                    if (displayCycle == 6 && !pW2PositionOnly)
                    {
                        displayCycle++;
                    }

                    if (displayCycle == 7 && (!pW2lastLap || !m_sessionTypeR))
                    {
                        displayCycle++;
                    }

                    // The value reaches 8 only when every later position was skipped. Position 0
                    // carries no flag.
                    if (displayCycle > 7)
                    {
                        displayCycle = 0;
                    }
                }

                triggerButton = true;
            }

            if (e.Key == Key.F2)
            {
                // The increment runs first, so the position-0 check below matches only if the
                // value was -1.
                displayTabCycle++;
                if (m_sessionTypePQ)
                {
                    if (displayTabCycle == 0 && !pTabStrategy)
                    {
                        displayTabCycle++;
                    }

                    if (displayTabCycle == 1 && !pTabRaceTrack)
                    {
                        displayTabCycle++;
                    }

                    // Session types 10 and above skip tab 2 in this branch whatever pTabQBest
                    // says, and the next check then sees 3.
                    if (displayTabCycle == 2 && m_sessionType >= 10)
                    {
                        displayTabCycle++;
                    }

                    if (displayTabCycle == 2 && !pTabQBest)
                    {
                        displayTabCycle++;
                    }

                    if (displayTabCycle == 3 && !pTabRaceLive)
                    {
                        displayTabCycle++;
                    }

                    if (displayTabCycle == 4 && !pTabVehicleStatus)
                    {
                        displayTabCycle++;
                    }

                    if (displayTabCycle == 5 && !pTabRival)
                    {
                        displayTabCycle++;
                    }

                    if (displayTabCycle == 6 && !pTabSetup)
                    {
                        displayTabCycle++;
                    }

                    if (displayTabCycle == 7 && !pTabCareer)
                    {
                        displayTabCycle++;
                    }

                    if (displayTabCycle == 8 && !pTabStatistics)
                    {
                        displayTabCycle++;
                    }

                    if (displayTabCycle == 9 && !pTabRacePrep)
                    {
                        displayTabCycle++;
                    }

                    // The wrap to 0 happens after the checks, so tab 0 is not tested against
                    // pTabStrategy on this press.
                    if (displayTabCycle > 9)
                    {
                        displayTabCycle = 0;
                    }
                }
                else
                {
                    // Other sessions use the pTabR flags in the same order and have no
                    // session-type rule for tab 2.
                    if (displayTabCycle == 0 && !pTabRStrategy)
                    {
                        displayTabCycle++;
                    }

                    if (displayTabCycle == 1 && !pTabRRaceTrack)
                    {
                        displayTabCycle++;
                    }

                    if (displayTabCycle == 2 && !pTabRQBest)
                    {
                        displayTabCycle++;
                    }

                    if (displayTabCycle == 3 && !pTabRRaceLive)
                    {
                        displayTabCycle++;
                    }

                    if (displayTabCycle == 4 && !pTabRVehicleStatus)
                    {
                        displayTabCycle++;
                    }

                    if (displayTabCycle == 5 && !pTabRRival)
                    {
                        displayTabCycle++;
                    }

                    if (displayTabCycle == 6 && !pTabRSetup)
                    {
                        displayTabCycle++;
                    }

                    if (displayTabCycle == 7 && !pTabRCareer)
                    {
                        displayTabCycle++;
                    }

                    if (displayTabCycle == 8 && !pTabRStatistics)
                    {
                        displayTabCycle++;
                    }

                    if (displayTabCycle == 9 && !pTabRRacePrep)
                    {
                        displayTabCycle++;
                    }

                    if (displayTabCycle > 9)
                    {
                        displayTabCycle = 0;
                    }
                }

                // Landing on tab 2 or 3 raises that tab's extra flag.
                if (displayTabCycle == 2)
                {
                    triggerQLapTime = true;
                }

                if (displayTabCycle == 3)
                {
                    triggerRaceTable = true;
                }

                triggerTabTable = true;
                triggerButton2 = true;
                // SelectTabCycle runs after every flag is set, so it sees the final
                // displayTabCycle.
                SelectTabCycle();
            }
        }

        private void TickerTextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the ticker text stops the live ticker.
            LiveTickerStop();
        }

        // Memory monitoring to detect leaks
        /// <summary>
        /// Logs only when a new gen-2 collection has happened since the last call, and reports a
        /// warning once managed memory is over 1000 MB. GetTotalMemory(false) does not force a
        /// collection. Any exception is swallowed, so this call never disrupts the caller.
        /// </summary>
        public static void LogMemoryStatus(string context = "")
        {
            try
            {
                int gen2After = GC.CollectionCount(2);
                // Bytes are converted to megabytes: 1,258,291,200 bytes is 1200.0 MB, which is
                // above 1000 and gets reported.
                double managedMB = GC.GetTotalMemory(false) / 1024.0 / 1024.0;

                if (gen2After > _lastGen2Count)
                {
                    Log.Info($"[GC] Gen2 collection #{gen2After} | Memory: {managedMB:F1} MB | {context}");
                    // The count is stored only when logging, so a later call logs again only after
                    // another gen-2 collection.
                    _lastGen2Count = gen2After;
                }

                if (managedMB > 1000)
                {
                    SimpleDebugText($"[MEMORY WARNING] {managedMB:F1} MB | Gen0: {GC.CollectionCount(0)} Gen1: {GC.CollectionCount(1)} Gen2: {gen2After} | {context}");
                }
            }
            catch { }
        }

        /// <summary>
        /// Sets the label to white when val is true and to dark orange when it is false.
        /// </summary>
        public static void SwitchSetupLbColor(Label label, bool val)
        {
            if (val)
            {
                label.Foreground = Brushes.White;
            }
            else
            {
                label.Foreground = Brushes.DarkOrange;
            }
        }
    }
}
