using System;
using System.Globalization;

namespace TeamTelemetry_F1
{
    public partial class TabWindow : System.Windows.Window
    {
        /// <summary>
        /// Reads the race-prep boxes back into the strategy values: race length, stint ends, pit
        /// stop time, fuel (use per lap, load factor, start load), the rain and tyre section
        /// thresholds, and each stint's lap time and tyre wear. A box that does not parse keeps the
        /// previous value, and a box that still shows the value as it was written keeps the
        /// unrounded value. A typed lap time or wear becomes the average of the stint's compound, as
        /// the lap time buttons do, so PitStopValueTextUpdate shows it again instead of the history
        /// average.
        /// </summary>
        public void PitstopValueUpdate()
        {
            // Before InitializeComponent there are no boxes to read.
            if (tb_PrepRaceLength == null)
                return;

            if (int.TryParse(tb_PrepRaceLength.Text, out int laps) && laps > 0)
                raceLapLength = Math.Min(laps, 99);

            if (int.TryParse(tb_PrepStint1End.Text, out int end1))
                stint1end = end1;
            if (int.TryParse(tb_PrepStint2End.Text, out int end2))
                stint2end = end2;
            if (int.TryParse(tb_PrepStint3End.Text, out int end3))
                stint3end = end3;
            stint2begin = stint1end;
            stint3begin = stint2end;

            if (double.TryParse(tb_RacePitStopTime.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double pitTime) && pitTime >= 0)
                stintPitStopTime = pitTime;
            if (Edited(tb_RaceFuelConsumption.Text, stintFuelCons) && double.TryParse(tb_RaceFuelConsumption.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double fuelCons) && fuelCons >= 0)
                stintFuelCons = fuelCons;
            if (Edited(tb_RaceFuelLoadFactor.Text, pitstopStrategyFuelFactor) && double.TryParse(tb_RaceFuelLoadFactor.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double fuelFactor) && fuelFactor >= 0)
                pitstopStrategyFuelFactor = fuelFactor;
            if (Edited(tb_RaceFuelLoadStart.Text, pitstopStrategyFuelLoad) && double.TryParse(tb_RaceFuelLoadStart.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double fuelLoad))
                pitstopStrategyFuelLoad = Math.Clamp(fuelLoad, 0, 150);

            if (int.TryParse(tb_RainSectionBegin.Text, out int rainBegin))
                MainWindow.pRainSectionBeginThd = rainBegin;
            if (int.TryParse(tb_RainSectionEnd.Text, out int rainEnd))
                MainWindow.pRainSectionEndThd = rainEnd;
            if (double.TryParse(tb_TyreSectionBegin.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double tyreBegin))
                MainWindow.pTyreSectionBeginThd = tyreBegin;
            if (double.TryParse(tb_TyreSectionEnd.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double tyreEnd))
                MainWindow.pTyreSectionEndThd = tyreEnd;

            if (tb_PrepStint1LapTime.Text != MainWindow.timeFormat(lapTimeStint1Base) && TabWindowCalc.TryParseLapTime(tb_PrepStint1LapTime.Text, out double lapTime1) && lapTime1 > 0)
            {
                lapTimeStint1Base = lapTime1;
                SetCompoundLapTime(stint1TyreType, lapTime1);
            }
            if (tb_PrepStint2LapTime.Text != MainWindow.timeFormat(lapTimeStint2Base) && TabWindowCalc.TryParseLapTime(tb_PrepStint2LapTime.Text, out double lapTime2) && lapTime2 > 0)
            {
                lapTimeStint2Base = lapTime2;
                SetCompoundLapTime(stint2TyreType, lapTime2);
            }
            if (tb_PrepStint3LapTime.Text != MainWindow.timeFormat(lapTimeStint3Base) && TabWindowCalc.TryParseLapTime(tb_PrepStint3LapTime.Text, out double lapTime3) && lapTime3 > 0)
            {
                lapTimeStint3Base = lapTime3;
                SetCompoundLapTime(stint3TyreType, lapTime3);
            }

            if (Edited(tb_PrepStint1TyreWear.Text, tyreWearStint1Base) && double.TryParse(tb_PrepStint1TyreWear.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double wear1) && wear1 >= 0)
            {
                tyreWearStint1Base = wear1;
                SetCompoundTyreWear(stint1TyreType, wear1);
            }
            if (Edited(tb_PrepStint2TyreWear.Text, tyreWearStint2Base) && double.TryParse(tb_PrepStint2TyreWear.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double wear2) && wear2 >= 0)
            {
                tyreWearStint2Base = wear2;
                SetCompoundTyreWear(stint2TyreType, wear2);
            }
            if (Edited(tb_PrepStint3TyreWear.Text, tyreWearStint3Base) && double.TryParse(tb_PrepStint3TyreWear.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double wear3) && wear3 >= 0)
            {
                tyreWearStint3Base = wear3;
                SetCompoundTyreWear(stint3TyreType, wear3);
            }
        }

        /// <summary>
        /// Keeps the stint plan inside the race before it is shown or simulated: 1 to 3 stints,
        /// every stint ends inside the race length, the last stint ends on the last lap, each stint
        /// starts where the one before ends, and every stint has a tyre the tyre buttons offer
        /// (otherwise soft, medium and hard, as in a new window).
        /// </summary>
        public void PitStopStrategyStintValueCheck()
        {
            numStints = Math.Clamp(numStints, 1, 3);
            if (raceLapLength < 1)
                raceLapLength = 1;

            (stint1end, stint2end, stint3end) = TabWindowCalc.CheckStintEnds(numStints, raceLapLength, stint1end, stint2end);
            stint2begin = stint1end;
            stint3begin = stint2end;

            if (!TabWindowCalc.IsStintTyre(stint1Tyre, MainWindow.m_era))
                stint1Tyre = 16;
            if (!TabWindowCalc.IsStintTyre(stint2Tyre, MainWindow.m_era))
                stint2Tyre = 17;
            if (!TabWindowCalc.IsStintTyre(stint3Tyre, MainWindow.m_era))
                stint3Tyre = 18;
        }

        /// <summary>
        /// A box still showing a value as PitStopValueTextUpdate wrote it (two decimals) is not
        /// read back, so the unrounded value stays.
        /// </summary>
        private static bool Edited(string text, double shownValue)
        {
            return text != shownValue.ToString("0.00", CultureInfo.InvariantCulture) && text != shownValue.ToString("#0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Stores a lap time as the average of one compound (1 soft, 2 medium, 3 hard, 4 inter,
        /// 5 wet, 6 super soft); another type changes nothing.
        /// </summary>
        private void SetCompoundLapTime(int tyreType, double lapTime)
        {
            switch (tyreType)
            {
                case 1: avgLapTimeSoft = lapTime; break;
                case 2: avgLapTimeMedium = lapTime; break;
                case 3: avgLapTimeHard = lapTime; break;
                case 4: avgLapTimeInter = lapTime; break;
                case 5: avgLapTimeWet = lapTime; break;
                case 6: avgLapTimeSS = lapTime; break;
            }
        }

        /// <summary>
        /// Stores a wear per lap as the average of one compound, with the same type numbers.
        /// </summary>
        private void SetCompoundTyreWear(int tyreType, double wear)
        {
            switch (tyreType)
            {
                case 1: avgTyreWearSoft = wear; break;
                case 2: avgTyreWearMedium = wear; break;
                case 3: avgTyreWearHard = wear; break;
                case 4: avgTyreWearInter = wear; break;
                case 5: avgTyreWearWet = wear; break;
                case 6: avgTyreWearSS = wear; break;
            }
        }
    }
}
