/*
 * Holds the main window's shared static state and the handlers that act on it. F1 and F2 step
 * displayCycle and displayTabCycle to the next view or tab whose pW2 or pTab flag allows it, then
 * raise trigger flags for other code to read. showDriversSetup rebuilds the race-track driver list
 * from m_Platz, m_driverIdAbr and the highlight and checkbox arrays. Its label and checkbox
 * handlers find the driver by matching the control's Name against a built name, change a
 * per-driver flag and, for labels, rebuild the list. Session ID pairs are read from a text file
 * into dirSessionId, and memory use is logged when gen-2 collections occur.
 */
using ClosedXML.Excel;
using MahApps.Metro.IconPacks;
using MaterialDesignThemes.Wpf;
using MathNet.Numerics.Statistics;
using MySqlConnector;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QuestPDF.Helpers;
using SkiaSharp;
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

#nullable disable
namespace TeamTelemetry_F1;

public partial class MainWindow : Window
{
  /// <summary>
  /// Each pW2 flag enables one F1 view, and keyEngineer skips a view whose flag is false:
  /// pW2Penalty gates position 1, pW2Stops 2, pW2Interval 3, pW2LastLapTimes 4, pW2PositionChange
  /// 5, pW2PositionOnly 6 and pW2lastLap 7.
  /// </summary>
  public static bool pW2Interval;
  public static bool pW2LastLapTimes;
  public static bool pW2Penalty;
  public static bool pW2Stops;
  public static bool pW2PositionChange;
  public static bool pW2PositionOnly;
  public static bool pW2lastLap;
  /// <summary>
  /// These pTab flags gate the F2 tab positions when m_sessionTypePQ is true: Strategy 0, RaceTrack
  /// 1, QBest 2, RaceLive 3, VehicleStatus 4, Rival 5, Setup 6, Career 7, Statistics 8, RacePrep 9.
  /// </summary>
  public static bool pTabStrategy;
  public static bool pTabStatistics;
  public static bool pTabRaceTrack;
  public static bool pTabQBest;
  public static bool pTabRaceLive;
  public static bool pTabVehicleStatus;
  public static bool pTabRival;
  public static bool pTabCareer;
  public static bool pTabRacePrep;
  public static bool pTabSetup;
  /// <summary>
  /// The pTabR flags gate the same tab positions 0 to 9, in the same order, when m_sessionTypePQ is
  /// false.
  /// </summary>
  public static bool pTabRStrategy;
  public static bool pTabRStatistics;
  public static bool pTabRRaceTrack;
  public static bool pTabRQBest;
  public static bool pTabRRaceLive;
  public static bool pTabRVehicleStatus;
  public static bool pTabRRival;
  public static bool pTabRCareer;
  public static bool pTabRRacePrep;
  public static bool pTabRSetup;
  /// <summary>
  /// Font applied to each driver label that showDriversSetup builds.
  /// </summary>
  public static FontFamily family = (FontFamily) null;
  private const int _maxRunde = 200;
  public const int _cntRaceDriverSession = 50;
  /// <summary>
  /// Car count used by showDriversSetup as the loop bound, the row count and the factor in both
  /// grid heights.
  /// </summary>
  public static byte m_num_cars_calc = 0;
  public static string[] driverName = new string[50];
  /// <summary>
  /// Maps a 1-based list position to the car index that keys the checkbox and label arrays and
  /// their control names. It is read at indices 1 to m_num_cars_calc, so with 30 slots that count
  /// must stay at or below 29.
  /// </summary>
  public static int[] m_Platz = new int[30];
  public static int[] m_teamID = new int[200];
  public static string pathOwnSeasonIDTable = Path.Combine(AppContext.BaseDirectory, "Data", "DirectorySessionId.txt");
  public static RaceTrack windowRaceTrack;
  public static DriverEdit windowDriverEdit;
  public static ulong m_sessionUID = 0;
  public static int displayTabCycle = 0;
  public static bool triggerRaceTable = false;
  public static bool triggerTabTable = false;
  public static bool triggerButton2 = false;
  public static int finishNumDrivers = 0;
  /// <summary>
  /// The final* arrays are read at indices 1 to finishNumDrivers, so with 31 slots that count must
  /// stay at or below 30. finalDriverPos[i] gives the number in the name of driver i's lap-history
  /// checkbox.
  /// </summary>
  public static int[] finalDriverPos = new int[31];
  public static string[] finalDriverName = new string[31];
  public static string[] finalDriverNameAbrv = new string[31];
  public static byte m_sessionType = 0;
  public static bool m_sessionTypeR = false;
  public static bool m_sessionTypePQ = false;
  /// <summary>
  /// Maps a car index to the index used in driverName and m_teamID.
  /// </summary>
  public static int[] m_driverIdAbr = new int[50];
  /// <summary>
  /// Indexed by m_teamID values in showDriversSetup, so team IDs used there must be below 20.
  /// </summary>
  public static SolidColorBrush[] teamColorsArray = new SolidColorBrush[20];
  /// <summary>
  /// Per finishing driver (1-based), a flag that ModuleCheckBoxClick flips before
  /// prepareFinishLapHistory runs.
  /// </summary>
  public static bool[] infoLapTimeLap0Checked = new bool[31];
  /// <summary>
  /// Filled by getDirectorySessionId; the first value read for a key is the one kept.
  /// </summary>
  public static Dictionary<string, string> dirSessionId = new Dictionary<string, string>();
  /// <summary>
  /// Current F1 view, 0 to 7. Position 0 is reached only by wrapping and is never skipped.
  /// </summary>
  public static int displayCycle = 0;
  private DateTime d = new DateTime(0L);
  /// <summary>
  /// Set by keyEngineer after each F1 press and never cleared in this class part.
  /// </summary>
  public static bool triggerButton = false;
  public static bool triggerQLapTime = false;
  public static SolidColorBrush[] driverColor = new SolidColorBrush[31];
  public static SolidColorBrush[] driverColorText = new SolidColorBrush[31];
  public static int finishSelectDriver = 0;
  /// <summary>
  /// Stored state of each car's race-track checkbox, by car index. showDriversSetup copies it into
  /// IsChecked and ModuleRaceTrackCheckBoxClick flips it.
  /// </summary>
  public static bool[] infoRaceTrackDriverCheckBox = new bool[50];
  /// <summary>
  /// Whether each car's label is highlighted, by car index. A highlighted label is moved 20 units
  /// right and counted in cnt_infoRaceTrackDriverChecked.
  /// </summary>
  public static bool[] infoRaceTrackDriverChecked = new bool[50];
  /// <summary>
  /// Recounted from zero on every showDriversSetup call. ModuleMouseLeftButtonDown reads it to
  /// allow at most two highlights.
  /// </summary>
  public static int cnt_infoRaceTrackDriverChecked = 0;
  /// <summary>
  /// Gen-2 count at the last log line. It starts at 0, so the first call after any gen-2 collection
  /// logs.
  /// </summary>
  private static int _lastGen2Count;

  /// <summary>
  /// Reads "key;value" lines from pathOwnSeasonIDTable into dirSessionId. Any exception, such as a
  /// missing file or a line without ';' making strArray[1] out of range, stops reading and shows a
  /// message box; entries added before the failure stay.
  /// </summary>
  public static void getDirectorySessionId()
  {
    // The "0" key is added before the try, so it exists even when the file cannot be opened.
    if (!MainWindow.dirSessionId.ContainsKey("0"))
      MainWindow.dirSessionId.Add("0", "");
    try
    {
      // FileShare.ReadWrite lets the file be opened while another process holds it open for
      // writing.
      using (StreamReader streamReader = new StreamReader((Stream) new FileStream(MainWindow.pathOwnSeasonIDTable, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default))
      {
        while (true)
        {
          string str1 = streamReader.ReadLine();
          string str2 = str1;
          // ReadLine returns null at end of file, which is the normal way out of the loop.
          if (str1 != null)
          {
            string[] strArray = str2.Split(';');
            Log.Info("[Preferences] OwnSession Ids: " + strArray[0] + " => " + strArray[1]);
            // Lines are added in file order, so a repeated key keeps its first value.
            if (!MainWindow.dirSessionId.ContainsKey(strArray[0]))
              MainWindow.dirSessionId.Add(strArray[0], strArray[1]);
          }
          else
            break;
        }
        streamReader.Close();
      }
    }
    catch
    {
      int num = (int) MessageBox.Show("Can't read file \n" + MainWindow.pathOwnSeasonIDTable);
    }
  }

  /// <summary>
  /// Opens the driver editor for the finishing driver whose label was right-clicked. Only labels
  /// named "Driver" plus an index from 1 to finishNumDrivers match; any other sender does nothing.
  /// A new editor is created when none exists or the last one is not visible, otherwise the
  /// existing one is activated. The editor is then filled from the final* and color arrays at that
  /// index.
  /// </summary>
  public static void ModuleMouseRightButtonDown(object sender, RoutedEventArgs e)
  {
    if (!(sender is Label label))
      return;
    string key = label.Name;
    for (int index = 1; index <= MainWindow.finishNumDrivers; ++index)
    {
      if (!(key == "Driver" + index.ToString()))
        continue;
      if (MainWindow.windowDriverEdit == null || !((UIElement) MainWindow.windowDriverEdit).IsVisible)
      {
        MainWindow.windowDriverEdit = new DriverEdit();
        ((Window) MainWindow.windowDriverEdit).Show();
      }
      else
        ((Window) MainWindow.windowDriverEdit).Activate();
      // Records the selected index in shared state before the editor fields are filled.
      MainWindow.finishSelectDriver = index;
      MainWindow.windowDriverEdit.lbFinishDriverName.Text = MainWindow.finalDriverName[index];
      MainWindow.windowDriverEdit.lbFinishDriverNameAbrv.Text = MainWindow.finalDriverNameAbrv[index];
      MainWindow.windowDriverEdit.recLineColor.Fill = (Brush) MainWindow.driverColor[index];
      MainWindow.windowDriverEdit.recTextColor.Fill = (Brush) MainWindow.driverColorText[index];
      // The color pickers receive Color values, while the rectangles get the brush objects
      // themselves.
      MainWindow.windowDriverEdit.cp_LineColor.Color = MainWindow.driverColor[index].Color;
      MainWindow.windowDriverEdit.cp_TextColor.Color = MainWindow.driverColorText[index].Color;
    }
  }

  /// <summary>
  /// Flips the lap-history flag of every driver i whose finalDriverPos[i] equals the number in the
  /// clicked checkbox's name. For example, "CheckBox4" with finalDriverPos[2] = 4 flips
  /// infoLapTimeLap0Checked[2].
  /// </summary>
  public static void ModuleCheckBoxClick(object sender, RoutedEventArgs e)
  {
    if (sender is CheckBox checkBox)
    {
      string key = checkBox.Name;
      for (int index = 1; index <= MainWindow.finishNumDrivers; ++index)
      {
        if (key == "CheckBox" + MainWindow.finalDriverPos[index].ToString())
        {
          if (MainWindow.infoLapTimeLap0Checked[index])
            MainWindow.infoLapTimeLap0Checked[index] = false;
          else
            MainWindow.infoLapTimeLap0Checked[index] = true;
        }
      }
    }
    // Runs for every call, including one whose sender is not a CheckBox, so the lap history is
    // rebuilt after each click.
    MainWindow.prepareFinishLapHistory();
  }

  /// <summary>
  /// Rebuilds the race-track driver list with one checkbox and one label per car, in list order
  /// from m_Platz. Controls are named after the car index so the click handlers can find their
  /// array slot from Name. windowRaceTrack must exist, and m_Platz, m_driverIdAbr, m_teamID and
  /// driverName must be filled, before this runs.
  /// </summary>
  public static void showDriversSetup()
  {
    // Heights grow with the car count. For 20 cars the outer grid becomes 200 + 20*50 = 1200 and
    // the inner grid 20*25 = 500.
    MainWindow.windowRaceTrack.grRaceTrackSetup.Height = (double) (200 + (int) MainWindow.m_num_cars_calc * 50);
    // Clearing first keeps repeated calls from stacking a second list. The new controls get fresh
    // handlers.
    MainWindow.windowRaceTrack.gr_driverSetup.Children.Clear();
    MainWindow.windowRaceTrack.gr_driverSetup.Height = (double) ((int) MainWindow.m_num_cars_calc * 25);
    CheckBox[] children = new CheckBox[50];
    Label[] labelArray1 = new Label[50];
    // Reset so the count built below matches the current highlight flags.
    MainWindow.cnt_infoRaceTrackDriverChecked = 0;
    for (int index = 1; index <= (int) MainWindow.m_num_cars_calc; ++index)
    {
      // index is the list position and sets the row; num2 is the car index and keys every array
      // and name.
      int num2 = MainWindow.m_Platz[index];
      children[num2] = new CheckBox();
      // IsChecked is set before Checked and Unchecked are subscribed, so restoring the stored
      // state does not flip it through ModuleRaceTrackCheckBoxClick.
      children[num2].IsChecked = new bool?(MainWindow.infoRaceTrackDriverCheckBox[num2]);
      ((FrameworkElement) children[num2]).Name = "CheckBox" + num2.ToString();
      ((FrameworkElement) children[num2]).Width = 40.0;
      ((FrameworkElement) children[num2]).Height = 40.0;
      ((FrameworkElement) children[num2]).HorizontalAlignment = HorizontalAlignment.Left;
      ((FrameworkElement) children[num2]).VerticalAlignment = VerticalAlignment.Top;
      ((FrameworkElement) children[num2]).Margin = new Thickness(2.0, (double) (20 * (index - 1)), 0.0, 0.0);
      ((ToggleButton) children[num2]).Checked += new RoutedEventHandler(MainWindow.ModuleRaceTrackCheckBoxClick);
      ((ToggleButton) children[num2]).Unchecked += new RoutedEventHandler(MainWindow.ModuleRaceTrackCheckBoxClick);
      ((Panel) MainWindow.windowRaceTrack.gr_driverSetup).Children.Add((UIElement) children[num2]);
      // A highlighted driver gets 20 extra units of left indent and is counted.
      double num3 = 0.0;
      if (MainWindow.infoRaceTrackDriverChecked[num2])
      {
        num3 = 20.0;
        ++MainWindow.cnt_infoRaceTrackDriverChecked;
      }
      labelArray1[num2] = new Label();
      ((Control) labelArray1[num2]).FontFamily = MainWindow.family;
      ((Control) labelArray1[num2]).FontSize = 14.0;
      ((FrameworkElement) labelArray1[num2]).Height = 30.0;
      ((FrameworkElement) labelArray1[num2]).Width = 300.0;
      ((FrameworkElement) labelArray1[num2]).HorizontalAlignment = HorizontalAlignment.Left;
      ((FrameworkElement) labelArray1[num2]).VerticalAlignment = VerticalAlignment.Top;
      ((Control) labelArray1[num2]).VerticalContentAlignment = VerticalAlignment.Center;
      ((Control) labelArray1[num2]).HorizontalContentAlignment = HorizontalAlignment.Left;
      ((ContentControl) labelArray1[num2]).Content = (object) MainWindow.driverName[(int) MainWindow.m_driverIdAbr[num2]];
      ((FrameworkElement) labelArray1[num2]).Name = "Driver" + num2.ToString();
      ((UIElement) labelArray1[num2]).MouseLeftButtonDown += new MouseButtonEventHandler(MainWindow.ModuleMouseLeftButtonDown);
      ((Control) labelArray1[num2]).Foreground = (Brush) MainWindow.teamColorsArray[(int) MainWindow.m_teamID[(int) MainWindow.m_driverIdAbr[num2]]];
      ((FrameworkElement) labelArray1[num2]).Margin = new Thickness(20.0 + num3, (double) (-8 + 20 * (index - 1)), 0.0, 0.0);
      ((Panel) MainWindow.windowRaceTrack.gr_driverSetup).Children.Add((UIElement) labelArray1[num2]);
    }
  }

  /// <summary>
  /// Toggles the highlight of the car whose label was clicked, then rebuilds the list so the indent
  /// and the count follow. A highlight can be turned on only while cnt_infoRaceTrackDriverChecked
  /// is 0 or 1, so at most two are on. With two already set, clicking a third leaves it off, and
  /// clicking a highlighted one clears it.
  /// </summary>
  public static void ModuleMouseLeftButtonDown(object sender, RoutedEventArgs e)
  {
    if (sender is Label label)
    {
      string key = label.Name;
      // Searches car indices 0 to m_num_cars_calc - 1 for the "Driver" plus car-index name set by
      // showDriversSetup.
      for (int index = 0; index < (int) MainWindow.m_num_cars_calc; ++index)
      {
        if (key == "Driver" + index.ToString())
        {
          if (!MainWindow.infoRaceTrackDriverChecked[index] && MainWindow.cnt_infoRaceTrackDriverChecked <= 1)
            MainWindow.infoRaceTrackDriverChecked[index] = true;
          else
            MainWindow.infoRaceTrackDriverChecked[index] = false;
        }
      }
    }
    // The rebuild also recounts cnt_infoRaceTrackDriverChecked for the next click.
    MainWindow.showDriversSetup();
  }

  /// <summary>
  /// Flips the stored checkbox flag for the car named in the sender, and leaves the list as it is.
  /// Checked and Unchecked both route here, so each toggle flips the flag once.
  /// </summary>
  public static void ModuleRaceTrackCheckBoxClick(object sender, RoutedEventArgs e)
  {
    if (sender is CheckBox checkBox)
    {
      string key = checkBox.Name;
      for (int index = 0; index < (int) MainWindow.m_num_cars_calc; ++index)
      {
        if (key == "CheckBox" + index.ToString())
        {
          if (MainWindow.infoRaceTrackDriverCheckBox[index])
            MainWindow.infoRaceTrackDriverCheckBox[index] = false;
          else
            MainWindow.infoRaceTrackDriverCheckBox[index] = true;
        }
      }
    }
  }

  /// <summary>
  /// Values up to 22 that parse print as whole numbers. Anything else goes to timeFormat with the
  /// value rounded to three decimals, which gets 0 when parsing fails.
  /// </summary>
  public static string yFormatChart(double m_time)
  {
    double result = 0.0;
    // Formatting and parsing both use the current culture, so the decimal separator reads back
    // correctly. Example: 15.4 parses and is not above 22, so it prints "15", while 85.1234
    // becomes "85.123" and goes to timeFormat(85.123).
    return !double.TryParse(m_time.ToString("#.###"), NumberStyles.Float, (IFormatProvider) CultureInfo.CurrentCulture, out result) || m_time > 22.0 ? MainWindow.timeFormat(result) : m_time.ToString("0");
  }

  /// <summary>
  /// Copies the current session UID to the clipboard as a decimal string.
  /// </summary>
  private void LabelItem_SessionId_Copy_Click(object sender, RoutedEventArgs e)
  {
    Clipboard.SetText(MainWindow.m_sessionUID.ToString());
  }

  private void btn_Help_Click(object sender, RoutedEventArgs e)
  {
  }

  private void LbVersion_MouseDoubleClick(object sender, MouseButtonEventArgs e)
  {
  }

  /// <summary>
  /// Previews every key pressed on the window and passes it to keyEngineer, which acts only on F1
  /// and F2.
  /// </summary>
  private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
  {
    MainWindow.keyEngineer(e);
  }

  /// <summary>
  /// F1 steps displayCycle to the next enabled view and F2 steps displayTabCycle to the next
  /// enabled tab. Each press increments once, then runs the checks in ascending order, so a run of
  /// disabled positions is crossed in one press. Past the last position the value wraps to 0. Both
  /// keys end by raising trigger flags; no view is switched here.
  /// </summary>
  public static void keyEngineer(KeyEventArgs e)
  {
    if (e.Key == Key.F1)
    {
      // In practice or qualifying, positions 1, 2 and 5 are always skipped. Example: from 0 with
      // pW2Interval false and pW2LastLapTimes true, the value passes 1, 2 and 3 and stops at 4.
      if (MainWindow.m_sessionTypePQ)
      {
        ++MainWindow.displayCycle;
        if (MainWindow.displayCycle == 1)
          ++MainWindow.displayCycle;
        if (MainWindow.displayCycle == 2)
          ++MainWindow.displayCycle;
        if (MainWindow.displayCycle == 3 && !MainWindow.pW2Interval)
          ++MainWindow.displayCycle;
        if (MainWindow.displayCycle == 4 && !MainWindow.pW2LastLapTimes)
          ++MainWindow.displayCycle;
        if (MainWindow.displayCycle == 5)
          ++MainWindow.displayCycle;
        if (MainWindow.displayCycle == 6 && !MainWindow.pW2PositionOnly)
          ++MainWindow.displayCycle;
        // Position 7 also needs m_sessionTypeR, so it is skipped in any session that is not a
        // race, even with pW2lastLap on.
        if (MainWindow.displayCycle == 7 && (!MainWindow.pW2lastLap || !MainWindow.m_sessionTypeR))
          ++MainWindow.displayCycle;
        // A value of 8 means every later position was skipped. It wraps to 0, which has no flag.
        if (MainWindow.displayCycle > 7)
          MainWindow.displayCycle = 0;
      }
      else
      {
        // Other sessions check a flag at every position from 1 to 7. Example: from 0 with
        // pW2Penalty false and pW2Stops true, the press lands on 2.
        ++MainWindow.displayCycle;
        if (MainWindow.displayCycle == 1 && !MainWindow.pW2Penalty)
          ++MainWindow.displayCycle;
        if (MainWindow.displayCycle == 2 && !MainWindow.pW2Stops)
          ++MainWindow.displayCycle;
        if (MainWindow.displayCycle == 3 && !MainWindow.pW2Interval)
          ++MainWindow.displayCycle;
        if (MainWindow.displayCycle == 4 && !MainWindow.pW2LastLapTimes)
          ++MainWindow.displayCycle;
        if (MainWindow.displayCycle == 5 && !MainWindow.pW2PositionChange)
          ++MainWindow.displayCycle;
        if (MainWindow.displayCycle == 6 && !MainWindow.pW2PositionOnly)
          ++MainWindow.displayCycle;
        if (MainWindow.displayCycle == 7 && (!MainWindow.pW2lastLap || !MainWindow.m_sessionTypeR))
          ++MainWindow.displayCycle;
        if (MainWindow.displayCycle > 7)
          MainWindow.displayCycle = 0;
      }
      MainWindow.triggerButton = true;
    }
    if (e.Key != Key.F2)
      return;
    // After this increment, the position-0 checks below can match only if the value was -1.
    ++MainWindow.displayTabCycle;
    if (MainWindow.m_sessionTypePQ)
    {
      if (MainWindow.displayTabCycle == 0 && !MainWindow.pTabStrategy)
        ++MainWindow.displayTabCycle;
      if (MainWindow.displayTabCycle == 1 && !MainWindow.pTabRaceTrack)
        ++MainWindow.displayTabCycle;
      // In this branch, tab 2 is also skipped for session types 10 and above, whatever pTabQBest
      // says.
      if (MainWindow.displayTabCycle == 2 && (int) MainWindow.m_sessionType >= 10)
        ++MainWindow.displayTabCycle;
      if (MainWindow.displayTabCycle == 2 && !MainWindow.pTabQBest)
        ++MainWindow.displayTabCycle;
      if (MainWindow.displayTabCycle == 3 && !MainWindow.pTabRaceLive)
        ++MainWindow.displayTabCycle;
      if (MainWindow.displayTabCycle == 4 && !MainWindow.pTabVehicleStatus)
        ++MainWindow.displayTabCycle;
      if (MainWindow.displayTabCycle == 5 && !MainWindow.pTabRival)
        ++MainWindow.displayTabCycle;
      if (MainWindow.displayTabCycle == 6 && !MainWindow.pTabSetup)
        ++MainWindow.displayTabCycle;
      if (MainWindow.displayTabCycle == 7 && !MainWindow.pTabCareer)
        ++MainWindow.displayTabCycle;
      if (MainWindow.displayTabCycle == 8 && !MainWindow.pTabStatistics)
        ++MainWindow.displayTabCycle;
      if (MainWindow.displayTabCycle == 9 && !MainWindow.pTabRacePrep)
        ++MainWindow.displayTabCycle;
      // The wrap sets 0 after the checks have run, so tab 0 is chosen even when its flag is off.
      if (MainWindow.displayTabCycle > 9)
        MainWindow.displayTabCycle = 0;
    }
    else
    {
      if (MainWindow.displayTabCycle == 0 && !MainWindow.pTabRStrategy)
        ++MainWindow.displayTabCycle;
      if (MainWindow.displayTabCycle == 1 && !MainWindow.pTabRRaceTrack)
        ++MainWindow.displayTabCycle;
      if (MainWindow.displayTabCycle == 2 && !MainWindow.pTabRQBest)
        ++MainWindow.displayTabCycle;
      if (MainWindow.displayTabCycle == 3 && !MainWindow.pTabRRaceLive)
        ++MainWindow.displayTabCycle;
      if (MainWindow.displayTabCycle == 4 && !MainWindow.pTabRVehicleStatus)
        ++MainWindow.displayTabCycle;
      if (MainWindow.displayTabCycle == 5 && !MainWindow.pTabRRival)
        ++MainWindow.displayTabCycle;
      if (MainWindow.displayTabCycle == 6 && !MainWindow.pTabRSetup)
        ++MainWindow.displayTabCycle;
      if (MainWindow.displayTabCycle == 7 && !MainWindow.pTabRCareer)
        ++MainWindow.displayTabCycle;
      if (MainWindow.displayTabCycle == 8 && !MainWindow.pTabRStatistics)
        ++MainWindow.displayTabCycle;
      if (MainWindow.displayTabCycle == 9 && !MainWindow.pTabRRacePrep)
        ++MainWindow.displayTabCycle;
      if (MainWindow.displayTabCycle > 9)
        MainWindow.displayTabCycle = 0;
    }
    // Landing on tab 2 or 3 raises an extra flag for that tab. triggerTabTable and triggerButton2
    // are raised on every F2 press.
    if (MainWindow.displayTabCycle == 2)
      MainWindow.triggerQLapTime = true;
    if (MainWindow.displayTabCycle == 3)
      MainWindow.triggerRaceTable = true;
    MainWindow.triggerTabTable = true;
    MainWindow.triggerButton2 = true;
  }

  /// <summary>
  /// A mouse press on the ticker text stops the live ticker.
  /// </summary>
  private void TickerTextBlock_MouseDown(object sender, MouseButtonEventArgs e)
  {
    MainWindow.LiveTickerStop();
  }

  /// <summary>
  /// Reads the gen-2 collection count and the managed heap size without forcing a collection. It
  /// logs a line only when the gen-2 count has grown, and posts a warning above 1000 MB. Example:
  /// 1,572,864,000 bytes is 1500.0 MB, which is reported with the gen 0, 1 and 2 counts. Any
  /// exception is swallowed.
  /// </summary>
  public static void LogMemoryStatus(string context = "")
  {
    try
    {
      int num = GC.CollectionCount(2);
      double num1 = (double) GC.GetTotalMemory(false) / 1024.0 / 1024.0;
      if (num > MainWindow._lastGen2Count)
      {
        Log.Info($"[GC] Gen2 collection #{(object) num} | Memory: {num1:F1} MB | {context}");
        MainWindow._lastGen2Count = num;
      }
      // 1000 MB or less returns here, so exactly 1000.0 gives no warning.
      if (num1 <= 1000.0)
        return;
      MainWindow.SimpleDebugText($"[MEMORY WARNING] {num1:F1} MB | Gen0: {(object) GC.CollectionCount(0)} Gen1: {(object) GC.CollectionCount(1)} Gen2: {(object) num} | {context}");
    }
    catch
    {
    }
  }

  /// <summary>
  /// Sets the label text white for true and dark orange for false.
  /// </summary>
  public static void SwitchSetupLbColor(Label tmp, bool val)
  {
    if (val)
    {
      ((Control) tmp).Foreground = (Brush) Brushes.White;
    }
    else
    {
      ((Control) tmp).Foreground = (Brush) Brushes.DarkOrange;
    }
  }
}
