/*
 * Binds the options controls to static settings on MainWindow. The constructor calls the Bind*
 * helpers once per control. Each helper adds a loader that copies the setting into the control,
 * and subscribes change handlers that write the control back into the setting.
 * LoadSettingsToControls runs every loader with the loading flag set, so filling the controls
 * never writes back. It runs whenever the window becomes visible and after a settings file is
 * imported. The buttons call MainWindow to save or reload settings, open or create the local
 * database, test the online database, name the session and make an ID. The version labels use
 * OptionValues to parse and compare the changelog version.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using MySqlConnector;
using TeamTelemetry_F1.Utilities;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Options window: every control stands for one p* / udp_* setting on MainWindow. The values
    /// are put into the controls each time the window is shown, and each change is written to
    /// its setting at once (the widget windows write their position into tb_pGameIn… while they
    /// are dragged, which lands in pWidgetNX / pWidgetNY the same way). "Save" writes the
    /// settings file (MainWindow.pathSettings) and the ini; "Cancel" reads the settings file
    /// again. MainWindow creates this window once at start (hidden); closing only hides it.
    /// </summary>
    public partial class Preferences : Window
    {
        /// <summary>
        /// Raised with the new language index when the user picks another language;
        /// MainWindow.UpdateMainWindowTextHandler is meant to be subscribed (it calls TranslationM).
        /// </summary>
        public event EventHandler<int> UpdateMainWindowText;

        // One entry per bound control: puts the setting's current value into the control.
        private readonly List<Action> loaders = new List<Action>();

        // Set while the controls are being filled, so the change handlers do not write back.
        private bool loading;

        /// <summary>
        /// Created on the first click of the friends button and reused on every later click.
        /// </summary>
        private Friends windowFriends;

        public Preferences()
        {
            // Must come first: the Bind* calls below capture the control fields that
            // InitializeComponent creates, which are null before it runs. Handlers are attached
            // only after it, so values set while the XAML loads write no setting.
            InitializeComponent();

            // game overlay
            BindCheck(pChk_GIW, () => MainWindow.pDisplayInGameWindow, v => MainWindow.pDisplayInGameWindow = v);
            BindCheck(pChk_W1Race, () => MainWindow.pW1RaceDisabled, v => MainWindow.pW1RaceDisabled = v);
            BindCheck(pChk_DebugInfo, () => MainWindow.pDebugInfo, v => MainWindow.pDebugInfo = v);
            BindCheck(pChk_ClockOn, () => MainWindow.pClockOn, v => MainWindow.pClockOn = v);
            // Two radio buttons share one int setting. Each loader checks its button only when the
            // value equals its index, so pClockOnType = 1 leaves rbClockOnTimeDay unchecked and
            // rbClockOnTimeReal checked. Only Checked is handled, so the button that loses its
            // check writes nothing.
            BindRadio(rbClockOnTimeDay, () => MainWindow.pClockOnType == 0, () => MainWindow.pClockOnType = 0);
            BindRadio(rbClockOnTimeReal, () => MainWindow.pClockOnType == 1, () => MainWindow.pClockOnType = 1);
            BindCheck(pChk_TimeRemain, () => MainWindow.pTimeRemain, v => MainWindow.pTimeRemain = v);
            BindInt(tb_pButtonGIW, () => MainWindow.pButtonGIW, v => MainWindow.pButtonGIW = v);

            BindCheck(pChk_Widget0, () => MainWindow.pWidget0, v => MainWindow.pWidget0 = v);
            BindCheck(pChk_Widget1, () => MainWindow.pWidget1, v => MainWindow.pWidget1 = v);
            BindCheck(pChk_Widget2, () => MainWindow.pWidget2, v => MainWindow.pWidget2 = v);
            BindCheck(pChk_Widget3, () => MainWindow.pWidget3, v => MainWindow.pWidget3 = v);
            BindCheck(pChk_Widget4, () => MainWindow.pWidget4, v => MainWindow.pWidget4 = v);
            BindCheck(pChk_Widget5, () => MainWindow.pWidget5, v => MainWindow.pWidget5 = v);
            BindCheck(pChk_Widget6, () => MainWindow.pWidget6, v => MainWindow.pWidget6 = v);
            BindCheck(pChk_WidgetDashboardOne, () => MainWindow.pWidgetDashboardOne, v => MainWindow.pWidgetDashboardOne = v);
            // the overlay windows are shown or hidden as soon as their check box changes
            foreach (CheckBox box in new[] { pChk_GIW, pChk_Widget0, pChk_Widget1, pChk_Widget2, pChk_Widget3, pChk_Widget4, pChk_Widget5, pChk_Widget6, pChk_WidgetDashboardOne })
            {
                // These handlers are added after the BindCheck handlers of the same boxes, so the
                // setting has already been written when ShowOverlayWindows runs. A box changed by
                // a loader is skipped here too, because loading is set.
                box.Checked += (s, e) => { if (!loading) MainWindow.ShowOverlayWindows(); };
                box.Unchecked += (s, e) => { if (!loading) MainWindow.ShowOverlayWindows(); };
            }
            // Positions parse invariant first, then in the user's culture. "1234.5" gives 1234.5.
            // "1,5" fails the invariant parse (Float allows no thousands separator) and then gives
            // 1.5 under a culture with a decimal comma. An empty box gives 0. Text such as "abc"
            // leaves the position as it was.
            BindDouble(tb_pGameInX0, () => MainWindow.pWidget0X, v => MainWindow.pWidget0X = v);
            BindDouble(tb_pGameInY0, () => MainWindow.pWidget0Y, v => MainWindow.pWidget0Y = v);
            BindDouble(tb_pGameInX, () => MainWindow.pWidget1X, v => MainWindow.pWidget1X = v);
            BindDouble(tb_pGameInY, () => MainWindow.pWidget1Y, v => MainWindow.pWidget1Y = v);
            BindDouble(tb_pGameInX2, () => MainWindow.pWidget2X, v => MainWindow.pWidget2X = v);
            BindDouble(tb_pGameInY2, () => MainWindow.pWidget2Y, v => MainWindow.pWidget2Y = v);
            BindDouble(tb_pGameInX3, () => MainWindow.pWidget3X, v => MainWindow.pWidget3X = v);
            BindDouble(tb_pGameInY3, () => MainWindow.pWidget3Y, v => MainWindow.pWidget3Y = v);
            BindDouble(tb_pGameInX4, () => MainWindow.pWidget4X, v => MainWindow.pWidget4X = v);
            BindDouble(tb_pGameInY4, () => MainWindow.pWidget4Y, v => MainWindow.pWidget4Y = v);
            BindDouble(tb_pGameInX5, () => MainWindow.pWidget5X, v => MainWindow.pWidget5X = v);
            BindDouble(tb_pGameInY5, () => MainWindow.pWidget5Y, v => MainWindow.pWidget5Y = v);
            BindDouble(tb_pGameInX6, () => MainWindow.pWidget6X, v => MainWindow.pWidget6X = v);
            BindDouble(tb_pGameInY6, () => MainWindow.pWidget6Y, v => MainWindow.pWidget6Y = v);
            BindDouble(tb_pWidgetSize0, () => MainWindow.pWidget0Size, v => MainWindow.pWidget0Size = v);
            BindDouble(tb_pWidgetSize1, () => MainWindow.pWidget1Size, v => MainWindow.pWidget1Size = v);
            BindDouble(tb_pWidgetSize2, () => MainWindow.pWidget2Size, v => MainWindow.pWidget2Size = v);
            BindDouble(tb_pWidgetSize3, () => MainWindow.pWidget3Size, v => MainWindow.pWidget3Size = v);
            BindDouble(tb_pWidgetSize4, () => MainWindow.pWidget4Size, v => MainWindow.pWidget4Size = v);
            BindDouble(tb_pWidgetSize5, () => MainWindow.pWidget5Size, v => MainWindow.pWidget5Size = v);
            BindDouble(tb_pWidgetSize6, () => MainWindow.pWidget6Size, v => MainWindow.pWidget6Size = v);

            // widget 2 cycle button (the W2 check boxes write through their own handlers)
            BindInt(tb_pButton1, () => MainWindow.pButton1, v => MainWindow.pButton1 = v);
            // Load-only entry: nothing is subscribed here for these controls, so it only copies
            // the W2 flags, the W2 opacity and the widget 4 update rate into the boxes and
            // sliders.
            loaders.Add(() =>
            {
                pChk_W2_PositionOnly.IsChecked = MainWindow.pW2PositionOnly;
                pChk_W2_Interval.IsChecked = MainWindow.pW2Interval;
                pChk_W2_LastLapTimes.IsChecked = MainWindow.pW2LastLapTimes;
                pChk_W2_TyreWear.IsChecked = MainWindow.pW2TyreWear;
                pChk_W2_Stops.IsChecked = MainWindow.pW2Stops;
                pChk_W2_Penalty.IsChecked = MainWindow.pW2Penalty;
                pChk_W2_PositionChange.IsChecked = MainWindow.pW2PositionChange;
                pChk_W2_LastLap.IsChecked = MainWindow.pW2lastLap;
                sld_W2Opacity.Value = MainWindow.pW2Opacity;
                sld_Widget4Update.Value = MainWindow.pW4Update;
            });
            // Three buttons for the values 0, 1 and 2 of pW2TyreWearSelect. With the setting at 2,
            // only rb_tyreWearLaps ends up checked after loading.
            BindRadio(rb_tyreWearPerc, () => MainWindow.pW2TyreWearSelect == 0, () => MainWindow.pW2TyreWearSelect = 0);
            BindRadio(rb_tyreWearPercEst, () => MainWindow.pW2TyreWearSelect == 1, () => MainWindow.pW2TyreWearSelect = 1);
            BindRadio(rb_tyreWearLaps, () => MainWindow.pW2TyreWearSelect == 2, () => MainWindow.pW2TyreWearSelect = 2);
            BindCheck(pChk_W2_Logo, () => MainWindow.pTeamLogo, v => MainWindow.pTeamLogo = v);

            // tab window
            BindInt(tb_pButton2, () => MainWindow.pButton2, v => MainWindow.pButton2 = v);
            BindCheck(pChk_tabW_Strategy, () => MainWindow.pTabStrategy, v => MainWindow.pTabStrategy = v);
            BindCheck(pChk_tabW_TrackMap, () => MainWindow.pTabRaceTrack, v => MainWindow.pTabRaceTrack = v);
            BindCheck(pChk_tabW_Q, () => MainWindow.pTabQBest, v => MainWindow.pTabQBest = v);
            BindCheck(pChk_tabW_RaceLiveTiming, () => MainWindow.pTabRaceLive, v => MainWindow.pTabRaceLive = v);
            BindCheck(pChk_tabW_Vehicle, () => MainWindow.pTabVehicleStatus, v => MainWindow.pTabVehicleStatus = v);
            BindCheck(pChk_tabW_Rival, () => MainWindow.pTabRival, v => MainWindow.pTabRival = v);
            BindCheck(pChk_tabW_Setup, () => MainWindow.pTabSetup, v => MainWindow.pTabSetup = v);
            BindCheck(pChk_tabW_Career, () => MainWindow.pTabCareer, v => MainWindow.pTabCareer = v);
            BindCheck(pChk_tabW_statistics, () => MainWindow.pTabStatistics, v => MainWindow.pTabStatistics = v);
            BindCheck(pChk_tabW_RacePrep, () => MainWindow.pTabRacePrep, v => MainWindow.pTabRacePrep = v);
            // The same ten tab switches again, this time bound to the pTabR* settings.
            BindCheck(pChk_tabWR_Strategy, () => MainWindow.pTabRStrategy, v => MainWindow.pTabRStrategy = v);
            BindCheck(pChk_tabWR_TrackMap, () => MainWindow.pTabRRaceTrack, v => MainWindow.pTabRRaceTrack = v);
            BindCheck(pChk_tabWR_Q, () => MainWindow.pTabRQBest, v => MainWindow.pTabRQBest = v);
            BindCheck(pChk_tabWR_RaceLiveTiming, () => MainWindow.pTabRRaceLive, v => MainWindow.pTabRRaceLive = v);
            BindCheck(pChk_tabWR_Vehicle, () => MainWindow.pTabRVehicleStatus, v => MainWindow.pTabRVehicleStatus = v);
            BindCheck(pChk_tabWR_Rival, () => MainWindow.pTabRRival, v => MainWindow.pTabRRival = v);
            BindCheck(pChk_tabWR_Setup, () => MainWindow.pTabRSetup, v => MainWindow.pTabRSetup = v);
            BindCheck(pChk_tabWR_Career, () => MainWindow.pTabRCareer, v => MainWindow.pTabRCareer = v);
            BindCheck(pChk_tabWR_statistics, () => MainWindow.pTabRStatistics, v => MainWindow.pTabRStatistics = v);
            BindCheck(pChk_tabWR_RacePrep, () => MainWindow.pTabRRacePrep, v => MainWindow.pTabRRacePrep = v);
            BindInt(tb_pButtonRival, () => MainWindow.pButtonRival, v => MainWindow.pButtonRival = v);
            BindInt(tb_pButtonRivalNext, () => MainWindow.pButtonRivalNext, v => MainWindow.pButtonRivalNext = v);
            BindInt(tb_pButtonRivalPrev, () => MainWindow.pButtonRivalPrev, v => MainWindow.pButtonRivalPrev = v);

            // details
            BindCheck(pChk_TakeOver, () => MainWindow.pTakeOver, v => MainWindow.pTakeOver = v);
            // Every keystroke writes the whole box text into the setting. The names are not
            // trimmed, unlike the UDP addresses further down.
            BindText(tb_pDriversNameLong, () => MainWindow.pDriversNameLong, v => MainWindow.pDriversNameLong = v);
            BindText(tb_pDriversName, () => MainWindow.pDriversName, v => MainWindow.pDriversName = v);
            BindText(tb_pDriversAbrName, () => MainWindow.pDriversAbrName, v => MainWindow.pDriversAbrName = v);
            BindCheck(pChk_OverwriteTeamColor, () => MainWindow.pTeamColorOverwrite, v => MainWindow.pTeamColorOverwrite = v);
            // Shown as eight upper-case hex digits; a negative int prints as its two's complement,
            // so 0xFF1E41FF shows as "FF1E41FF". While the user types, partial text such as
            // "FF1E4" fails the parse and keeps the old colour. At six digits ("FF1E41") the
            // colour briefly becomes the opaque 0xFFFF1E41, and the eighth digit sets the final
            // value.
            BindText(tb_pTeamColorHEX, () => MainWindow.pTeamColorHEX.ToString("X8"), v =>
            {
                if (OptionValues.TryParseArgbHex(v, out int argb)) MainWindow.pTeamColorHEX = argb;
            });
            BindText(tb_pTeamCarName, () => MainWindow.pTeamCarName, v => MainWindow.pTeamCarName = v);
            BindText(tb_pTeamName, () => MainWindow.pTeamName, v => MainWindow.pTeamName = v);
            BindCheck(pChk_TakeColor, () => MainWindow.pTakeColor, v => MainWindow.pTakeColor = v);
            BindCheck(pChk_TakeColorTeammate, () => MainWindow.pTakeColorTeammate, v => MainWindow.pTakeColorTeammate = v);
            // An empty box parses as 0. The v > 0 guard therefore keeps a cleared or zero box, or
            // a negative number, from changing the font size.
            BindDouble(tb_pSideTableFontSize, () => MainWindow.pSideTableFontSize, v => { if (v > 0) MainWindow.pSideTableFontSize = v; });
            BindCombo(cmb_pTemp, () => MainWindow.pTemp, v => MainWindow.pTemp = v);
            BindCombo(cmb_pSpeed, () => MainWindow.pSpeed, v => MainWindow.pSpeed = v);
            // The language list is rebuilt each time the window is shown, so it follows the
            // current contents of langOptionsDetails.
            loaders.Add(LoadLanguages);

            // database
            BindCheck(pChk_Database, () => MainWindow.pDatabase, v => MainWindow.pDatabase = v);
            BindCheck(pChk_Measurement, () => MainWindow.pMeasurement, v => MainWindow.pMeasurement = v);
            // The disk usage is recalculated by walking the whole measurement folder every time
            // the window is shown. When ttId is 0 or less, the ID label keeps whatever content it
            // already had.
            loaders.Add(() =>
            {
                lb_databaseFile.Content = MainWindow.pathDatabaseFile;
                lb_measurementLocation.Content = MainWindow.pathMeasString;
                lb_measurementDiskUsage.Content = FormatDiskUsage(MainWindow.pathMeasString);
                if (MainWindow.ttId > 0)
                    lb_OnlineRaceUserID.Content = "Your TeamTelemetry-ID: " + MainWindow.ttId;
            });
            BindCheck(pChk_HallUpload, () => MainWindow.pHallUpload, v => MainWindow.pHallUpload = v);
            BindCheck(pChk_OnlineDatabase, () => MainWindow.pOnlineDatabase, v => MainWindow.pOnlineDatabase = v);
            BindInt(tb_pOnlineFreq, () => MainWindow.pOnlineFreq, v => MainWindow.pOnlineFreq = v);
            BindText(tb_pOnlineDatabaseHost, () => MainWindow.pOnlineDatabaseHost, v => MainWindow.pOnlineDatabaseHost = v);
            // The port is kept as text here. Click_TestConnection turns it into a number, and text
            // that is not a whole number leaves the connection at its default port.
            BindText(tb_pOnlinePort, () => MainWindow.pOnlinePort, v => MainWindow.pOnlinePort = v);
            BindText(tb_pOnlineDatabaseDatabase, () => MainWindow.pOnlineDatabaseDatabase, v => MainWindow.pOnlineDatabaseDatabase = v);
            BindText(tb_pOnlineUsername, () => MainWindow.pOnlineUsername, v => MainWindow.pOnlineUsername = v);
            // A PasswordBox has no TextChanged event, so BindText can't be used. The same
            // loader-plus-guarded-handler pattern is written out by hand.
            loaders.Add(() => pw_pOnlinePassword.Password = MainWindow.pOnlinePassword ?? "");
            pw_pOnlinePassword.PasswordChanged += (s, e) => { if (!loading) MainWindow.pOnlinePassword = pw_pOnlinePassword.Password; };

            // UDP
            BindInt(tb_udpListeningPort, () => MainWindow.udp_listening_port, v => { if (OptionValues.IsPort(v)) MainWindow.udp_listening_port = v; });
            BindCheck(ckb_copyUDP1, () => MainWindow.udp_copy_active1, v => MainWindow.udp_copy_active1 = v);
            // Only the stored value is trimmed. The box keeps the text as typed, spaces included,
            // until the next load.
            BindText(tb_udpCopyAddress1, () => MainWindow.udp_copy_address1, v => MainWindow.udp_copy_address1 = v.Trim());
            BindInt(tb_udpCopyPort1, () => MainWindow.udp_copy_port1, v => { if (OptionValues.IsPort(v)) MainWindow.udp_copy_port1 = v; });
            BindCheck(ckb_copyUDP2, () => MainWindow.udp_copy_active2, v => MainWindow.udp_copy_active2 = v);
            BindText(tb_udpCopyAddress2, () => MainWindow.udp_copy_address2, v => MainWindow.udp_copy_address2 = v.Trim());
            BindInt(tb_udpCopyPort2, () => MainWindow.udp_copy_port2, v => { if (OptionValues.IsPort(v)) MainWindow.udp_copy_port2 = v; });
            BindCheck(ckb_copyUDP2Fanalab, () => MainWindow.udp_copy_active2Fanalab, v => MainWindow.udp_copy_active2Fanalab = v);
            BindText(tb_udpCopyAddressFanalab, () => MainWindow.udp_copy_address2Fanalab, v => MainWindow.udp_copy_address2Fanalab = v.Trim());
            BindInt(tb_udpCopyPortFanalab, () => MainWindow.udp_copy_port2Fanalab, v => { if (OptionValues.IsPort(v)) MainWindow.udp_copy_port2Fanalab = v; });
            // Zero, negative or empty input (an empty box counts as 0) is ignored, so the factor
            // always stays positive.
            BindDouble(tb_pDrFactor1, () => MainWindow.pDrFactor1, v => { if (v > 0) MainWindow.pDrFactor1 = v; });
            BindCheck(ckb_streamLabs, () => MainWindow.pStreamLabs, v => MainWindow.pStreamLabs = v);
            // The parser takes counterUDP modulo this value, so it stays 1 or more.
            BindInt(tb_pStreamLabsCycle, () => MainWindow.pStreamLabsCycle, v => { if (v >= 1) MainWindow.pStreamLabsCycle = v; });
            BindCheck(ckb_autoSaveResult, () => MainWindow.pAutoSaveResult, v => MainWindow.pAutoSaveResult = v);
            loaders.Add(() => lb_UserDirectory2.Content = MainWindow.pathResultString);

            // multiplayer
            BindCheck(pChk_Rename, () => MainWindow.pMultiSQL, v => MainWindow.pMultiSQL = v);
            BindCheck(pChk_FetchAutomatic, () => MainWindow.pMultiSQLAuto, v => MainWindow.pMultiSQLAuto = v);
            // The filter is written first and UpdateMultiFilter is then called on every keystroke.
            // Nothing runs while the controls are being loaded.
            BindText(tb_pMultiFilter, () => MainWindow.pMultiFilter, v => { MainWindow.pMultiFilter = v; MainWindow.UpdateMultiFilter(); });
            BindText(tb_pMultiPlayerCreator, () => MainWindow.pMultiPlayerCreator, v => MainWindow.pMultiPlayerCreator = v);
            BindText(tb_pOnlineSessionName, () => MainWindow.pOnlineSessionName, v => MainWindow.pOnlineSessionName = v);
        }

        #region binding helpers

        /// <summary>
        /// Setting IsChecked in the loader raises Checked or Unchecked; the loading flag makes
        /// those calls skip set. An indeterminate state raises neither of the handled events, so it
        /// writes nothing.
        /// </summary>
        private void BindCheck(CheckBox box, Func<bool> get, Action<bool> set)
        {
            loaders.Add(() => box.IsChecked = get());
            box.Checked += (s, e) => { if (!loading) set(true); };
            box.Unchecked += (s, e) => { if (!loading) set(false); };
        }

        /// <summary>
        /// Only Checked is handled: selecting a button writes its value, and the button that loses
        /// its check writes nothing.
        /// </summary>
        private void BindRadio(RadioButton button, Func<bool> get, Action select)
        {
            loaders.Add(() => button.IsChecked = get());
            button.Checked += (s, e) => { if (!loading) select(); };
        }

        private void BindText(TextBox box, Func<string> get, Action<string> set)
        {
            // A null setting is shown as an empty box. The setting itself stays null until the
            // user edits the box.
            loaders.Add(() => box.Text = get() ?? "");
            box.TextChanged += (s, e) => { if (!loading) set(box.Text); };
        }

        /// <summary>Text that is no whole number leaves the setting unchanged.</summary>
        private void BindInt(TextBox box, Func<int> get, Action<int> set)
        {
            // Integer style allows surrounding white space and a leading sign, so "+5" gives 5.
            // "1,000" and "5.0" fail and leave the setting unchanged. The loader writes invariant
            // text, so the value reads back the same way.
            BindText(box, () => get().ToString(CultureInfo.InvariantCulture), v =>
            {
                if (int.TryParse(v.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) set(i);
            });
        }

        /// <summary>
        /// Text that is no number leaves the setting unchanged. The widgets write their position
        /// with "#", so an empty box (position 0) counts as 0.
        /// </summary>
        private void BindDouble(TextBox box, Func<double> get, Action<double> set)
        {
            // The loader writes invariant text such as "0.75", which the first, invariant attempt
            // of TryParseNumber reads back unchanged.
            BindText(box, () => get().ToString(CultureInfo.InvariantCulture), v =>
            {
                if (OptionValues.TryParseNumber(v, out double d)) set(d);
            });
        }

        private void BindCombo(ComboBox box, Func<int> get, Action<int> set)
        {
            // The stored index is clamped into the list. With two items, a value of 5 selects
            // index 1 and a value of -3 selects index 0.
            loaders.Add(() => box.SelectedIndex = Math.Max(0, Math.Min(get(), box.Items.Count - 1)));
            // A SelectedIndex of -1 (no selection) is ignored, so clearing the selection never
            // writes -1 into the setting.
            box.SelectionChanged += (s, e) => { if (!loading && box.SelectedIndex >= 0) set(box.SelectedIndex); };
        }
        #endregion

        /// <summary>Puts every setting into its control without writing anything back.</summary>
        public void LoadSettingsToControls()
        {
            // The finally block clears the flag even if a loader throws. A flag left set would
            // make every change handler in the window ignore the user's input from then on.
            loading = true;
            try
            {
                // Loaders run in the order the constructor added them.
                foreach (Action load in loaders)
                {
                    load();
                }
            }
            finally
            {
                loading = false;
            }
        }

        /// <summary>
        /// One entry per language column of the text tables, shown as the word "Language" in that
        /// language (langOptionsDetails entry 15).
        /// </summary>
        private void LoadLanguages()
        {
            cmb_pLanguage.Items.Clear();
            // Columns of the table are languages, and row 15 holds each language's display name. A
            // missing table gives an empty list.
            int count = MainWindow.langOptionsDetails != null ? MainWindow.langOptionsDetails.GetLength(1) : 0;
            for (int k = 0; k < count; k++)
            {
                // A table with 15 or fewer rows, or an empty name cell, falls back to the
                // one-based column number. For example, column 2 with an empty cell is listed as
                // "3".
                string name = MainWindow.langOptionsDetails.GetLength(0) > 15 ? MainWindow.langOptionsDetails[15, k] : null;
                cmb_pLanguage.Items.Add(string.IsNullOrEmpty(name) ? (k + 1).ToString() : name);
            }
            // When pLanguage is outside the list, no index is set here, and the cleared list shows
            // no selection.
            if (MainWindow.pLanguage >= 0 && MainWindow.pLanguage < count)
            {
                cmb_pLanguage.SelectedIndex = MainWindow.pLanguage;
            }
        }

        private void cmb_pLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Returns during loading and when the current language is picked again. Refilling the
            // list or re-selecting the current entry therefore raises no event.
            if (loading || cmb_pLanguage.SelectedIndex < 0 || cmb_pLanguage.SelectedIndex == MainWindow.pLanguage)
            {
                return;
            }
            MainWindow.pLanguage = cmb_pLanguage.SelectedIndex;
            // The setting is written before the event is raised, so a subscriber can read the new
            // value from MainWindow as well as from the argument.
            UpdateMainWindowText?.Invoke(this, MainWindow.pLanguage);
        }

        /// <summary>Size of all files below the folder, in MB; "" if it does not exist.</summary>
        private static string FormatDiskUsage(string folder)
        {
            try
            {
                if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                {
                    return "";
                }
                // Counts every file in every subfolder.
                long bytes = new DirectoryInfo(folder).EnumerateFiles("*", SearchOption.AllDirectories).Sum(f => f.Length);
                // The value is in MiB with one decimal: 1,572,864 bytes gives "1.5 MB".
                return (bytes / 1048576.0).ToString("0.0", CultureInfo.InvariantCulture) + " MB";
            }
            catch (Exception)
            {
                // Any error while walking the folder, such as a folder that can't be read, shows
                // an empty label instead of a size.
                return "";
            }
        }

        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only showing the window reloads it; hiding does nothing. Changes made while the
            // window was hidden are therefore in the controls on the next show, such as widget
            // positions or a Cancel reload.
            if (IsVisible)
            {
                LoadSettingsToControls();
            }
        }

        /// <summary>
        /// MainWindow keeps this window for the whole run (the widgets write into it), so closing
        /// only hides it.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps the window object and its bindings alive for the next
            // Show.
            e.Cancel = true;
            Hide();
        }

        #region buttons

        private void SaveSettings()
        {
            // Writes the settings file first, then the ini.
            MainWindow.SaveSettingsToFile(MainWindow.pathSettings, true);
            MainWindow.WriteIniFile();
        }

        private void Click_SaveSettings(object sender, RoutedEventArgs e)
        {
            SaveSettings();
        }

        private void Click_SaveExit(object sender, RoutedEventArgs e)
        {
            SaveSettings();
            // Hiding fires IsVisibleChanged, but LoadSettingsToControls runs only when the window
            // becomes visible, so nothing is reloaded here.
            Hide();
        }

        /// <summary>The changes since the last save are dropped by reading the settings file again.</summary>
        private void Click_Cancel(object sender, RoutedEventArgs e)
        {
            // Without a settings file there is nothing to go back to. The changes then stay in the
            // MainWindow settings and the window only hides.
            if (File.Exists(MainWindow.pathSettings))
            {
                MainWindow.LoadSettingsFromFile(MainWindow.pathSettings, true);
                // The reloaded overlay flags may differ from what is on screen, so the overlays
                // are shown or hidden again. The controls are refilled on the next show.
                MainWindow.ShowOverlayWindows();
            }
            Hide();
        }

        /// <summary>
        /// Takes the options from another settings file (*.ttSettings); "Save" then keeps them in
        /// the program's own settings file.
        /// </summary>
        private void Click_LoadSettings(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog
            {
                Filter = "TeamTelemetry settings (*.ttSettings)|*.ttSettings",
                InitialDirectory = MainWindow.telemetryDirectory
            };
            if (dialog.ShowDialog() == true)
            {
                // The window stays visible, so IsVisibleChanged won't fire. The controls are
                // therefore refilled explicitly, and then the overlays are updated to the imported
                // flags.
                MainWindow.LoadSettingsFromFile(dialog.FileName, false);
                LoadSettingsToControls();
                MainWindow.ShowOverlayWindows();
            }
        }

        private void Click_SelectFont(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog { Filter = "Fonts (*.ttf;*.otf)|*.ttf;*.otf" };
            if (dialog.ShowDialog() == true)
            {
                // This setting has no bound control. Cancelling the dialog leaves it unchanged,
                // and it is written to disk only by Save.
                MainWindow.pSideTableFontPath = dialog.FileName;
            }
        }

        /// <summary>Back to the program's own side table font.</summary>
        private void Click_ResetFont(object sender, RoutedEventArgs e)
        {
            MainWindow.pSideTableFontPath = "";
        }

        private void Click_NewDatabase(object sender, RoutedEventArgs e)
        {
            try
            {
                // a database of the previous version can't be used: the new one goes into the Database folder
                if (MainWindow.databasePatchLevel < LocalDatabaseSchema.DatabasePatchLevel && File.Exists(MainWindow.LocalDatabaseFile()))
                    MainWindow.pathDatabaseFile = Path.Combine(MainWindow.pathDatabase, "TeamTelemetry_2025.db");
                bool open = MainWindow.EnsureLocalDatabaseOpen(allowCreate: true);
                // Each attempt adds one time-stamped line that reports success or failure and the
                // path that was used.
                lb_database.Items.Add(DateTime.Now.ToString() + (open ? " Database ready: " : " Failed: ") + MainWindow.pathDatabaseFile);
            }
            catch (Exception ex)
            {
                lb_database.Items.Add(DateTime.Now.ToString() + " Failed: " + ex.Message);
            }
        }

        /// <summary>Opens and checks the local database, as the start does.</summary>
        private void Click_LoadDatabase(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opening comes before the test. An exception from either goes to the catch block.
                MainWindow.Datenbank_Laden();
                MainWindow.Datenbank_Test();
                lb_database.Items.Add(DateTime.Now.ToString() + " Loaded: " + MainWindow.pathDatabaseFile);
            }
            catch (Exception ex)
            {
                MainWindow.pDatabase = false;
                lb_database.Items.Add(DateTime.Now.ToString() + " Failed: " + ex.Message);
                // Unchecking the box runs its BindCheck handler, because loading is not set here.
                // That handler writes the same false value the line above already stored.
                pChk_Database.IsChecked = false;
            }
        }

        /// <summary>Online: makes and uploads a new ID (the key is issued by the team admin).</summary>
        private void Click_CreateId(object sender, RoutedEventArgs e)
        {
            if (MainWindow.pOffline)
            {
                return;
            }
            // The ID is made before it is uploaded. The label is updated only if a positive ID
            // results.
            MainWindow.GenerateUniqueID();
            MainWindow.uploadUniqueID();
            if (MainWindow.ttId > 0)
                lb_OnlineRaceUserID.Content = "Your TeamTelemetry-ID: " + MainWindow.ttId;
        }

        private void Click_Friends(object sender, RoutedEventArgs e)
        {
            if (windowFriends == null)
            {
                windowFriends = new Friends();
            }
            windowFriends.Show();
            windowFriends.Activate();
        }

        /// <summary>Tries the online database with the values in the boxes.</summary>
        private void Click_TestConnection(object sender, RoutedEventArgs e)
        {
            try
            {
                MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder
                {
                    Server = MainWindow.pOnlineDatabaseHost ?? "",
                    Database = MainWindow.pOnlineDatabaseDatabase ?? "",
                    UserID = MainWindow.pOnlineUsername ?? "",
                    Password = MainWindow.pOnlinePassword ?? "",
                    SslMode = MySqlSslMode.None,
                    ConnectionTimeout = 5
                };
                // If the port text is not a whole number, the builder keeps its default port.
                if (uint.TryParse(MainWindow.pOnlinePort, out uint port))
                {
                    builder.Port = port;
                }
                // The connection is disposed right after Open succeeds. Only reaching the server
                // and logging in is tested; no query is run.
                using (MySqlConnection conn = new MySqlConnection(builder.ConnectionString))
                {
                    conn.Open();
                }
                lb_database.Items.Add(DateTime.Now.ToString() + " Connection to " + builder.Server + " successful.");
            }
            catch (Exception ex)
            {
                // Any failure, including bad connection string values, is reported as one line in
                // the list instead of an exception.
                lb_database.Items.Add(DateTime.Now.ToString() + " Connection failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Names the current session: "sessionUID;name" in the own session id table
        /// (MainWindow.pathOwnSeasonIDTable), which getDirectorySessionId reads into dirSessionId.
        /// </summary>
        private void Click_SaveSessionId(object sender, RoutedEventArgs e)
        {
            string name = (MainWindow.pOnlineSessionName ?? "").Trim();
            string id = MainWindow.m_sessionUID.ToString();
            // Nothing is written when no session has been received yet (UID 0) or the name is
            // empty after trimming.
            if (MainWindow.m_sessionUID == 0 || name == "")
            {
                return;
            }
            try
            {
                // The result of WriteIdTableEntry is stored under the session ID only after the
                // call returns. When writing fails, dirSessionId is left as it was.
                MainWindow.dirSessionId[id] = MainWindow.WriteIdTableEntry(MainWindow.pathOwnSeasonIDTable, id, name);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Can't write file \n" + MainWindow.pathOwnSeasonIDTable + "\n" + ex.Message, "TeamTelemetry Warning");
            }
        }
        #endregion

        #region user and version

        /// <summary>
        /// Checks the TeamTelemetry ID and key with the team services (OnlineHelper.CheckUserPassword):
        /// 1 = ok, 2 = timeout, 3 = ID / key invalid, 4 = ID not registered, 0 = other error.
        /// The ID is shown when the check succeeds.
        /// </summary>
        public int checkUserPW(ulong userId, ulong userKey)
        {
            // Only code 1 changes the label. The caller receives every other code unchanged and
            // decides what to do with it.
            int result = OnlineHelper.CheckUserPassword(userId, userKey);
            if (result == 1)
            {
                lb_OnlineRaceUserID.Content = "Your TeamTelemetry-ID: " + userId;
            }
            return result;
        }

        /// <summary>
        /// Takes the newest version from the downloaded changelog ("Version 0.8.0.77 ...") into
        /// MainWindow.versionWeb, shows it next to the installed one, and enables the update
        /// button only when the web version is newer than versionDeploy.
        /// </summary>
        public void Tt_GetVersionNumber()
        {
            string web = OptionValues.VersionFromChangelog(SplashScreen.changeLogLinesString);
            // A changelog without a parsable version keeps the versionWeb that was already set.
            if (web != "")
            {
                MainWindow.versionWeb = web;
            }
            // The installed version label falls back to versionDeploy when teamtelemetry_version
            // is null.
            lb_version.Content = "Version " + (MainWindow.teamtelemetry_version ?? MainWindow.versionDeploy);
            lb_versionWeb.Content = "Web version " + MainWindow.versionWeb;
            // The comparison is per number field, not by text: "1.2.10" against "1.2.9" enables
            // the button because 10 > 9. A web version that doesn't parse disables the button, and
            // an unparsable deployed version enables it.
            btn_Update.IsEnabled = OptionValues.IsNewerVersion(MainWindow.versionWeb, MainWindow.versionDeploy);
        }
        #endregion
    }
}
