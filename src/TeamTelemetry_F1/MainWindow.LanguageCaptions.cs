/*
 * Switches the visible captions of the main window and of five child windows to one language by
 * copying strings out of two-dimensional tables into the controls' Content, Header or Text
 * properties. The main window's buttons are written first with no guard. Each child window's block
 * is then wrapped in its own null check, so the method works whether none, some or all of those
 * windows have been created. The tables, the window references, the pLanguage field and the
 * directory and version values are fields of MainWindow that are read here but never changed.
 * Because it writes WPF control properties directly, the method has to run on the thread that owns
 * those windows; WPF throws InvalidOperationException when another thread sets them.
 */
using LiveCharts;
using LiveCharts.Wpf;
using MaterialDesignThemes.Wpf;
using MathNet.Numerics.LinearAlgebra;
using Newtonsoft.Json;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using RestSharp;
using Svg.Skia;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Resources;
using System.Windows.Shapes;
using Brushes = System.Windows.Media.Brushes;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;
using Color = System.Windows.Media.Color;
using Control = System.Windows.Controls.Control;
using DataFormats = System.Windows.DataFormats;
using Formatting = Newtonsoft.Json.Formatting;
using Image = System.Windows.Controls.Image;
using Label = System.Windows.Controls.Label;
using Matrix = System.Windows.Media.Matrix;
using MessageBox = System.Windows.MessageBox;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using Path = System.IO.Path;
using Point = System.Windows.Point;



namespace TeamTelemetry_F1
{
    /// <summary>
    /// 
    /// Interaktionslogik für MainWindow.xaml
    /// 
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Puts the texts of one language on every captioned control of the main window and of the
        /// preferences, tab, lap-timing, race-track and vehicle-status windows. Every lang table is
        /// indexed as [entry, language]: idx picks the language column and the first number picks
        /// the text. Each child window's captions are set only while that window exists (it runs at
        /// start and again when one of them is created). If idx or an entry number is outside a table, the
        /// IndexOutOfRangeException stops the method partway. Controls set before that point then
        /// show the new language and the rest keep the old one.
        /// </summary>
        private void TranslationM(int idx)
            {
            
                // main window //
                BtnRaceTrack.Content = langMainWindowMenu[0, idx];
                // The main window's own buttons take rows 0 to 12 of langMainWindowMenu in
                // top-to-bottom order, so the row number always matches the button's place in this
                // list. These lines run before any child window is touched. A table with fewer
                // than 13 rows, or an idx past its last column, therefore throws here and leaves
                // every child window in its old language. Nothing here is null-checked, because
                // these controls belong to this window and are created with it.
                BtnBestLapTimings.Content = langMainWindowMenu[1, idx];
                BtnRaceTimingTable.Content = langMainWindowMenu[2, idx];
                BtnVehicleStatus.Content = langMainWindowMenu[3, idx];
                BtnTabWindow.Content = langMainWindowMenu[4, idx];
                BtnStreamWindow.Content = langMainWindowMenu[5, idx];
                BtnOptions.Content = langMainWindowMenu[6, idx];
                BtnSaveLayout.Content = langMainWindowMenu[7, idx];
                BtnLoadLayout.Content = langMainWindowMenu[8, idx];
                BtnReset.Content = langMainWindowMenu[9, idx];
                BtnFinalClassification.Content = langMainWindowMenu[10, idx];
                BtnDatabase.Content = langMainWindowMenu[11, idx];
                BtnHallOfFame.Content = langMainWindowMenu[12, idx];

                // window preferences //
                if (windowPreferences != null) // TranslationM runs at start and whenever one of its windows is created, so each window it captions may still be missing
                {

                // These are the Header texts of the preferences pages, rows 0 to 8 of langOptions
                // in page order. A new page needs a new row here, and the rows after it have to
                // move with it: the buttons below read rows 9 to 12, and the directory label reads
                // row 13. If rows are inserted without updating those numbers, the later captions
                // shift onto the wrong controls.
                windowPreferences.BtnOptionsGameOverlay.Header = langOptions[0, idx];
                windowPreferences.BtnOptionsTabWindow.Header = langOptions[1, idx];
                windowPreferences.BtnOptionsDetails.Header = langOptions[2, idx];
                windowPreferences.BtnOptionsDatabase.Header = langOptions[3, idx];
                windowPreferences.BtnOptionsUDP.Header = langOptions[4, idx];
                windowPreferences.BtnOptionsMultiplayer.Header = langOptions[5, idx];
                windowPreferences.BtnOptionsUpdate.Header = langOptions[6, idx];
                windowPreferences.BtnOptionsAbout.Header = langOptions[7, idx];
                windowPreferences.BtnOptionsDebug.Header = langOptions[8, idx];
                // Rows 9 to 12 caption the save-and-exit, cancel, save and load buttons. Row 11 is
                // read again further down for the race-track window's save button, so changing
                // that text changes both buttons.
                windowPreferences.Btn_SaveExit.Content = langOptions[9, idx];
                windowPreferences.Btn_Cancel.Content = langOptions[10, idx];
                windowPreferences.Btn_SaveSettings.Content = langOptions[11, idx];
                windowPreferences.Btn_LoadSettings.Content = langOptions[12, idx];

                // window preferences //
                windowPreferences.lb_UserDirectory.Content = langOptions[13, idx] + "  " + telemetryDirectory;


                // options overlay //
                windowPreferences.pChk_GIW.Content = langOptionsGameOverlay[0, idx];
                // The overlay captions do not follow row order. Row 23 captions the stops check
                // box between rows 10 and 14, and row 24 captions the real-time clock radio
                // button. If a row is inserted into langOptionsGameOverlay, look up each control
                // by the number written here; do not assume the rows are consecutive.
                windowPreferences.pChk_W1Race.Content = langOptionsGameOverlay[1, idx];
                windowPreferences.pChk_DebugInfo.Content = langOptionsGameOverlay[2, idx];
                windowPreferences.pChk_ClockOn.Content = langOptionsGameOverlay[3, idx];
                // This radio button takes row 4 of langOptionsTabWindowMisc, not a row of the
                // overlay table, so its text changes only when the misc table does. Its partner on
                // the next line reads overlay row 24.
                windowPreferences.rbClockOnTimeDay.Content = langOptionsTabWindowMisc[4, idx];
                windowPreferences.rbClockOnTimeReal.Content = langOptionsGameOverlay[24, idx];
                windowPreferences.pChk_TimeRemain.Content = langOptionsGameOverlay[4, idx];
                windowPreferences.lb_Size.Content = langOptionsGameOverlay[5, idx];
                windowPreferences.gr_W2CycleButton.Header = langOptionsGameOverlay[6, idx];
                windowPreferences.pChk_W2_PositionOnly.Content = langOptionsGameOverlay[7, idx];
                windowPreferences.pChk_W2_Interval.Content = langOptionsGameOverlay[8, idx];
                windowPreferences.pChk_W2_LastLapTimes.Content = langOptionsGameOverlay[9, idx];
                windowPreferences.pChk_W2_TyreWear.Content = langOptionsGameOverlay[10, idx];
                // These three radio buttons, rows 11 to 13, are the display modes offered under
                // the tyre-wear option captioned just above them by row 10.
                windowPreferences.rb_tyreWearPerc.Content = langOptionsGameOverlay[11, idx];
                windowPreferences.rb_tyreWearPercEst.Content = langOptionsGameOverlay[12, idx];
                windowPreferences.rb_tyreWearLaps.Content = langOptionsGameOverlay[13, idx];
                windowPreferences.pChk_W2_Stops.Content = langOptionsGameOverlay[23, idx];
                windowPreferences.pChk_W2_Penalty.Content = langOptionsGameOverlay[14, idx];
                windowPreferences.pChk_W2_PositionChange.Content = langOptionsGameOverlay[15, idx];
                windowPreferences.pChk_W2_Logo.Content = langOptionsGameOverlay[16, idx];
                windowPreferences.lb_Opacity.Content = langOptionsGameOverlay[18, idx];
                windowPreferences.Btn_Benchmark.Content = langOptionsGameOverlay[19, idx];
                windowPreferences.lb_EnaWidgetButton.Content = langOptionsGameOverlay[20, idx];
                windowPreferences.lb_UpdateFreq.Content = langOptionsGameOverlay[21, idx];
                windowPreferences.gr_Widget4Layout.Header = langOptionsGameOverlay[22, idx];


                // options tab window //
                windowPreferences.Lb_W2CycleButtonDriver.Content = langOptionsTabWindow[15, idx];
                windowPreferences.Lb_W2CycleButtonEngineer.Content = langOptionsTabWindow[16, idx];
                // The remaining tab-window options use rows 0 to 14 in order: first the
                // cycle-button and session labels, then one check box per selectable tab from
                // strategy to race preparation, then the rival cycle-button and
                // next/previous-driver labels.
                windowPreferences.lb_TabCycleButton.Content = langOptionsTabWindow[0, idx];
                windowPreferences.lb_AvailabeSessions.Content = langOptionsTabWindow[1, idx];
                windowPreferences.pChk_tabW_Strategy.Content = langOptionsTabWindow[2, idx];
                windowPreferences.pChk_tabW_TrackMap.Content = langOptionsTabWindow[3, idx];
                windowPreferences.pChk_tabW_Q.Content = langOptionsTabWindow[4, idx];
                windowPreferences.pChk_tabW_RaceLiveTiming.Content = langOptionsTabWindow[5, idx];
                windowPreferences.pChk_tabW_Vehicle.Content = langOptionsTabWindow[6, idx];
                windowPreferences.pChk_tabW_Rival.Content = langOptionsTabWindow[7, idx];
                windowPreferences.pChk_tabW_Setup.Content = langOptionsTabWindow[8, idx];
                windowPreferences.pChk_tabW_Career.Content = langOptionsTabWindow[9, idx];
                windowPreferences.pChk_tabW_statistics.Content = langOptionsTabWindow[10, idx];
                windowPreferences.pChk_tabW_RacePrep.Content = langOptionsTabWindow[11, idx];
                windowPreferences.lb_RivalCycleButton.Content = langOptionsTabWindow[12, idx];
                windowPreferences.lb_NextDriver.Content = langOptionsTabWindow[13, idx];
                windowPreferences.lb_PrevDriver.Content = langOptionsTabWindow[14, idx];
                windowPreferences.Lb_TabCycleButtonDriver.Content = langOptionsTabWindow[15, idx];
                windowPreferences.Lb_TabCycleButtonEngineer.Content = langOptionsTabWindow[16, idx];

                // options details //

                windowPreferences.pChk_TakeOver.Content = langOptionsDetails[0, idx];
                // The details page reads langOptionsDetails rows 0 to 11 in order and then jumps
                // to 13, 14 and 15 for the font-size label, the font reset button and the language
                // label.
                windowPreferences.lb_DriversName.Content = langOptionsDetails[1, idx];
                windowPreferences.lb_DriversNameLong.Content = langOptionsDetails[2, idx];
                windowPreferences.lb_DriversNameShort.Content = langOptionsDetails[3, idx];
                windowPreferences.pChk_OverwriteTeamColor.Content = langOptionsDetails[4, idx];
                windowPreferences.lb_TeamColorHex.Content = langOptionsDetails[5, idx];
                windowPreferences.lb_TeamLogo.Content = langOptionsDetails[6, idx];
                windowPreferences.lb_TeamCarName.Content = langOptionsDetails[7, idx];
                windowPreferences.lb_TeamName.Content = langOptionsDetails[8, idx];
                windowPreferences.pChk_TakeColor.Content = langOptionsDetails[9, idx];
                windowPreferences.pChk_TakeColorTeammate.Content = langOptionsDetails[10, idx];
                windowPreferences.btn_SelectFont.Content = langOptionsDetails[11, idx];
                windowPreferences.lb_FontSize.Content = langOptionsDetails[13, idx];
                windowPreferences.btn_ResetFont.Content = langOptionsDetails[14, idx];
                // The label next to the language choice is itself translated. After a switch, that
                // label shows the newly chosen language's own wording for the option.
                windowPreferences.lb_Language.Content = langOptionsDetails[15, idx];

                //options database
                windowPreferences.pChk_Database.Content = langOptionsDatabase[0, idx];
                // The database page reads rows 0 to 19 of langOptionsDatabase in order. The
                // controls prefixed tb_ receive their caption through Content in the same way as
                // the labels around them. The rows run from the local database and measurement
                // controls, through the online hall and friend-ID controls, to the server, port,
                // database, login and password labels and the connection-test button.
                windowPreferences.btn_NewDatabase.Content = langOptionsDatabase[1, idx];
                windowPreferences.btn_LoadDatabase.Content = langOptionsDatabase[2, idx];
                windowPreferences.tb_databaseLocation.Content = langOptionsDatabase[3, idx];
                windowPreferences.pChk_Measurement.Content = langOptionsDatabase[4, idx];
                windowPreferences.tb_measurementDiskUsage.Content = langOptionsDatabase[5, idx];
                windowPreferences.tb_measurementLocation.Content = langOptionsDatabase[6, idx];
                windowPreferences.lb_OnlineDatabaseHall.Content = langOptionsDatabase[7, idx];
                windowPreferences.btn_CreateId.Content = langOptionsDatabase[8, idx];
                windowPreferences.btn_CreateFriends.Content = langOptionsDatabase[9, idx];
                windowPreferences.lb_yourID.Content = langOptionsDatabase[10, idx];
                windowPreferences.pChk_HallUpload.Content = langOptionsDatabase[11, idx];
                windowPreferences.pChk_OnlineDatabase.Content = langOptionsDatabase[12, idx];
                windowPreferences.lb_UpdateTimePeriod.Content = langOptionsDatabase[13, idx];
                windowPreferences.lb_Server.Content = langOptionsDatabase[14, idx];
                windowPreferences.lb_Port.Content = langOptionsDatabase[15, idx];
                windowPreferences.lb_Database.Content = langOptionsDatabase[16, idx];
                windowPreferences.lb_Login.Content = langOptionsDatabase[17, idx];
                windowPreferences.lb_Password.Content = langOptionsDatabase[18, idx];
                windowPreferences.btn_TestConnection.Content = langOptionsDatabase[19, idx];

                // options UDP //

                windowPreferences.thisIP.Content = langOptionsUDP[0, idx];
                // Both UDP copy check boxes share row 1, and three port labels share row 2: the
                // two UDP port labels and the port label of the third copy target two lines
                // further down. A change to either row shows up on every control that reads it.
                windowPreferences.ckb_copyUDP1.Content = langOptionsUDP[1, idx];
                windowPreferences.ckb_copyUDP2.Content = langOptionsUDP[1, idx];
                windowPreferences.lb_UDPport1.Content = langOptionsUDP[2, idx];
                windowPreferences.lb_UDPport2.Content = langOptionsUDP[2, idx];
                windowPreferences.lb_DataReductionFactor.Content = langOptionsUDP[3, idx];
                // Row 4 captions the check box for the third UDP copy target, and its port label
                // reuses row 2 like the other port labels.
                windowPreferences.ckb_copyUDP2Fanalab.Content = langOptionsUDP[4, idx];
                windowPreferences.tb_copyUDPPortFanalab.Content = langOptionsUDP[2, idx];
                windowPreferences.ckb_streamLabs.Content = langOptionsUDP[5, idx];
                windowPreferences.lb_StreamLabCycles.Content = langOptionsUDP[6, idx];
                windowPreferences.ckb_autoSaveResult.Content = langOptionsUDP[7, idx];
                // Row 8 captions a second user-directory label. Unlike the one on the general
                // page, this caption is not followed by the directory path.
                windowPreferences.lb_UserDirectory2.Content = langOptionsUDP[8, idx];

                // options multiplayer //

                windowPreferences.pChk_Rename.Content = langOptionsMultiplayer[0, idx];
                // The multiplayer page reads rows 0 to 14 of langOptionsMultiplayer in the same
                // order as the controls are listed here.
                windowPreferences.btn_MultiUpdate.Content = langOptionsMultiplayer[1, idx];
                windowPreferences.btn_MultiRename.Content = langOptionsMultiplayer[2, idx];
                windowPreferences.btn_MultiReset.Content = langOptionsMultiplayer[3, idx];
                windowPreferences.btn_MultiLoad.Content = langOptionsMultiplayer[4, idx];
                windowPreferences.btn_MultiSave.Content = langOptionsMultiplayer[5, idx];
                windowPreferences.lb_MultiNameFilter.Content = langOptionsMultiplayer[6, idx];
                windowPreferences.lb_MultiNameCreator.Content = langOptionsMultiplayer[7, idx];
                windowPreferences.lb_duplicateDrivers.Content = langOptionsMultiplayer[8, idx];
                windowPreferences.btn_MultiExample.Content = langOptionsMultiplayer[9, idx];
                windowPreferences.btn_MultiUploadCSV.Content = langOptionsMultiplayer[10, idx];
                windowPreferences.pChk_FetchAutomatic.Content = langOptionsMultiplayer[11, idx];
                windowPreferences.lb_OwnSessionId.Content = langOptionsMultiplayer[12, idx];
                windowPreferences.bt_SaveSessionId.Content = langOptionsMultiplayer[13, idx];
                windowPreferences.btn_MultiUpload.Content = langOptionsMultiplayer[14, idx];

                // options update //

                windowPreferences.lb_version.Content = langOptionsUpdate[0, idx] + " " + teamtelemetry_version;
                windowPreferences.lb_versionWeb.Content = langOptionsUpdate[1, idx] + " " + versionWeb;
                windowPreferences.btn_Update.Content = langOptionsUpdate[2, idx];

                // options inform // about

                windowPreferences.bt_donate.Content = langOptionsAbout[0, idx];
                windowPreferences.bt_bug.Content = langOptionsUpdate[1, idx];
                } // windowPreferences

                // tab window structure //
                if (windowTab != null)
                {

                // The tab headers of the tab window read rows 0 to 9 of
                // langOptionsTabWindowStructure in tab order. The check boxes on the preferences
                // tab-window page use langOptionsTabWindow rows 2 to 11 for the same tabs.
                windowTab.tb_strategy.Header = langOptionsTabWindowStructure[0, idx];
                windowTab.tb_Track.Header = langOptionsTabWindowStructure[1, idx];
                windowTab.tb_Best.Header = langOptionsTabWindowStructure[2, idx];
                windowTab.tb_Timing.Header = langOptionsTabWindowStructure[3, idx];
                windowTab.tb_vehicle.Header = langOptionsTabWindowStructure[4, idx];
                windowTab.tb_Rival.Header = langOptionsTabWindowStructure[5, idx];
                windowTab.tb_setup.Header = langOptionsTabWindowStructure[6, idx];
                windowTab.tb_career.Header = langOptionsTabWindowStructure[7, idx];
                windowTab.tab_Statistic.Header = langOptionsTabWindowStructure[8, idx];
                windowTab.tb_racePrep.Header = langOptionsTabWindowStructure[9, idx];

                // tab window race strategy //

                windowTab.gb_WeatherInfo.Header = langOptionsTabWindowRaceStrategy[0, idx];
                windowTab.gb_RainPrediction.Header = langOptionsTabWindowRaceStrategy[1, idx];
                windowTab.gb_Tyres.Header = langOptionsTabWindowRaceStrategy[2, idx];
                windowTab.gb_RadioMessages.Header = langOptionsTabWindowRaceStrategy[3, idx];
                windowTab.gb_SessionInfo.Header = langOptionsTabWindowRaceStrategy[4, idx];
                windowTab.lb_WeatherTimeCurrent.Content = langOptionsGameMechanics[5, idx];

                // tab window vehicle status //

                windowTab.lb_ERS.Content = langOptionsTabWindowVehicleStatus[0, idx];
                windowTab.lb_FuelMix.Content = langOptionsTabWindowVehicleStatus[1, idx];
                windowTab.lb_Pit.Content = langOptionsTabWindowVehicleStatus[2, idx];
                windowTab.lb_DRS.Content = langOptionsTabWindowVehicleStatus[3, idx];
                windowTab.lb_TrackStatus.Content = langOptionsTabWindowVehicleStatus[4, idx];
                // These three captions get ": " appended in code rather than in the table. A row
                // reading "Air" therefore shows "Air: ", and a row that already ends in a colon
                // would show two colons.
                windowTab.lb_WeatherVehicleStatus.Content = langOptionsTabWindowVehicleStatus[5, idx] + ": ";
                windowTab.lb_AirTemp.Content = langOptionsTabWindowVehicleStatus[7, idx] + ": ";
                windowTab.lb_TrackTemp.Content = langOptionsTabWindowVehicleStatus[8, idx] + ": ";
                // Rows 9 to 17 are the group-box headers of the vehicle tab, from vehicle status
                // through to fuel status.
                windowTab.gr_VehicleStatus.Header = langOptionsTabWindowVehicleStatus[9, idx];
                windowTab.gr_EngineWear.Header = langOptionsTabWindowVehicleStatus[10, idx];
                windowTab.gr_ERSStatus.Header = langOptionsTabWindowVehicleStatus[11, idx];
                windowTab.gr_KeyPerformance.Header = langOptionsTabWindowVehicleStatus[12, idx];
                windowTab.gr_DriverInfo.Header = langOptionsTabWindowVehicleStatus[13, idx];
                windowTab.gr_SessionBest.Header = langOptionsTabWindowVehicleStatus[14, idx];
                windowTab.gr_TyreWearTemp.Header = langOptionsTabWindowVehicleStatus[15, idx];
                windowTab.gr_TyreInfo.Header = langOptionsTabWindowVehicleStatus[16, idx];
                windowTab.gr_FuelStatus.Header = langOptionsTabWindowVehicleStatus[17, idx];
                // Damage captions come from rows 18 to 22. The vehicle-status window's damage
                // headers read the same five rows, so both windows always show identical damage
                // wording.
                windowTab.lb_SidepdDamageLabel.Content = langOptionsTabWindowVehicleStatus[18, idx];
                windowTab.lb_FloorDamageLabel.Content = langOptionsTabWindowVehicleStatus[19, idx];
                windowTab.lb_GearBoxLabel.Content = langOptionsTabWindowVehicleStatus[20, idx];
                windowTab.lb_EngineLabel.Content = langOptionsTabWindowVehicleStatus[21, idx];
                windowTab.lb_DiffuserDamageLabel.Content = langOptionsTabWindowVehicleStatus[22, idx];
                // Rows 23 to 28 name the power-unit parts whose wear is shown. Rows 24 and 25 also
                // caption the two ERS harvest labels a few lines down. In the vehicle-status
                // window these part names are prefixed with the engine-wear word taken from the
                // career table.
                windowTab.lb_ICEWear.Content = langOptionsTabWindowVehicleStatus[23, idx];
                windowTab.lb_MGUKWear.Content = langOptionsTabWindowVehicleStatus[24, idx];
                windowTab.lb_MGUHWear.Content = langOptionsTabWindowVehicleStatus[25, idx];
                windowTab.lb_ESWear.Content = langOptionsTabWindowVehicleStatus[26, idx];
                windowTab.lb_TCWear.Content = langOptionsTabWindowVehicleStatus[27, idx];
                windowTab.lb_CEWear.Content = langOptionsTabWindowVehicleStatus[28, idx];
                windowTab.lb_PowerICE.Content = langOptionsTabWindowVehicleStatus[29, idx];
                windowTab.lb_PowerMGUK.Content = langOptionsTabWindowVehicleStatus[30, idx];
                windowTab.lb_DistanceDriven.Content = langOptionsTabWindowVehicleStatus[31, idx];
                windowTab.lb_ERSMGUK.Content = langOptionsTabWindowVehicleStatus[24, idx];
                windowTab.lb_ERSMGUH.Content = langOptionsTabWindowVehicleStatus[25, idx];
                // Rows 32 and 33 give the ERS deployed and stored captions. In the vehicle-status
                // window the same two rows are prefixed with row 0 and a space.
                windowTab.lb_ERSD.Content = langOptionsTabWindowVehicleStatus[32, idx];
                windowTab.lb_ERSS.Content = langOptionsTabWindowVehicleStatus[33, idx];
                // The key-performance captions use rows 34 to 40. The first three are the per-lap
                // values and the last three are their variants for the 90 labels. Top speed sits
                // between them on row 37.
                windowTab.lb_FullLoad.Content = langOptionsTabWindowVehicleStatus[34, idx];
                windowTab.lb_Coasting.Content = langOptionsTabWindowVehicleStatus[35, idx];
                windowTab.lb_KPE_Steer.Content = langOptionsTabWindowVehicleStatus[36, idx];
                windowTab.lb_topSpeed.Content = langOptionsTabWindowVehicleStatus[37, idx];
                windowTab.lb_FullLoad90.Content = langOptionsTabWindowVehicleStatus[38, idx];
                windowTab.lb_Coasting90.Content = langOptionsTabWindowVehicleStatus[39, idx];
                windowTab.lb_KPISteer90.Content = langOptionsTabWindowVehicleStatus[40, idx];
                // Rows 41 to 48 caption the driver-info group, one row per label in listed order.
                windowTab.lb_DriverTeam.Content = langOptionsTabWindowVehicleStatus[41, idx];
                windowTab.lb_DriverRaceNumber.Content = langOptionsTabWindowVehicleStatus[42, idx];
                windowTab.lb_DriverAI.Content = langOptionsTabWindowVehicleStatus[43, idx];
                windowTab.lb_DriverStatus.Content = langOptionsTabWindowVehicleStatus[44, idx];
                windowTab.lb_DriverStops.Content = langOptionsTabWindowVehicleStatus[45, idx];
                windowTab.lb_DriverWarnings.Content = langOptionsTabWindowVehicleStatus[46, idx];
                windowTab.lb_DriverPenalty.Content = langOptionsTabWindowVehicleStatus[47, idx];
                windowTab.lb_DriverPublic.Content = langOptionsTabWindowVehicleStatus[48, idx];
                // Rows 49 to 56 cover the tyre temperature averages and the reset button, with one
                // row for each compound label.
                windowTab.lb_InnerTyreAvgTemp.Content = langOptionsTabWindowVehicleStatus[49, idx];
                windowTab.btn_TyreTempReset.Content = langOptionsTabWindowVehicleStatus[50, idx];
                windowTab.lb_Avrg_Soft.Content = langOptionsTabWindowVehicleStatus[51, idx];
                windowTab.lb_Avrg_Medium.Content = langOptionsTabWindowVehicleStatus[52, idx];
                windowTab.lb_Avrg_Hard.Content = langOptionsTabWindowVehicleStatus[53, idx];
                windowTab.lb_Avrg_Inter.Content = langOptionsTabWindowVehicleStatus[54, idx];
                windowTab.lb_Avrg_Wet.Content = langOptionsTabWindowVehicleStatus[55, idx];
                windowTab.lb_Avrg_SuperSoft.Content = langOptionsTabWindowVehicleStatus[56, idx];
                // The fuel and tyre-wear captions continue at rows 59 to 67, skipping rows 57 and
                // 58, so the row numbers here cannot be derived from the label's position.
                windowTab.lb_Fuel.Content = langOptionsTabWindowVehicleStatus[59, idx];
                windowTab.lb_ExtraFuel.Content = langOptionsTabWindowVehicleStatus[60, idx];
                windowTab.lb_FuelLastLap.Content = langOptionsTabWindowVehicleStatus[61, idx];
                windowTab.lb_FuelAvg.Content = langOptionsTabWindowVehicleStatus[62, idx];
                windowTab.lb_AvrgFuelConsTrack.Content = langOptionsTabWindowVehicleStatus[63, idx];
                windowTab.lb_TyreWearLastLap.Content = langOptionsTabWindowVehicleStatus[64, idx];
                windowTab.lb_TyreLapsToGo.Content = langOptionsTabWindowVehicleStatus[65, idx];
                // This caption puts "% " in front of row 66, so a row reading "threshold" shows as
                // "% threshold". The vehicle-status window builds its own threshold header the
                // same way.
                windowTab.lb_TyreWearInputThres.Content = "% " + langOptionsTabWindowVehicleStatus[66, idx];
                windowTab.lb_PitStopWindow.Content = langOptionsTabWindowVehicleStatus[67, idx];
                windowTab.lb_CurrentSetup.Content = langOptionsTabWindowVehicleStatus[71, idx];
                windowTab.lb_measSetupComment.Content = langOptionsTabWindowVehicleStatus[72, idx];
                // Rows 73 to 93 describe the setup values one by one. The rival setup comparison
                // and the vehicle-status window reuse these same rows instead of keeping their own
                // copies, so renaming a setup parameter needs only one table edit.
                windowTab.lb_SetupFrontWingAeroDesc.Content = langOptionsTabWindowVehicleStatus[73, idx];
                windowTab.lb_SetupRearWingAeroDesc.Content = langOptionsTabWindowVehicleStatus[74, idx];
                windowTab.lb_SetupDiffAdjOnThrottleDesc.Content = langOptionsTabWindowVehicleStatus[75, idx];
                windowTab.lb_SetupDiffAdjOffThrottleDesc.Content = langOptionsTabWindowVehicleStatus[76, idx];
                windowTab.lb_SetupFrontCamberDesc.Content = langOptionsTabWindowVehicleStatus[77, idx];
                windowTab.lb_SetupRearCamberDesc.Content = langOptionsTabWindowVehicleStatus[78, idx];
                windowTab.lb_SetupFrontToeDesc.Content = langOptionsTabWindowVehicleStatus[79, idx];
                windowTab.lb_SetupRearToeDesc.Content = langOptionsTabWindowVehicleStatus[80, idx];
                windowTab.lb_SetupFrontSuspDesc.Content = langOptionsTabWindowVehicleStatus[81, idx];
                windowTab.lb_SetupRearSuspDesc.Content = langOptionsTabWindowVehicleStatus[82, idx];
                windowTab.lb_SetupFrontRollDesc.Content = langOptionsTabWindowVehicleStatus[83, idx];
                windowTab.lb_SetupRearRollDesc.Content = langOptionsTabWindowVehicleStatus[84, idx];
                windowTab.lb_SetupFrontRideHeightDesc.Content = langOptionsTabWindowVehicleStatus[85, idx];
                windowTab.lb_SetupRearRideHeightDesc.Content = langOptionsTabWindowVehicleStatus[86, idx];
                windowTab.lb_SetupBrakePressureDesc.Content = langOptionsTabWindowVehicleStatus[87, idx];
                windowTab.lb_SetupBrakeBiasDesc.Content = langOptionsTabWindowVehicleStatus[88, idx];
                windowTab.lb_SetupFrontLeftTyrePressureDesc.Content = langOptionsTabWindowVehicleStatus[89, idx];
                windowTab.lb_SetupFrontRightTyrePressureDesc.Content = langOptionsTabWindowVehicleStatus[90, idx];
                windowTab.lb_SetupRearLeftTyrePressurDesc.Content = langOptionsTabWindowVehicleStatus[91, idx];
                windowTab.lb_SetupRearRightTyrePressureDesc.Content = langOptionsTabWindowVehicleStatus[92, idx];
                windowTab.lb_SetupFuelLoadDesc.Content = langOptionsTabWindowVehicleStatus[93, idx];
                windowTab.lb_SetupNameDesc.Content = langOptionsTabWindowVehicleStatus[94, idx];
                windowTab.lb_SetupCommentDesc.Content = langOptionsTabWindowVehicleStatus[95, idx];
                windowTab.btn_SetupExportDesc.Content = langOptionsTabWindowVehicleStatus[96, idx];
                // These two lines write Text, not Content. Each time the method runs, the setup
                // comment and name boxes are reset to the table's default text for the language,
                // which replaces whatever the boxes held before the call.
                windowTab.tb_setupComment.Text = langOptionsTabWindowVehicleStatus[97, idx];
                windowTab.tb_setupName.Text = langOptionsTabWindowVehicleStatus[98, idx];
                windowTab.lb_setupPath.Content = langOptionsTabWindowVehicleStatus[99, idx];
                // The measurement-loading area reads rows 100 to 114. Rows 102 and 104 are
                // adjacent here, so row 103 captions nothing in this block.
                windowTab.btn_LoadMeasurement.Content = langOptionsTabWindowVehicleStatus[100, idx];
                windowTab.lb_selection.Content = langOptionsTabWindowVehicleStatus[101, idx];
                windowTab.lb_trackName.Content = langOptionsTabWindowVehicleStatus[102, idx];
                windowTab.lb_weather.Content = langOptionsTabWindowVehicleStatus[104, idx];
                windowTab.LbAirtempTxt.Content = langOptionsTabWindowVehicleStatus[105, idx];
                windowTab.lb_tracktemp.Content = langOptionsTabWindowVehicleStatus[106, idx];
                windowTab.lb_car.Content = langOptionsTabWindowVehicleStatus[107, idx];
                windowTab.lb_tyre.Content = langOptionsTabWindowVehicleStatus[108, idx];
                windowTab.lb_date.Content = langOptionsTabWindowVehicleStatus[109, idx];
                windowTab.lb_lapTime.Content = langOptionsTabWindowVehicleStatus[110, idx];
                windowTab.lb_S1.Content = langOptionsTabWindowVehicleStatus[111, idx];
                windowTab.lb_S2.Content = langOptionsTabWindowVehicleStatus[112, idx];
                windowTab.lb_S3.Content = langOptionsTabWindowVehicleStatus[113, idx];
                windowTab.lb_topSpeedMeas.Content = langOptionsTabWindowVehicleStatus[114, idx];


                // Row 0 of langOptionsTabWindowMisc captions the track-length label here and in
                // the race-track window.
                windowTab.lb_trackLength.Content = langOptionsTabWindowMisc[0, idx];
                // This check stands on its own because the surrounding block only guarantees
                // windowTab exists. The race-track label is written here with idx and again in the
                // race-track block with pLanguage, and the later write is the one that remains.
                if (windowRaceTrack != null) windowRaceTrack.lb_trackLength.Content = langOptionsTabWindowMisc[0, idx];

                // dedicated windows structure //

                windowTab.grRivalInfo.Header = langOptionsTabWindowRival[0, idx];
                windowTab.grLapInfo.Header = langOptionsTabWindowRival[1, idx];
                windowTab.grRivalComp.Header = langOptionsTabWindowRival[2, idx];
                windowTab.grSetupCompare.Header = langOptionsTabWindowRival[3, idx];
                windowTab.grMiscInfo.Header = langOptionsTabWindowRival[4, idx];
                windowTab.lbDriverPosTxt.Content = langOptionsTabWindowRival[5, idx];
                windowTab.lbRivalVehicleSpeed.Content = langOptionsTabWindowRival[6, idx];
                windowTab.lbRivalERSStorage.Content = langOptionsTabWindowRival[7, idx];
                windowTab.lbRivalWarnings.Content = langOptionsTabWindowRival[8, idx];
                windowTab.lbRivalCornerWarnings.Content = langOptionsTabWindowRival[9, idx];
                windowTab.lbRivalPenaltyTime.Content = langOptionsTabWindowRival[11, idx];
                windowTab.lbRivalNumUnservedDriveThroughPens.Content = langOptionsTabWindowRival[12, idx];
                windowTab.lbRivalNumUnservedStopGoPens.Content = langOptionsTabWindowRival[13, idx];
                windowTab.lbRivalTelemetry.Content = langOptionsTabWindowRival[14, idx];
                windowTab.lbRivalOnlineName.Content = langOptionsTabWindowRival[15, idx];
                windowTab.lbRivalPlatform.Content = langOptionsTabWindowRival[16, idx];
                windowTab.lbRivalStatus.Content = langOptionsTabWindowRival[17, idx];
                windowTab.lbRivalFloorDamage.Content = langOptionsTabWindowRival[21, idx];
                windowTab.lbRivalDiffuserDamage.Content = langOptionsTabWindowRival[22, idx];
                windowTab.lbRivalSidepodDamage.Content = langOptionsTabWindowRival[23, idx];
                windowTab.lbRivalERSFault.Content = langOptionsTabWindowRival[24, idx];
                windowTab.lbRivalDRSFault.Content = langOptionsTabWindowRival[25, idx];
                windowTab.lbRivalCompName.Content = langOptionsTabWindowRival[27, idx];
                windowTab.lbPersonalCompName.Content = langOptionsTabWindowRival[28, idx];
                windowTab.lbBestLapTime.Content = langOptionsTabWindowRival[29, idx];
                windowTab.lbLast3Laptimes.Content = langOptionsTabWindowRival[30, idx];
                windowTab.lbLastKPIFL.Content = langOptionsTabWindowRival[31, idx];
                windowTab.lbLastKPICoast.Content = langOptionsTabWindowRival[32, idx];
                windowTab.lbLastKPISteer.Content = langOptionsTabWindowRival[33, idx];
                windowTab.lbRivalStops.Content = langOptionsTabWindowRival[34, idx];
                windowTab.lbRivalERS.Content = langOptionsTabWindowRival[35, idx];
                windowTab.lbRivalTopSpeed.Content = langOptionsTabWindowRival[36, idx];
                windowTab.lbRivalCurrentLap.Content = langOptionsTabWindowRival[37, idx];
                windowTab.lbRivalOvertakes.Content = langOptionsTabWindowRival[38, idx];
                windowTab.lbRivalFuel.Content = langOptionsTabWindowRival[39, idx];
                // Both rival fuel labels share row 39.
                windowTab.lbRivalGFuel.Content = langOptionsTabWindowRival[39, idx];
                windowTab.lbRivalSetup.Content = langOptionsTabWindowRival[40, idx];
                windowTab.lbPersonalSetup.Content = langOptionsTabWindowRival[41, idx];
                // From here the setup-compare labels switch back to
                // langOptionsTabWindowVehicleStatus rows 73 to 93. They therefore use the same
                // wording as the setup descriptions on the vehicle tab.
                windowTab.lbFrontWingAero.Content = langOptionsTabWindowVehicleStatus[73, idx];
                windowTab.lbRearWingAero.Content = langOptionsTabWindowVehicleStatus[74, idx];
                windowTab.lbBrakePressure.Content = langOptionsTabWindowVehicleStatus[87, idx];
                windowTab.lbFrontBrakeBias.Content = langOptionsTabWindowVehicleStatus[88, idx];
                windowTab.lbDiffAdjOnThrottle.Content = langOptionsTabWindowVehicleStatus[75, idx];
                windowTab.lbDiffAdjOffThrottle.Content = langOptionsTabWindowVehicleStatus[76, idx];
                windowTab.lbFrontCamber.Content = langOptionsTabWindowVehicleStatus[77, idx];
                windowTab.lbRearCamber.Content = langOptionsTabWindowVehicleStatus[78, idx];
                windowTab.lbFrontToe.Content = langOptionsTabWindowVehicleStatus[79, idx];
                windowTab.lbRearToe.Content = langOptionsTabWindowVehicleStatus[80, idx];
                windowTab.lbFrontSuspension.Content = langOptionsTabWindowVehicleStatus[81, idx];
                windowTab.lbRearSuspension.Content = langOptionsTabWindowVehicleStatus[82, idx];
                windowTab.lbFrontAntiRollBar.Content = langOptionsTabWindowVehicleStatus[83, idx];
                windowTab.lbRearAntiRollBar.Content = langOptionsTabWindowVehicleStatus[84, idx];
                windowTab.lbFrontRideHeight.Content = langOptionsTabWindowVehicleStatus[85, idx];
                windowTab.lbRearRideHeight.Content = langOptionsTabWindowVehicleStatus[86, idx];
                windowTab.lbFrontRideHeight.Content = langOptionsTabWindowVehicleStatus[85, idx];
                windowTab.lbRearRideHeight.Content = langOptionsTabWindowVehicleStatus[86, idx];
                windowTab.lbFrontRideHeight.Content = langOptionsTabWindowVehicleStatus[85, idx];
                windowTab.lbRearRideHeight.Content = langOptionsTabWindowVehicleStatus[86, idx];
                windowTab.lbFrontLeftTyrePressure.Content = langOptionsTabWindowVehicleStatus[89, idx];
                windowTab.lbFrontRightTyrePressure.Content = langOptionsTabWindowVehicleStatus[90, idx];
                windowTab.lbRearLeftTyrePressure.Content = langOptionsTabWindowVehicleStatus[91, idx];
                windowTab.lbRearRightTyrePressure.Content = langOptionsTabWindowVehicleStatus[92, idx];
                windowTab.lbFuelLoad.Content = langOptionsTabWindowVehicleStatus[93, idx];

                // tab window career //

                windowTab.grSessionInfo.Header = langOptionsTabWindowCareer[0, idx];
                windowTab.grSessionHistory.Header = langOptionsTabWindowCareer[1, idx];
                // Row 2 of the career table titles the engine-wear group. The vehicle-status
                // window also uses it as the prefix of each wear label, followed by a space and
                // the part name.
                windowTab.grEngineWear.Header = langOptionsTabWindowCareer[2, idx];
                windowTab.btnUpdate.Content = langOptionsTabWindowCareer[3, idx];
                windowTab.lb_seasonId.Content = langOptionsTabWindowCareer[4, idx];
                windowTab.lb_weekendId.Content = langOptionsTabWindowCareer[5, idx];
                windowTab.lb_sessionId.Content = langOptionsTabWindowCareer[6, idx];
                windowTab.lb_aiDiff.Content = langOptionsTabWindowCareer[7, idx];
                windowTab.lb_kmDriven.Content = langOptionsTabWindowCareer[8, idx];
                windowTab.lb_Pole.Content = langOptionsTabWindowCareer[9, idx];
                windowTab.lb_AvgQualPos.Content = langOptionsTabWindowCareer[10, idx];
                windowTab.lb_Q3Achieved.Content = langOptionsTabWindowCareer[11, idx];
                windowTab.lb_StartReaction.Content = langOptionsTabWindowCareer[12, idx];
                windowTab.lb_Wins.Content = langOptionsTabWindowCareer[13, idx];
                windowTab.lb_Podiums.Content = langOptionsTabWindowCareer[14, idx];
                windowTab.lb_AvgRacePos.Content = langOptionsTabWindowCareer[15, idx];
                windowTab.lb_BestResult.Content = langOptionsTabWindowCareer[16, idx];
                windowTab.lb_FastestLaps.Content = langOptionsTabWindowCareer[17, idx];
                windowTab.lb_Overtakes.Content = langOptionsTabWindowCareer[18, idx];
                windowTab.lb_Starts.Content = langOptionsTabWindowCareer[19, idx];
                windowTab.lb_DnF.Content = langOptionsTabWindowCareer[20, idx];
                windowTab.lb_Retirements.Content = langOptionsTabWindowCareer[21, idx];
                windowTab.lb_Disqualifications.Content = langOptionsTabWindowCareer[22, idx];
                windowTab.lb_PenSum.Content = langOptionsTabWindowCareer[23, idx];
                windowTab.lb_LeadershipDistance.Content = langOptionsTabWindowCareer[24, idx];
                windowTab.lb_LeadershipLaps.Content = langOptionsTabWindowCareer[25, idx];
                windowTab.lb_Points.Content = langOptionsTabWindowCareer[26, idx];
                windowTab.lb_LapsDriven.Content = langOptionsTabWindowCareer[27, idx];
                // The career history columns map to career rows with a fixed offset of 28: column
                // n takes row n + 28, so column 5 reads row 33 and column 19 reads row 47. All
                // twenty columns must exist; an index past the last column throws and stops the
                // method before the statistics and list-view captions are set.
                windowTab.LstCareerHistory.Columns[0].Header = langOptionsTabWindowCareer[28, idx];
                windowTab.LstCareerHistory.Columns[1].Header = langOptionsTabWindowCareer[29, idx];
                windowTab.LstCareerHistory.Columns[2].Header = langOptionsTabWindowCareer[30, idx];
                windowTab.LstCareerHistory.Columns[3].Header = langOptionsTabWindowCareer[31, idx];
                windowTab.LstCareerHistory.Columns[4].Header = langOptionsTabWindowCareer[32, idx];
                windowTab.LstCareerHistory.Columns[5].Header = langOptionsTabWindowCareer[33, idx];
                windowTab.LstCareerHistory.Columns[6].Header = langOptionsTabWindowCareer[34, idx];
                windowTab.LstCareerHistory.Columns[7].Header = langOptionsTabWindowCareer[35, idx];
                windowTab.LstCareerHistory.Columns[8].Header = langOptionsTabWindowCareer[36, idx];
                windowTab.LstCareerHistory.Columns[9].Header = langOptionsTabWindowCareer[37, idx];
                windowTab.LstCareerHistory.Columns[10].Header = langOptionsTabWindowCareer[38, idx];
                windowTab.LstCareerHistory.Columns[11].Header = langOptionsTabWindowCareer[39, idx];
                windowTab.LstCareerHistory.Columns[12].Header = langOptionsTabWindowCareer[40, idx];
                windowTab.LstCareerHistory.Columns[13].Header = langOptionsTabWindowCareer[41, idx];
                windowTab.LstCareerHistory.Columns[14].Header = langOptionsTabWindowCareer[42, idx];
                windowTab.LstCareerHistory.Columns[15].Header = langOptionsTabWindowCareer[43, idx];
                windowTab.LstCareerHistory.Columns[16].Header = langOptionsTabWindowCareer[44, idx];
                windowTab.LstCareerHistory.Columns[17].Header = langOptionsTabWindowCareer[45, idx];
                windowTab.LstCareerHistory.Columns[18].Header = langOptionsTabWindowCareer[46, idx];
                windowTab.LstCareerHistory.Columns[19].Header = langOptionsTabWindowCareer[47, idx];

                // tab window stats // 

                windowTab.grTopSpeedRank.Header = langOptionsTabWindowStatistics[0, idx];
                windowTab.lbStatSession.Content = langOptionsTabWindowStatistics[1, idx];
                windowTab.lbStatHistory.Content = langOptionsTabWindowStatistics[2, idx];
                windowTab.lbStatBestLapTime.Content = langOptionsTabWindowStatistics[3, idx];
                windowTab.lbStatBestS1.Content = langOptionsTabWindowStatistics[4, idx];
                windowTab.lbStatBestS2.Content = langOptionsTabWindowStatistics[5, idx];
                windowTab.lbStatBestS3.Content = langOptionsTabWindowStatistics[6, idx];
                // The session and history personal-best labels share row 7, so they always read
                // the same.
                windowTab.lbStatSessionPersonalBest.Content = langOptionsTabWindowStatistics[7, idx];
                windowTab.lbStatHistoryPersonalBest.Content = langOptionsTabWindowStatistics[7, idx];
                windowTab.lbHistoryFriendBest.Content = langOptionsTabWindowStatistics[8, idx]; ;

                // tab window list view //
                ((GridView)windowTab.lst_raceStatsTab.View).Columns[1].Header = langOptionsTabWindowMisc[5, idx];
                ((GridView)windowTab.lst_raceStatsTab.View).Columns[2].Header = langOptionsTabWindowMisc[6, idx];


                // new window structure 2025

                windowTab.gr_WeatherInfo.Header = langOptionsTabWindowRacePrep[0, idx];
                // The race-preparation group headers use rows 0 to 3 of
                // langOptionsTabWindowRacePrep.
                windowTab.gb_Weather2Info.Header = langOptionsTabWindowRacePrep[1, idx];
                windowTab.GbxRacePreparation.Header = langOptionsTabWindowRacePrep[2, idx];
                windowTab.grRaceStartControl.Header = langOptionsTabWindowRacePrep[3, idx];


                // The start-control labels jump to rows 14 to 20, so rows 4 to 13 caption nothing
                // in this block.
                windowTab.lbRacePrepReactionTime.Content = langOptionsTabWindowRacePrep[14, idx];
                windowTab.lbRaceControlRpmMin.Content = langOptionsTabWindowRacePrep[15, idx];
                windowTab.lbRaceControlRpmMax.Content = langOptionsTabWindowRacePrep[16, idx];
                windowTab.lbRaceControlThrottleMin.Content = langOptionsTabWindowRacePrep[17, idx];
                windowTab.lbRaceControlThrottleMax.Content = langOptionsTabWindowRacePrep[18, idx];
                windowTab.lbRaceControlEngineSpeed.Content = langOptionsTabWindowRacePrep[19, idx];
                windowTab.lbRaceControlThrottle.Content = langOptionsTabWindowRacePrep[20, idx];
                } // windowTab


                // window bestlaptimings //
                if (windowBestLapTimings != null)
                {

                // From this block on, the tables are indexed with the field pLanguage instead of
                // the idx argument. The best-lap, race-track and most vehicle-status captions
                // therefore show the column pLanguage holds when the call is made. They match the
                // rest only when idx equals pLanguage.
                windowBestLapTimings.LbSessionTimeLeft.Content = langOptionsTabWindowMisc[1, pLanguage];
                windowBestLapTimings.LbCarsOnTrack.Content = langOptionsTabWindowMisc[3, pLanguage];
                } // windowBestLapTimings


                // window racetrack //
                if (windowRaceTrack != null)
                {

                // The race-track window reads langOptionsRaceTrack rows 0 to 12. It also borrows
                // misc row 0 for track length and langOptions row 11 for its save button, the same
                // save caption as on the preferences page.
                windowRaceTrack.lb_trackLength.Content = langOptionsTabWindowMisc[0, pLanguage];
                windowRaceTrack.chk_pitStop.Content = langOptionsRaceTrack[0, pLanguage];
                windowRaceTrack.btn_saveSettings.Content = langOptions[11, pLanguage];
                windowRaceTrack.lbRotate.Content = langOptionsRaceTrack[1, pLanguage];
                windowRaceTrack.lbScale.Content = langOptionsRaceTrack[2, pLanguage];
                windowRaceTrack.lbAddInfo.Content = langOptionsRaceTrack[3, pLanguage];
                windowRaceTrack.rb_none.Content = langOptionsRaceTrack[4, pLanguage];
                windowRaceTrack.rb_pen.Content = langOptionsRaceTrack[5, pLanguage];
                windowRaceTrack.rb_speed.Content = langOptionsRaceTrack[6, pLanguage];
                windowRaceTrack.chk_TrackDesc.Content = langOptionsRaceTrack[7, pLanguage];
                // The qualifying and race sections each use row 9 and row 10 for their
                // personal-best and friend-best labels, so both sections always show the same pair
                // of captions.
                windowRaceTrack.lb_Qualifying.Content = langOptionsRaceTrack[8, pLanguage];
                windowRaceTrack.lb_PersonalBestQ.Content = langOptionsRaceTrack[9, pLanguage];
                windowRaceTrack.lb_FriendBestQ.Content = langOptionsRaceTrack[10, pLanguage] ;
                windowRaceTrack.lb_Race.Content = langOptionsRaceTrack[11, pLanguage];
                windowRaceTrack.lb_PersonalBestRace.Content = langOptionsRaceTrack[9, pLanguage];
                windowRaceTrack.lb_FriendBestRace.Content = langOptionsRaceTrack[10, pLanguage];
                windowRaceTrack.lbSekunden.Content = langOptionsRaceTrack[12, pLanguage];
                } // windowRaceTrack




                //-------------------------------
                // window vehicle status
                //-------------------------------

                if (windowVehicleStatus != null)
                {
                // The vehicle-status window reads three group titles from its own
                // langOptionsVehicleStatus rows 0 to 2. Most of its labels borrow rows from the
                // race-strategy, tab-window vehicle-status and career tables.
                windowVehicleStatus.grGeneral.Header = langOptionsVehicleStatus[0, pLanguage];
                windowVehicleStatus.grSetup.Header = langOptionsVehicleStatus[1, pLanguage];
                windowVehicleStatus.TbAnalysis.Header = langOptionsVehicleStatus[2, pLanguage];
                // The weather, air and track temperature labels take race-strategy rows 7 to 9,
                // and the top-speed label further down takes row 5 of the same table.
                windowVehicleStatus.LbWeather.Content = langOptionsTabWindowRaceStrategy[7, pLanguage];
                windowVehicleStatus.LbAirTemp.Content = langOptionsTabWindowRaceStrategy[8, pLanguage];
                windowVehicleStatus.LbTrackTemp.Content = langOptionsTabWindowRaceStrategy[9, pLanguage];
                windowVehicleStatus.LbFuel.Content = langOptionsTabWindowVehicleStatus[59, pLanguage];
                windowVehicleStatus.LbFuelLastLap.Content = langOptionsTabWindowVehicleStatus[61, pLanguage];
                windowVehicleStatus.LbErsmguk.Content = langOptionsTabWindowVehicleStatus[24, pLanguage];
                windowVehicleStatus.LbErsmguh.Content = langOptionsTabWindowVehicleStatus[25, pLanguage];
                // These captions join two rows with a space. With row 0 reading "ERS" and row 32
                // reading "deployed", LbErsd shows "ERS deployed". The wear labels below follow
                // the same pattern: career row 2, a space, then the part name from rows 23 to 28.
                windowVehicleStatus.LbErsd.Content = langOptionsTabWindowVehicleStatus[0, pLanguage] + " " + langOptionsTabWindowVehicleStatus[32, pLanguage];
                windowVehicleStatus.LbErss.Content = langOptionsTabWindowVehicleStatus[0, pLanguage] + " " + langOptionsTabWindowVehicleStatus[33, pLanguage];
                windowVehicleStatus.LbMguhWear.Content = langOptionsTabWindowCareer[2, pLanguage] + " " + langOptionsTabWindowVehicleStatus[25, pLanguage];
                windowVehicleStatus.LbEsWear.Content = langOptionsTabWindowCareer[2, pLanguage] + " " + langOptionsTabWindowVehicleStatus[26, pLanguage];
                windowVehicleStatus.LbCeWear.Content = langOptionsTabWindowCareer[2, pLanguage] + " " + langOptionsTabWindowVehicleStatus[28, pLanguage];
                windowVehicleStatus.LbIceWear.Content = langOptionsTabWindowCareer[2, pLanguage] + " " + langOptionsTabWindowVehicleStatus[23, pLanguage];
                windowVehicleStatus.LbMgukWear.Content = langOptionsTabWindowCareer[2, pLanguage] + " " + langOptionsTabWindowVehicleStatus[24, pLanguage];
                windowVehicleStatus.LbTcWear.Content = langOptionsTabWindowCareer[2, pLanguage] + " " + langOptionsTabWindowVehicleStatus[27, pLanguage];
                windowVehicleStatus.LbFuelLastLap.Content = langOptionsVehicleStatus[2, pLanguage];
                windowVehicleStatus.LbTyreWearLastLap.Content = langOptionsTabWindowVehicleStatus[64, pLanguage];
                // These two lines index with idx, while the rest of this block uses pLanguage.
                // Their column matches the surrounding labels only when the caller passed idx
                // equal to pLanguage.
                windowVehicleStatus.lbTyreWearThresholdHeader.Content = "% " + langOptionsTabWindowVehicleStatus[66, idx];
                windowVehicleStatus.LbTyreLapsToGo.Content = langOptionsTabWindowVehicleStatus[65, idx];
                // Rows 12 to 15 of langOptionsVehicleStatus caption the four tyre-corner averages
                // in the order front-left, front-right, rear-left, rear-right.
                windowVehicleStatus.LbFlAvg.Content = langOptionsVehicleStatus[12, pLanguage];
                windowVehicleStatus.LbFrAvg.Content = langOptionsVehicleStatus[13, pLanguage];
                windowVehicleStatus.LbRlAvg.Content = langOptionsVehicleStatus[14, pLanguage];
                windowVehicleStatus.LbRrAvg.Content = langOptionsVehicleStatus[15, pLanguage];
                windowVehicleStatus.LbTopSpeed.Content = langOptionsTabWindowRaceStrategy[5, pLanguage];
                windowVehicleStatus.LbFullLoad.Content = langOptionsTabWindowVehicleStatus[34, pLanguage];
                windowVehicleStatus.LbCoasting.Content = langOptionsTabWindowVehicleStatus[35, pLanguage];
                windowVehicleStatus.LbKpeSteer.Content = langOptionsTabWindowVehicleStatus[36, pLanguage];
                // The damage headers reuse rows 18 to 22, in the same mapping as the damage labels
                // on the tab window.
                windowVehicleStatus.lbSidepodDamageHeader.Content = langOptionsTabWindowVehicleStatus[18, pLanguage];
                windowVehicleStatus.lbFloorDamageHeader.Content = langOptionsTabWindowVehicleStatus[19, pLanguage];
                windowVehicleStatus.lbEngineDamageHeader.Content = langOptionsTabWindowVehicleStatus[21, pLanguage];
                windowVehicleStatus.lbGearBoxDamageHeader.Content = langOptionsTabWindowVehicleStatus[20, pLanguage];
                windowVehicleStatus.lbDiffuserDamageHeader.Content = langOptionsTabWindowVehicleStatus[22, pLanguage];
                // The setup labels reuse the tab-window setup description rows 73 to 92. This
                // window has no fuel-load caption from row 93; it has a ballast caption from
                // langOptionsVehicleStatus row 16 instead.
                windowVehicleStatus.LbSetupFrontWingAero.Content = langOptionsTabWindowVehicleStatus[73, pLanguage];
                windowVehicleStatus.LbSetupRearWingAero.Content = langOptionsTabWindowVehicleStatus[74, pLanguage];
                windowVehicleStatus.LbSetupDiffOnThrottle.Content = langOptionsTabWindowVehicleStatus[75, pLanguage];
                windowVehicleStatus.LbSetupDiffOffThrottle.Content = langOptionsTabWindowVehicleStatus[76, pLanguage];
                windowVehicleStatus.LbSetupFrontCamber.Content = langOptionsTabWindowVehicleStatus[77, pLanguage];
                windowVehicleStatus.LbSetupRearCamber.Content = langOptionsTabWindowVehicleStatus[78, pLanguage];
                windowVehicleStatus.LbSetupFrontToe.Content = langOptionsTabWindowVehicleStatus[79, pLanguage];
                windowVehicleStatus.LbSetupRearToe.Content = langOptionsTabWindowVehicleStatus[80, pLanguage];
                windowVehicleStatus.LbSetupFrontSusp.Content = langOptionsTabWindowVehicleStatus[81, pLanguage];
                windowVehicleStatus.LbSetupRearSusp.Content = langOptionsTabWindowVehicleStatus[82, pLanguage];
                windowVehicleStatus.LbSetupFrontRollBar.Content = langOptionsTabWindowVehicleStatus[83, pLanguage];
                windowVehicleStatus.LbSetupRearRollBar.Content = langOptionsTabWindowVehicleStatus[84, pLanguage];
                windowVehicleStatus.LbSetupFrontRideHeight.Content = langOptionsTabWindowVehicleStatus[85, pLanguage];
                windowVehicleStatus.LbSetupRearRideHeight.Content = langOptionsTabWindowVehicleStatus[86, pLanguage];
                windowVehicleStatus.LbSetupBrakePressure.Content = langOptionsTabWindowVehicleStatus[87, pLanguage];
                windowVehicleStatus.LbSetupFrontBrakeBias.Content = langOptionsTabWindowVehicleStatus[88, pLanguage];
                windowVehicleStatus.LbSetupFrontLeftTyrePressure.Content = langOptionsTabWindowVehicleStatus[89, pLanguage];
                windowVehicleStatus.LbSetupFrontRightTyrePressure.Content = langOptionsTabWindowVehicleStatus[90, pLanguage];
                windowVehicleStatus.LbSetupRearLeftTyrePressure.Content = langOptionsTabWindowVehicleStatus[91, pLanguage];
                windowVehicleStatus.LbSetupRearRightTyrePressure.Content = langOptionsTabWindowVehicleStatus[92, pLanguage];
                windowVehicleStatus.LbSetupBallast.Content = langOptionsVehicleStatus[16, pLanguage];
                windowVehicleStatus.btnSetupExport.Content = langOptionsTabWindowVehicleStatus[96, pLanguage];
                windowVehicleStatus.lbSetupName.Content = langOptionsTabWindowVehicleStatus[94, pLanguage];
                // As in the tab window, writing Text resets the setup name and comment boxes to
                // the defaults from rows 98 and 97 each time the method runs.
                windowVehicleStatus.TbSetupName.Text = langOptionsTabWindowVehicleStatus[98, pLanguage];
                windowVehicleStatus.lbSetupComment.Content = langOptionsTabWindowVehicleStatus[95, pLanguage];
                windowVehicleStatus.TbSetupComment.Text = langOptionsTabWindowVehicleStatus[97, pLanguage];
                // Row 17 of langOptionsVehicleStatus captions the setup-number label. It is the
                // highest row of that table read in this method.
                windowVehicleStatus.lbSetupNumber.Content = langOptionsVehicleStatus[17, pLanguage];
                } // windowVehicleStatus





            }
        }
}
