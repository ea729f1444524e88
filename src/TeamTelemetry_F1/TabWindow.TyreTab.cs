/*
 * Builds the tyre-set strip and weather forecast chart for the strategy tab, fills the stats
 * window for one driver, and handles list clicks, threshold text boxes and tab PreviewMouseDown
 * events. UpdateTabTyre rebuilds myTyreGrid from scratch for 20 tyre sets of the chosen car, then
 * refills three chart series from forecast samples that match the current session and records
 * refresh counters. UpdateStats copies per-driver and overall best times into labels on
 * MainWindow.windowStats and rebuilds the shared raceStats collection one row per lap, colouring
 * each cell. All data comes from static fields on MainWindow and TabWindow. The tab handlers
 * mostly just store an index in MainWindow.displayTabCycle, and a few also refresh their tab at
 * once.
 */
using System;

namespace TeamTelemetry_F1;

public partial class TabWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
{
    //- - - - - - - - - - - - - - - - - - - - - -
    public void UpdateTabTyre(int tempPlayerIndex)
    {
        // posx is the column pitch, so column i starts at i*70, and tyre 3 (i = 2) sits at left
        // margin 140. posy, despite its name, is a horizontal offset of 0 that is added to each
        // label's left margin.
        var posx = 70.0;
        var posy = 0.0;
        // The grid is rebuilt on every call, so its children are cleared first, or each refresh
        // would stack a new set of controls on the old ones.
        this.myTyreGrid.Children.Clear();
        int cnt;
        // Exactly 20 tyre sets are drawn, so m_tyreSetData must hold at least 20 entries for this
        // car.
        for (int i = 0; i < 20; i++)
        {
            // The fitted set gets a translucent gray 55x170 rectangle. It is added before that
            // column's other controls, so it renders underneath them as a highlight.
            if (i == MainWindow.m_car_data12[tempPlayerIndex].m_fittedIdx)
            {
                var rect = new System.Windows.Shapes.Rectangle();
                rect.Width = 55;
                rect.Height = 170;
                rect.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                rect.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                rect.Fill = System.Windows.Media.Brushes.DarkGray;
                rect.Opacity = 0.2;
                // Uses the same i*70 left margin as the column's other controls, so the highlight
                // lines up with them.
                rect.Margin = new System.Windows.Thickness(0 + (i * posx), 0, 0.0, 0.0);
                this.myTyreGrid.Children.Add(rect);
            }
            var label = new System.Windows.Controls.Label();
            label.FontFamily = MainWindow.TeamTelemetryFont;
            label.FontSize =  12;
            label.Height = 30;
            label.Width = 55;
            label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            label.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            label.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
            label.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
            // Numbering shown to the user is 1-based: index 0 appears as "Tyre 1".
            label.Content = "Tyre " + (i + 1).ToString();
            label.Foreground = System.Windows.Media.Brushes.Yellow;
            label.Margin = new System.Windows.Thickness(posy + (i * posx), 0, 0.0, 0.0);
            this.myTyreGrid.Children.Add(label);

            var labelSession = new System.Windows.Controls.Label();
            labelSession.FontFamily = MainWindow.TeamTelemetryFont;
            labelSession.FontSize =  18;
            labelSession.Height = 30;
            labelSession.Width = 55;
            labelSession.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            labelSession.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            labelSession.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
            labelSession.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
            // m_recommendedSession is used directly as an index into mSession4, so each value it
            // can take must fall inside that array.
            labelSession.Content = MainWindow.mSession4[MainWindow.m_car_data12[tempPlayerIndex].m_tyreSetData[i].m_recommendedSession];
            labelSession.Foreground = System.Windows.Media.Brushes.CornflowerBlue;
            // Top margins stack each column: title at 0, session at 17, image at 40, compound at
            // 84, wear at 100, life at 120 and lap delta at 142.
            labelSession.Margin = new System.Windows.Thickness(posy + (i * posx), 17, 0.0, 0.0);
            labelSession.ToolTip = "Recommended Session";
            this.myTyreGrid.Children.Add(labelSession);

            var img = new System.Windows.Controls.Image();
            // A new BitmapImage is created for every set on every call. UriSource must be set
            // between BeginInit and EndInit for the image to load from it.
            var uri = new System.Windows.Media.Imaging.BitmapImage();
            uri.BeginInit();
            // m_visualTyreCompound indexes mTyreImg, which holds the image source for each visual
            // compound.
            uri.UriSource = MainWindow.mTyreImg[MainWindow.m_car_data12[tempPlayerIndex].m_tyreSetData[i].m_visualTyreCompound];
            uri.EndInit();
            img.Source = uri;
            img.Width =  55;
            img.Height =  55;
            img.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            img.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            img.Stretch = System.Windows.Media.Stretch.UniformToFill;
            // A set whose m_available is 0 is drawn at 0.2 opacity. Every other value shows it at
            // full opacity.
            if (MainWindow.m_car_data12[tempPlayerIndex].m_tyreSetData[i].m_available == 0)
            {
                img.Opacity = 0.2;
            }
            else
                img.Opacity =  1.0;
            img.Margin = new System.Windows.Thickness(0 + (i * posx), 40, 0.0, 0.0);
            this.myTyreGrid.Children.Add(img);

            var label_Wear = new System.Windows.Controls.Label();
            label_Wear.FontFamily = MainWindow.TeamTelemetryFont;
            label_Wear.FontSize =  16;
            label_Wear.Height = 30;
            label_Wear.Width = 55;
            label_Wear.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            label_Wear.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            label_Wear.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
            label_Wear.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
            // The wear value is shown as stored with " %" appended, with no rounding or scaling
            // here.
            label_Wear.Content = (MainWindow.m_car_data12[tempPlayerIndex].m_tyreSetData[i].m_wear.ToString() + " %");
            label_Wear.Foreground = System.Windows.Media.Brushes.LightGray;
            label_Wear.Margin = new System.Windows.Thickness(posy + (i * posx), 100, 0.0, 0.0);
            this.myTyreGrid.Children.Add(label_Wear);

            var label_Life = new System.Windows.Controls.Label();
            label_Life.FontFamily = MainWindow.TeamTelemetryFont;
            label_Life.FontSize =  14;
            label_Life.Height = 30;
            label_Life.Width = 55;
            label_Life.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            label_Life.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            label_Life.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
            label_Life.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
            // Shows m_lifeSpan and m_usableLife side by side, for example "12 / 20", which the
            // tooltip explains.
            label_Life.Content =  (MainWindow.m_car_data12[tempPlayerIndex].m_tyreSetData[i].m_lifeSpan.ToString() + " / " + MainWindow.m_car_data12[tempPlayerIndex].m_tyreSetData[i].m_usableLife.ToString());
            label_Life.Foreground = System.Windows.Media.Brushes.LightGray;
            label_Life.Margin = new System.Windows.Thickness(posy + (i * posx), 120, 0.0, 0.0);
            label_Life.ToolTip = "Lifespan / usable Life";
            this.myTyreGrid.Children.Add(label_Life);

            var label_TyreAct = new System.Windows.Controls.Label();
            label_TyreAct.FontFamily = MainWindow.TeamTelemetryFont;
            label_TyreAct.FontSize =  12;
            label_TyreAct.Height = 30;
            label_TyreAct.Width = 55;
            label_TyreAct.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            label_TyreAct.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            label_TyreAct.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
            label_TyreAct.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
            // The actual compound (as opposed to the visual one) picks the label text from
            // mTyreCompound.
            string text_TyreAct = MainWindow.mTyreCompound[MainWindow.m_car_data12[tempPlayerIndex].m_tyreSetData[i].m_actualTyreCompound];
            string tooltip_TyreAct = "";
            // The temperature range tooltip is only built when the compound's minimum threshold is
            // positive. Otherwise the tooltip stays the empty string. A min of 90 and a max of 110
            // give "90-110 °C".
            if (MainWindow.mTyreCompoundThresMin[MainWindow.m_car_data12[tempPlayerIndex].m_tyreSetData[i].m_actualTyreCompound] > 0)
            {
                tooltip_TyreAct = MainWindow.mTyreCompoundThresMin[MainWindow.m_car_data12[tempPlayerIndex].m_tyreSetData[i].m_actualTyreCompound] + "-" + MainWindow.mTyreCompoundThresMax[MainWindow.m_car_data12[tempPlayerIndex].m_tyreSetData[i].m_actualTyreCompound] + " °C";
            }
            label_TyreAct.Content = text_TyreAct;
            label_TyreAct.ToolTip = tooltip_TyreAct;
            label_TyreAct.Foreground = System.Windows.Media.Brushes.Yellow;
            label_TyreAct.Margin = new System.Windows.Thickness(posy + (i * posx), 84, 0.0, 0.0);
            this.myTyreGrid.Children.Add(label_TyreAct);

            var label_lapDelta = new System.Windows.Controls.Label();
            label_lapDelta.FontFamily = MainWindow.TeamTelemetryFont;
            label_lapDelta.FontSize =  12;
            label_lapDelta.Height = 30.0;
            label_lapDelta.Width = 60.0;
            label_lapDelta.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            label_lapDelta.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            label_lapDelta.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
            label_lapDelta.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
            // m_lapDeltaTime is divided by 1000.0 before formatting, so a stored 1500 is passed as
            // 1.5.
            var text_lapDelta = MainWindow.timeFormatDeltaW1((MainWindow.m_car_data12[tempPlayerIndex].m_tyreSetData[i].m_lapDeltaTime / 1000.0));
            label_lapDelta.Content = text_lapDelta;
            // Negative deltas show green. Zero and positive deltas show red.
            if (MainWindow.m_car_data12[tempPlayerIndex].m_tyreSetData[i].m_lapDeltaTime < 0)
            {
                label_lapDelta.Foreground = System.Windows.Media.Brushes.LightGreen;
            }
            else
            {
                label_lapDelta.Foreground = System.Windows.Media.Brushes.Red;
            }
            label_lapDelta.Margin = new System.Windows.Thickness(posy + (i * posx), 142, 0.0, 0.0);
            // The fitted set's delta text is blanked after its colour was chosen, so that column
            // shows no delta.
            if (i == MainWindow.m_car_data12[tempPlayerIndex].m_fittedIdx)
            {
                label_lapDelta.Content = "";
            }
            this.myTyreGrid.Children.Add(label_lapDelta);
        }

        // All three forecast series are emptied before they are refilled, so a refresh replaces
        // the points instead of appending to them.
        if (TabWindow.SeriesCollectionRainPredictionInfo[0].Values.Count > 0)
        {
            TabWindow.SeriesCollectionRainPredictionInfo[0].Values.Clear();
        }
        if (TabWindow.SeriesCollectionRainPredictionInfo[1].Values.Count > 0)
        {
            TabWindow.SeriesCollectionRainPredictionInfo[1].Values.Clear();
        }
        if (TabWindow.SeriesCollectionRainPredictionInfo[2].Values.Count > 0)
        {
            TabWindow.SeriesCollectionRainPredictionInfo[2].Values.Clear();
        }
        cnt = 0;
        // Scans all 64 forecast slots in array order and keeps only the first 9 whose session type
        // matches the current session. The cnt < 9 guard skips the rest.
        for (int i=0; i<64; i++)
        {
            if (MainWindow.m_weatherForecastSample[i].m_sessionType == MainWindow.m_sessionType  && cnt < 9)
            {
                // Series 0 gets track temperature and series 1 gets air temperature, both
                // converted through TempValOnly with the pTemp unit setting. Series 2 gets the
                // rain percentage cast to double.
                TabWindow.SeriesCollectionRainPredictionInfo[0].Values.Add(MainWindow.TempValOnly(MainWindow.m_weatherForecastSample[i].m_trackTemperature, MainWindow.pTemp));
                TabWindow.SeriesCollectionRainPredictionInfo[1].Values.Add(MainWindow.TempValOnly(MainWindow.m_weatherForecastSample[i].m_airTemperature, MainWindow.pTemp));
                TabWindow.SeriesCollectionRainPredictionInfo[2].Values.Add((double)MainWindow.m_weatherForecastSample[i].m_rainPercentage);
                // cnt never exceeds 9 here, so LabelsX is written at indexes 0 to 8 and must hold
                // at least 9 entries. Each x-axis label is the sample's time offset as text.
                this.LabelsX[cnt] = MainWindow.m_weatherForecastSample[i].m_timeOffset.ToString();
                cnt++;
                if (cnt >= 9)
                {
                    cnt = 9;
                }
            }
        }

        // Axis titles come from the language tables indexed by pLanguage. AxisY[1] is the
        // temperature axis and gets the unit from TempUnit. AxisY[0] is the percentage axis.
        this.myRainPreditionInfo1.AxisY[1].Title = (MainWindow.langOptionsGeneralmWeather[9, MainWindow.pLanguage]) + " " + MainWindow.TempUnit(MainWindow.pTemp);
        this.myRainPreditionInfo1.AxisY[0].Title = (MainWindow.langOptionsTabWindowVehicleStatus[6, MainWindow.pLanguage] + " %");

        // Counts completed strategy-tab refreshes.
        MainWindow.tabStrategyWindowCounter++;

        // Stores the UDP counter as it stood at this refresh.
        MainWindow.counterUDPTabStrategy = MainWindow.counterUDP;
    }
    //- - - - - - - - - - - - - - - - - - - - - -
    private void lvUsersColumnHeader_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        // Each click flips the top speed source between its two settings, and the message added
        // below names the new one.
        this.pTopSpeedSource = !this.pTopSpeedSource;
        if (this.pTopSpeedSource)
        {
            this.lb_radioMsg.Items.Add(System.DateTime.Now.ToLongTimeString() + ": Top Speed source changed to Codemasters");
            // The list only auto-scrolls to the new message when the first tab of tab_info is
            // selected.
            if (this.tab_info.SelectedIndex == 0)
            {
                this.lb_radioMsg.SelectedIndex = this.lb_radioMsg.Items.Count - 1;
                this.lb_radioMsg.ScrollIntoView(this.lb_radioMsg.SelectedItem);
            }
        }
        else
        {
            this.lb_radioMsg.Items.Add(System.DateTime.Now.ToLongTimeString() + ": Top Speed source changed to TeamTelemetry");
            if (this.tab_info.SelectedIndex == 0)
            {
                this.lb_radioMsg.SelectedIndex = this.lb_radioMsg.Items.Count - 1;
                this.lb_radioMsg.ScrollIntoView(this.lb_radioMsg.SelectedItem);
            }
        }
        // Redraws the tab so the values shown switch to the newly chosen source.
        this.UpdateTab();
    }
    //- - - - - - - - - - - - - - - - - - - - - -
    private void ListViewItem_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // The clicked row (sender is its ListViewItem): the Preview event runs before the
        // selection moves, and every refresh of the list clears the selection.
        BestLapTimingsClass selectedItem = (sender as System.Windows.Controls.ListViewItem)?.Content as BestLapTimingsClass ?? this.lst_BestLapTimings.SelectedItem as BestLapTimingsClass;
        // selectedItem is null when the sender holds no BestLapTimingsClass and the list has no
        // selection. The click is then ignored.
        if (selectedItem == null)
            return;
        // The row's DriverPos is mapped through m_Platz to a driver index, which becomes the
        // shared drvIndex before the stats window is refreshed.
        MainWindow.drvIndex = MainWindow.m_Platz[selectedItem.DriverPos];
        MainWindow.UpdateStats(MainWindow.drvIndex, 1);
    }
    //- - - - - - - - - - - - - - - - - - - - - -
    private void ListViewItemTiming_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // Same pattern as the best-lap list: prefer the clicked row's RaceData, fall back to the
        // current selection, and ignore the click when neither exists.
        RaceData selectedItem = (sender as System.Windows.Controls.ListViewItem)?.Content as RaceData ?? this.lstNames_temp.SelectedItem as RaceData;
        if (selectedItem == null)
            return;
        MainWindow.drvIndex = MainWindow.m_Platz[selectedItem.DriverPos];
        MainWindow.UpdateStats(MainWindow.drvIndex, 1);
    }
    //- - - - - - - - - - - - - - - - - - - - - -
    public void UpdateStats(int drvIndex)
    {
        // Records which driver the stats window shows and sets pStats.
        MainWindow.statsDriverIdx = drvIndex;
        MainWindow.pStats = true;
        // drvIndex is translated through m_DriverId. The per-driver time arrays use driverIndex,
        // while the name lookup below still uses drvIndex.
        int driverIndex = MainWindow.m_DriverId[drvIndex];
        MainWindow.windowStats.lb_bestS1.Content = MainWindow.timeFormatS(MainWindow.temp_bestS1R[driverIndex]);
        MainWindow.windowStats.lb_bestS2.Content = MainWindow.timeFormatS(MainWindow.temp_bestS2R[driverIndex]);
        MainWindow.windowStats.lb_bestS3.Content = MainWindow.timeFormatS(MainWindow.temp_bestS3R[driverIndex]);
        MainWindow.windowStats.lb_bestLap.Content = MainWindow.timeFormat(MainWindow.temp_bestLap[driverIndex]);
        MainWindow.windowStats.lb_veryBestS1.Content = MainWindow.timeFormatS(MainWindow.temp_verybestS1R);
        MainWindow.windowStats.lb_veryBestS2.Content = MainWindow.timeFormatS(MainWindow.temp_verybestS2R);
        MainWindow.windowStats.lb_veryBestS3.Content = MainWindow.timeFormatS(MainWindow.temp_verybestS3R);
        MainWindow.windowStats.lb_veryBestLap.Content = MainWindow.timeFormat(MainWindow.temp_FastestLapTime);
        // Each gap is the driver's best minus the overall best. For example, 30.5 against 30.2
        // passes 0.3 to timeFormatDeltaW1, and the holder of the overall best gets 0.
        MainWindow.windowStats.lb_diffS1.Content = MainWindow.timeFormatDeltaW1(MainWindow.temp_bestS1R[driverIndex] - MainWindow.temp_verybestS1R);
        MainWindow.windowStats.lb_diffS2.Content = MainWindow.timeFormatDeltaW1(MainWindow.temp_bestS2R[driverIndex] - MainWindow.temp_verybestS2R);
        MainWindow.windowStats.lb_diffS3.Content = MainWindow.timeFormatDeltaW1(MainWindow.temp_bestS3R[driverIndex] - MainWindow.temp_verybestS3R);
        MainWindow.windowStats.lb_diffBestLap.Content = MainWindow.timeFormatDeltaW1(MainWindow.temp_bestLap[driverIndex] - MainWindow.temp_FastestLapTime);
        // The holder of each overall best is shown by abbreviation, looked up through the stored
        // driver IDs.
        MainWindow.windowStats.lb_DriverBestLap.Content = MainWindow.driverAbr[MainWindow.m_bestLap_DriverID];
        MainWindow.windowStats.lb_DriverBestS1.Content = MainWindow.driverAbr[MainWindow.m_bestS1_DriverID];
        MainWindow.windowStats.lb_DriverBestS2.Content = MainWindow.driverAbr[MainWindow.m_bestS2_DriverID];
        MainWindow.windowStats.lb_DriverBestS3.Content = MainWindow.driverAbr[MainWindow.m_bestS3_DriverID];
        MainWindow.windowStats.lb1.Content = MainWindow.driverName[MainWindow.m_driverIdAbr[drvIndex]].ToString();
        // raceStats is one shared collection that is cleared and refilled here, then bound as
        // ItemsSource below.
        if (MainWindow.raceStats.Count > 0)
            MainWindow.raceStats.Clear();
        // Laps run from 1 up to and including data_lap[driverIndex], so slot 0 of the per-lap
        // arrays is never read. A lap count of 0 produces no rows.
        for (int index = 1; MainWindow.data_lap[driverIndex] >= index; ++index)
        {
            // Colour priority per sector is magenta when it equals the overall best, green when it
            // equals the driver's own best, and white otherwise. The comparisons use exact
            // equality.
            if (MainWindow.data_s1[driverIndex, index] == MainWindow.temp_verybestS1R)
                TabWindow.temp_bestS1Color = System.Windows.Media.Brushes.Magenta;
            else if (MainWindow.data_s1[driverIndex, index] == MainWindow.temp_bestS1R[driverIndex])
                TabWindow.temp_bestS1Color = System.Windows.Media.Brushes.Green;
            else
                TabWindow.temp_bestS1Color = System.Windows.Media.Brushes.White;
            if (MainWindow.data_s2[driverIndex, index] == MainWindow.temp_verybestS2R)
                TabWindow.temp_bestS2Color = System.Windows.Media.Brushes.Magenta;
            else if (MainWindow.data_s2[driverIndex, index] == MainWindow.temp_bestS2R[driverIndex])
                TabWindow.temp_bestS2Color = System.Windows.Media.Brushes.Green;
            else
                TabWindow.temp_bestS2Color = System.Windows.Media.Brushes.White;
            if (MainWindow.data_s3[driverIndex, index] == MainWindow.temp_verybestS3R)
                TabWindow.temp_bestS3Color = System.Windows.Media.Brushes.Magenta;
            else if (MainWindow.data_s3[driverIndex, index] == MainWindow.temp_bestS3R[driverIndex])
                TabWindow.temp_bestS3Color = System.Windows.Media.Brushes.Green;
            else
                TabWindow.temp_bestS3Color = System.Windows.Media.Brushes.White;
            // The lap time follows the same priority, compared against the fastest lap overall and
            // then the driver's best lap.
            if (MainWindow.data_lapTime[driverIndex, index] == MainWindow.temp_FastestLapTime)
                TabWindow.m_LapColor = System.Windows.Media.Brushes.Magenta;
            else if (MainWindow.data_lapTime[driverIndex, index] == MainWindow.temp_bestLap[driverIndex])
                TabWindow.m_LapColor = System.Windows.Media.Brushes.Green;
            else
                TabWindow.m_LapColor = System.Windows.Media.Brushes.White;
            // A lap flagged invalid overrides all four colours with red, whatever the best-time
            // checks chose.
            if (MainWindow.data_invalid[driverIndex, index] == 1)
            {
                TabWindow.temp_bestS1Color = System.Windows.Media.Brushes.Red;
                TabWindow.temp_bestS2Color = System.Windows.Media.Brushes.Red;
                TabWindow.temp_bestS3Color = System.Windows.Media.Brushes.Red;
                TabWindow.m_LapColor = System.Windows.Media.Brushes.Red;
            }
            // With the "###" format a top speed of 0 renders as an empty string. The fuel "#.#"
            // format below does the same for 0.
            string text = MainWindow.data_topSpeed[driverIndex, index].ToString("###");
            // The static colour fields are read here right after being set, so each row takes the
            // colours chosen for its own lap.
            MainWindow.raceStats.Add(new RaceStats() 
            { 
                lap = index, 
                t_S1 = MainWindow.timeFormatS(MainWindow.data_s1[driverIndex, index]),
                ColorS1 = TabWindow.temp_bestS1Color,
                t_S2 = MainWindow.timeFormatS(MainWindow.data_s2[driverIndex, index]),
                ColorS2 = TabWindow.temp_bestS2Color,
                t_S3 = MainWindow.timeFormatS(MainWindow.data_s3[driverIndex, index]),
                ColorS3 = TabWindow.temp_bestS3Color,
                t_lapTime = MainWindow.timeFormat(MainWindow.data_lapTime[driverIndex, index]),
                ColorLapTime = TabWindow.m_LapColor,
                tyres = MainWindow.mTyreImg[MainWindow.data_tyres[driverIndex, index]],
                tyresWidth = MainWindow.pStatFontSize,
                wear = MainWindow.data_tyresWear[driverIndex, index].ToString("#0.0"),
                fuel = MainWindow.data_fuel[driverIndex, index].ToString("#.#"),
                ers = (MainWindow.data_ersDeployed[driverIndex, index] / 1000f).ToString("###0"),
                fullLoad = MainWindow.data_fullLoad[driverIndex, index].ToString("0.00"),
                coasting = MainWindow.data_coasting[driverIndex, index].ToString("0.00"),
                KPIsteer = MainWindow.data_KPIsteer[driverIndex, index].ToString("0"),
                topSpeed = text
            });
        }
        // The list is rebound to the refilled collection, and the font size comes from
        // pStatFontSize, the same value used for the tyre image width.
        MainWindow.windowStats.lst_raceStats.ItemsSource = MainWindow.raceStats;
        MainWindow.windowStats.lst_raceStats.FontSize = MainWindow.pStatFontSize;
        // Returns when there are no laps, since the scroll below indexes the last row.
        if (MainWindow.raceStats.Count <= 0)
            return;
        MainWindow.windowStats.lst_raceStats.ScrollIntoView(MainWindow.raceStats[MainWindow.raceStats.Count - 1]);
    }
    
    /// <summary>
    /// Marks typed input as handled, which blocks it, whenever it contains any non-digit, so only
    /// digits 0-9 are typed into the text box.
    /// </summary>
    private void NumberValidationTextBox(object sender, System.Windows.Input.TextCompositionEventArgs e) => e.Handled = new System.Text.RegularExpressions.Regex("[^0-9]+").IsMatch(e.Text);

    private void tb_TyreWearThresTabWindow_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
    {
        var value = 0;
        // Text that does not parse as an int, such as an empty box, leaves both thresholds
        // unchanged.
        if (!int.TryParse(this.tb_TyreWearThresTabWindow.Text, out value))
            return;
        // The same wear threshold is written to two statics.
        MainWindow.tyreThres1 = Convert.ToInt32(value);
        MainWindow.tyreThresTabWindow = Convert.ToInt32(value);
    }
    
    private void tb_TyreLapThresTabWindow_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
    {
        var value = 0;
        if (!int.TryParse(this.tb_TyreLapThresTabWindow.Text, out value))
            return;
        // The same lap threshold is written to two statics.
        MainWindow.tyreThresLap1 = Convert.ToInt32(value);
        MainWindow.tyreThresLapTabWindow = Convert.ToInt32(value);
    }
    
    private void tab_Strategy_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // Each tab stores its own index in displayTabCycle: 0 strategy, 1 track, 2 best, 3 timing,
        // 4 status, 5 rival, 6 setup, 8 statistic. Career uses the TABWINDOWCAREER constant.
        MainWindow.displayTabCycle = 0;
    }

    private void tb_Track_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        MainWindow.displayTabCycle = 1;
    }

    private void tb_Best_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        MainWindow.displayTabCycle = 2;
        // Besides selecting index 2, the best-lap tab also sets triggerQLapTime.
        MainWindow.triggerQLapTime = true;
    }

    private void tb_Timing_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        MainWindow.displayTabCycle = 3;
    }

    private void tb_status_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        MainWindow.displayTabCycle = 4;
    }

    private void tb_Rival_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        MainWindow.displayTabCycle = 5;
        // The rival tab and its track map are rebuilt at once for the player's car and the current
        // track.
        this.UpdateTabRival(MainWindow.m_playerCarIndex);
        this.DrawRaceTrackWindowRival(MainWindow.m_trackId);
    }

    private void tb_tabSetup_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        MainWindow.displayTabCycle = 6; // TABWINDOWSETUP
        // The setup window is refreshed at once for the player's car.
        MainWindow.UpdateWindowTabSetup(MainWindow.m_playerCarIndex);
    }

    // CAREER
    private void tb_career_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // Logs the current tab index, the database flag and the connection and reader state before
        // the career data is loaded.
        Log.Info($"[Career Tab] PreviewMouseDown => displayTabCycle={MainWindow.displayTabCycle}, TABWINDOWCAREER={MainWindow.TABWINDOWCAREER}, pDatabase={MainWindow.pDatabase}");
        Log.Info($"[Career Tab] sqlite_conn state={MainWindow.sqlite_conn?.State}, sqlite_datareader isClosed={MainWindow.sqlite_datareader?.IsClosed}");

        // The database is only reloaded with lastSQLCommand when arriving from another tab, so
        // repeated clicks on the career tab skip the reload. This check must run before
        // displayTabCycle is overwritten below.
        if (MainWindow.displayTabCycle != MainWindow.TABWINDOWCAREER)
        {
            this.CareerDatabaseLoad(lastSQLCommand);
        }

        MainWindow.displayTabCycle = MainWindow.TABWINDOWCAREER;
        this.UpdateTabCareer();
    }

    private void tab_Statistic_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // Index 8 selects the statistic tab.
        MainWindow.displayTabCycle = 8;
    }

    private void tb_racePrep_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // The race-prep tab refreshes its content but leaves displayTabCycle unchanged.
        this.UpdateRacePrep();
    }
}
