using System.Collections.Generic;

namespace TeamTelemetry_F1
{
    public partial class MainWindow
    {
        /// <summary>
        /// Rebuilds the race live-timing rows (raceData_temp, shown by the tab window's lstNames_temp
        /// and the race timing table) in race order, from the same data as the timing tower. Delta is
        /// the last lap against the driver's best lap. Column 8 shows the gap to the leader, or with
        /// pLiveTimingDelta (header "Interval") the gap to the car ahead; outside a race it compares
        /// best laps (with the session's fastest lap, or with the best lap of the car ahead).
        /// </summary>
        public static void UpdateRaceTimingTable()
        {
            if (raceData_temp == null)
                return;
            int n = NumCarsShown();
            var rows = new List<RaceData>(n);
            for (int pos = 1; pos <= n && pos < m_Platz.Length; pos++)
            {
                int i = m_Platz[pos];
                if (i < 0 || i >= m_car_data2.Length || m_car_data2[i].m_carPosition != pos)
                    continue;
                ref LapData lap = ref m_car_data2[i];
                int ahead = pos > 1 ? m_Platz[pos - 1] : -1;
                bool toAhead = pLiveTimingDelta && ahead >= 0 && ahead < m_car_data2.Length;
                bool hasBest = lap.m_bestLapTime > 0 && lap.m_bestLapTime < 999;
                string gap;
                if (m_sessionTypeR)
                    gap = pos == 1 ? "Leader" : timeFormatDelta(lap.m_driverFirstDelta - (toAhead ? m_car_data2[ahead].m_driverFirstDelta : 0));
                else
                    gap = !hasBest ? "" : pos == 1 ? timeFormat(lap.m_bestLapTime) : timeFormatDelta(lap.m_bestLapTime - (toAhead ? m_car_data2[ahead].m_bestLapTime : temp_FastestLapTime));
                int team = m_car_data4[i].m_teamId;
                rows.Add(new RaceData
                {
                    DriverPos = pos,
                    DriverName = DriverNameOf(i),
                    DriverTeam = mTeam != null && team >= 0 && team < mTeam.GetLength(0) ? mTeam[team, 0] : "",
                    DriverLap = lap.m_currentLapNum.ToString(),
                    DriverS1 = timeFormatS(lap.m_sector1TimeShow),
                    DriverS2 = timeFormatS(lap.m_sector2TimeShow),
                    DriverLastLap = timeFormat(lap.m_lastLapTime),
                    DriverDelta = hasBest && lap.m_lastLapTime > 0 && lap.m_lastLapTime < 999 ? timeFormatDelta(lap.m_lastLapTime - lap.m_bestLapTime) : "",
                    DriverGap = gap,
                    DriverTyre = TyreName(m_car_data7[i].m_tyreVisualCompound),
                    DriverStops = lap.m_AnzahlPit.ToString(),
                });
            }
            raceData_temp.ReplaceAll(rows);
        }
    }
}
