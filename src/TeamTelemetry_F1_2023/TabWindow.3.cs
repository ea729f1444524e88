namespace TeamTelemetry_F1_2023;

public partial class TabWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
{
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.9.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
    {
        switch (connectionId)
        {
            case 1:
                ((TeamTelemetry_F1_2023.TabWindow)(target)).Closed += new System.EventHandler(this.Window_Closed);
                ((TeamTelemetry_F1_2023.TabWindow)(target)).Closing += new System.ComponentModel.CancelEventHandler(this.Window_Closing);
                ((TeamTelemetry_F1_2023.TabWindow)(target)).Loaded += new System.Windows.RoutedEventHandler(this.Window_Loaded);
                ((TeamTelemetry_F1_2023.TabWindow)(target)).PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.Window_PreviewKeyDown);
                return;
            case 4:
                this.tab_info = ((System.Windows.Controls.TabControl)(target));
                
                #line 100 "..\..\..\TabWindow.xaml"
                this.tab_info.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.tab_info_SelectionChanged);
                
                #line default
                #line hidden
                return;
            case 5:
                this.tb_strategy = ((System.Windows.Controls.TabItem)(target));
                
                #line 101 "..\..\..\TabWindow.xaml"
                this.tb_strategy.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.tab_Strategy_PreviewMouseDown);
                
                #line default
                #line hidden
                return;
            case 6:
                this.gb_WeatherInfo = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 7:
                this.lb_WeatherTimeCurrent = ((System.Windows.Controls.Label)(target));
                return;
            case 8:
                this.lb_WeatherTime1 = ((System.Windows.Controls.Label)(target));
                return;
            case 9:
                this.lb_WeatherTime2 = ((System.Windows.Controls.Label)(target));
                return;
            case 10:
                this.lb_WeatherTime3 = ((System.Windows.Controls.Label)(target));
                return;
            case 11:
                this.lb_WeatherTime4 = ((System.Windows.Controls.Label)(target));
                return;
            case 12:
                this.lb_WeatherTime5 = ((System.Windows.Controls.Label)(target));
                return;
            case 13:
                this.lb_WeatherTime6 = ((System.Windows.Controls.Label)(target));
                return;
            case 14:
                this.lb_WeatherTime7 = ((System.Windows.Controls.Label)(target));
                return;
            case 15:
                this.iconWeather0 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 16:
                this.iconWeather1 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 17:
                this.iconWeather2 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 18:
                this.iconWeather3 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 19:
                this.iconWeather4 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 20:
                this.iconWeather5 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 21:
                this.iconWeather6 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 22:
                this.iconWeather7 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 23:
                this.lb_WeatherAcc0 = ((System.Windows.Controls.Label)(target));
                return;
            case 24:
                this.lb_WeatherAcc1 = ((System.Windows.Controls.Label)(target));
                return;
            case 25:
                this.lb_WeatherAcc2 = ((System.Windows.Controls.Label)(target));
                return;
            case 26:
                this.lb_WeatherAcc3 = ((System.Windows.Controls.Label)(target));
                return;
            case 27:
                this.lb_WeatherAcc4 = ((System.Windows.Controls.Label)(target));
                return;
            case 28:
                this.lb_WeatherAcc5 = ((System.Windows.Controls.Label)(target));
                return;
            case 29:
                this.lb_WeatherAcc6 = ((System.Windows.Controls.Label)(target));
                return;
            case 30:
                this.lb_WeatherAcc7 = ((System.Windows.Controls.Label)(target));
                return;
            case 31:
                this.lb_temp0 = ((System.Windows.Controls.Label)(target));
                return;
            case 32:
                this.lb_temp1 = ((System.Windows.Controls.Label)(target));
                return;
            case 33:
                this.lb_temp2 = ((System.Windows.Controls.Label)(target));
                return;
            case 34:
                this.lb_temp3 = ((System.Windows.Controls.Label)(target));
                return;
            case 35:
                this.lb_temp4 = ((System.Windows.Controls.Label)(target));
                return;
            case 36:
                this.lb_temp5 = ((System.Windows.Controls.Label)(target));
                return;
            case 37:
                this.lb_temp6 = ((System.Windows.Controls.Label)(target));
                return;
            case 38:
                this.lb_temp7 = ((System.Windows.Controls.Label)(target));
                return;
            case 39:
                this.lb_WeatherSession = ((System.Windows.Controls.Label)(target));
                return;
            case 40:
                this.iconWeather8 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 41:
                this.iconWeather9 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 42:
                this.iconWeather10 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 43:
                this.lb_WeatherSession2 = ((System.Windows.Controls.Label)(target));
                return;
            case 44:
                this.iconWeather11 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 45:
                this.iconWeather12 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 46:
                this.iconWeather13 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 47:
                this.lb_WeatherSession3 = ((System.Windows.Controls.Label)(target));
                return;
            case 48:
                this.iconWeather14 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 49:
                this.iconWeather15 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 50:
                this.iconWeather16 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 51:
                this.lb_WeatherSession4 = ((System.Windows.Controls.Label)(target));
                return;
            case 52:
                this.iconWeather17 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 53:
                this.iconWeather18 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 54:
                this.iconWeather19 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 55:
                this.LbWeatherSessionRace = ((System.Windows.Controls.Label)(target));
                return;
            case 56:
                this.iconWeather20 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 57:
                this.iconWeather21 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 58:
                this.iconWeather22 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 59:
                this.iconWeather23 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 60:
                this.iconWeather24 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 61:
                this.iconWeather25 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 62:
                this.iconWeather26 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 63:
                this.iconWeather27 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 64:
                this.iconWeather28 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 65:
                this.gb_RainPrediction = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 66:
                this.myRainPreditionInfo1 = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 67:
                this.RightYAxis = ((LiveCharts.Wpf.Axis)(target));
                return;
            case 68:
                this.LeftYAxis = ((LiveCharts.Wpf.Axis)(target));
                return;
            case 69:
                this.gb_Tyres = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 70:
                this.myTyreGrid = ((System.Windows.Controls.Grid)(target));
                return;
            case 71:
                this.gb_RadioMessages = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 72:
                this.lb_radioMsg = ((System.Windows.Controls.ListBox)(target));
                return;
            case 73:
                ((System.Windows.Controls.Primitives.ToggleButton)(target)).Unchecked += new System.Windows.RoutedEventHandler(this.WarningsCheckBox_Unchecked);
                ((System.Windows.Controls.Primitives.ToggleButton)(target)).Checked += new System.Windows.RoutedEventHandler(this.WarningsCheckBox_Checked);
                return;
            case 74:
                this.gb_SessionInfo = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 75:
                this.lb_Tab0Info1 = ((System.Windows.Controls.Label)(target));
                return;
            case 76:
                this.lb_Tab0Info2 = ((System.Windows.Controls.Label)(target));
                return;
            case 77:
                this.lb_Tab0Info3 = ((System.Windows.Controls.Label)(target));
                return;
            case 78:
                this.lb_Tab0Info4 = ((System.Windows.Controls.Label)(target));
                return;
            case 79:
                this.lb_Tab0Info5 = ((System.Windows.Controls.Label)(target));
                return;
            case 80:
                this.lb_Tab0Info6 = ((System.Windows.Controls.Label)(target));
                return;
            case 81:
                this.lb_Tab0Info7 = ((System.Windows.Controls.Label)(target));
                return;
            case 82:
                this.lb_Tab0Info8 = ((System.Windows.Controls.Label)(target));
                return;
            case 83:
                this.lb_Tab0Info9 = ((System.Windows.Controls.Label)(target));
                return;
            case 84:
                this.tb_Track = ((System.Windows.Controls.TabItem)(target));
                
                #line 477 "..\..\..\TabWindow.xaml"
                this.tb_Track.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.tb_Track_PreviewMouseDown);
                
                #line default
                #line hidden
                return;
            case 85:
                this.myCanvasRaceTrack = ((System.Windows.Controls.Canvas)(target));
                return;
            case 86:
                this.myPolyline = ((System.Windows.Shapes.Polyline)(target));
                return;
            case 87:
                this.cmbTrackMapRivalPitStop = ((System.Windows.Controls.CheckBox)(target));
                
                #line 494 "..\..\..\TabWindow.xaml"
                this.cmbTrackMapRivalPitStop.Unchecked += new System.Windows.RoutedEventHandler(this.RivalPitstopSimulation_Unchecked);
                
                #line default
                #line hidden
                
                #line 494 "..\..\..\TabWindow.xaml"
                this.cmbTrackMapRivalPitStop.Checked += new System.Windows.RoutedEventHandler(this.RivalPitstopSimulation_Checked);
                
                #line default
                #line hidden
                return;
            case 88:
                this.tb_pitStopDur = ((System.Windows.Controls.TextBox)(target));
                
                #line 498 "..\..\..\TabWindow.xaml"
                this.tb_pitStopDur.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);
                
                #line default
                #line hidden
                
                #line 498 "..\..\..\TabWindow.xaml"
                this.tb_pitStopDur.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pitStopDur_TextChanged);
                
                #line default
                #line hidden
                return;
            case 89:
                this.chk_pitStop = ((System.Windows.Controls.CheckBox)(target));
                
                #line 499 "..\..\..\TabWindow.xaml"
                this.chk_pitStop.Checked += new System.Windows.RoutedEventHandler(this.chk_pitStop_Checked);
                
                #line default
                #line hidden
                
                #line 499 "..\..\..\TabWindow.xaml"
                this.chk_pitStop.Unchecked += new System.Windows.RoutedEventHandler(this.chk_pitStop_Unchecked);
                
                #line default
                #line hidden
                return;
            case 90:
                this.lbSekunden = ((System.Windows.Controls.Label)(target));
                return;
            case 91:
                this.myCanvasRaceTrackPosition = ((System.Windows.Controls.Canvas)(target));
                return;
            case 92:
                this.myPolyline2 = ((System.Windows.Shapes.Polyline)(target));
                return;
            case 93:
                this.lb_trackLength = ((System.Windows.Controls.Label)(target));
                return;
            case 94:
                this.tb_Best = ((System.Windows.Controls.TabItem)(target));
                
                #line 509 "..\..\..\TabWindow.xaml"
                this.tb_Best.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.tb_Best_PreviewMouseDown);
                
                #line default
                #line hidden
                return;
            case 95:
                this.lst_BestLapTimings = ((System.Windows.Controls.ListView)(target));
                return;
            case 96:
                this.lb_m_session_time_left = ((System.Windows.Controls.Label)(target));
                return;
            case 97:
                this.lb_theoBestTime = ((System.Windows.Controls.Label)(target));
                return;
            case 98:
                this.lb_carsOnTrack = ((System.Windows.Controls.Label)(target));
                return;
            case 99:
                this.tb_Timing = ((System.Windows.Controls.TabItem)(target));
                
                #line 522 "..\..\..\TabWindow.xaml"
                this.tb_Timing.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.tb_Timing_PreviewMouseDown);
                
                #line default
                #line hidden
                return;
            case 100:
                this.lb_m_session_time_left2 = ((System.Windows.Controls.Label)(target));
                return;
            case 101:
                this.lb_carsOnTrack2 = ((System.Windows.Controls.Label)(target));
                return;
            case 102:
                this.lstNames_temp = ((System.Windows.Controls.ListView)(target));
                
                #line 523 "..\..\..\TabWindow.xaml"
                this.lstNames_temp.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.lvGapHeader_Click));
                
                #line default
                #line hidden
                return;
            case 103:
                this.tb_vehicle = ((System.Windows.Controls.TabItem)(target));
                
                #line 528 "..\..\..\TabWindow.xaml"
                this.tb_vehicle.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.tb_status_PreviewMouseDown);
                
                #line default
                #line hidden
                return;
            case 104:
                this.rec_ERS = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 105:
                this.lb_ERS = ((System.Windows.Controls.Label)(target));
                return;
            case 106:
                this.rec_FuelMix = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 107:
                this.lb_FuelMix = ((System.Windows.Controls.Label)(target));
                return;
            case 108:
                this.rec_Pit = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 109:
                this.lb_Pit = ((System.Windows.Controls.Label)(target));
                return;
            case 110:
                this.rec_DRS = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 111:
                this.lb_DRS = ((System.Windows.Controls.Label)(target));
                return;
            case 112:
                this.rec_TrackStatus = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 113:
                this.lb_TrackStatus = ((System.Windows.Controls.Label)(target));
                return;
            case 114:
                this.lb_deltaSC = ((System.Windows.Controls.Label)(target));
                return;
            case 115:
                this.gr_VehicleStatus = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 116:
                this.myChartEnginePower = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 117:
                this.myChartEngineTemp = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 118:
                this.rec_FLW_Damage = ((System.Windows.Shapes.Polygon)(target));
                return;
            case 119:
                this.lb_FLW_Damage = ((System.Windows.Controls.Label)(target));
                return;
            case 120:
                this.rec_FRW_Damage = ((System.Windows.Shapes.Polygon)(target));
                return;
            case 121:
                this.lb_FRW_Damage = ((System.Windows.Controls.Label)(target));
                return;
            case 122:
                this.rec_FL_Brake = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 123:
                this.rec_FL_TyreWear = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 124:
                this.lb_FL_tyreWear = ((System.Windows.Controls.Label)(target));
                return;
            case 125:
                this.lb_FL_tyreBlist = ((System.Windows.Controls.Label)(target));
                return;
            case 126:
                this.ic_FL_tyreDamage = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 127:
                this.ic_FL_tempInner = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 128:
                this.ic_FL_tempOuter = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 129:
                this.ic_FL_tempBrake = ((MahApps.Metro.IconPacks.PackIconMaterial)(target));
                return;
            case 130:
                this.lb_FL_tempInner = ((System.Windows.Controls.Label)(target));
                return;
            case 131:
                this.lb_FL_tempOuter = ((System.Windows.Controls.Label)(target));
                return;
            case 132:
                this.lb_FL_tempBrake = ((System.Windows.Controls.Label)(target));
                return;
            case 133:
                this.lb_FL_pressure = ((System.Windows.Controls.Label)(target));
                return;
            case 134:
                this.lb_FR_pressure = ((System.Windows.Controls.Label)(target));
                return;
            case 135:
                this.lb_RL_pressure = ((System.Windows.Controls.Label)(target));
                return;
            case 136:
                this.lb_RR_pressure = ((System.Windows.Controls.Label)(target));
                return;
            case 137:
                this.rec_FR_Brake = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 138:
                this.rec_FR_TyreWear = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 139:
                this.ic_FR_tyreDamage = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 140:
                this.lb_FR_tyreWear = ((System.Windows.Controls.Label)(target));
                return;
            case 141:
                this.lb_FR_tyreBlist = ((System.Windows.Controls.Label)(target));
                return;
            case 142:
                this.ic_FR_tempInner = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 143:
                this.ic_FR_tempOuter = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 144:
                this.ic_FR_tempBrake = ((MahApps.Metro.IconPacks.PackIconMaterial)(target));
                return;
            case 145:
                this.lb_FR_tempInner = ((System.Windows.Controls.Label)(target));
                return;
            case 146:
                this.lb_FR_tempOuter = ((System.Windows.Controls.Label)(target));
                return;
            case 147:
                this.lb_FR_tempBrake = ((System.Windows.Controls.Label)(target));
                return;
            case 148:
                this.rec_RL_Brake = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 149:
                this.rec_RL_TyreWear = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 150:
                this.lb_RL_tyreWear = ((System.Windows.Controls.Label)(target));
                return;
            case 151:
                this.lb_RL_tyreBlist = ((System.Windows.Controls.Label)(target));
                return;
            case 152:
                this.ic_RL_tyreDamage = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 153:
                this.ic_RL_tempInner = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 154:
                this.ic_RL_tempOuter = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 155:
                this.ic_RL_tempBrake = ((MahApps.Metro.IconPacks.PackIconMaterial)(target));
                return;
            case 156:
                this.lb_RL_tempInner = ((System.Windows.Controls.Label)(target));
                return;
            case 157:
                this.lb_RL_tempOuter = ((System.Windows.Controls.Label)(target));
                return;
            case 158:
                this.lb_RL_tempBrake = ((System.Windows.Controls.Label)(target));
                return;
            case 159:
                this.rec_RR_Brake = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 160:
                this.rec_RR_TyreWear = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 161:
                this.lb_RR_tyreWear = ((System.Windows.Controls.Label)(target));
                return;
            case 162:
                this.lb_RR_tyreBlist = ((System.Windows.Controls.Label)(target));
                return;
            case 163:
                this.ic_RR_tyreDamage = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 164:
                this.ic_RR_tempInner = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 165:
                this.ic_RR_tempOuter = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 166:
                this.ic_RR_tempBrake = ((MahApps.Metro.IconPacks.PackIconMaterial)(target));
                return;
            case 167:
                this.lb_RR_tempInner = ((System.Windows.Controls.Label)(target));
                return;
            case 168:
                this.lb_RR_tempOuter = ((System.Windows.Controls.Label)(target));
                return;
            case 169:
                this.lb_RR_tempBrake = ((System.Windows.Controls.Label)(target));
                return;
            case 170:
                this.rec_RW_Damage = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 171:
                this.lb_RW_Damage = ((System.Windows.Controls.Label)(target));
                return;
            case 172:
                this.rec_ICE_Damage = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 173:
                this.rec_Gearbox_Damage = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 174:
                this.lb_GearBoxLabel = ((System.Windows.Controls.Label)(target));
                return;
            case 175:
                this.lb_FloorDamageLabel = ((System.Windows.Controls.Label)(target));
                return;
            case 176:
                this.lb_FloorDamage = ((System.Windows.Controls.Label)(target));
                return;
            case 177:
                this.lb_DiffuserDamageLabel = ((System.Windows.Controls.Label)(target));
                return;
            case 178:
                this.lb_DiffuserDamage = ((System.Windows.Controls.Label)(target));
                return;
            case 179:
                this.lb_SidepdDamageLabel = ((System.Windows.Controls.Label)(target));
                return;
            case 180:
                this.lb_SidepodDamage = ((System.Windows.Controls.Label)(target));
                return;
            case 181:
                this.lb_EngineLabel = ((System.Windows.Controls.Label)(target));
                return;
            case 182:
                this.lb_ICE_Damage = ((System.Windows.Controls.Label)(target));
                return;
            case 183:
                this.lb_GB_Damage = ((System.Windows.Controls.Label)(target));
                return;
            case 184:
                this.lb_EngineTemp = ((System.Windows.Controls.Label)(target));
                return;
            case 185:
                this.lb_Track = ((System.Windows.Controls.Label)(target));
                return;
            case 186:
                this.lb_WeatherVehicleStatus = ((System.Windows.Controls.Label)(target));
                return;
            case 187:
                this.lb_AirTemp = ((System.Windows.Controls.Label)(target));
                return;
            case 188:
                this.ic_AirDir = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 189:
                this.lb_TrackTemp = ((System.Windows.Controls.Label)(target));
                return;
            case 190:
                this.ic_TrackDir = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 191:
                this.gr_FuelStatus = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 192:
                this.lb_Fuel = ((System.Windows.Controls.Label)(target));
                return;
            case 193:
                this.lb_ExtraFuel = ((System.Windows.Controls.Label)(target));
                return;
            case 194:
                this.lb_FuelLastLap = ((System.Windows.Controls.Label)(target));
                return;
            case 195:
                this.lb_FuelAvg = ((System.Windows.Controls.Label)(target));
                return;
            case 196:
                this.lb_AvrgFuelConsTrack = ((System.Windows.Controls.Label)(target));
                return;
            case 197:
                this.lb_TyreWearLastLap = ((System.Windows.Controls.Label)(target));
                return;
            case 198:
                this.lb_TyreLapsToGo = ((System.Windows.Controls.Label)(target));
                return;
            case 199:
                this.lb_TyreWear = ((System.Windows.Controls.Label)(target));
                return;
            case 200:
                this.tb_TyreWearThresTabWindow = ((System.Windows.Controls.TextBox)(target));
                
                #line 797 "..\..\..\TabWindow.xaml"
                this.tb_TyreWearThresTabWindow.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);
                
                #line default
                #line hidden
                
                #line 797 "..\..\..\TabWindow.xaml"
                this.tb_TyreWearThresTabWindow.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_TyreWearThresTabWindow_TextChanged);
                
                #line default
                #line hidden
                return;
            case 201:
                this.tb_TyreLapThresTabWindow = ((System.Windows.Controls.TextBox)(target));
                
                #line 800 "..\..\..\TabWindow.xaml"
                this.tb_TyreLapThresTabWindow.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);
                
                #line default
                #line hidden
                
                #line 800 "..\..\..\TabWindow.xaml"
                this.tb_TyreLapThresTabWindow.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_TyreLapThresTabWindow_TextChanged);
                
                #line default
                #line hidden
                return;
            case 202:
                this.lb_TyreWearInputThres = ((System.Windows.Controls.Label)(target));
                return;
            case 203:
                this.lb_TyreLapInputThres = ((System.Windows.Controls.Label)(target));
                return;
            case 204:
                this.lb_PitStopWindow = ((System.Windows.Controls.Label)(target));
                return;
            case 205:
                this.gr_EngineWear = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 206:
                this.lb_ICEWear = ((System.Windows.Controls.Label)(target));
                return;
            case 207:
                this.rec_lb_ICEWear = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 208:
                this.lb_MGUKWear = ((System.Windows.Controls.Label)(target));
                return;
            case 209:
                this.rec_lb_MGUKWear = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 210:
                this.lb_MGUHWear = ((System.Windows.Controls.Label)(target));
                return;
            case 211:
                this.rec_lb_MGUHWear = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 212:
                this.lb_ESWear = ((System.Windows.Controls.Label)(target));
                return;
            case 213:
                this.rec_lb_ESWear = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 214:
                this.lb_TCWear = ((System.Windows.Controls.Label)(target));
                return;
            case 215:
                this.rec_lb_TCWear = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 216:
                this.lb_CEWear = ((System.Windows.Controls.Label)(target));
                return;
            case 217:
                this.rec_lb_CEWear = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 218:
                this.lb_GbxWear = ((System.Windows.Controls.Label)(target));
                return;
            case 219:
                this.rec_lb_GbxWear = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 220:
                this.lb_PowerICE = ((System.Windows.Controls.Label)(target));
                return;
            case 221:
                this.lb_PowerMGUK = ((System.Windows.Controls.Label)(target));
                return;
            case 222:
                this.lb_DistanceDriven = ((System.Windows.Controls.Label)(target));
                return;
            case 223:
                this.gr_ERSStatus = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 224:
                this.lb_ERSMGUK = ((System.Windows.Controls.Label)(target));
                return;
            case 225:
                this.lb_ERSMGUH = ((System.Windows.Controls.Label)(target));
                return;
            case 226:
                this.lb_ERSD = ((System.Windows.Controls.Label)(target));
                return;
            case 227:
                this.lb_ERSS = ((System.Windows.Controls.Label)(target));
                return;
            case 228:
                this.rec_lb_ERSNotUsed = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 229:
                this.rec_lb_ERSUse = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 230:
                this.gr_SessionBest = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 231:
                this.lb_P1 = ((System.Windows.Controls.Label)(target));
                return;
            case 232:
                this.lb_P2 = ((System.Windows.Controls.Label)(target));
                return;
            case 233:
                this.lb_P3 = ((System.Windows.Controls.Label)(target));
                return;
            case 234:
                this.lb_Race = ((System.Windows.Controls.Label)(target));
                return;
            case 235:
                this.lb_Q1 = ((System.Windows.Controls.Label)(target));
                return;
            case 236:
                this.lb_Q2 = ((System.Windows.Controls.Label)(target));
                return;
            case 237:
                this.lb_Q3 = ((System.Windows.Controls.Label)(target));
                return;
            case 238:
                this.lb_Race2 = ((System.Windows.Controls.Label)(target));
                return;
            case 239:
                this.img_BestTimeTyreP1 = ((System.Windows.Controls.Image)(target));
                return;
            case 240:
                this.img_BestTimeTyreP2 = ((System.Windows.Controls.Image)(target));
                return;
            case 241:
                this.img_BestTimeTyreP3 = ((System.Windows.Controls.Image)(target));
                return;
            case 242:
                this.img_BestTimeTyreR = ((System.Windows.Controls.Image)(target));
                return;
            case 243:
                this.img_BestTimeTyreQ1 = ((System.Windows.Controls.Image)(target));
                return;
            case 244:
                this.img_BestTimeTyreQ2 = ((System.Windows.Controls.Image)(target));
                return;
            case 245:
                this.img_BestTimeTyreQ3 = ((System.Windows.Controls.Image)(target));
                return;
            case 246:
                this.img_BestTimeTyreR2 = ((System.Windows.Controls.Image)(target));
                return;
            case 247:
                this.gr_TyreInfo = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 248:
                this.lb_InnerTyreAvgTemp = ((System.Windows.Controls.Label)(target));
                return;
            case 249:
                this.rec_lb_TyreTempFL = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 250:
                this.lb_FLAvg = ((System.Windows.Controls.Label)(target));
                return;
            case 251:
                this.rec_lb_TyreTempFR = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 252:
                this.lb_FRAvg = ((System.Windows.Controls.Label)(target));
                return;
            case 253:
                this.rec_lb_TyreTempRL = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 254:
                this.lb_RLAvg = ((System.Windows.Controls.Label)(target));
                return;
            case 255:
                this.rec_lb_TyreTempRR = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 256:
                this.lb_RRAvg = ((System.Windows.Controls.Label)(target));
                return;
            case 257:
                this.lb_Avrg_Soft = ((System.Windows.Controls.Label)(target));
                return;
            case 258:
                this.lb_Avrg_Medium = ((System.Windows.Controls.Label)(target));
                return;
            case 259:
                this.lb_Avrg_Hard = ((System.Windows.Controls.Label)(target));
                return;
            case 260:
                this.lb_Avrg_Inter = ((System.Windows.Controls.Label)(target));
                return;
            case 261:
                this.lb_Avrg_Wet = ((System.Windows.Controls.Label)(target));
                return;
            case 262:
                this.lb_Avrg_SuperSoft = ((System.Windows.Controls.Label)(target));
                return;
            case 263:
                this.btn_TyreTempReset = ((System.Windows.Controls.Button)(target));
                
                #line 1111 "..\..\..\TabWindow.xaml"
                this.btn_TyreTempReset.Click += new System.Windows.RoutedEventHandler(this.btn_TyreTempReset_Click);
                
                #line default
                #line hidden
                return;
            case 264:
                this.gr_KeyPerformance = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 265:
                this.lb_FullLoad = ((System.Windows.Controls.Label)(target));
                return;
            case 266:
                this.lb_Coasting = ((System.Windows.Controls.Label)(target));
                return;
            case 267:
                this.lb_KPE_Steer = ((System.Windows.Controls.Label)(target));
                return;
            case 268:
                this.lb_topSpeed = ((System.Windows.Controls.Label)(target));
                return;
            case 269:
                this.lb_FullLoad90 = ((System.Windows.Controls.Label)(target));
                return;
            case 270:
                this.rec_FullLoadBest = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 271:
                this.rec_FullLoadAvrg = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 272:
                this.rec_FullLoadPersonal = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 273:
                this.lb_FullLoadBest = ((System.Windows.Controls.Label)(target));
                return;
            case 274:
                this.lb_FullLoadAvrg = ((System.Windows.Controls.Label)(target));
                return;
            case 275:
                this.lb_FullLoadPersonal = ((System.Windows.Controls.Label)(target));
                return;
            case 276:
                this.lb_Coasting90 = ((System.Windows.Controls.Label)(target));
                return;
            case 277:
                this.rec_CoastingBest = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 278:
                this.rec_CoastingAvrg = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 279:
                this.rec_CoastingPersonal = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 280:
                this.lb_CoastingBest = ((System.Windows.Controls.Label)(target));
                return;
            case 281:
                this.lb_CoastingAvrg = ((System.Windows.Controls.Label)(target));
                return;
            case 282:
                this.lb_CoastingPersonal = ((System.Windows.Controls.Label)(target));
                return;
            case 283:
                this.lb_KPISteer90 = ((System.Windows.Controls.Label)(target));
                return;
            case 284:
                this.rec_KPISteerBest = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 285:
                this.rec_KPISteerAvrg = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 286:
                this.rec_KPISteerPersonal = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 287:
                this.lb_KPISteerBest = ((System.Windows.Controls.Label)(target));
                return;
            case 288:
                this.lb_KPISteerAvrg = ((System.Windows.Controls.Label)(target));
                return;
            case 289:
                this.lb_KPISteerPersonal = ((System.Windows.Controls.Label)(target));
                return;
            case 290:
                this.lb_DataCollected = ((System.Windows.Controls.Label)(target));
                return;
            case 291:
                this.gr_DriverInfo = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 292:
                this.lb_DriverTeam = ((System.Windows.Controls.Label)(target));
                return;
            case 293:
                this.lb_DriverRaceNumber = ((System.Windows.Controls.Label)(target));
                return;
            case 294:
                this.lb_DriverAI = ((System.Windows.Controls.Label)(target));
                return;
            case 295:
                this.lb_DriverStatus = ((System.Windows.Controls.Label)(target));
                return;
            case 296:
                this.lb_DriverStops = ((System.Windows.Controls.Label)(target));
                return;
            case 297:
                this.lb_DriverWarnings = ((System.Windows.Controls.Label)(target));
                return;
            case 298:
                this.lb_DriverPenalty = ((System.Windows.Controls.Label)(target));
                return;
            case 299:
                this.lb_DriverPublic = ((System.Windows.Controls.Label)(target));
                return;
            case 300:
                this.gr_TyreWearTemp = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 301:
                this.myChartTyreTemp = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 302:
                this.myChartTyreWear = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 303:
                this.myChartFuel = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 304:
                this.tb_Rival = ((System.Windows.Controls.TabItem)(target));
                
                #line 1450 "..\..\..\TabWindow.xaml"
                this.tb_Rival.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.tb_Rival_PreviewMouseDown);
                
                #line default
                #line hidden
                return;
            case 305:
                this.grRivalInfo = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 306:
                this.cmbRivalPitStop = ((System.Windows.Controls.CheckBox)(target));
                
                #line 1477 "..\..\..\TabWindow.xaml"
                this.cmbRivalPitStop.Unchecked += new System.Windows.RoutedEventHandler(this.RivalPitstopSimulation_Unchecked);
                
                #line default
                #line hidden
                
                #line 1477 "..\..\..\TabWindow.xaml"
                this.cmbRivalPitStop.Checked += new System.Windows.RoutedEventHandler(this.RivalPitstopSimulation_Checked);
                
                #line default
                #line hidden
                return;
            case 307:
                this.lbRivalTeam = ((System.Windows.Controls.Label)(target));
                return;
            case 308:
                this.lbDriverTxt = ((System.Windows.Controls.Label)(target));
                return;
            case 309:
                this.myCanvasRaceTrackRival = ((System.Windows.Controls.Canvas)(target));
                return;
            case 310:
                this.myCanvasRaceTrackRivalPosition = ((System.Windows.Controls.Canvas)(target));
                return;
            case 311:
                this.my2Polyline2 = ((System.Windows.Shapes.Polyline)(target));
                return;
            case 312:
                this.img_RivalNation = ((System.Windows.Controls.Image)(target));
                return;
            case 313:
                this.lbRivalName = ((System.Windows.Controls.Label)(target));
                return;
            case 314:
                this.lbDriverPosTxt = ((System.Windows.Controls.Label)(target));
                return;
            case 315:
                this.lbRivalPosition = ((System.Windows.Controls.Label)(target));
                return;
            case 316:
                this.lbRivalPositionCars = ((System.Windows.Controls.Label)(target));
                return;
            case 317:
                this.lbDriverLastLapTxt = ((System.Windows.Controls.Label)(target));
                return;
            case 318:
                this.lbRivalLastLap = ((System.Windows.Controls.Label)(target));
                return;
            case 319:
                this.lbDriverBestLapTxt = ((System.Windows.Controls.Label)(target));
                return;
            case 320:
                this.lbRivalBestLap = ((System.Windows.Controls.Label)(target));
                return;
            case 321:
                this.lbDriverRivalIntervalTxt = ((System.Windows.Controls.Label)(target));
                return;
            case 322:
                this.lbDriverRivalInterval = ((System.Windows.Controls.Label)(target));
                return;
            case 323:
                this.lbRivalStatus = ((System.Windows.Controls.Label)(target));
                return;
            case 324:
                this.lbRivalRaceNumber = ((System.Windows.Controls.Label)(target));
                return;
            case 325:
                this.lb_FLW_RivalDamage = ((System.Windows.Controls.Label)(target));
                return;
            case 326:
                this.lb_FRW_RivalDamage = ((System.Windows.Controls.Label)(target));
                return;
            case 327:
                this.lb_RW_RivalDamage = ((System.Windows.Controls.Label)(target));
                return;
            case 328:
                this.lbRivalOnlineName = ((System.Windows.Controls.Label)(target));
                return;
            case 329:
                this.lbRivalPlatform = ((System.Windows.Controls.Label)(target));
                return;
            case 330:
                this.lbRivalTelemetry = ((System.Windows.Controls.Label)(target));
                return;
            case 331:
                this.lbRivalERSStorage = ((System.Windows.Controls.Label)(target));
                return;
            case 332:
                this.lbRivalERSStorageVal = ((System.Windows.Controls.Label)(target));
                return;
            case 333:
                this.lbRivalVehicleSpeed = ((System.Windows.Controls.Label)(target));
                return;
            case 334:
                this.lbRivalVehicleSpeedVal = ((System.Windows.Controls.Label)(target));
                return;
            case 335:
                this.lbRivalGFuel = ((System.Windows.Controls.Label)(target));
                return;
            case 336:
                this.lbRivalGFuelVal = ((System.Windows.Controls.Label)(target));
                return;
            case 337:
                this.lbRivalS1 = ((System.Windows.Controls.Label)(target));
                return;
            case 338:
                this.lbRivalS1Val = ((System.Windows.Controls.Label)(target));
                return;
            case 339:
                this.lbRivalS2 = ((System.Windows.Controls.Label)(target));
                return;
            case 340:
                this.lbRivalS2Val = ((System.Windows.Controls.Label)(target));
                return;
            case 341:
                this.lbRivalS3 = ((System.Windows.Controls.Label)(target));
                return;
            case 342:
                this.lbRivalS3Val = ((System.Windows.Controls.Label)(target));
                return;
            case 343:
                this.lbRivalFloorDamage = ((System.Windows.Controls.Label)(target));
                return;
            case 344:
                this.lbRivalFloorDamageVal = ((System.Windows.Controls.Label)(target));
                return;
            case 345:
                this.lbRivalDiffuserDamage = ((System.Windows.Controls.Label)(target));
                return;
            case 346:
                this.lbRivalDiffuserDamageVal = ((System.Windows.Controls.Label)(target));
                return;
            case 347:
                this.lbRivalSidepodDamage = ((System.Windows.Controls.Label)(target));
                return;
            case 348:
                this.lbRivalSidepodDamageVal = ((System.Windows.Controls.Label)(target));
                return;
            case 349:
                this.rec_RivalERS = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 350:
                this.lbRivalERSFault = ((System.Windows.Controls.Label)(target));
                return;
            case 351:
                this.rec_RivalDRS = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 352:
                this.lbRivalDRSFault = ((System.Windows.Controls.Label)(target));
                return;
            case 353:
                this.img_RivalTyre = ((System.Windows.Controls.Image)(target));
                return;
            case 354:
                this.lbRivalTyreWear = ((System.Windows.Controls.Label)(target));
                return;
            case 355:
                this.lb_RivalFLAvg = ((System.Windows.Controls.Label)(target));
                return;
            case 356:
                this.lb_RivalFRAvg = ((System.Windows.Controls.Label)(target));
                return;
            case 357:
                this.lb_RivalRLAvg = ((System.Windows.Controls.Label)(target));
                return;
            case 358:
                this.lb_RivalRRAvg = ((System.Windows.Controls.Label)(target));
                return;
            case 359:
                this.myChartRivalLapTime = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 360:
                this.cmd_RivalSelection = ((System.Windows.Controls.ComboBox)(target));
                
                #line 1835 "..\..\..\TabWindow.xaml"
                this.cmd_RivalSelection.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Cmd_Rival_SelectionChanged);
                
                #line default
                #line hidden
                
                #line 1836 "..\..\..\TabWindow.xaml"
                this.cmd_RivalSelection.Loaded += new System.Windows.RoutedEventHandler(this.cmd_RivalSelection_Loaded_1);
                
                #line default
                #line hidden
                return;
            case 361:
                this.grLapInfo = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 362:
                this.lbRivalCompName = ((System.Windows.Controls.Label)(target));
                return;
            case 363:
                this.lbPersonalCompName = ((System.Windows.Controls.Label)(target));
                return;
            case 364:
                this.lbBestLapTime = ((System.Windows.Controls.Label)(target));
                return;
            case 365:
                this.lbRivalBestTime = ((System.Windows.Controls.Label)(target));
                return;
            case 366:
                this.lb_PersonalBestTimeDiff = ((System.Windows.Controls.Label)(target));
                return;
            case 367:
                this.lbPersonalBestTime = ((System.Windows.Controls.Label)(target));
                return;
            case 368:
                this.lbRivalBestTimeS1 = ((System.Windows.Controls.Label)(target));
                return;
            case 369:
                this.lbRivalBestTimeS2 = ((System.Windows.Controls.Label)(target));
                return;
            case 370:
                this.lbRivalBestTimeS3 = ((System.Windows.Controls.Label)(target));
                return;
            case 371:
                this.lbPersonalBestTimeS1 = ((System.Windows.Controls.Label)(target));
                return;
            case 372:
                this.lbPersonalBestTimeS2 = ((System.Windows.Controls.Label)(target));
                return;
            case 373:
                this.lbPersonalBestTimeS3 = ((System.Windows.Controls.Label)(target));
                return;
            case 374:
                this.lb_PersonalBestS1Diff = ((System.Windows.Controls.Label)(target));
                return;
            case 375:
                this.lb_PersonalBestS2Diff = ((System.Windows.Controls.Label)(target));
                return;
            case 376:
                this.lb_PersonalBestS3Diff = ((System.Windows.Controls.Label)(target));
                return;
            case 377:
                this.lbLast3Laptimes = ((System.Windows.Controls.Label)(target));
                return;
            case 378:
                this.lbBestTimeL3 = ((System.Windows.Controls.Label)(target));
                return;
            case 379:
                this.lbBestTimeL2 = ((System.Windows.Controls.Label)(target));
                return;
            case 380:
                this.lbBestTimeL1 = ((System.Windows.Controls.Label)(target));
                return;
            case 381:
                this.lbRivalBestTimeL3 = ((System.Windows.Controls.Label)(target));
                return;
            case 382:
                this.lbRivalBestTimeL2 = ((System.Windows.Controls.Label)(target));
                return;
            case 383:
                this.lbRivalBestTimeL1 = ((System.Windows.Controls.Label)(target));
                return;
            case 384:
                this.lbPersonalBestTimeL3 = ((System.Windows.Controls.Label)(target));
                return;
            case 385:
                this.lbPersonalBestTimeL2 = ((System.Windows.Controls.Label)(target));
                return;
            case 386:
                this.lbPersonalBestTimeL1 = ((System.Windows.Controls.Label)(target));
                return;
            case 387:
                this.lb_PersonalBestL3Diff = ((System.Windows.Controls.Label)(target));
                return;
            case 388:
                this.lb_PersonalBestL2Diff = ((System.Windows.Controls.Label)(target));
                return;
            case 389:
                this.lb_PersonalBestL1Diff = ((System.Windows.Controls.Label)(target));
                return;
            case 390:
                this.lbLastKPIFL = ((System.Windows.Controls.Label)(target));
                return;
            case 391:
                this.lbLastKPICoast = ((System.Windows.Controls.Label)(target));
                return;
            case 392:
                this.lbLastKPISteer = ((System.Windows.Controls.Label)(target));
                return;
            case 393:
                this.lbRivalKPIFL = ((System.Windows.Controls.Label)(target));
                return;
            case 394:
                this.lbPersonalKPIFL = ((System.Windows.Controls.Label)(target));
                return;
            case 395:
                this.lbRivalKPICoast = ((System.Windows.Controls.Label)(target));
                return;
            case 396:
                this.lbPersonalKPICoast = ((System.Windows.Controls.Label)(target));
                return;
            case 397:
                this.lbRivalKPISteer = ((System.Windows.Controls.Label)(target));
                return;
            case 398:
                this.lbPersonalKPISteer = ((System.Windows.Controls.Label)(target));
                return;
            case 399:
                this.grMiscInfo = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 400:
                this.lbRivalStops = ((System.Windows.Controls.Label)(target));
                return;
            case 401:
                this.lbRivalStopsVal = ((System.Windows.Controls.Label)(target));
                return;
            case 402:
                this.lbPersonalStopsVal = ((System.Windows.Controls.Label)(target));
                return;
            case 403:
                this.lbRivalERS = ((System.Windows.Controls.Label)(target));
                return;
            case 404:
                this.lbRivalERSVal = ((System.Windows.Controls.Label)(target));
                return;
            case 405:
                this.lbPersonalERSVal = ((System.Windows.Controls.Label)(target));
                return;
            case 406:
                this.lbRivalTopSpeed = ((System.Windows.Controls.Label)(target));
                return;
            case 407:
                this.lbRivalTopSpeedVal = ((System.Windows.Controls.Label)(target));
                return;
            case 408:
                this.lbPersonalTopSpeedVal = ((System.Windows.Controls.Label)(target));
                return;
            case 409:
                this.lbRivalCurrentLap = ((System.Windows.Controls.Label)(target));
                return;
            case 410:
                this.lbRivalCurrentLapVal = ((System.Windows.Controls.Label)(target));
                return;
            case 411:
                this.lbPersonalCurrentLapVal = ((System.Windows.Controls.Label)(target));
                return;
            case 412:
                this.lbRivalOvertakes = ((System.Windows.Controls.Label)(target));
                return;
            case 413:
                this.lbRivalOvertakesVal = ((System.Windows.Controls.Label)(target));
                return;
            case 414:
                this.lbPersonalOvertakesVal = ((System.Windows.Controls.Label)(target));
                return;
            case 415:
                this.lbRivalFuel = ((System.Windows.Controls.Label)(target));
                return;
            case 416:
                this.lbRivalFuelVal = ((System.Windows.Controls.Label)(target));
                return;
            case 417:
                this.lbPersonalFuelVal = ((System.Windows.Controls.Label)(target));
                return;
            case 418:
                this.lbRivalWarnings = ((System.Windows.Controls.Label)(target));
                return;
            case 419:
                this.lbRivalWarningsVal = ((System.Windows.Controls.Label)(target));
                return;
            case 420:
                this.lbPersonalWarningsVal = ((System.Windows.Controls.Label)(target));
                return;
            case 421:
                this.lbRivalCornerWarnings = ((System.Windows.Controls.Label)(target));
                return;
            case 422:
                this.lbRivalCornerWarningsVal = ((System.Windows.Controls.Label)(target));
                return;
            case 423:
                this.lbPersonalCornerWarningsVal = ((System.Windows.Controls.Label)(target));
                return;
            case 424:
                this.lbRivalPenaltyTime = ((System.Windows.Controls.Label)(target));
                return;
            case 425:
                this.lbRivalPenaltyTimeVal = ((System.Windows.Controls.Label)(target));
                return;
            case 426:
                this.lbPersonalPenaltyTimeVal = ((System.Windows.Controls.Label)(target));
                return;
            case 427:
                this.lbRivalNumUnservedDriveThroughPens = ((System.Windows.Controls.Label)(target));
                return;
            case 428:
                this.lbRivalNumUnservedDriveThroughPensVal = ((System.Windows.Controls.Label)(target));
                return;
            case 429:
                this.lbPersonalNumUnservedDriveThroughPensVal = ((System.Windows.Controls.Label)(target));
                return;
            case 430:
                this.lbRivalNumUnservedStopGoPens = ((System.Windows.Controls.Label)(target));
                return;
            case 431:
                this.lbRivalNumUnservedStopGoPensVal = ((System.Windows.Controls.Label)(target));
                return;
            case 432:
                this.lbPersonalNumUnservedStopGoPensVal = ((System.Windows.Controls.Label)(target));
                return;
            case 433:
                this.lbLapsDriven = ((System.Windows.Controls.Label)(target));
                return;
            case 434:
                this.lbRivalLapsDrivenVal = ((System.Windows.Controls.Label)(target));
                return;
            case 435:
                this.lbPersonalLapsDrivenVal = ((System.Windows.Controls.Label)(target));
                return;
            case 436:
                this.grLapCompare = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 437:
                this.chart_RivalComparison = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 438:
                this.cmd_RivalLapSelection = ((System.Windows.Controls.ComboBox)(target));
                
                #line 2150 "..\..\..\TabWindow.xaml"
                this.cmd_RivalLapSelection.Loaded += new System.Windows.RoutedEventHandler(this.Cmd_RivalLapSelection_Loaded);
                
                #line default
                #line hidden
                
                #line 2151 "..\..\..\TabWindow.xaml"
                this.cmd_RivalLapSelection.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmd_RivalLapSelection_SelectionChanged);
                
                #line default
                #line hidden
                return;
            case 439:
                this.btn_RivalLapCompRefresh = ((System.Windows.Controls.Button)(target));
                
                #line 2154 "..\..\..\TabWindow.xaml"
                this.btn_RivalLapCompRefresh.Click += new System.Windows.RoutedEventHandler(this.btn_RivalLapCompRefresh_Click);
                
                #line default
                #line hidden
                return;
            case 440:
                this.btn_RivalLoadMeasurement = ((System.Windows.Controls.Button)(target));
                
                #line 2155 "..\..\..\TabWindow.xaml"
                this.btn_RivalLoadMeasurement.Click += new System.Windows.RoutedEventHandler(this.btn_RivalLoadMeasurement_Click);
                
                #line default
                #line hidden
                return;
            case 441:
                this.btn_PersonalLoadMeasurement = ((System.Windows.Controls.Button)(target));
                
                #line 2156 "..\..\..\TabWindow.xaml"
                this.btn_PersonalLoadMeasurement.Click += new System.Windows.RoutedEventHandler(this.btn_PersonalLoadMeasurement_Click);
                
                #line default
                #line hidden
                return;
            case 442:
                this.lbRivalBestLapAv = ((System.Windows.Controls.Label)(target));
                return;
            case 443:
                this.lbPersonalBestLapAv = ((System.Windows.Controls.Label)(target));
                return;
            case 444:
                this.grRivalComp = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 445:
                this.lbRivalCarsOnTrackVal = ((System.Windows.Controls.Label)(target));
                return;
            case 446:
                this.myRivalComp = ((System.Windows.Controls.Grid)(target));
                return;
            case 447:
                this.grSetupCompare = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 448:
                this.lbRivalSetup = ((System.Windows.Controls.Label)(target));
                return;
            case 449:
                this.lbPersonalSetup = ((System.Windows.Controls.Label)(target));
                return;
            case 450:
                this.lbFrontWingAero = ((System.Windows.Controls.Label)(target));
                return;
            case 451:
                this.lb_Personal_FrontWingAero = ((System.Windows.Controls.Label)(target));
                return;
            case 452:
                this.lb_Rival_FrontWingAero = ((System.Windows.Controls.Label)(target));
                return;
            case 453:
                this.lbRearWingAero = ((System.Windows.Controls.Label)(target));
                return;
            case 454:
                this.lb_Personal_RearWingAero = ((System.Windows.Controls.Label)(target));
                return;
            case 455:
                this.lb_Rival_RearWingAero = ((System.Windows.Controls.Label)(target));
                return;
            case 456:
                this.lbBrakePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 457:
                this.lb_Personal_BrakePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 458:
                this.lb_Rival_BrakePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 459:
                this.lbFrontBrakeBias = ((System.Windows.Controls.Label)(target));
                return;
            case 460:
                this.lb_Personal_FrontBrakeBias = ((System.Windows.Controls.Label)(target));
                return;
            case 461:
                this.lb_Rival_FrontBrakeBias = ((System.Windows.Controls.Label)(target));
                return;
            case 462:
                this.lbDiffAdjOnThrottle = ((System.Windows.Controls.Label)(target));
                return;
            case 463:
                this.lb_Personal_DiffOnThrottle = ((System.Windows.Controls.Label)(target));
                return;
            case 464:
                this.lb_Rival_DiffOnThrottle = ((System.Windows.Controls.Label)(target));
                return;
            case 465:
                this.lbDiffAdjOffThrottle = ((System.Windows.Controls.Label)(target));
                return;
            case 466:
                this.lb_Personal_DiffOffThrottle = ((System.Windows.Controls.Label)(target));
                return;
            case 467:
                this.lb_Rival_DiffOffThrottle = ((System.Windows.Controls.Label)(target));
                return;
            case 468:
                this.lbEngineBraking = ((System.Windows.Controls.Label)(target));
                return;
            case 469:
                this.lb_Personal_EngineBraking = ((System.Windows.Controls.Label)(target));
                return;
            case 470:
                this.lb_Rival_EngineBraking = ((System.Windows.Controls.Label)(target));
                return;
            case 471:
                this.lbFrontCamber = ((System.Windows.Controls.Label)(target));
                return;
            case 472:
                this.lb_Personal_FrontCamber = ((System.Windows.Controls.Label)(target));
                return;
            case 473:
                this.lb_Rival_FrontCamber = ((System.Windows.Controls.Label)(target));
                return;
            case 474:
                this.lbRearCamber = ((System.Windows.Controls.Label)(target));
                return;
            case 475:
                this.lb_Personal_RearCamber = ((System.Windows.Controls.Label)(target));
                return;
            case 476:
                this.lb_Rival_RearCamber = ((System.Windows.Controls.Label)(target));
                return;
            case 477:
                this.lbFrontToe = ((System.Windows.Controls.Label)(target));
                return;
            case 478:
                this.lb_Personal_FrontToe = ((System.Windows.Controls.Label)(target));
                return;
            case 479:
                this.lb_Rival_FrontToe = ((System.Windows.Controls.Label)(target));
                return;
            case 480:
                this.lbRearToe = ((System.Windows.Controls.Label)(target));
                return;
            case 481:
                this.lb_Personal_RearToe = ((System.Windows.Controls.Label)(target));
                return;
            case 482:
                this.lb_Rival_RearToe = ((System.Windows.Controls.Label)(target));
                return;
            case 483:
                this.lbFrontSuspension = ((System.Windows.Controls.Label)(target));
                return;
            case 484:
                this.lb_Personal_FrontSusp = ((System.Windows.Controls.Label)(target));
                return;
            case 485:
                this.lb_Rival_FrontSusp = ((System.Windows.Controls.Label)(target));
                return;
            case 486:
                this.lbRearSuspension = ((System.Windows.Controls.Label)(target));
                return;
            case 487:
                this.lb_Personal_RearSusp = ((System.Windows.Controls.Label)(target));
                return;
            case 488:
                this.lb_Rival_RearSusp = ((System.Windows.Controls.Label)(target));
                return;
            case 489:
                this.lbFrontAntiRollBar = ((System.Windows.Controls.Label)(target));
                return;
            case 490:
                this.lb_Personal_FrontRollBar = ((System.Windows.Controls.Label)(target));
                return;
            case 491:
                this.lb_Rival_FrontRollBar = ((System.Windows.Controls.Label)(target));
                return;
            case 492:
                this.lbRearAntiRollBar = ((System.Windows.Controls.Label)(target));
                return;
            case 493:
                this.lb_Personal_RearRollBar = ((System.Windows.Controls.Label)(target));
                return;
            case 494:
                this.lb_Rival_RearRollBar = ((System.Windows.Controls.Label)(target));
                return;
            case 495:
                this.lbFrontRideHeight = ((System.Windows.Controls.Label)(target));
                return;
            case 496:
                this.lb_Personal_FrontRideHeight = ((System.Windows.Controls.Label)(target));
                return;
            case 497:
                this.lb_Rival_FrontRideHeight = ((System.Windows.Controls.Label)(target));
                return;
            case 498:
                this.lbRearRideHeight = ((System.Windows.Controls.Label)(target));
                return;
            case 499:
                this.lb_Personal_RearRideHeight = ((System.Windows.Controls.Label)(target));
                return;
            case 500:
                this.lb_Rival_RearRideHeight = ((System.Windows.Controls.Label)(target));
                return;
            case 501:
                this.lbFrontRightTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 502:
                this.lb_Personal_FrontRightTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 503:
                this.lb_Rival_FrontRightTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 504:
                this.lbFrontLeftTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 505:
                this.lb_Personal_FrontLeftTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 506:
                this.lb_Rival_FrontLeftTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 507:
                this.lbRearRightTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 508:
                this.lb_Personal_RearRightTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 509:
                this.lb_Rival_RearRightTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 510:
                this.lbRearLeftTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 511:
                this.lb_Personal_RearLeftTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 512:
                this.lb_Rival_RearLeftTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 513:
                this.lbFuelLoad = ((System.Windows.Controls.Label)(target));
                return;
            case 514:
                this.lb_Personal_FuelLoad = ((System.Windows.Controls.Label)(target));
                return;
            case 515:
                this.lb_Rival_FuelLoad = ((System.Windows.Controls.Label)(target));
                return;
            case 516:
                this.btnSetUpCompare = ((System.Windows.Controls.Button)(target));
                
                #line 2596 "..\..\..\TabWindow.xaml"
                this.btnSetUpCompare.Click += new System.Windows.RoutedEventHandler(this.btnSetUpCompare_Click);
                
                #line default
                #line hidden
                return;
            case 517:
                this.tb_setup = ((System.Windows.Controls.TabItem)(target));
                
                #line 2638 "..\..\..\TabWindow.xaml"
                this.tb_setup.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.tb_tabSetup_PreviewMouseDown);
                
                #line default
                #line hidden
                return;
            case 518:
                this.grSetupInfo = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 519:
                this.lb_CurrentSetup = ((System.Windows.Controls.Label)(target));
                return;
            case 520:
                this.lb_measSetupComment = ((System.Windows.Controls.Label)(target));
                return;
            case 521:
                this.lb_SetupFrontWingAeroDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 522:
                this.lb_setupMeas_FrontWingAero = ((System.Windows.Controls.Label)(target));
                return;
            case 523:
                this.lb_setupMeasC_FrontWingAero = ((System.Windows.Controls.Label)(target));
                return;
            case 524:
                this.lb_setup_FrontWingAero = ((System.Windows.Controls.Label)(target));
                return;
            case 525:
                this.lb_SetupRearWingAeroDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 526:
                this.lb_setupMeas_RearWingAero = ((System.Windows.Controls.Label)(target));
                return;
            case 527:
                this.lb_setupMeasC_RearWingAero = ((System.Windows.Controls.Label)(target));
                return;
            case 528:
                this.lb_setup_RearWingAero = ((System.Windows.Controls.Label)(target));
                return;
            case 529:
                this.lb_SetupDiffAdjOnThrottleDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 530:
                this.lb_setupMeas_DiffOnThrottle = ((System.Windows.Controls.Label)(target));
                return;
            case 531:
                this.lb_setupMeasC_DiffOnThrottle = ((System.Windows.Controls.Label)(target));
                return;
            case 532:
                this.lb_setup_DiffOnThrottle = ((System.Windows.Controls.Label)(target));
                return;
            case 533:
                this.lb_SetupDiffAdjOffThrottleDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 534:
                this.lb_setupMeas_DiffOffThrottle = ((System.Windows.Controls.Label)(target));
                return;
            case 535:
                this.lb_setupMeasC_DiffOffThrottle = ((System.Windows.Controls.Label)(target));
                return;
            case 536:
                this.lb_setup_DiffOffThrottle = ((System.Windows.Controls.Label)(target));
                return;
            case 537:
                this.lb_SetupEngineBraking = ((System.Windows.Controls.Label)(target));
                return;
            case 538:
                this.lb_setupMeas_EngineBraking = ((System.Windows.Controls.Label)(target));
                return;
            case 539:
                this.lb_setupMeasC_EngineBraking = ((System.Windows.Controls.Label)(target));
                return;
            case 540:
                this.lb_setup_EngineBraking = ((System.Windows.Controls.Label)(target));
                return;
            case 541:
                this.lb_SetupFrontCamberDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 542:
                this.lb_setupMeas_FrontCamber = ((System.Windows.Controls.Label)(target));
                return;
            case 543:
                this.lb_setupMeasC_FrontCamber = ((System.Windows.Controls.Label)(target));
                return;
            case 544:
                this.lb_setup_FrontCamber = ((System.Windows.Controls.Label)(target));
                return;
            case 545:
                this.lb_SetupRearCamberDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 546:
                this.lb_setupMeas_RearCamber = ((System.Windows.Controls.Label)(target));
                return;
            case 547:
                this.lb_setupMeasC_RearCamber = ((System.Windows.Controls.Label)(target));
                return;
            case 548:
                this.lb_setup_RearCamber = ((System.Windows.Controls.Label)(target));
                return;
            case 549:
                this.lb_SetupFrontToeDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 550:
                this.lb_setupMeas_FrontToe = ((System.Windows.Controls.Label)(target));
                return;
            case 551:
                this.lb_setupMeasC_FrontToe = ((System.Windows.Controls.Label)(target));
                return;
            case 552:
                this.lb_setup_FrontToe = ((System.Windows.Controls.Label)(target));
                return;
            case 553:
                this.lb_SetupRearToeDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 554:
                this.lb_setupMeas_RearToe = ((System.Windows.Controls.Label)(target));
                return;
            case 555:
                this.lb_setupMeasC_RearToe = ((System.Windows.Controls.Label)(target));
                return;
            case 556:
                this.lb_setup_RearToe = ((System.Windows.Controls.Label)(target));
                return;
            case 557:
                this.lb_SetupFrontSuspDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 558:
                this.lb_setupMeas_FrontSusp = ((System.Windows.Controls.Label)(target));
                return;
            case 559:
                this.lb_setupMeasC_FrontSusp = ((System.Windows.Controls.Label)(target));
                return;
            case 560:
                this.lb_setup_FrontSusp = ((System.Windows.Controls.Label)(target));
                return;
            case 561:
                this.lb_SetupRearSuspDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 562:
                this.lb_setupMeas_RearSusp = ((System.Windows.Controls.Label)(target));
                return;
            case 563:
                this.lb_setupMeasC_RearSusp = ((System.Windows.Controls.Label)(target));
                return;
            case 564:
                this.lb_setup_RearSusp = ((System.Windows.Controls.Label)(target));
                return;
            case 565:
                this.lb_SetupFrontRollDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 566:
                this.lb_setupMeas_FrontRollBar = ((System.Windows.Controls.Label)(target));
                return;
            case 567:
                this.lb_setupMeasC_FrontRollBar = ((System.Windows.Controls.Label)(target));
                return;
            case 568:
                this.lb_setup_FrontRollBar = ((System.Windows.Controls.Label)(target));
                return;
            case 569:
                this.lb_SetupRearRollDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 570:
                this.lb_setupMeas_RearRollBar = ((System.Windows.Controls.Label)(target));
                return;
            case 571:
                this.lb_setupMeasC_RearRollBar = ((System.Windows.Controls.Label)(target));
                return;
            case 572:
                this.lb_setup_RearRollBar = ((System.Windows.Controls.Label)(target));
                return;
            case 573:
                this.lb_SetupFrontRideHeightDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 574:
                this.lb_setupMeas_FrontRideHeight = ((System.Windows.Controls.Label)(target));
                return;
            case 575:
                this.lb_setupMeasC_FrontRideHeight = ((System.Windows.Controls.Label)(target));
                return;
            case 576:
                this.lb_setup_FrontRideHeight = ((System.Windows.Controls.Label)(target));
                return;
            case 577:
                this.lb_SetupRearRideHeightDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 578:
                this.lb_setupMeas_RearRideHeight = ((System.Windows.Controls.Label)(target));
                return;
            case 579:
                this.lb_setupMeasC_RearRideHeight = ((System.Windows.Controls.Label)(target));
                return;
            case 580:
                this.lb_setup_RearRideHeight = ((System.Windows.Controls.Label)(target));
                return;
            case 581:
                this.lb_SetupBrakePressureDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 582:
                this.lb_setupMeas_BrakePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 583:
                this.lb_setupMeasC_BrakePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 584:
                this.lb_setup_BrakePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 585:
                this.lb_SetupBrakeBiasDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 586:
                this.lb_setupMeas_FrontBrakeBias = ((System.Windows.Controls.Label)(target));
                return;
            case 587:
                this.lb_setupMeasC_FrontBrakeBias = ((System.Windows.Controls.Label)(target));
                return;
            case 588:
                this.lb_setup_FrontBrakeBias = ((System.Windows.Controls.Label)(target));
                return;
            case 589:
                this.lb_SetupFrontRightTyrePressureDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 590:
                this.lb_setupMeas_FrontRightTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 591:
                this.lb_setupMeasC_FrontRightTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 592:
                this.lb_setup_FrontRightTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 593:
                this.recTyrePressureFR = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 594:
                this.lb_SetupFrontLeftTyrePressureDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 595:
                this.lb_setupMeas_FrontLeftTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 596:
                this.lb_setupMeasC_FrontLeftTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 597:
                this.lb_setup_FrontLeftTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 598:
                this.recTyrePressureFL = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 599:
                this.lb_SetupRearRightTyrePressureDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 600:
                this.lb_setupMeas_RearRightTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 601:
                this.lb_setupMeasC_RearRightTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 602:
                this.lb_setup_RearRightTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 603:
                this.recTyrePressureRR = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 604:
                this.lb_SetupRearLeftTyrePressurDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 605:
                this.lb_setupMeas_RearLeftTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 606:
                this.lb_setupMeasC_RearLeftTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 607:
                this.lb_setup_RearLeftTyrePressure = ((System.Windows.Controls.Label)(target));
                return;
            case 608:
                this.recTyrePressureRL = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 609:
                this.lb_SetupFuelLoadDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 610:
                this.lb_setupMeas_FuelLoad = ((System.Windows.Controls.Label)(target));
                return;
            case 611:
                this.lb_setupMeasC_FuelLoad = ((System.Windows.Controls.Label)(target));
                return;
            case 612:
                this.lb_setup_FuelLoad = ((System.Windows.Controls.Label)(target));
                return;
            case 613:
                this.lb_SetupNameDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 614:
                this.lb_SetupNumber = ((System.Windows.Controls.Label)(target));
                return;
            case 615:
                this.tb_setupComment = ((System.Windows.Controls.TextBox)(target));
                
                #line 3776 "..\..\..\TabWindow.xaml"
                this.tb_setupComment.Loaded += new System.Windows.RoutedEventHandler(this.tb_setupComment_Loaded);
                
                #line default
                #line hidden
                
                #line 3776 "..\..\..\TabWindow.xaml"
                this.tb_setupComment.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_setupComment_TextChanged_1);
                
                #line default
                #line hidden
                return;
            case 616:
                this.lb_SetupCommentDesc = ((System.Windows.Controls.Label)(target));
                return;
            case 617:
                this.tb_setupName = ((System.Windows.Controls.TextBox)(target));
                
                #line 3778 "..\..\..\TabWindow.xaml"
                this.tb_setupName.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_setupComment_TextChanged);
                
                #line default
                #line hidden
                return;
            case 618:
                this.btn_SetupExportDesc = ((System.Windows.Controls.Button)(target));
                
                #line 3814 "..\..\..\TabWindow.xaml"
                this.btn_SetupExportDesc.Click += new System.Windows.RoutedEventHandler(this.SetUpExportCSV);
                
                #line default
                #line hidden
                return;
            case 619:
                this.lb_setupPath = ((System.Windows.Controls.Label)(target));
                
                #line 3816 "..\..\..\TabWindow.xaml"
                this.lb_setupPath.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.lb_SetupPath_MouseLeftButtonUp);
                
                #line default
                #line hidden
                return;
            case 620:
                this.btn_SetupInsertLastLapTime = ((System.Windows.Controls.Button)(target));
                
                #line 3820 "..\..\..\TabWindow.xaml"
                this.btn_SetupInsertLastLapTime.Click += new System.Windows.RoutedEventHandler(this.InsertLastLapTime_Click);
                
                #line default
                #line hidden
                return;
            case 621:
                this.grSetupData = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 622:
                this.gridDataLapChoice = ((System.Windows.Controls.Grid)(target));
                return;
            case 623:
                this.btn_SetupDataSession = ((System.Windows.Controls.Button)(target));
                
                #line 3842 "..\..\..\TabWindow.xaml"
                this.btn_SetupDataSession.Click += new System.Windows.RoutedEventHandler(this.btn_SetupDataSession_Click);
                
                #line default
                #line hidden
                return;
            case 624:
                this.btn_SetupDataP = ((System.Windows.Controls.Button)(target));
                
                #line 3843 "..\..\..\TabWindow.xaml"
                this.btn_SetupDataP.Click += new System.Windows.RoutedEventHandler(this.btn_SetupDataP_Click);
                
                #line default
                #line hidden
                return;
            case 625:
                this.btn_SetupDataQ = ((System.Windows.Controls.Button)(target));
                
                #line 3844 "..\..\..\TabWindow.xaml"
                this.btn_SetupDataQ.Click += new System.Windows.RoutedEventHandler(this.btn_SetupDataQ_Click);
                
                #line default
                #line hidden
                return;
            case 626:
                this.btn_SetupDataR = ((System.Windows.Controls.Button)(target));
                
                #line 3845 "..\..\..\TabWindow.xaml"
                this.btn_SetupDataR.Click += new System.Windows.RoutedEventHandler(this.btn_SetupDataR_Click);
                
                #line default
                #line hidden
                return;
            case 627:
                this.btn_SetupDataExport = ((System.Windows.Controls.Button)(target));
                
                #line 3847 "..\..\..\TabWindow.xaml"
                this.btn_SetupDataExport.Click += new System.Windows.RoutedEventHandler(this.btn_SetupDataExport_Click);
                
                #line default
                #line hidden
                return;
            case 628:
                this.btn_SetupDataWeekend = ((System.Windows.Controls.Button)(target));
                
                #line 3847 "..\..\..\TabWindow.xaml"
                this.btn_SetupDataWeekend.Click += new System.Windows.RoutedEventHandler(this.btn_SetupDataWeekend_Click);
                
                #line default
                #line hidden
                return;
            case 629:
                this.lb_SetupTrackName = ((System.Windows.Controls.Label)(target));
                return;
            case 630:
                this.btnSetUpData = ((System.Windows.Controls.Button)(target));
                
                #line 3873 "..\..\..\TabWindow.xaml"
                this.btnSetUpData.Click += new System.Windows.RoutedEventHandler(this.btnSetUpData_Click);
                
                #line default
                #line hidden
                return;
            case 631:
                this.btnSetUpSetup = ((System.Windows.Controls.Button)(target));
                
                #line 3874 "..\..\..\TabWindow.xaml"
                this.btnSetUpSetup.Click += new System.Windows.RoutedEventHandler(this.btnSetUpSetup_Click);
                
                #line default
                #line hidden
                return;
            case 632:
                this.grDetailInfo = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 633:
                this.btn_LoadMeasurement = ((System.Windows.Controls.Button)(target));
                
                #line 3909 "..\..\..\TabWindow.xaml"
                this.btn_LoadMeasurement.Click += new System.Windows.RoutedEventHandler(this.UpdateTelemetry);
                
                #line default
                #line hidden
                return;
            case 634:
                this.btn_LoadMeasurementC = ((System.Windows.Controls.Button)(target));
                
                #line 3910 "..\..\..\TabWindow.xaml"
                this.btn_LoadMeasurementC.Click += new System.Windows.RoutedEventHandler(this.UpdateTelemetryC);
                
                #line default
                #line hidden
                return;
            case 635:
                this.btn_CancelMeasurementC = ((System.Windows.Controls.Button)(target));
                
                #line 3912 "..\..\..\TabWindow.xaml"
                this.btn_CancelMeasurementC.Click += new System.Windows.RoutedEventHandler(this.UpdateTelemetryC_Cancel);
                
                #line default
                #line hidden
                return;
            case 636:
                this.btn_RivalMeasurementC = ((System.Windows.Controls.Button)(target));
                
                #line 3913 "..\..\..\TabWindow.xaml"
                this.btn_RivalMeasurementC.Click += new System.Windows.RoutedEventHandler(this.UpdateTelemetryC_Rival);
                
                #line default
                #line hidden
                return;
            case 637:
                
                #line 3913 "..\..\..\TabWindow.xaml"
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.ConvertTrackData);
                
                #line default
                #line hidden
                return;
            case 638:
                this.lb_selection = ((System.Windows.Controls.Label)(target));
                return;
            case 639:
                this.lb_selectionC = ((System.Windows.Controls.Label)(target));
                return;
            case 640:
                this.lb_trackName = ((System.Windows.Controls.Label)(target));
                return;
            case 641:
                this.LbLabNumTxt = ((System.Windows.Controls.Label)(target));
                return;
            case 642:
                this.LbLabNumVal = ((System.Windows.Controls.Label)(target));
                return;
            case 643:
                this.LbLabNumValC = ((System.Windows.Controls.Label)(target));
                return;
            case 644:
                this.lb_weather = ((System.Windows.Controls.Label)(target));
                return;
            case 645:
                this.lb_weatherVal = ((System.Windows.Controls.Label)(target));
                return;
            case 646:
                this.lb_weatherValC = ((System.Windows.Controls.Label)(target));
                return;
            case 647:
                this.LbAirtempTxt = ((System.Windows.Controls.Label)(target));
                return;
            case 648:
                this.LbAirtempVal = ((System.Windows.Controls.Label)(target));
                return;
            case 649:
                this.LbAirtempValC = ((System.Windows.Controls.Label)(target));
                return;
            case 650:
                this.lb_tracktemp = ((System.Windows.Controls.Label)(target));
                return;
            case 651:
                this.lb_tracktempVal = ((System.Windows.Controls.Label)(target));
                return;
            case 652:
                this.lb_tracktempValC = ((System.Windows.Controls.Label)(target));
                return;
            case 653:
                this.lb_car = ((System.Windows.Controls.Label)(target));
                return;
            case 654:
                this.lb_carVal = ((System.Windows.Controls.Label)(target));
                return;
            case 655:
                this.lb_carValC = ((System.Windows.Controls.Label)(target));
                return;
            case 656:
                this.lb_tyre = ((System.Windows.Controls.Label)(target));
                return;
            case 657:
                this.lb_tyreVal = ((System.Windows.Controls.Label)(target));
                return;
            case 658:
                this.lb_tyreValC = ((System.Windows.Controls.Label)(target));
                return;
            case 659:
                this.lb_date = ((System.Windows.Controls.Label)(target));
                return;
            case 660:
                this.lb_dateVal = ((System.Windows.Controls.Label)(target));
                return;
            case 661:
                this.lb_dateValC = ((System.Windows.Controls.Label)(target));
                return;
            case 662:
                this.lb_lapTime = ((System.Windows.Controls.Label)(target));
                return;
            case 663:
                this.lb_lapTimeVal = ((System.Windows.Controls.Label)(target));
                return;
            case 664:
                this.lb_lapTimeValC = ((System.Windows.Controls.Label)(target));
                return;
            case 665:
                this.lb_S1 = ((System.Windows.Controls.Label)(target));
                return;
            case 666:
                this.lb_S1Val = ((System.Windows.Controls.Label)(target));
                return;
            case 667:
                this.lb_S1ValC = ((System.Windows.Controls.Label)(target));
                return;
            case 668:
                this.lb_S2 = ((System.Windows.Controls.Label)(target));
                return;
            case 669:
                this.lb_S2Val = ((System.Windows.Controls.Label)(target));
                return;
            case 670:
                this.lb_S2ValC = ((System.Windows.Controls.Label)(target));
                return;
            case 671:
                this.lb_S3 = ((System.Windows.Controls.Label)(target));
                return;
            case 672:
                this.lb_S3Val = ((System.Windows.Controls.Label)(target));
                return;
            case 673:
                this.lb_S3ValC = ((System.Windows.Controls.Label)(target));
                return;
            case 674:
                this.lb_topSpeedMeas = ((System.Windows.Controls.Label)(target));
                return;
            case 675:
                this.lb_topSpeedMeasVal = ((System.Windows.Controls.Label)(target));
                return;
            case 676:
                this.lb_topSpeedMeasC = ((System.Windows.Controls.Label)(target));
                return;
            case 677:
                this.cmd_TelemetryScenario1 = ((System.Windows.Controls.ComboBox)(target));
                
                #line 4160 "..\..\..\TabWindow.xaml"
                this.cmd_TelemetryScenario1.Loaded += new System.Windows.RoutedEventHandler(this.Cmd_TelemetryScenario1);
                
                #line default
                #line hidden
                
                #line 4161 "..\..\..\TabWindow.xaml"
                this.cmd_TelemetryScenario1.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Cmd_TelemetryScenario1_SelectionChanged);
                
                #line default
                #line hidden
                return;
            case 678:
                this.lb_Telemetry1_label1 = ((System.Windows.Controls.Label)(target));
                return;
            case 679:
                this.lb_Telemetry1_label2 = ((System.Windows.Controls.Label)(target));
                return;
            case 680:
                this.lbDiagr1_Avg = ((System.Windows.Controls.Label)(target));
                return;
            case 681:
                this.lbDiagr1_Min = ((System.Windows.Controls.Label)(target));
                return;
            case 682:
                this.lbDiagr1_Max = ((System.Windows.Controls.Label)(target));
                return;
            case 683:
                this.lbDiagr1_100 = ((System.Windows.Controls.Label)(target));
                return;
            case 684:
                this.lbDiagr1_80 = ((System.Windows.Controls.Label)(target));
                return;
            case 685:
                this.myTelemetry1 = ((LiveCharts.Wpf.CartesianChart)(target));
                
                #line 4167 "..\..\..\TabWindow.xaml"
                this.myTelemetry1.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.myTelemetry1_MouseLeftButtonDown);
                
                #line default
                #line hidden
                
                #line 4168 "..\..\..\TabWindow.xaml"
                this.myTelemetry1.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.myTelemetry1_MouseLeftButtonUp);
                
                #line default
                #line hidden
                
                #line 4169 "..\..\..\TabWindow.xaml"
                this.myTelemetry1.MouseMove += new System.Windows.Input.MouseEventHandler(this.myTelemetry1_MouseMove);
                
                #line default
                #line hidden
                
                #line 4170 "..\..\..\TabWindow.xaml"
                this.myTelemetry1.MouseRightButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.myTelemetry1_MouseRightButtonDown);
                
                #line default
                #line hidden
                
                #line 4171 "..\..\..\TabWindow.xaml"
                this.myTelemetry1.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.myTelemetry1_MouseRightButtonUp);
                
                #line default
                #line hidden
                
                #line 4172 "..\..\..\TabWindow.xaml"
                this.myTelemetry1.MouseEnter += new System.Windows.Input.MouseEventHandler(this.myTelemetry1_MouseEnter);
                
                #line default
                #line hidden
                
                #line 4173 "..\..\..\TabWindow.xaml"
                this.myTelemetry1.MouseLeave += new System.Windows.Input.MouseEventHandler(this.myTelemetry1_MouseLeave);
                
                #line default
                #line hidden
                return;
            case 686:
                this.icSetupnorm = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 687:
                this.cmd_TelemetryScenario2 = ((System.Windows.Controls.ComboBox)(target));
                
                #line 4197 "..\..\..\TabWindow.xaml"
                this.cmd_TelemetryScenario2.Loaded += new System.Windows.RoutedEventHandler(this.Cmd_TelemetryScenario2);
                
                #line default
                #line hidden
                
                #line 4198 "..\..\..\TabWindow.xaml"
                this.cmd_TelemetryScenario2.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Cmd_TelemetryScenario2_SelectionChanged);
                
                #line default
                #line hidden
                return;
            case 688:
                this.my2CanvasRaceTrackSetup = ((System.Windows.Controls.Canvas)(target));
                return;
            case 689:
                this.my2CanvasRaceTrackPosition = ((System.Windows.Controls.Canvas)(target));
                return;
            case 690:
                this.my2PolylineRival = ((System.Windows.Shapes.Polyline)(target));
                return;
            case 691:
                this.lb_tyreTempBest = ((System.Windows.Controls.Label)(target));
                return;
            case 692:
                this.myTelemetryEPMGear = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 693:
                this.lb_hist_lo_Rebound_FL = ((System.Windows.Controls.Label)(target));
                return;
            case 694:
                this.lb_hist_lo_Bump_FL = ((System.Windows.Controls.Label)(target));
                return;
            case 695:
                this.myHistogrammFL = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 696:
                this.lb_hist_lo_Rebound_FR = ((System.Windows.Controls.Label)(target));
                return;
            case 697:
                this.lb_hist_lo_Bump_FR = ((System.Windows.Controls.Label)(target));
                return;
            case 698:
                this.myHistogrammFR = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 699:
                this.lb_hist_lo_Rebound_RL = ((System.Windows.Controls.Label)(target));
                return;
            case 700:
                this.lb_hist_lo_Bump_RL = ((System.Windows.Controls.Label)(target));
                return;
            case 701:
                this.myHistogrammRL = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 702:
                this.lb_hist_lo_Rebound_RR = ((System.Windows.Controls.Label)(target));
                return;
            case 703:
                this.lb_hist_lo_Bump_RR = ((System.Windows.Controls.Label)(target));
                return;
            case 704:
                this.myHistogrammRR = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 705:
                this.cmd_TelemetryScenario3 = ((System.Windows.Controls.ComboBox)(target));
                
                #line 4313 "..\..\..\TabWindow.xaml"
                this.cmd_TelemetryScenario3.Loaded += new System.Windows.RoutedEventHandler(this.Cmd_TelemetryScenario3);
                
                #line default
                #line hidden
                
                #line 4314 "..\..\..\TabWindow.xaml"
                this.cmd_TelemetryScenario3.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Cmd_TelemetryScenario3_SelectionChanged);
                
                #line default
                #line hidden
                return;
            case 706:
                this.myTelemetry3 = ((LiveCharts.Wpf.CartesianChart)(target));
                
                #line 4329 "..\..\..\TabWindow.xaml"
                this.myTelemetry3.MouseMove += new System.Windows.Input.MouseEventHandler(this.myTelemetry1_MouseMove);
                
                #line default
                #line hidden
                
                #line 4330 "..\..\..\TabWindow.xaml"
                this.myTelemetry3.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.myTelemetry1_MouseLeftButtonDown);
                
                #line default
                #line hidden
                
                #line 4331 "..\..\..\TabWindow.xaml"
                this.myTelemetry3.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.myTelemetry1_MouseLeftButtonUp);
                
                #line default
                #line hidden
                
                #line 4332 "..\..\..\TabWindow.xaml"
                this.myTelemetry3.MouseRightButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.myTelemetry1_MouseRightButtonDown);
                
                #line default
                #line hidden
                
                #line 4333 "..\..\..\TabWindow.xaml"
                this.myTelemetry3.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.myTelemetry1_MouseRightButtonUp);
                
                #line default
                #line hidden
                
                #line 4334 "..\..\..\TabWindow.xaml"
                this.myTelemetry3.MouseEnter += new System.Windows.Input.MouseEventHandler(this.myTelemetry3_MouseEnter);
                
                #line default
                #line hidden
                
                #line 4335 "..\..\..\TabWindow.xaml"
                this.myTelemetry3.MouseLeave += new System.Windows.Input.MouseEventHandler(this.myTelemetry3_MouseLeave);
                
                #line default
                #line hidden
                return;
            case 707:
                this.myTDA = ((System.Windows.Controls.Canvas)(target));
                return;
            case 708:
                this.tb_career = ((System.Windows.Controls.TabItem)(target));
                
                #line 4372 "..\..\..\TabWindow.xaml"
                this.tb_career.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.tb_career_PreviewMouseDown);
                
                #line default
                #line hidden
                return;
            case 709:
                this.grSessionInfo = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 710:
                this.lb_seasonId = ((System.Windows.Controls.Label)(target));
                return;
            case 711:
                this.lb_weekendId = ((System.Windows.Controls.Label)(target));
                return;
            case 712:
                this.lb_sessionId = ((System.Windows.Controls.Label)(target));
                return;
            case 713:
                this.lb_aiDiff = ((System.Windows.Controls.Label)(target));
                return;
            case 714:
                this.lb_kmDriven = ((System.Windows.Controls.Label)(target));
                return;
            case 715:
                this.lb_Pole = ((System.Windows.Controls.Label)(target));
                return;
            case 716:
                this.lb_AvgQualPos = ((System.Windows.Controls.Label)(target));
                return;
            case 717:
                this.lb_Q3Achieved = ((System.Windows.Controls.Label)(target));
                return;
            case 718:
                this.lb_StartReaction = ((System.Windows.Controls.Label)(target));
                return;
            case 719:
                this.lb_Wins = ((System.Windows.Controls.Label)(target));
                return;
            case 720:
                this.lb_Podiums = ((System.Windows.Controls.Label)(target));
                return;
            case 721:
                this.lb_AvgRacePos = ((System.Windows.Controls.Label)(target));
                return;
            case 722:
                this.lb_BestResult = ((System.Windows.Controls.Label)(target));
                return;
            case 723:
                this.lb_FastestLaps = ((System.Windows.Controls.Label)(target));
                return;
            case 724:
                this.lb_Overtakes = ((System.Windows.Controls.Label)(target));
                return;
            case 725:
                this.lb_Starts = ((System.Windows.Controls.Label)(target));
                return;
            case 726:
                this.lb_DnF = ((System.Windows.Controls.Label)(target));
                return;
            case 727:
                this.lb_Retirements = ((System.Windows.Controls.Label)(target));
                return;
            case 728:
                this.lb_Disqualifications = ((System.Windows.Controls.Label)(target));
                return;
            case 729:
                this.lb_PenSum = ((System.Windows.Controls.Label)(target));
                return;
            case 730:
                this.lb_LeadershipDistance = ((System.Windows.Controls.Label)(target));
                return;
            case 731:
                this.lb_LeadershipLaps = ((System.Windows.Controls.Label)(target));
                return;
            case 732:
                this.lb_Points = ((System.Windows.Controls.Label)(target));
                return;
            case 733:
                this.lb_LapsDriven = ((System.Windows.Controls.Label)(target));
                return;
            case 734:
                this.grSessionHistory = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 735:
                this.LstCareerHistory = ((System.Windows.Controls.DataGrid)(target));
                
                #line 4722 "..\..\..\TabWindow.xaml"
                this.LstCareerHistory.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.lst_careerHistory_SelectionChanged);
                
                #line default
                #line hidden
                return;
            case 736:
                
                #line 4735 "..\..\..\TabWindow.xaml"
                ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItem_ShowAll);
                
                #line default
                #line hidden
                return;
            case 737:
                
                #line 4738 "..\..\..\TabWindow.xaml"
                ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItem_ShowWeekend);
                
                #line default
                #line hidden
                return;
            case 738:
                
                #line 4739 "..\..\..\TabWindow.xaml"
                ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItem_ShowSeason);
                
                #line default
                #line hidden
                return;
            case 739:
                
                #line 4740 "..\..\..\TabWindow.xaml"
                ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItem_SaveSeason);
                
                #line default
                #line hidden
                return;
            case 740:
                
                #line 4742 "..\..\..\TabWindow.xaml"
                ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItem_ShowTrack);
                
                #line default
                #line hidden
                return;
            case 741:
                
                #line 4745 "..\..\..\TabWindow.xaml"
                ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItem_DeleteEntry);
                
                #line default
                #line hidden
                return;
            case 742:
                this.grEngineWear = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 743:
                this.chart_CareerHistory = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 744:
                this.cmb_CareerSessionId = ((System.Windows.Controls.ComboBox)(target));
                
                #line 4786 "..\..\..\TabWindow.xaml"
                this.cmb_CareerSessionId.Loaded += new System.Windows.RoutedEventHandler(this.cmb_CareerSeasonID_Loaded);
                
                #line default
                #line hidden
                
                #line 4786 "..\..\..\TabWindow.xaml"
                this.cmb_CareerSessionId.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb_CareerSessionId_SelectionChanged);
                
                #line default
                #line hidden
                return;
            case 745:
                this.btnUpdate = ((System.Windows.Controls.Button)(target));
                
                #line 4809 "..\..\..\TabWindow.xaml"
                this.btnUpdate.Click += new System.Windows.RoutedEventHandler(this.ButtonRefresh_Click);
                
                #line default
                #line hidden
                return;
            case 746:
                this.tab_Statistic = ((System.Windows.Controls.TabItem)(target));
                
                #line 5009 "..\..\..\TabWindow.xaml"
                this.tab_Statistic.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.tab_Statistic_PreviewMouseDown);
                
                #line default
                #line hidden
                return;
            case 747:
                this.lb_m_sessionTimeLeftStatistics = ((System.Windows.Controls.Label)(target));
                return;
            case 748:
                this.grTopSpeedRank = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 749:
                this.lst_raceStatsTab = ((System.Windows.Controls.ListView)(target));
                return;
            case 750:
                
                #line 5046 "..\..\..\TabWindow.xaml"
                ((System.Windows.Controls.Primitives.ButtonBase)(target)).Click += new System.Windows.RoutedEventHandler(this.lvUsersColumnHeader_Click);
                
                #line default
                #line hidden
                return;
            case 751:
                this.grSessionSettings = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 752:
                this.lbTyreTemperatureModel = ((System.Windows.Controls.Label)(target));
                return;
            case 753:
                this.lbRecoveryMode = ((System.Windows.Controls.Label)(target));
                return;
            case 754:
                this.lbSurfaceType = ((System.Windows.Controls.Label)(target));
                return;
            case 755:
                this.lbLowFuelMode = ((System.Windows.Controls.Label)(target));
                return;
            case 756:
                this.lbPitLaneTyreSim = ((System.Windows.Controls.Label)(target));
                return;
            case 757:
                this.lbCarDamage = ((System.Windows.Controls.Label)(target));
                return;
            case 758:
                this.lbCarDamageRate = ((System.Windows.Controls.Label)(target));
                return;
            case 759:
                this.lbUnsafePitRelease = ((System.Windows.Controls.Label)(target));
                return;
            case 760:
                this.lbParcFerme = ((System.Windows.Controls.Label)(target));
                return;
            case 761:
                this.lbPitLaneTyreSim2 = ((System.Windows.Controls.Label)(target));
                return;
            case 762:
                this.lbCornerCuttingStringency = ((System.Windows.Controls.Label)(target));
                return;
            case 763:
                this.lbFormationLap = ((System.Windows.Controls.Label)(target));
                return;
            case 764:
                this.lbLicenceLevelSolo = ((System.Windows.Controls.Label)(target));
                return;
            case 765:
                this.lbLicenceLevelMP = ((System.Windows.Controls.Label)(target));
                return;
            case 766:
                this.lbRaceStarts = ((System.Windows.Controls.Label)(target));
                return;
            case 767:
                this.lbCollisions = ((System.Windows.Controls.Label)(target));
                return;
            case 768:
                this.lbCollisionsOffForFirstLapOnly = ((System.Windows.Controls.Label)(target));
                return;
            case 769:
                this.grStatisticsSessionTimes = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 770:
                this.lbStatSession = ((System.Windows.Controls.Label)(target));
                return;
            case 771:
                this.lbStatBestLapTime = ((System.Windows.Controls.Label)(target));
                return;
            case 772:
                this.lb_bestLapTimeLap = ((System.Windows.Controls.Label)(target));
                return;
            case 773:
                this.lb_bestLapTime = ((System.Windows.Controls.Label)(target));
                return;
            case 774:
                this.lb_bestLapTimeDriver = ((System.Windows.Controls.Label)(target));
                return;
            case 775:
                this.lbStatBestS1 = ((System.Windows.Controls.Label)(target));
                return;
            case 776:
                this.lb_S1_VeryBest = ((System.Windows.Controls.Label)(target));
                return;
            case 777:
                this.lb_S1_VeryBestDriver = ((System.Windows.Controls.Label)(target));
                return;
            case 778:
                this.lbStatBestS2 = ((System.Windows.Controls.Label)(target));
                return;
            case 779:
                this.lb_S2_VeryBest = ((System.Windows.Controls.Label)(target));
                return;
            case 780:
                this.lb_S2_VeryBestDriver = ((System.Windows.Controls.Label)(target));
                return;
            case 781:
                this.lbStatBestS3 = ((System.Windows.Controls.Label)(target));
                return;
            case 782:
                this.lb_S3_VeryBest = ((System.Windows.Controls.Label)(target));
                return;
            case 783:
                this.lb_S3_VeryBestDriver = ((System.Windows.Controls.Label)(target));
                return;
            case 784:
                this.lbStatSessionPersonalBest = ((System.Windows.Controls.Label)(target));
                return;
            case 785:
                this.lb_PersonalBestSession = ((System.Windows.Controls.Label)(target));
                return;
            case 786:
                this.lb_YourBestLapTime = ((System.Windows.Controls.Label)(target));
                return;
            case 787:
                this.lb_PersonalTimeDiff = ((System.Windows.Controls.Label)(target));
                return;
            case 788:
                this.lb_S1_YourVeryBest = ((System.Windows.Controls.Label)(target));
                return;
            case 789:
                this.lb_S1_YourVeryBestDiff = ((System.Windows.Controls.Label)(target));
                return;
            case 790:
                this.lb_S2_YourVeryBest = ((System.Windows.Controls.Label)(target));
                return;
            case 791:
                this.lb_S2_YourVeryBestDiff = ((System.Windows.Controls.Label)(target));
                return;
            case 792:
                this.lb_S3_YourVeryBest = ((System.Windows.Controls.Label)(target));
                return;
            case 793:
                this.lb_S3_YourVeryBestDiff = ((System.Windows.Controls.Label)(target));
                return;
            case 794:
                this.lbStatHistory = ((System.Windows.Controls.Label)(target));
                return;
            case 795:
                this.lbStatHistoryPersonalBest = ((System.Windows.Controls.Label)(target));
                return;
            case 796:
                this.lb_PersonalBest = ((System.Windows.Controls.Label)(target));
                return;
            case 797:
                this.lb_HYourBestLapTime = ((System.Windows.Controls.Label)(target));
                return;
            case 798:
                this.lb_S1_HYourVeryBest = ((System.Windows.Controls.Label)(target));
                return;
            case 799:
                this.lb_S2_HYourVeryBest = ((System.Windows.Controls.Label)(target));
                return;
            case 800:
                this.lb_S3_HYourVeryBest = ((System.Windows.Controls.Label)(target));
                return;
            case 801:
                this.lbHistoryFriendBest = ((System.Windows.Controls.Label)(target));
                return;
            case 802:
                this.lb_FriendBest = ((System.Windows.Controls.Label)(target));
                return;
            case 803:
                this.lb_FriendBestLapTime = ((System.Windows.Controls.Label)(target));
                return;
            case 804:
                this.lb_S1_FriendVeryBest = ((System.Windows.Controls.Label)(target));
                return;
            case 805:
                this.lb_S2_FriendVeryBest = ((System.Windows.Controls.Label)(target));
                return;
            case 806:
                this.lb_S3_FriendVeryBest = ((System.Windows.Controls.Label)(target));
                return;
            case 807:
                this.grEngineRadio = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 808:
                this.lb_engineerMsg = ((System.Windows.Controls.ListBox)(target));
                return;
            case 809:
                this.tb_racePrep = ((System.Windows.Controls.TabItem)(target));
                
                #line 5258 "..\..\..\TabWindow.xaml"
                this.tb_racePrep.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.tb_racePrep_PreviewMouseDown);
                
                #line default
                #line hidden
                
                #line 5259 "..\..\..\TabWindow.xaml"
                this.tb_racePrep.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.tb_racePrep_MouseDown);
                
                #line default
                #line hidden
                return;
            case 810:
                this.gr_WeatherInfo = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 811:
                this.myRacePrepWeatherInfo1 = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 812:
                this.myRacePrepWeatherInfo2 = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 813:
                this.iconRaceWeather0 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 814:
                this.iconRaceWeather1 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 815:
                this.iconRaceWeather2 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 816:
                this.iconRaceWeather3 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 817:
                this.iconRaceWeather4 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 818:
                this.iconRaceWeather5 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 819:
                this.iconRaceWeather6 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 820:
                this.iconRaceWeather7 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 821:
                this.iconRaceWeather8 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 822:
                this.gb_Weather2Info = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 823:
                this.myRace2PrepWeatherInfo1 = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 824:
                this.myRace2PrepWeatherInfo2 = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 825:
                this.iconRace2Weather0 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 826:
                this.iconRace2Weather1 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 827:
                this.iconRace2Weather2 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 828:
                this.iconRace2Weather3 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 829:
                this.iconRace2Weather4 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 830:
                this.iconRace2Weather5 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 831:
                this.iconRace2Weather6 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 832:
                this.iconRace2Weather7 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 833:
                this.iconRace2Weather8 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 834:
                this.grRaceStartControl = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 835:
                this.elControl1 = ((System.Windows.Shapes.Ellipse)(target));
                return;
            case 836:
                this.elControl2 = ((System.Windows.Shapes.Ellipse)(target));
                return;
            case 837:
                this.elControl3 = ((System.Windows.Shapes.Ellipse)(target));
                return;
            case 838:
                this.elControl4 = ((System.Windows.Shapes.Ellipse)(target));
                return;
            case 839:
                this.elControl5 = ((System.Windows.Shapes.Ellipse)(target));
                return;
            case 840:
                this.lbRaceControlEpm = ((System.Windows.Controls.Label)(target));
                return;
            case 841:
                this.lbRacePrepReactionTime = ((System.Windows.Controls.Label)(target));
                return;
            case 842:
                this.lbRaceControlReactionTime = ((System.Windows.Controls.Label)(target));
                return;
            case 843:
                this.lbRaceControlApp = ((System.Windows.Controls.Label)(target));
                return;
            case 844:
                this.lbRaceControlRpmMin = ((System.Windows.Controls.Label)(target));
                return;
            case 845:
                this.lbRaceControlRpmMax = ((System.Windows.Controls.Label)(target));
                return;
            case 846:
                this.lbRaceControlThrottleMin = ((System.Windows.Controls.Label)(target));
                return;
            case 847:
                this.lbRaceControlThrottleMax = ((System.Windows.Controls.Label)(target));
                return;
            case 848:
                this.lbRaceControlThrottle = ((System.Windows.Controls.Label)(target));
                return;
            case 849:
                this.lbRaceControlEngineSpeed = ((System.Windows.Controls.Label)(target));
                return;
            case 850:
                this.tbRaceControlEpmMin = ((System.Windows.Controls.TextBox)(target));
                
                #line 5618 "..\..\..\TabWindow.xaml"
                this.tbRaceControlEpmMin.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);
                
                #line default
                #line hidden
                
                #line 5618 "..\..\..\TabWindow.xaml"
                this.tbRaceControlEpmMin.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tbRaceControlEpmMin_TextChanged);
                
                #line default
                #line hidden
                return;
            case 851:
                this.tbRaceControlEpmMax = ((System.Windows.Controls.TextBox)(target));
                
                #line 5625 "..\..\..\TabWindow.xaml"
                this.tbRaceControlEpmMax.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);
                
                #line default
                #line hidden
                
                #line 5625 "..\..\..\TabWindow.xaml"
                this.tbRaceControlEpmMax.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tbRaceControlEpmMax_TextChanged);
                
                #line default
                #line hidden
                return;
            case 852:
                this.tbRaceControlAppMin = ((System.Windows.Controls.TextBox)(target));
                
                #line 5632 "..\..\..\TabWindow.xaml"
                this.tbRaceControlAppMin.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);
                
                #line default
                #line hidden
                
                #line 5632 "..\..\..\TabWindow.xaml"
                this.tbRaceControlAppMin.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tbRaceControlAppMin_TextChanged);
                
                #line default
                #line hidden
                return;
            case 853:
                this.tbRaceControlAppMax = ((System.Windows.Controls.TextBox)(target));
                
                #line 5639 "..\..\..\TabWindow.xaml"
                this.tbRaceControlAppMax.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);
                
                #line default
                #line hidden
                
                #line 5639 "..\..\..\TabWindow.xaml"
                this.tbRaceControlAppMax.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tbRaceControlAppMax_TextChanged);
                
                #line default
                #line hidden
                return;
            case 854:
                this.recRaceControlEpm = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 855:
                this.recRaceControlApp = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 856:
                this.recRaceControlEpmMin = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 857:
                this.recRaceControlEpmMax = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 858:
                this.recRaceControlAppMin = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 859:
                this.recRaceControlAppMax = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 860:
                this.GbxRacePreparation = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 861:
                this.lbSessionLength = ((System.Windows.Controls.Label)(target));
                return;
            case 862:
                this.lbAvgFuelCons = ((System.Windows.Controls.Label)(target));
                return;
            case 863:
                this.lbFuelConsCalc = ((System.Windows.Controls.Label)(target));
                return;
            case 864:
                this.lbWeekendAvgFuelCons = ((System.Windows.Controls.Label)(target));
                return;
            case 865:
                this.lbWeekendFuelConsCalc = ((System.Windows.Controls.Label)(target));
                return;
            case 866:
                this.lbAvgTyreWearSoft = ((System.Windows.Controls.Label)(target));
                return;
            case 867:
                this.lbAvgTyreWearMedium = ((System.Windows.Controls.Label)(target));
                return;
            case 868:
                this.lbAvgTyreWearHard = ((System.Windows.Controls.Label)(target));
                return;
            case 869:
                this.lbAvgTyreWearSuperSoft = ((System.Windows.Controls.Label)(target));
                return;
            case 870:
                this.lbAvgTyreWearInter = ((System.Windows.Controls.Label)(target));
                return;
            case 871:
                this.lbAvgTyreWearWet = ((System.Windows.Controls.Label)(target));
                return;
            case 872:
                this.BtnRaceWeatherForecast = ((System.Windows.Controls.Button)(target));
                
                #line 6266 "..\..\..\TabWindow.xaml"
                this.BtnRaceWeatherForecast.Click += new System.Windows.RoutedEventHandler(this.BtnRaceWeatherForecast_Click);
                
                #line default
                #line hidden
                return;
            case 873:
                this.BtnPitstopStrategy = ((System.Windows.Controls.Button)(target));
                
                #line 6285 "..\..\..\TabWindow.xaml"
                this.BtnPitstopStrategy.Click += new System.Windows.RoutedEventHandler(this.BtnPitstopStrategy_Click);
                
                #line default
                #line hidden
                return;
            case 874:
                this.GbxPitstop = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 875:
                this.PitstopStrategyInfo = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 876:
                this.PitstopStrategyTyreWearInfo = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 877:
                this.pitstopScenarioPlot = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 878:
                this.LbPitStrategyInfo1 = ((System.Windows.Controls.Label)(target));
                return;
            case 879:
                this.LbRaceTimeComplete = ((System.Windows.Controls.Label)(target));
                return;
            case 880:
                this.tb_dummy = ((System.Windows.Controls.TextBox)(target));
                return;
            case 881:
                this.lb_PrepStint1 = ((System.Windows.Controls.Label)(target));
                return;
            case 882:
                this.lb_PrepStint1Range = ((System.Windows.Controls.Label)(target));
                return;
            case 883:
                
                #line 6578 "..\..\..\TabWindow.xaml"
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.button_stint1minus);
                
                #line default
                #line hidden
                return;
            case 884:
                this.tb_PrepStint1End = ((System.Windows.Controls.TextBox)(target));
                
                #line 6588 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint1End.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);
                
                #line default
                #line hidden
                
                #line 6589 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint1End.LostFocus += new System.Windows.RoutedEventHandler(this.tb_PrepStint_LostFocus);
                
                #line default
                #line hidden
                
                #line 6590 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint1End.KeyDown += new System.Windows.Input.KeyEventHandler(this.tb_PrepStint_KeyDown);
                
                #line default
                #line hidden
                return;
            case 885:
                
                #line 6616 "..\..\..\TabWindow.xaml"
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.button_stint1plus);
                
                #line default
                #line hidden
                return;
            case 886:
                
                #line 6632 "..\..\..\TabWindow.xaml"
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.button_stint1TyreMinus);
                
                #line default
                #line hidden
                return;
            case 887:
                this.img_PrepStint1 = ((System.Windows.Controls.Image)(target));
                return;
            case 888:
                
                #line 6650 "..\..\..\TabWindow.xaml"
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.button_stint1TyrePlus);
                
                #line default
                #line hidden
                return;
            case 889:
                this.lb_PrepStint1LapTime = ((System.Windows.Controls.Label)(target));
                return;
            case 890:
                this.rc_stint1LapTimeMinus = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 891:
                
                #line 6693 "..\..\..\TabWindow.xaml"
                ((System.Windows.Shapes.Rectangle)(target)).MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.button_stint1TimeMinus);
                
                #line default
                #line hidden
                return;
            case 892:
                this.tb_PrepStint1LapTime = ((System.Windows.Controls.TextBox)(target));
                
                #line 6707 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint1LapTime.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberDoubleValidationTextBox);
                
                #line default
                #line hidden
                
                #line 6707 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint1LapTime.LostFocus += new System.Windows.RoutedEventHandler(this.tb_PrepStint_LostFocus);
                
                #line default
                #line hidden
                
                #line 6708 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint1LapTime.KeyDown += new System.Windows.Input.KeyEventHandler(this.tb_PrepStint_KeyDown);
                
                #line default
                #line hidden
                return;
            case 893:
                this.rc_stint1LapTimePlus = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 894:
                
                #line 6736 "..\..\..\TabWindow.xaml"
                ((System.Windows.Shapes.Rectangle)(target)).MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.button_stint1TimePlus);
                
                #line default
                #line hidden
                return;
            case 895:
                this.lb_PrepStint1TyreWear = ((System.Windows.Controls.Label)(target));
                return;
            case 896:
                this.tb_PrepStint1TyreWear = ((System.Windows.Controls.TextBox)(target));
                
                #line 6755 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint1TyreWear.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberDoubleValidationTextBox);
                
                #line default
                #line hidden
                
                #line 6755 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint1TyreWear.LostFocus += new System.Windows.RoutedEventHandler(this.tb_PrepStint_LostFocus);
                
                #line default
                #line hidden
                
                #line 6756 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint1TyreWear.KeyDown += new System.Windows.Input.KeyEventHandler(this.tb_PrepStint_KeyDown);
                
                #line default
                #line hidden
                return;
            case 897:
                this.ic_StintClose = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 898:
                this.rc_StintClose = ((System.Windows.Shapes.Rectangle)(target));
                
                #line 6777 "..\..\..\TabWindow.xaml"
                this.rc_StintClose.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.button_deleteStint);
                
                #line default
                #line hidden
                return;
            case 899:
                this.ic_StintAdd = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 900:
                this.rc_StintAdd = ((System.Windows.Shapes.Rectangle)(target));
                
                #line 6810 "..\..\..\TabWindow.xaml"
                this.rc_StintAdd.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.button_addStint);
                
                #line default
                #line hidden
                return;
            case 901:
                this.lb_PrepStint2 = ((System.Windows.Controls.Label)(target));
                return;
            case 902:
                this.lb_PrepStint2Range = ((System.Windows.Controls.Label)(target));
                return;
            case 903:
                this.ic_Stint2Minus = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 904:
                this.rc_Stint2Minus = ((System.Windows.Shapes.Rectangle)(target));
                
                #line 6861 "..\..\..\TabWindow.xaml"
                this.rc_Stint2Minus.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.button_stint2minus);
                
                #line default
                #line hidden
                return;
            case 905:
                this.tb_PrepStint2End = ((System.Windows.Controls.TextBox)(target));
                
                #line 6879 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint2End.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);
                
                #line default
                #line hidden
                
                #line 6880 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint2End.KeyDown += new System.Windows.Input.KeyEventHandler(this.tb_PrepStint_KeyDown);
                
                #line default
                #line hidden
                
                #line 6881 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint2End.LostFocus += new System.Windows.RoutedEventHandler(this.tb_PrepStint_LostFocus);
                
                #line default
                #line hidden
                return;
            case 906:
                this.ic_Stint2Plus = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 907:
                this.rc_Stint2Plus = ((System.Windows.Shapes.Rectangle)(target));
                
                #line 6901 "..\..\..\TabWindow.xaml"
                this.rc_Stint2Plus.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.button_stint2plus);
                
                #line default
                #line hidden
                return;
            case 908:
                this.lb_PrepStint2TyreWear = ((System.Windows.Controls.Label)(target));
                return;
            case 909:
                this.tb_PrepStint2TyreWear = ((System.Windows.Controls.TextBox)(target));
                
                #line 6919 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint2TyreWear.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberDoubleValidationTextBox);
                
                #line default
                #line hidden
                
                #line 6920 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint2TyreWear.LostFocus += new System.Windows.RoutedEventHandler(this.tb_PrepStint_LostFocus);
                
                #line default
                #line hidden
                
                #line 6921 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint2TyreWear.KeyDown += new System.Windows.Input.KeyEventHandler(this.tb_PrepStint_KeyDown);
                
                #line default
                #line hidden
                return;
            case 910:
                this.ic_stint2TyreMinus = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 911:
                this.rc_stint2TyreMinus = ((System.Windows.Shapes.Rectangle)(target));
                
                #line 6943 "..\..\..\TabWindow.xaml"
                this.rc_stint2TyreMinus.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.button_stint2TyreMinus);
                
                #line default
                #line hidden
                return;
            case 912:
                this.img_PrepStint2 = ((System.Windows.Controls.Image)(target));
                return;
            case 913:
                this.ic_stint2TyrePlus = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 914:
                this.rc_stint2TyrePlus = ((System.Windows.Shapes.Rectangle)(target));
                
                #line 6968 "..\..\..\TabWindow.xaml"
                this.rc_stint2TyrePlus.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.button_stint2TyrePlus);
                
                #line default
                #line hidden
                return;
            case 915:
                this.lb_PrepStint2LapTime = ((System.Windows.Controls.Label)(target));
                return;
            case 916:
                this.ic_stint2LapTimeMinus = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 917:
                this.rc_stint2LapTimeMinus = ((System.Windows.Shapes.Rectangle)(target));
                
                #line 6991 "..\..\..\TabWindow.xaml"
                this.rc_stint2LapTimeMinus.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.button_stint2TimeMinus);
                
                #line default
                #line hidden
                return;
            case 918:
                this.tb_PrepStint2LapTime = ((System.Windows.Controls.TextBox)(target));
                
                #line 7006 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint2LapTime.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberDoubleValidationTextBox);
                
                #line default
                #line hidden
                
                #line 7007 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint2LapTime.LostFocus += new System.Windows.RoutedEventHandler(this.tb_PrepStint_LostFocus);
                
                #line default
                #line hidden
                
                #line 7008 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint2LapTime.KeyDown += new System.Windows.Input.KeyEventHandler(this.tb_PrepStint_KeyDown);
                
                #line default
                #line hidden
                return;
            case 919:
                this.ic_stint2LapTimePlus = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 920:
                this.rc_stint2LapTimePlus = ((System.Windows.Shapes.Rectangle)(target));
                
                #line 7032 "..\..\..\TabWindow.xaml"
                this.rc_stint2LapTimePlus.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.button_stint2TimePlus);
                
                #line default
                #line hidden
                return;
            case 921:
                this.ic_Stint3Close = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 922:
                this.rc_Stint3Close = ((System.Windows.Shapes.Rectangle)(target));
                
                #line 7059 "..\..\..\TabWindow.xaml"
                this.rc_Stint3Close.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.button_deleteStint);
                
                #line default
                #line hidden
                return;
            case 923:
                this.ic_Stint3Add = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 924:
                this.rc_Stint3Add = ((System.Windows.Shapes.Rectangle)(target));
                
                #line 7092 "..\..\..\TabWindow.xaml"
                this.rc_Stint3Add.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.button_addStint);
                
                #line default
                #line hidden
                return;
            case 925:
                this.lb_PrepStint3 = ((System.Windows.Controls.Label)(target));
                return;
            case 926:
                this.lb_PrepStint3Range = ((System.Windows.Controls.Label)(target));
                return;
            case 927:
                this.ic_Stint3Minus = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 928:
                this.rc_Stint3Minus = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 929:
                this.tb_PrepStint3End = ((System.Windows.Controls.TextBox)(target));
                
                #line 7153 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint3End.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);
                
                #line default
                #line hidden
                
                #line 7154 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint3End.LostFocus += new System.Windows.RoutedEventHandler(this.tb_PrepStint_LostFocus);
                
                #line default
                #line hidden
                
                #line 7155 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint3End.KeyDown += new System.Windows.Input.KeyEventHandler(this.tb_PrepStint_KeyDown);
                
                #line default
                #line hidden
                return;
            case 930:
                this.ic_Stint3Plus = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 931:
                this.rc_Stint3Plus = ((System.Windows.Shapes.Rectangle)(target));
                return;
            case 932:
                this.ic_stint3TyreMinus = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 933:
                this.rc_stint3TyreMinus = ((System.Windows.Shapes.Rectangle)(target));
                
                #line 7175 "..\..\..\TabWindow.xaml"
                this.rc_stint3TyreMinus.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.button_stint3TyreMinus);
                
                #line default
                #line hidden
                return;
            case 934:
                this.img_PrepStint3 = ((System.Windows.Controls.Image)(target));
                return;
            case 935:
                this.ic_stint3TyrePlus = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 936:
                this.rc_stint3TyrePlus = ((System.Windows.Shapes.Rectangle)(target));
                
                #line 7200 "..\..\..\TabWindow.xaml"
                this.rc_stint3TyrePlus.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.button_stint3TyrePlus);
                
                #line default
                #line hidden
                return;
            case 937:
                this.lb_PrepStint3LapTime = ((System.Windows.Controls.Label)(target));
                return;
            case 938:
                this.ic_stint3LapTimeMinus = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 939:
                this.rc_stint3LapTimeMinus = ((System.Windows.Shapes.Rectangle)(target));
                
                #line 7223 "..\..\..\TabWindow.xaml"
                this.rc_stint3LapTimeMinus.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.button_stint3TimeMinus);
                
                #line default
                #line hidden
                return;
            case 940:
                this.tb_PrepStint3LapTime = ((System.Windows.Controls.TextBox)(target));
                
                #line 7238 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint3LapTime.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberDoubleValidationTextBox);
                
                #line default
                #line hidden
                
                #line 7239 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint3LapTime.LostFocus += new System.Windows.RoutedEventHandler(this.tb_PrepStint_LostFocus);
                
                #line default
                #line hidden
                
                #line 7240 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint3LapTime.KeyDown += new System.Windows.Input.KeyEventHandler(this.tb_PrepStint_KeyDown);
                
                #line default
                #line hidden
                return;
            case 941:
                this.ic_stint3LapTimePlus = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 942:
                this.rc_stint3LapTimePlus = ((System.Windows.Shapes.Rectangle)(target));
                
                #line 7264 "..\..\..\TabWindow.xaml"
                this.rc_stint3LapTimePlus.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.button_stint3TimePlus);
                
                #line default
                #line hidden
                return;
            case 943:
                this.lb_PrepStint3TyreWear = ((System.Windows.Controls.Label)(target));
                return;
            case 944:
                this.tb_PrepStint3TyreWear = ((System.Windows.Controls.TextBox)(target));
                
                #line 7283 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint3TyreWear.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberDoubleValidationTextBox);
                
                #line default
                #line hidden
                
                #line 7284 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint3TyreWear.LostFocus += new System.Windows.RoutedEventHandler(this.tb_PrepStint_LostFocus);
                
                #line default
                #line hidden
                
                #line 7285 "..\..\..\TabWindow.xaml"
                this.tb_PrepStint3TyreWear.KeyDown += new System.Windows.Input.KeyEventHandler(this.tb_PrepStint_KeyDown);
                
                #line default
                #line hidden
                return;
            case 945:
                this.lb_RaceLength = ((System.Windows.Controls.Label)(target));
                return;
            case 946:
                this.tb_PrepRaceLength = ((System.Windows.Controls.TextBox)(target));
                
                #line 7335 "..\..\..\TabWindow.xaml"
                this.tb_PrepRaceLength.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);
                
                #line default
                #line hidden
                
                #line 7336 "..\..\..\TabWindow.xaml"
                this.tb_PrepRaceLength.KeyDown += new System.Windows.Input.KeyEventHandler(this.tb_PrepRaceLap_KeyDown);
                
                #line default
                #line hidden
                
                #line 7337 "..\..\..\TabWindow.xaml"
                this.tb_PrepRaceLength.LostFocus += new System.Windows.RoutedEventHandler(this.tb_PrepRaceLap_KeyDown);
                
                #line default
                #line hidden
                
                #line 7338 "..\..\..\TabWindow.xaml"
                this.tb_PrepRaceLength.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_PrepRaceLength_TextChanged);
                
                #line default
                #line hidden
                return;
            case 947:
                this.lb_RacePitStopTime = ((System.Windows.Controls.Label)(target));
                return;
            case 948:
                this.tb_RacePitStopTime = ((System.Windows.Controls.TextBox)(target));
                
                #line 7357 "..\..\..\TabWindow.xaml"
                this.tb_RacePitStopTime.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);
                
                #line default
                #line hidden
                
                #line 7358 "..\..\..\TabWindow.xaml"
                this.tb_RacePitStopTime.LostFocus += new System.Windows.RoutedEventHandler(this.tb_PrepStint_LostFocus);
                
                #line default
                #line hidden
                
                #line 7359 "..\..\..\TabWindow.xaml"
                this.tb_RacePitStopTime.KeyDown += new System.Windows.Input.KeyEventHandler(this.tb_PrepStint_KeyDown);
                
                #line default
                #line hidden
                return;
            case 949:
                this.lb_RaceFuelConsumption = ((System.Windows.Controls.Label)(target));
                return;
            case 950:
                this.tb_RaceFuelConsumption = ((System.Windows.Controls.TextBox)(target));
                
                #line 7392 "..\..\..\TabWindow.xaml"
                this.tb_RaceFuelConsumption.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberDoubleValidationTextBox);
                
                #line default
                #line hidden
                
                #line 7393 "..\..\..\TabWindow.xaml"
                this.tb_RaceFuelConsumption.LostFocus += new System.Windows.RoutedEventHandler(this.tb_PrepRaceLap_KeyDown);
                
                #line default
                #line hidden
                
                #line 7394 "..\..\..\TabWindow.xaml"
                this.tb_RaceFuelConsumption.KeyDown += new System.Windows.Input.KeyEventHandler(this.tb_PrepRaceLap_KeyDown);
                
                #line default
                #line hidden
                
                #line 7395 "..\..\..\TabWindow.xaml"
                this.tb_RaceFuelConsumption.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_RaceFuelConsumption_TextChanged);
                
                #line default
                #line hidden
                return;
            case 951:
                this.lb_RaceFuelLoadFactor = ((System.Windows.Controls.Label)(target));
                return;
            case 952:
                this.tb_RaceFuelLoadFactor = ((System.Windows.Controls.TextBox)(target));
                
                #line 7426 "..\..\..\TabWindow.xaml"
                this.tb_RaceFuelLoadFactor.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberDoubleValidationTextBox);
                
                #line default
                #line hidden
                
                #line 7427 "..\..\..\TabWindow.xaml"
                this.tb_RaceFuelLoadFactor.LostFocus += new System.Windows.RoutedEventHandler(this.tb_PrepStint_LostFocus);
                
                #line default
                #line hidden
                
                #line 7428 "..\..\..\TabWindow.xaml"
                this.tb_RaceFuelLoadFactor.KeyDown += new System.Windows.Input.KeyEventHandler(this.tb_PrepStint_KeyDown);
                
                #line default
                #line hidden
                return;
            case 953:
                this.lb_RaceFuelLoadStart = ((System.Windows.Controls.Label)(target));
                return;
            case 954:
                this.ic_rc_FuelLoadMinus = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 955:
                this.rc_FuelLoadMinus = ((System.Windows.Shapes.Rectangle)(target));
                
                #line 7453 "..\..\..\TabWindow.xaml"
                this.rc_FuelLoadMinus.MouseRightButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.buttonRight_FuelLoadMinus);
                
                #line default
                #line hidden
                
                #line 7454 "..\..\..\TabWindow.xaml"
                this.rc_FuelLoadMinus.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.button_FuelLoadMinus);
                
                #line default
                #line hidden
                return;
            case 956:
                this.tb_RaceFuelLoadStart = ((System.Windows.Controls.TextBox)(target));
                
                #line 7473 "..\..\..\TabWindow.xaml"
                this.tb_RaceFuelLoadStart.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberDoubleValidationTextBox);
                
                #line default
                #line hidden
                
                #line 7474 "..\..\..\TabWindow.xaml"
                this.tb_RaceFuelLoadStart.LostFocus += new System.Windows.RoutedEventHandler(this.tb_PrepStint_LostFocus);
                
                #line default
                #line hidden
                
                #line 7475 "..\..\..\TabWindow.xaml"
                this.tb_RaceFuelLoadStart.KeyDown += new System.Windows.Input.KeyEventHandler(this.tb_PrepStint_KeyDown);
                
                #line default
                #line hidden
                return;
            case 957:
                this.ic_FuelLoadPlus = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 958:
                this.rc_FuelLoadPlus = ((System.Windows.Shapes.Rectangle)(target));
                
                #line 7500 "..\..\..\TabWindow.xaml"
                this.rc_FuelLoadPlus.MouseRightButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.buttonRight_FuelLoadPlus);
                
                #line default
                #line hidden
                
                #line 7501 "..\..\..\TabWindow.xaml"
                this.rc_FuelLoadPlus.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.button_FuelLoadPlus);
                
                #line default
                #line hidden
                return;
            case 959:
                this.lb_RainSectionBegin = ((System.Windows.Controls.Label)(target));
                return;
            case 960:
                this.tb_RainSectionBegin = ((System.Windows.Controls.TextBox)(target));
                
                #line 7595 "..\..\..\TabWindow.xaml"
                this.tb_RainSectionBegin.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);
                
                #line default
                #line hidden
                
                #line 7596 "..\..\..\TabWindow.xaml"
                this.tb_RainSectionBegin.KeyDown += new System.Windows.Input.KeyEventHandler(this.tb_PrepStint_KeyDown);
                
                #line default
                #line hidden
                
                #line 7597 "..\..\..\TabWindow.xaml"
                this.tb_RainSectionBegin.LostFocus += new System.Windows.RoutedEventHandler(this.tb_PrepStint_LostFocus);
                
                #line default
                #line hidden
                return;
            case 961:
                this.lb_RainSectionEnd = ((System.Windows.Controls.Label)(target));
                return;
            case 962:
                this.tb_RainSectionEnd = ((System.Windows.Controls.TextBox)(target));
                
                #line 7618 "..\..\..\TabWindow.xaml"
                this.tb_RainSectionEnd.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);
                
                #line default
                #line hidden
                
                #line 7619 "..\..\..\TabWindow.xaml"
                this.tb_RainSectionEnd.KeyDown += new System.Windows.Input.KeyEventHandler(this.tb_PrepStint_KeyDown);
                
                #line default
                #line hidden
                
                #line 7620 "..\..\..\TabWindow.xaml"
                this.tb_RainSectionEnd.LostFocus += new System.Windows.RoutedEventHandler(this.tb_PrepStint_LostFocus);
                
                #line default
                #line hidden
                return;
            case 963:
                this.lb_TyreSectionBegin = ((System.Windows.Controls.Label)(target));
                return;
            case 964:
                this.tb_TyreSectionBegin = ((System.Windows.Controls.TextBox)(target));
                
                #line 7700 "..\..\..\TabWindow.xaml"
                this.tb_TyreSectionBegin.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);
                
                #line default
                #line hidden
                
                #line 7701 "..\..\..\TabWindow.xaml"
                this.tb_TyreSectionBegin.KeyDown += new System.Windows.Input.KeyEventHandler(this.tb_PrepStint_KeyDown);
                
                #line default
                #line hidden
                
                #line 7702 "..\..\..\TabWindow.xaml"
                this.tb_TyreSectionBegin.LostFocus += new System.Windows.RoutedEventHandler(this.tb_PrepStint_LostFocus);
                
                #line default
                #line hidden
                return;
            case 965:
                this.lb_TyreSectionEnd = ((System.Windows.Controls.Label)(target));
                return;
            case 966:
                this.tb_TyreSectionEnd = ((System.Windows.Controls.TextBox)(target));
                
                #line 7723 "..\..\..\TabWindow.xaml"
                this.tb_TyreSectionEnd.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);
                
                #line default
                #line hidden
                
                #line 7724 "..\..\..\TabWindow.xaml"
                this.tb_TyreSectionEnd.KeyDown += new System.Windows.Input.KeyEventHandler(this.tb_PrepStint_KeyDown);
                
                #line default
                #line hidden
                
                #line 7725 "..\..\..\TabWindow.xaml"
                this.tb_TyreSectionEnd.LostFocus += new System.Windows.RoutedEventHandler(this.tb_PrepStint_LostFocus);
                
                #line default
                #line hidden
                return;
            case 967:
                this.DataGridTyreWear = ((System.Windows.Controls.DataGrid)(target));
                return;
            case 968:
                this.DataGridFuel = ((System.Windows.Controls.DataGrid)(target));
                return;
            case 969:
                this.ic_reload = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 970:
                this.rc_reload = ((System.Windows.Shapes.Rectangle)(target));
                
                #line 7763 "..\..\..\TabWindow.xaml"
                this.rc_reload.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.TabRacePrep_RefreshButton_Click);
                
                #line default
                #line hidden
                return;
            case 971:
                this.ic_import = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 972:
                this.rc_import = ((System.Windows.Shapes.Rectangle)(target));
                
                #line 7780 "..\..\..\TabWindow.xaml"
                this.rc_import.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.TabRacePrep_ImportSession_Click);
                
                #line default
                #line hidden
                return;
            case 973:
                this.ic_export = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 974:
                this.rc_export = ((System.Windows.Shapes.Rectangle)(target));
                
                #line 7799 "..\..\..\TabWindow.xaml"
                this.rc_export.MouseRightButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.TabRacePrep_ExportSession_RightButtonClick);
                
                #line default
                #line hidden
                
                #line 7800 "..\..\..\TabWindow.xaml"
                this.rc_export.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.TabRacePrep_ExportSession_Click);
                
                #line default
                #line hidden
                return;
            case 975:
                this.ic_saveSettings = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                return;
            case 976:
                this.rc_saveSettings = ((System.Windows.Shapes.Rectangle)(target));
                
                #line 7844 "..\..\..\TabWindow.xaml"
                this.rc_saveSettings.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.TabRacePrep_SaveSettings_Click);
                
                #line default
                #line hidden
                return;
            case 977:
                this.cmb_trackRacePrep = ((System.Windows.Controls.ComboBox)(target));
                
                #line 7861 "..\..\..\TabWindow.xaml"
                this.cmb_trackRacePrep.Loaded += new System.Windows.RoutedEventHandler(this.cmb_track_Loaded);
                
                #line default
                #line hidden
                
                #line 7861 "..\..\..\TabWindow.xaml"
                this.cmb_trackRacePrep.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb_track_SelectionChanged);
                
                #line default
                #line hidden
                return;
            case 978:
                this.cmb_SessionLength = ((System.Windows.Controls.ComboBox)(target));
                
                #line 7907 "..\..\..\TabWindow.xaml"
                this.cmb_SessionLength.Loaded += new System.Windows.RoutedEventHandler(this.cmb_SessionLength_Loaded);
                
                #line default
                #line hidden
                
                #line 7907 "..\..\..\TabWindow.xaml"
                this.cmb_SessionLength.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb_SessionLength_SelectionChanged);
                
                #line default
                #line hidden
                return;
            case 979:
                this.cmb_TyreHistory = ((System.Windows.Controls.ComboBox)(target));
                
                #line 7931 "..\..\..\TabWindow.xaml"
                this.cmb_TyreHistory.Loaded += new System.Windows.RoutedEventHandler(this.cmb_FormulaTypes_Loaded);
                
                #line default
                #line hidden
                
                #line 7931 "..\..\..\TabWindow.xaml"
                this.cmb_TyreHistory.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb_FormulaTypesSelectionChanged);
                
                #line default
                #line hidden
                return;
            case 980:
                this.cmd_PitstopScenario = ((System.Windows.Controls.ComboBox)(target));
                
                #line 7946 "..\..\..\TabWindow.xaml"
                this.cmd_PitstopScenario.Loaded += new System.Windows.RoutedEventHandler(this.cmd_PitstopScenario_Loaded);
                
                #line default
                #line hidden
                
                #line 7946 "..\..\..\TabWindow.xaml"
                this.cmd_PitstopScenario.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmd_PitstopScenario_SelectionChanged);
                
                #line default
                #line hidden
                return;
            case 981:
                this.tb_PolyRegressionOrder = ((System.Windows.Controls.TextBox)(target));
                
                #line 8049 "..\..\..\TabWindow.xaml"
                this.tb_PolyRegressionOrder.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);
                
                #line default
                #line hidden
                
                #line 8050 "..\..\..\TabWindow.xaml"
                this.tb_PolyRegressionOrder.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_PolyRegressionOrder_TextChanged);
                
                #line default
                #line hidden
                return;
            case 982:
                this.tb_benchmark = ((System.Windows.Controls.TabItem)(target));
                return;
            case 983:
                this.lb_benchmarkFile1 = ((System.Windows.Controls.Label)(target));
                return;
            case 984:
                this.lb_benchmarkFile2 = ((System.Windows.Controls.Label)(target));
                return;
            case 985:
                
                #line 8293 "..\..\..\TabWindow.xaml"
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.Click_LoadBench1);
                
                #line default
                #line hidden
                return;
            case 986:
                
                #line 8294 "..\..\..\TabWindow.xaml"
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.Click_LoadBench2);
                
                #line default
                #line hidden
                return;
            case 987:
                
                #line 8295 "..\..\..\TabWindow.xaml"
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.Click_Clear);
                
                #line default
                #line hidden
                return;
            case 988:
                this.lb_b1GPUmax = ((System.Windows.Controls.Label)(target));
                return;
            case 989:
                this.lb_b1GPUavg = ((System.Windows.Controls.Label)(target));
                return;
            case 990:
                this.lb_b1GPUmin = ((System.Windows.Controls.Label)(target));
                return;
            case 991:
                this.lb_b1GPU95 = ((System.Windows.Controls.Label)(target));
                return;
            case 992:
                this.lb_b2GPUmax = ((System.Windows.Controls.Label)(target));
                return;
            case 993:
                this.lb_b2GPUavg = ((System.Windows.Controls.Label)(target));
                return;
            case 994:
                this.lb_b2GPUmin = ((System.Windows.Controls.Label)(target));
                return;
            case 995:
                this.lb_b2GPU95 = ((System.Windows.Controls.Label)(target));
                return;
            case 996:
                this.chart_GPUUsage = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 997:
                this.lb_b1PowerMax = ((System.Windows.Controls.Label)(target));
                return;
            case 998:
                this.lb_b1PowerAvg = ((System.Windows.Controls.Label)(target));
                return;
            case 999:
                this.lb_b1PowerMin = ((System.Windows.Controls.Label)(target));
                return;
            case 1000:
                this.lb_b2PowerMax = ((System.Windows.Controls.Label)(target));
                return;
            case 1001:
                this.lb_b2PowerAvg = ((System.Windows.Controls.Label)(target));
                return;
            case 1002:
                this.lb_b2PowerMin = ((System.Windows.Controls.Label)(target));
                return;
            case 1003:
                this.chart_GPUPower = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 1004:
                this.lb_b1CPUMax = ((System.Windows.Controls.Label)(target));
                return;
            case 1005:
                this.lb_b1CPUAvg = ((System.Windows.Controls.Label)(target));
                return;
            case 1006:
                this.lb_b1CPUMin = ((System.Windows.Controls.Label)(target));
                return;
            case 1007:
                this.lb_b2CPUMax = ((System.Windows.Controls.Label)(target));
                return;
            case 1008:
                this.lb_b2CPUAvg = ((System.Windows.Controls.Label)(target));
                return;
            case 1009:
                this.lb_b2CPUMin = ((System.Windows.Controls.Label)(target));
                return;
            case 1010:
                this.chart_CPUUsage = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 1011:
                this.lb_b1FPSMax = ((System.Windows.Controls.Label)(target));
                return;
            case 1012:
                this.lb_b1FPSAvg = ((System.Windows.Controls.Label)(target));
                return;
            case 1013:
                this.lb_b1FPSMin = ((System.Windows.Controls.Label)(target));
                return;
            case 1014:
                this.lb_b2FPSMax = ((System.Windows.Controls.Label)(target));
                return;
            case 1015:
                this.lb_b2FPSAvg = ((System.Windows.Controls.Label)(target));
                return;
            case 1016:
                this.lb_b2FPSMin = ((System.Windows.Controls.Label)(target));
                return;
            case 1017:
                this.chart_FPS = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
            case 1018:
                this.lb_b1TempMax = ((System.Windows.Controls.Label)(target));
                return;
            case 1019:
                this.lb_b1TempAvg = ((System.Windows.Controls.Label)(target));
                return;
            case 1020:
                this.lb_b1TempMin = ((System.Windows.Controls.Label)(target));
                return;
            case 1021:
                this.lb_b2TempMax = ((System.Windows.Controls.Label)(target));
                return;
            case 1022:
                this.lb_b2TempAvg = ((System.Windows.Controls.Label)(target));
                return;
            case 1023:
                this.lb_b2TempMin = ((System.Windows.Controls.Label)(target));
                return;
            case 1024:
                this.lb_b1TempHMax = ((System.Windows.Controls.Label)(target));
                return;
            case 1025:
                this.lb_b1TempHAvg = ((System.Windows.Controls.Label)(target));
                return;
            case 1026:
                this.lb_b1TempHMin = ((System.Windows.Controls.Label)(target));
                return;
            case 1027:
                this.lb_b2TempHMax = ((System.Windows.Controls.Label)(target));
                return;
            case 1028:
                this.lb_b2TempHAvg = ((System.Windows.Controls.Label)(target));
                return;
            case 1029:
                this.lb_b2TempHMin = ((System.Windows.Controls.Label)(target));
                return;
            case 1030:
                this.chart_TempFan = ((LiveCharts.Wpf.CartesianChart)(target));
                return;
        }
        this._contentLoaded = true;
    }
}
