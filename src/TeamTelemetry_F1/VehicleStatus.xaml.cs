using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Vehicle status: engine wear, damage, tyre and setup captions (texts set by MainWindow.TranslationM)
    /// with the values of the tab window's vehicle-status and setup tabs (ShowValues).
    /// </summary>
    public partial class VehicleStatus : Window
    {
        private static readonly string[] SetupNames =
        {
            "FrontWingAero", "RearWingAero", "DiffOnThrottle", "DiffOffThrottle", "FrontCamber", "RearCamber", "FrontToe", "RearToe",
            "FrontSusp", "RearSusp", "FrontRollBar", "RearRollBar", "FrontRideHeight", "RearRideHeight", "BrakePressure", "FrontBrakeBias",
            "FrontLeftTyrePressure", "FrontRightTyrePressure", "RearLeftTyrePressure", "RearRightTyrePressure"
        };

        public VehicleStatus()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows what tab window <paramref name="t"/> shows: the labels MainWindow.TabWindowStatus
        /// fills on the vehicle-status tab (a label that carries its caption is copied, a bare value
        /// follows this window's caption) and the setup values of MainWindow.UpdateWindowTabSetup
        /// (lb_setup_X into LbSetupX, captions 73 to 92) and the player's ballast. ERS deployed, stored and
        /// harvested are set by TabWindowStatus itself; the setup number has no source.
        /// </summary>
        public void ShowValues(TabWindow t)
        {
            string[,] c = MainWindow.langOptionsTabWindowVehicleStatus;
            int l = MainWindow.pLanguage;
            LbWeather.Content = t.lb_WeatherVehicleStatus.Content;
            LbAirTemp.Content = t.lb_AirTemp.Content;
            LbTrackTemp.Content = t.lb_TrackTemp.Content;
            LbFuel.Content = t.lb_Fuel.Content;
            LbFuelLastLap.Content = t.lb_FuelLastLap.Content;
            LbTopSpeed.Content = t.lb_topSpeed.Content;
            LbFullLoad.Content = t.lb_FullLoad.Content;
            LbCoasting.Content = t.lb_Coasting.Content;
            LbKpeSteer.Content = t.lb_KPE_Steer.Content;
            LbIceWear.Content = t.lb_ICEWear.Content;
            LbMgukWear.Content = t.lb_MGUKWear.Content;
            LbMguhWear.Content = t.lb_MGUHWear.Content;
            LbEsWear.Content = t.lb_ESWear.Content;
            LbTcWear.Content = t.lb_TCWear.Content;
            LbCeWear.Content = t.lb_CEWear.Content;
            lbSidepodDamageHeader.Content = c[18, l] + ": " + t.lb_SidepodDamage.Content;
            lbFloorDamageHeader.Content = c[19, l] + ": " + t.lb_FloorDamage.Content;
            lbGearBoxDamageHeader.Content = c[20, l] + ": " + t.lb_GB_Damage.Content;
            lbEngineDamageHeader.Content = c[21, l] + ": " + t.lb_ICE_Damage.Content;
            lbDiffuserDamageHeader.Content = c[22, l] + ": " + t.lb_DiffuserDamage.Content;
            lbTyreWearThresholdHeader.Content = t.tb_TyreWearThresTabWindow.Text + " % " + c[66, l];
            LbFlAvg.Content = MainWindow.langOptionsVehicleStatus[12, l] + ": " + t.lb_FLAvg.Content;
            LbFrAvg.Content = MainWindow.langOptionsVehicleStatus[13, l] + ": " + t.lb_FRAvg.Content;
            LbRlAvg.Content = MainWindow.langOptionsVehicleStatus[14, l] + ": " + t.lb_RLAvg.Content;
            LbRrAvg.Content = MainWindow.langOptionsVehicleStatus[15, l] + ": " + t.lb_RRAvg.Content;
            LbTyreWearLastLap.Content = t.lb_TyreWearLastLap.Content;
            LbTyreLapsToGo.Content = t.lb_TyreLapsToGo.Content;
            for (int i = 0; i < SetupNames.Length; i++)
                ((Label)FindName("LbSetup" + SetupNames[i])).Content = c[73 + i, l] + ": " + ((Label)t.FindName("lb_setup_" + SetupNames[i])).Content;
            LbSetupBallast.Content = MainWindow.langOptionsVehicleStatus[16, l] + ": " + MainWindow.m_car_data5[MainWindow.m_playerCarIndex].m_ballast;
        }

        /// <summary>
        /// The tab window's setup export (TabWindow.SetUpExportCSV, its btn_SetupExportDesc) with
        /// this window's setup name and comment, written into the tab's boxes first.
        /// </summary>
        private void BtnSetupExport_Click(object sender, RoutedEventArgs e)
        {
            TabWindow tab = MainWindow.windowTab;
            if (tab == null)
                return;
            tab.tb_setupName.Text = TbSetupName.Text;
            tab.tb_setupComment.Text = TbSetupComment.Text;
            tab.btn_SetupExportDesc.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
        }

        /// <summary>
        /// MainWindow keeps one instance of this window for the whole run, so closing only hides it
        /// and the next Show() brings the same window back.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
            MainWindow.pVehicleStatus = false; // no refresh while hidden
        }
    }
}
