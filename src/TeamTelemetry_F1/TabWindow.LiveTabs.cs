/*
 * Fills the live timing tabs from session arrays held as static fields on MainWindow.
 * CarsInRaceOrder walks m_Platz from position 1 and yields car indices. Each builder maps those to
 * a driver id through m_DriverId. Timing, lap and team values are read by driver id, while
 * position, names and speeds are read by car index. UpdateTab refreshes the best-lap list, the
 * top-speed ranking and the statistics labels in that order; the rival box and rival tab are
 * refreshed by their own methods. Every refresh rebuilds its rows from the current arrays, with
 * nothing kept from the previous call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace TeamTelemetry_F1
{
    public partial class TabWindow : System.Windows.Window
    {
        /// <summary>
        /// Refreshes the timing tabs from the session data: the qualifying-best list
        /// (lst_BestLapTimings), the top-speed ranking of the statistics tab (with the source chosen
        /// by a click on its column header: the game's speed trap or TeamTelemetry's own maximum),
        /// and the session and personal best times of the statistics tab.
        /// </summary>
        public void UpdateTab()
        {
            UpdateTabBestLapTimings();
            UpdateTabTopSpeed();
            UpdateTabStatistics();
        }

        /// <summary>
        /// Cars in race order 1..m_num_cars_calc, as car indices.
        /// </summary>
        private static IEnumerable<int> CarsInRaceOrder()
        {
            // Position 0 of m_Platz is never read. The loop stops at m_num_cars_calc or at the end
            // of the array, whichever comes first: with 22 cars counted and a 23-slot array,
            // positions 1 to 22 are read.
            for (int pos = 1; pos <= MainWindow.m_num_cars_calc && pos < MainWindow.m_Platz.Length; pos++)
            {
                // A slot holding a negative or too large car index is skipped rather than yielded.
                // This lets every caller index m_DriverId with the result directly.
                int car = MainWindow.m_Platz[pos];
                if (car >= 0 && car < MainWindow.m_DriverId.Length)
                    yield return car;
            }
        }

        /// <summary>
        /// The car index goes through m_driverIdAbr to an entry of driverName. An index outside
        /// driverName gives an empty name instead of throwing.
        /// </summary>
        private static string DriverNameOfCar(int car)
        {
            int nameIndex = MainWindow.m_driverIdAbr[car];
            return nameIndex >= 0 && nameIndex < MainWindow.driverName.Length ? MainWindow.driverName[nameIndex] : "";
        }

        /// <summary>
        /// Builds one row per car. Each row shows its best lap and the three sector bests, each
        /// turned magenta when it equals the session best.
        /// </summary>
        private void UpdateTabBestLapTimings()
        {
            // The raw best lap travels beside each row because the row only holds formatted text,
            // which would not sort by time.
            var rows = new List<(BestLapTimingsClass row, double bestLap)>();
            foreach (int car in CarsInRaceOrder())
            {
                int driverId = MainWindow.m_DriverId[car];
                // Lap, sector and tyre values are indexed by driver id, not by car index.
                double bestLap = MainWindow.temp_bestLap[driverId];
                int tyre = MainWindow.data_bestLapTyre[driverId];

                // The team colour falls back to gray when the colour table is missing or the team
                // id is outside it. A tyre id outside mTyreImg gives no image. The gap stays empty
                // unless both times are positive: 90.5 against a session best of 90.0 passes 0.5
                // to timeFormatDeltaW1.
                rows.Add((new BestLapTimingsClass
                {
                    // DriverPos stays the race position: the row click maps it back to the car
                    // through m_Platz.
                    DriverPos = MainWindow.m_position[car],
                    DriverName = DriverNameOfCar(car),
                    ColorDriverName = Brushes.White,
                    ColorTeam = MainWindow.teamColorsArray != null && MainWindow.m_teamID[driverId] >= 0 && MainWindow.m_teamID[driverId] < MainWindow.teamColorsArray.Length ? MainWindow.teamColorsArray[MainWindow.m_teamID[driverId]] : Brushes.Gray, // m_teamID and m_car_status are kept per driver id
                    DriverS1 = MainWindow.timeFormatS(MainWindow.temp_bestS1R[driverId]),
                    ColorS1 = SessionBestBrush(MainWindow.temp_bestS1R[driverId], MainWindow.temp_verybestS1R),
                    DriverS2 = MainWindow.timeFormatS(MainWindow.temp_bestS2R[driverId]),
                    ColorS2 = SessionBestBrush(MainWindow.temp_bestS2R[driverId], MainWindow.temp_verybestS2R),
                    DriverS3 = MainWindow.timeFormatS(MainWindow.temp_bestS3R[driverId]),
                    ColorS3 = SessionBestBrush(MainWindow.temp_bestS3R[driverId], MainWindow.temp_verybestS3R),
                    DriverBestLap = MainWindow.timeFormat(bestLap),
                    ColorBestLap = SessionBestBrush(bestLap, MainWindow.temp_FastestLapTime),
                    DriverDiff = bestLap > 0 && MainWindow.temp_FastestLapTime > 0 ? MainWindow.timeFormatDeltaW1(bestLap - MainWindow.temp_FastestLapTime) : "",
                    DriverLaps = MainWindow.data_lap[driverId].ToString(),
                    DriverTyres = tyre >= 0 && tyre < MainWindow.mTyreImg.Count ? MainWindow.mTyreImg[tyre] : null,
                    DriverStatus = MainWindow.mDriverStatus != null && MainWindow.m_car_status[driverId] < MainWindow.mDriverStatus.Length ? MainWindow.mDriverStatus[MainWindow.m_car_status[driverId]] : ""
                }, bestLap));
            }

            // Qualifying order: fastest lap first, cars without a lap at the end.
            lst_BestLapTimings.ItemsSource = rows
                .OrderBy(r => r.bestLap > 0 ? 0 : 1)
                .ThenBy(r => r.bestLap)
                .Select(r => r.row)
                .ToList();
        }

        /// <summary>
        /// The comparison is exact equality, so only a time identical to the stored session best
        /// turns magenta. A time of zero or below stays white even when the session best is also
        /// zero.
        /// </summary>
        private static SolidColorBrush SessionBestBrush(double time, double sessionBest)
        {
            return time > 0 && time == sessionBest ? Brushes.Magenta : Brushes.White;
        }

        /// <summary>
        /// Builds one top-speed row per car and ranks the rows by speed, fastest first.
        /// </summary>
        private void UpdateTabTopSpeed()
        {
            var rows = new List<TopSpeed>();
            foreach (int car in CarsInRaceOrder())
            {
                int driverId = MainWindow.m_DriverId[car];
                // pTopSpeedSource: true = the game's speed trap (m_car_topSpeedF1, event SPTP), false =
                // TeamTelemetry's own maximum per lap (data_topSpeed); the average is over data_topSpeed.
                float best = 0, sum = 0;
                // Lap slots start at 1, so the count is capped at the array's second dimension
                // minus one. With data_lap at 5 and 61 slots, laps 1 to 5 are read.
                int laps = Math.Min(MainWindow.data_lap[driverId], MainWindow.data_topSpeed.GetLength(1) - 1), counted = 0;
                // Zero entries count toward neither the maximum nor the average. Readings of 310,
                // 0 and 320 give a best of 320 and an average of 315.
                for (int lap = 1; lap <= laps; lap++)
                    if (MainWindow.data_topSpeed[driverId, lap] > 0) { best = Math.Max(best, MainWindow.data_topSpeed[driverId, lap]); sum += MainWindow.data_topSpeed[driverId, lap]; counted++; }
                // The speed-trap source replaces only the best value. The average still comes from
                // the per-lap maxima.
                if (pTopSpeedSource)
                    best = MainWindow.m_car_topSpeedF1[car];

                // topSpeedSort keeps the float for ordering, because the shown strings would sort
                // as text.
                rows.Add(new TopSpeed
                {
                    DriverName = DriverNameOfCar(car),
                    topSpeed = best.ToString("0"),
                    topSpeedAvg = (counted > 0 ? sum / counted : 0).ToString("0"),
                    topSpeedSort = best
                });
            }

            // The same collection is refilled rather than replaced, so whatever holds a reference
            // to topSpeedInfoTable sees the new rows.
            if (topSpeedInfoTable.Count > 0)
                topSpeedInfoTable.Clear();
            // Ranks are given after sorting. OrderByDescending is stable, so cars with equal
            // speeds keep their race order.
            int rank = 1;
            foreach (TopSpeed row in rows.OrderByDescending(r => r.topSpeedSort))
            {
                row.DriverPos = rank++;
                topSpeedInfoTable.Add(row);
            }
        }

        /// <summary>
        /// Compares the player's bests with the session bests. The player's driver id comes from
        /// m_playerCarIndex.
        /// </summary>
        private void UpdateTabStatistics()
        {
            int driverId = MainWindow.m_DriverId[MainWindow.m_playerCarIndex];

            lb_bestLapTime.Content = MainWindow.timeFormat(MainWindow.temp_FastestLapTime);
            // The session-best holders are stored as ids into driverAbr. An id outside that table
            // shows nothing.
            lb_bestLapTimeDriver.Content = DriverAbbreviation(MainWindow.m_bestLap_DriverID);
            lb_S1_VeryBest.Content = MainWindow.timeFormatS(MainWindow.temp_verybestS1R);
            lb_S1_VeryBestDriver.Content = DriverAbbreviation(MainWindow.m_bestS1_DriverID);
            lb_S2_VeryBest.Content = MainWindow.timeFormatS(MainWindow.temp_verybestS2R);
            lb_S2_VeryBestDriver.Content = DriverAbbreviation(MainWindow.m_bestS2_DriverID);
            lb_S3_VeryBest.Content = MainWindow.timeFormatS(MainWindow.temp_verybestS3R);
            lb_S3_VeryBestDriver.Content = DriverAbbreviation(MainWindow.m_bestS3_DriverID);

            lb_YourBestLapTime.Content = MainWindow.timeFormat(MainWindow.temp_bestLap[driverId]);
            // Each difference is the player's time minus the session best, so 91.2 against 90.8
            // passes 0.4.
            lb_PersonalTimeDiff.Content = MainWindow.timeFormatDeltaW1(MainWindow.temp_bestLap[driverId] - MainWindow.temp_FastestLapTime);
            lb_S1_YourVeryBest.Content = MainWindow.timeFormatS(MainWindow.temp_bestS1R[driverId]);
            lb_S1_YourVeryBestDiff.Content = MainWindow.timeFormatDeltaW1(MainWindow.temp_bestS1R[driverId] - MainWindow.temp_verybestS1R);
            lb_S2_YourVeryBest.Content = MainWindow.timeFormatS(MainWindow.temp_bestS2R[driverId]);
            lb_S2_YourVeryBestDiff.Content = MainWindow.timeFormatDeltaW1(MainWindow.temp_bestS2R[driverId] - MainWindow.temp_verybestS2R);
            lb_S3_YourVeryBest.Content = MainWindow.timeFormatS(MainWindow.temp_bestS3R[driverId]);
            lb_S3_YourVeryBestDiff.Content = MainWindow.timeFormatDeltaW1(MainWindow.temp_bestS3R[driverId] - MainWindow.temp_verybestS3R);
        }

        /// <summary>
        /// Fills the rival selection (MainWindow.RivalNameItems, the items of cmd_RivalSelection)
        /// with the other cars of the session in race order: ID is the driver id, Idx the car
        /// index. The rival picked before stays selected when that driver is still in the list.
        /// </summary>
        private void RefreshRivalNameItems()
        {
            // The previous rival's driver id is taken before the list is cleared. Matching on
            // driver id rather than car index keeps the choice when the order or the car index
            // changes.
            int keep = MainWindow.rivalPlayerKey;
            MainWindow.RivalNameItems.Clear();
            foreach (int car in CarsInRaceOrder())
            {
                // The player's own car is never offered as a rival.
                if (car == MainWindow.m_playerCarIndex)
                    continue;
                string name = DriverNameOfCar(car);
                // When the name table gives nothing, the name stored in m_car_data4 for that car
                // is used. A null there becomes an empty string.
                if (string.IsNullOrEmpty(name) && car < MainWindow.m_car_data4.Length)
                    name = MainWindow.m_car_data4[car].m_name ?? "";
                MainWindow.RivalNameItems.Add(new Driver { ID = MainWindow.m_DriverId[car], Idx = car, Name = name });
            }

            // When the previous rival is gone, no selection is set here.
            Driver again = MainWindow.RivalNameItems.FirstOrDefault(d => d.ID == keep);
            if (again != null)
                cmd_RivalSelection.SelectedItem = again;
        }

        /// <summary>
        /// Any id outside driverAbr yields an empty string.
        /// </summary>
        private static string DriverAbbreviation(int driverId)
        {
            return driverId >= 0 && driverId < MainWindow.driverAbr.Length ? MainWindow.driverAbr[driverId] : "";
        }

        /// <summary>
        /// Refreshes the rival tab: name, position, lap, last lap, top and current speed of the
        /// player (<paramref name="playerIndex"/>) and of the rival picked in the rival box, with
        /// both best laps and sector bests and their differences.
        /// </summary>
        public void UpdateTabRival(byte playerIndex)
        {
            // The player's lap and time values are read by driver id. Top speed is read by the raw
            // car index.
            int playerDriverId = MainWindow.m_DriverId[playerIndex];
            lbPersonalCurrentLapVal.Content = MainWindow.data_lap[playerDriverId].ToString();
            // Laps driven is the current lap minus one, never below zero: lap 1 shows 0.
            lbPersonalLapsDrivenVal.Content = Math.Max(0, MainWindow.data_lap[playerDriverId] - 1).ToString();
            lbPersonalTopSpeedVal.Content = MainWindow.m_car_topSpeed[playerIndex].ToString("0");
            lbPersonalBestTime.Content = MainWindow.timeFormat(MainWindow.temp_bestLap[playerDriverId]);
            lbPersonalBestTimeS1.Content = MainWindow.timeFormat(MainWindow.temp_bestS1R[playerDriverId]);
            lbPersonalBestTimeS2.Content = MainWindow.timeFormat(MainWindow.temp_bestS2R[playerDriverId]);
            lbPersonalBestTimeS3.Content = MainWindow.timeFormat(MainWindow.temp_bestS3R[playerDriverId]);

            // The rival index is checked against m_car_topSpeed, so the 255 placeholder fails the
            // check. When there is no valid rival, or the rival is the player, the method returns
            // early and the rival labels keep their previous content.
            int rival = MainWindow.rivalPlayerIndex;
            // 255 means no rival picked yet.
            if (rival < 0 || rival >= MainWindow.m_car_topSpeed.Length || rival == playerIndex) // m_car_topSpeed is the shortest array read here
                return;

            int rivalDriverId = MainWindow.m_DriverId[rival];
            lbRivalName.Content = DriverNameOfCar(rival);
            lbRivalPosition.Content = "P" + MainWindow.m_position[rival].ToString();
            lbRivalCurrentLapVal.Content = MainWindow.data_lap[rivalDriverId].ToString();
            lbRivalLapsDrivenVal.Content = Math.Max(0, MainWindow.data_lap[rivalDriverId] - 1).ToString();
            // The rival's last lap is read by car index from m_car_data2.
            lbRivalLastLap.Content = MainWindow.timeFormat(MainWindow.m_car_data2[rival].m_lastLapTime);
            lbRivalTopSpeedVal.Content = MainWindow.m_car_topSpeed[rival].ToString("0");
            lbRivalVehicleSpeedVal.Content = MainWindow.m_car_speed[rival].ToString("0");
            lbRivalBestTime.Content = MainWindow.timeFormat(MainWindow.temp_bestLap[rivalDriverId]);
            lbRivalBestTimeS1.Content = MainWindow.timeFormat(MainWindow.temp_bestS1R[rivalDriverId]);
            lbRivalBestTimeS2.Content = MainWindow.timeFormat(MainWindow.temp_bestS2R[rivalDriverId]);
            lbRivalBestTimeS3.Content = MainWindow.timeFormat(MainWindow.temp_bestS3R[rivalDriverId]);

            // timeFormatDeltaComplex2 writes into the label it is given, with the player's time
            // passed first and the rival's second.
            MainWindow.timeFormatDeltaComplex2(lb_PersonalBestTimeDiff, MainWindow.temp_bestLap[playerDriverId], MainWindow.temp_bestLap[rivalDriverId]);
            MainWindow.timeFormatDeltaComplex2(lb_PersonalBestS1Diff, MainWindow.temp_bestS1R[playerDriverId], MainWindow.temp_bestS1R[rivalDriverId]);
            MainWindow.timeFormatDeltaComplex2(lb_PersonalBestS2Diff, MainWindow.temp_bestS2R[playerDriverId], MainWindow.temp_bestS2R[rivalDriverId]);
            MainWindow.timeFormatDeltaComplex2(lb_PersonalBestS3Diff, MainWindow.temp_bestS3R[playerDriverId], MainWindow.temp_bestS3R[rivalDriverId]);
        }
    }
}
