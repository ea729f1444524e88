/*
 * Draws a cursor overlay for the telemetry charts: a red vertical line and two boxed readouts that
 * show the logged values at the cursor sample. DrawCursor empties the overlay container myTDA. It
 * then chooses label texts and box sizes for the upper block from telemetryScenariosSelection1 and
 * for the lower block from telemetryScenariosSelection3. When lapCompChecked is set, it adds rows
 * from the mC_ arrays beside the mR_ ones. Every array is read at index (int)cursor1X.X, so that
 * field must point at a valid sample before the call. The method ends by calling
 * DrawRaceTrackWindowPositionSetup, or it only clears the overlay when the first measurement is
 * empty or the overlay is inactive.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TeamTelemetry_F1
{
    public partial class TabWindow
    {
        /// <summary>
        /// Rebuilds the whole overlay on each call. CursorPosX sets the horizontal position of the
        /// line and of all labels, while the values shown are always taken at cursor1X, so the two
        /// must be kept in step by the caller.
        /// </summary>
        private void DrawCursor(double CursorPosX, double XPointer)
        {
            // Both conditions must hold: laengeMessung1 above zero and myTDAActive true. Otherwise
            // the else branch only empties the overlay, so no stale cursor stays on screen.
            if (laengeMessung1 > 0 && myTDAActive == true)
            {
                // Clearing first makes each call replace the previous cursor instead of piling new
                // shapes on top of old ones.
                myTDA.Children.Clear();
                // With hit testing off, mouse input passes through the overlay to the elements
                // beneath it.
                myTDA.IsHitTestVisible = false;

                // A red 4 px vertical line marks the cursor across both readout blocks.
                Line cursorLineRace = new Line();
                cursorLineRace.Stroke = System.Windows.Media.Brushes.Red;
                cursorLineRace.StrokeThickness = 4;
                // Offset from CursorPosX by 30 and by how far myTelemetry1 is wider than 964, plus
                // cursorX_offset. With CursorPosX 500, width 964 and offset 0, X1 is 470; at width
                // 1064 it is 370.
                cursorLineRace.X1 = CursorPosX - 30 - (myTelemetry1.Width - 964 + cursorX_offset);
                cursorLineRace.X2 = cursorLineRace.X1;
                // The line runs from Y 15 to Y 325, covering the upper block (from 30) and the
                // lower block (from 220).
                cursorLineRace.Y1 = 15;
                cursorLineRace.Y2 = 325;

                // Nine label texts start empty, and each branch fills only the slots its layout
                // uses. Unused slots are still added as empty TextBlocks. Slots 1 to 5 belong to
                // the upper block and 6 to 9 to the lower block.
                string legend1 = "";
                string legend2 = "";
                string legend3 = "";
                string legend4 = "";
                string legend5 = "";
                string legend6 = "";
                string legend7 = "";
                string legend8 = "";
                string legend9 = "";

                // Size and extra horizontal shift of the lower box (myBackground2). The 60 by 25
                // defaults stay in force for any telemetryScenariosSelection3 value that no branch
                // handles, which leaves an empty box.
                double backgroundWidth1 = 60;
                double backgroundHeight1 = 25;
                double backgroundOffset1 = 0;

                // Size of the upper box (myBackground1). 70 by 65 fits four 15 px rows and is kept
                // by the four-wheel selections, which never assign it. backgroundOffsetX moves the
                // box left for wide single-value texts.
                double backgroundWidth = 70;
                double backgroundHeight = 65;
                double backgroundOffsetX = 0;

                // Selections 0 to 5, 7 and 15 share one layout: FL, FR, RL, RR in legend1, 3, 4
                // and 5, one per row, with no comparison values even when lapCompChecked is set.
                // The cast truncates, so a cursor1X.X of 12.7 reads sample 12. An index beyond an
                // array's length throws IndexOutOfRangeException.
                if (telemetryScenariosSelection1 == 0)
                {
                    // The "0.0" format keeps one decimal under the current culture, so 3.46 shows
                    // as "3.5".
                    legend1 = "FL: " + mR_susFL[(int)cursor1X.X].ToString("0.0");
                    legend3 = "FR: " + mR_susFR[(int)cursor1X.X].ToString("0.0");
                    legend4 = "RL: " + mR_susRL[(int)cursor1X.X].ToString("0.0");
                    legend5 = "RR: " + mR_susRR[(int)cursor1X.X].ToString("0.0");
                }
                if (telemetryScenariosSelection1 == 1)
                {
                    // Surface temperatures use the same one-decimal format as the suspension
                    // values above.
                    legend1 = "FL: " + mR_tempSurfaceFL[(int)cursor1X.X].ToString("0.0");
                    legend3 = "FR: " + mR_tempSurfaceFR[(int)cursor1X.X].ToString("0.0");
                    legend4 = "RL: " + mR_tempSurfaceRL[(int)cursor1X.X].ToString("0.0");
                    legend5 = "RR: " + mR_tempSurfaceRR[(int)cursor1X.X].ToString("0.0");
                }
                if (telemetryScenariosSelection1 == 2)
                {
                    // These use "0", which rounds to a whole number: 87.6 shows as "88".
                    legend1 = "FL: " + mR_tempInnerFL[(int)cursor1X.X].ToString("0");
                    legend3 = "FR: " + mR_tempInnerFR[(int)cursor1X.X].ToString("0");
                    legend4 = "RL: " + mR_tempInnerRL[(int)cursor1X.X].ToString("0");
                    legend5 = "RR: " + mR_tempInnerRR[(int)cursor1X.X].ToString("0");
                }
                if (telemetryScenariosSelection1 == 3)
                {
                    // Brake values are shown as whole numbers, in the same four slots.
                    legend1 = "FL: " + mR_brakeFL[(int)cursor1X.X].ToString("0");
                    legend3 = "FR: " + mR_brakeFR[(int)cursor1X.X].ToString("0");
                    legend4 = "RL: " + mR_brakeRL[(int)cursor1X.X].ToString("0");
                    legend5 = "RR: " + mR_brakeRR[(int)cursor1X.X].ToString("0");
                }
                if (telemetryScenariosSelection1 == 4)
                {
                    // Wheel slip is also rounded to whole numbers, so values below 0.5 in
                    // magnitude show as "0".
                    legend1 = "FL: " + mR_wheelSlipFL[(int)cursor1X.X].ToString("0");
                    legend3 = "FR: " + mR_wheelSlipFR[(int)cursor1X.X].ToString("0");
                    legend4 = "RL: " + mR_wheelSlipRL[(int)cursor1X.X].ToString("0");
                    legend5 = "RR: " + mR_wheelSlipRR[(int)cursor1X.X].ToString("0");
                }
                if (telemetryScenariosSelection1 == 5)
                {
                    // Wheel speeds per corner, rounded to whole numbers.
                    legend1 = "FL: " + mR_wheelSpeedFL[(int)cursor1X.X].ToString("0");
                    legend3 = "FR: " + mR_wheelSpeedFR[(int)cursor1X.X].ToString("0");
                    legend4 = "RL: " + mR_wheelSpeedRL[(int)cursor1X.X].ToString("0");
                    legend5 = "RR: " + mR_wheelSpeedRR[(int)cursor1X.X].ToString("0");
                }

                //add tyres air pressure
                if (telemetryScenariosSelection1 == 7)
                {
                    // Value 7 is checked here, between 5 and 6. The checks are separate equality
                    // tests on one value, so their order has no effect.
                    legend1 = "FL: " + mR_tyrePressureFL[(int)cursor1X.X].ToString("0.0");
                    legend3 = "FR: " + mR_tyrePressureFR[(int)cursor1X.X].ToString("0.0");
                    legend4 = "RL: " + mR_tyrePressureRL[(int)cursor1X.X].ToString("0.0");
                    legend5 = "RR: " + mR_tyrePressureRR[(int)cursor1X.X].ToString("0.0");
                }

                // Selection 6 shows a single lap-time text in a 105 by 20 box, and even with
                // comparison it uses one row only.
                if (telemetryScenariosSelection1 == 6)
                {
                    backgroundWidth = 105;
                    backgroundHeight = 20;

                    if (lapCompChecked == true)
                    {
                        // In comparison mode the text is mR_Lap_t minus mC_Lap_t at the same
                        // index, formatted by MainWindow.timeFormatDeltaComplex. A positive
                        // difference means the mR_ time is larger.
                        legend1 = "Diff: " + MainWindow.timeFormatDeltaComplex(mR_Lap_t[(int)cursor1X.X] - mC_Lap_t[(int)cursor1X.X]);
                    }
                    else
                    {
                        // Without comparison, the raw mR_Lap_t value is passed to
                        // MainWindow.timeFormat.
                        legend1 = "T: " + MainWindow.timeFormat(mR_Lap_t[(int)cursor1X.X]);
                    }
                }

                // Selections 8 to 14 and 16 to 19 use a single-value layout: legend1 from the mR_
                // array and, with lapCompChecked, legend2 from the matching mC_ array. The box
                // grows from 20 to 35 px to cover the second row at Y 45.
                if (telemetryScenariosSelection1 == 8)
                {
                    backgroundWidth = 105;
                    backgroundHeight = 20;
                    if (lapCompChecked == true)
                    {
                        backgroundHeight = 35;
                        legend1 = "rake: " + mR_rakeAngle[(int)cursor1X.X].ToString("0.0");
                        // legend2 goes into the dark gray label so that the comparison value can
                        // be told apart from the white mR_ value above it.
                        legend2 = "rake: " + mC_rakeAngle[(int)cursor1X.X].ToString("0.0");
                    }
                    else
                    {
                        legend1 = "rake: " + mR_rakeAngle[(int)cursor1X.X].ToString("0.0");
                    }
                }

                if (telemetryScenariosSelection1 == 9)
                {
                    backgroundWidth = 105;
                    backgroundHeight = 20;
                    if (lapCompChecked == true)
                    {
                        // Same pattern as selection 8: both rows carry the same prefix and differ
                        // only in colour.
                        backgroundHeight = 35;
                        legend1 = "gLon: " + mR_gLon[(int)cursor1X.X].ToString("0.0");
                        legend2 = "gLon: " + mC_gLon[(int)cursor1X.X].ToString("0.0");
                    }
                    else
                    {
                        legend1 = "gLon: " + mR_gLon[(int)cursor1X.X].ToString("0.0");
                    }
                }

                if (telemetryScenariosSelection1 == 10)
                {
                    backgroundWidth = 105;
                    backgroundHeight = 20;
                    if (lapCompChecked == true)
                    {
                        backgroundHeight = 35;
                        legend1 = "gLat: " + mR_gLat[(int)cursor1X.X].ToString("0.0");
                        legend2 = "gLat: " + mC_gLat[(int)cursor1X.X].ToString("0.0");
                    }
                    else
                    {
                        legend1 = "gLat: " + mR_gLat[(int)cursor1X.X].ToString("0.0");
                    }
                }

                if (telemetryScenariosSelection1 == 11)
                {
                    backgroundWidth = 105;
                    backgroundHeight = 20;
                    if (lapCompChecked == true)
                    {
                        backgroundHeight = 35;
                        // Yaw, like the other single values, is shown with one decimal.
                        legend1 = "yaw: " + mR_yaw[(int)cursor1X.X].ToString("0.0");
                        legend2 = "yaw: " + mC_yaw[(int)cursor1X.X].ToString("0.0");
                    }
                    else
                    {
                        legend1 = "yaw: " + mR_yaw[(int)cursor1X.X].ToString("0.0");
                    }
                }

                if (telemetryScenariosSelection1 == 12)
                {
                    backgroundWidth = 105;
                    backgroundHeight = 20;
                    if (lapCompChecked == true)
                    {
                        backgroundHeight = 35;
                        legend1 = "pitch: " + mR_pitch[(int)cursor1X.X].ToString("0.0");
                        legend2 = "pitch: " + mC_pitch[(int)cursor1X.X].ToString("0.0");
                    }
                    else
                    {
                        legend1 = "pitch: " + mR_pitch[(int)cursor1X.X].ToString("0.0");
                    }
                }

                if (telemetryScenariosSelection1 == 13)
                {
                    backgroundWidth = 105;
                    backgroundHeight = 20;
                    if (lapCompChecked == true)
                    {
                        backgroundHeight = 35;
                        legend1 = "roll: " + mR_roll[(int)cursor1X.X].ToString("0.0");
                        legend2 = "roll: " + mC_roll[(int)cursor1X.X].ToString("0.0");
                    }
                    else
                    {
                        legend1 = "roll: " + mR_roll[(int)cursor1X.X].ToString("0.0");
                    }
                }

                if (telemetryScenariosSelection1 == 14)
                {
                    // Steer angle gets a 125 px box shifted 50 px left. With the default ShiftX
                    // the box spans LineX-170 to LineX-45, so it reaches further left than the
                    // text, which starts at LineX-160.
                    backgroundWidth = 125;
                    backgroundHeight = 20;
                    backgroundOffsetX = -50;

                    if (lapCompChecked == true)
                    {
                        backgroundHeight = 35;
                        legend1 = "steerangle: " + mR_steerAngle[(int)cursor1X.X].ToString("0.0");
                        legend2 = "steerangle: " + mC_steerAngle[(int)cursor1X.X].ToString("0.0");
                    }
                    else
                    {
                        legend1 = "steerangle: " + mR_steerAngle[(int)cursor1X.X].ToString("0.0");
                    }
                }

                //tyre wear
                if (telemetryScenariosSelection1 == 15)
                {
                    // Selection 15 goes back to the four-wheel layout and keeps the default 70 by
                    // 65 box.
                    legend1 = "FL: " + mR_tyreWearFL[(int)cursor1X.X].ToString("0.0");
                    legend3 = "FR: " + mR_tyreWearFR[(int)cursor1X.X].ToString("0.0");
                    legend4 = "RL: " + mR_tyreWearRL[(int)cursor1X.X].ToString("0.0");
                    legend5 = "RR: " + mR_tyreWearRR[(int)cursor1X.X].ToString("0.0");
                }

                //engine power ice
                if (telemetryScenariosSelection1 == 16)
                {
                    // Selections 16 to 19 reuse the wide, left-shifted box of selection 14.
                    backgroundWidth = 125;
                    backgroundHeight = 20;
                    backgroundOffsetX = -50;
                    if (lapCompChecked == true)
                    {
                        backgroundHeight = 35;
                        // Shown with no decimals.
                        legend1 = "ICE: " + mR_enginePowerICE[(int)cursor1X.X].ToString("0");
                        legend2 = "ICE: " + mC_enginePowerICE[(int)cursor1X.X].ToString("0");
                    }
                    else
                    {
                        legend1 = "ICE: " + mR_enginePowerICE[(int)cursor1X.X].ToString("0");
                    }
                }

                //engine power mguk
                if (telemetryScenariosSelection1 == 17)
                {
                    backgroundWidth = 125;
                    backgroundHeight = 20;
                    backgroundOffsetX = -50;
                    if (lapCompChecked == true)
                    {
                        backgroundHeight = 35;
                        // Same layout as selection 16, reading the MGUK arrays.
                        legend1 = "MGUK: " + mR_enginePowerMGUK[(int)cursor1X.X].ToString("0");
                        legend2 = "MGUK: " + mC_enginePowerMGUK[(int)cursor1X.X].ToString("0");
                    }
                    else
                    {
                        legend1 = "MGUK: " + mR_enginePowerMGUK[(int)cursor1X.X].ToString("0");
                    }
                }

                //energy store
                if (telemetryScenariosSelection1 == 18)
                {
                    backgroundWidth = 125;
                    backgroundHeight = 20;
                    backgroundOffsetX = -50;

                    if (lapCompChecked == true)
                    {
                        backgroundHeight = 35;
                        // The stored value is divided by 1000 and shown with no decimals plus an
                        // "MJ" suffix, so a stored 2400 shows as "ERS: 2 MJ".
                        legend1 = "ERS: " + (mR_ersStoreEnergy[(int)cursor1X.X] / 1000).ToString("0") + " MJ";
                        legend2 = "ERS: " + (mC_ersStoreEnergy[(int)cursor1X.X] / 1000).ToString("0") + " MJ";
                    }
                    else
                    {
                        legend1 = "ERS: " + (mR_ersStoreEnergy[(int)cursor1X.X] / 1000).ToString("0") + " MJ";
                    }
                }

                //mguk lap harvested
                if (telemetryScenariosSelection1 == 19)
                {
                    // Same wide box and divide-by-1000 scaling as selection 18, applied to the
                    // per-lap MGUK harvest arrays.
                    backgroundWidth = 125;
                    backgroundHeight = 20;
                    backgroundOffsetX = -50;
                    if (lapCompChecked == true)
                    {
                        backgroundHeight = 35;
                        legend1 = "MGUK: " + (mR_ersHarvestedThisLapMGUK[(int)cursor1X.X] / 1000).ToString("0") + " MJ";
                        legend2 = "MGUK: " + (mC_ersHarvestedThisLapMGUK[(int)cursor1X.X] / 1000).ToString("0") + " MJ";
                    }
                    else
                    {
                        legend1 = "MGUK: " + (mR_ersHarvestedThisLapMGUK[(int)cursor1X.X] / 1000).ToString("0") + " MJ";
                    }
                }

                //----------------
                // Graph 3
                //-------------------

                if (telemetryScenariosSelection3 == 0)
                {
                    // The lower block is chosen by telemetryScenariosSelection3, independently of
                    // the upper block, so both blocks are filled on every call.
                    backgroundWidth1 = 80;
                    backgroundHeight1 = 35;

                    // Lower rows stack legend6, 8, 7, 9 at Y 220, 235, 250 and 265. Here the mR_
                    // App and Brk values take the first two rows and, when comparing, the mC_
                    // values take the next two. Height 70 covers all four.
                    legend6 = "App: " + mR_app[(int)cursor1X.X].ToString("0.0");
                    legend8 = "Brk: " + mR_brk[(int)cursor1X.X].ToString("0.0");

                    if (lapCompChecked == true)
                    {
                        backgroundHeight1 = 70;
                        legend7 = "App: " + mC_app[(int)cursor1X.X].ToString("0.0");
                        legend9 = "Brk: " + mC_brk[(int)cursor1X.X].ToString("0.0");
                    }
                }

                if (telemetryScenariosSelection3 == 1)
                {
                    backgroundWidth1 = 85;
                    backgroundHeight1 = 20;

                    // Case 1 labels mR_engine values "Spd:", the same prefix that case 3 uses for
                    // mR_veh.
                    legend6 = "Spd: " + mR_engine[(int)cursor1X.X].ToString("0");

                    if (lapCompChecked == true)
                    {
                        // With comparison the box grows to 60 so it reaches the legend7 row at Y
                        // 250, skipping the empty legend8 row.
                        backgroundHeight1 = 60;
                        legend7 = "Spd: " + mC_engine[(int)cursor1X.X].ToString("0");
                    }
                }

                if (telemetryScenariosSelection3 == 2)
                {
                    backgroundWidth1 = 60;
                    backgroundHeight1 = 20;

                    // Gear as a whole number, with the narrowest box of the lower block (60 px).
                    legend6 = "Gear: " + mR_gear[(int)cursor1X.X].ToString("0");

                    if (lapCompChecked == true)
                    {
                        backgroundHeight1 = 60;
                        legend7 = "Gear: " + mC_gear[(int)cursor1X.X].ToString("0");
                    }
                }

                if (telemetryScenariosSelection3 == 3)
                {
                    backgroundWidth1 = 80;
                    backgroundHeight1 = 20;

                    legend6 = "Spd: " + mR_veh[(int)cursor1X.X].ToString("0");

                    if (lapCompChecked == true)
                    {
                        backgroundHeight1 = 60;
                        legend7 = "Spd: " + mC_veh[(int)cursor1X.X].ToString("0");
                    }
                }

                if (telemetryScenariosSelection3 == 4)
                {
                    backgroundWidth1 = 80;
                    backgroundHeight1 = 20;

                    // From case 4 upward labels 7 and 9 are turned white further down, so this
                    // comparison row shows in white rather than gray.
                    legend6 = "ERS: " + mR_ersDeployed[(int)cursor1X.X].ToString("0");

                    if (lapCompChecked == true)
                    {
                        backgroundHeight1 = 60;
                        legend7 = "ERS: " + mC_ersDeployed[(int)cursor1X.X].ToString("0");
                    }
                }

                if (telemetryScenariosSelection3 == 5)
                {
                    backgroundWidth1 = 70;
                    backgroundHeight1 = 65;

                    // For the four-wheel cases 5 to 10 the slot order gives FL, FR, RL, RR from
                    // top to bottom. lapCompChecked adds nothing here.
                    legend6 = "FL: " + mR_susFL[(int)cursor1X.X].ToString("0.0");
                    legend8 = "FR: " + mR_susFR[(int)cursor1X.X].ToString("0.0");
                    legend7 = "RL: " + mR_susRL[(int)cursor1X.X].ToString("0.0");
                    legend9 = "RR: " + mR_susRR[(int)cursor1X.X].ToString("0.0");
                }
                if (telemetryScenariosSelection3 == 6)
                {
                    backgroundWidth1 = 70;
                    backgroundHeight1 = 65;

                    // Same slot order as case 5, with surface temperatures at one decimal.
                    legend6 = "FL: " + mR_tempSurfaceFL[(int)cursor1X.X].ToString("0.0");
                    legend8 = "FR: " + mR_tempSurfaceFR[(int)cursor1X.X].ToString("0.0");
                    legend7 = "RL: " + mR_tempSurfaceRL[(int)cursor1X.X].ToString("0.0");
                    legend9 = "RR: " + mR_tempSurfaceRR[(int)cursor1X.X].ToString("0.0");

                }
                if (telemetryScenariosSelection3 == 7)
                {
                    backgroundWidth1 = 70;
                    backgroundHeight1 = 65;

                    // Inner temperatures rounded to whole numbers.
                    legend6 = "FL: " + mR_tempInnerFL[(int)cursor1X.X].ToString("0");
                    legend8 = "FR: " + mR_tempInnerFR[(int)cursor1X.X].ToString("0");
                    legend7 = "RL: " + mR_tempInnerRL[(int)cursor1X.X].ToString("0");
                    legend9 = "RR: " + mR_tempInnerRR[(int)cursor1X.X].ToString("0");

                }
                if (telemetryScenariosSelection3 == 8)
                {
                    backgroundWidth1 = 70;
                    backgroundHeight1 = 65;

                    // Brake values for the lower block, in the same FL, FR, RL, RR order.
                    legend6 = "FL: " + mR_brakeFL[(int)cursor1X.X].ToString("0");
                    legend8 = "FR: " + mR_brakeFR[(int)cursor1X.X].ToString("0");
                    legend7 = "RL: " + mR_brakeRL[(int)cursor1X.X].ToString("0");
                    legend9 = "RR: " + mR_brakeRR[(int)cursor1X.X].ToString("0");
                }
                if (telemetryScenariosSelection3 == 9)
                {
                    backgroundWidth1 = 70;
                    backgroundHeight1 = 65;

                    legend6 = "FL: " + mR_wheelSlipFL[(int)cursor1X.X].ToString("0");
                    legend8 = "FR: " + mR_wheelSlipFR[(int)cursor1X.X].ToString("0");
                    legend7 = "RL: " + mR_wheelSlipRL[(int)cursor1X.X].ToString("0");
                    legend9 = "RR: " + mR_wheelSlipRR[(int)cursor1X.X].ToString("0");
                }

                if (telemetryScenariosSelection3 == 10)
                {
                    backgroundWidth1 = 70;
                    backgroundHeight1 = 65;

                    legend6 = "FL: " + mR_wheelSpeedFL[(int)cursor1X.X].ToString("0");
                    legend8 = "FR: " + mR_wheelSpeedFR[(int)cursor1X.X].ToString("0");
                    legend7 = "RL: " + mR_wheelSpeedRL[(int)cursor1X.X].ToString("0");
                    legend9 = "RR: " + mR_wheelSpeedRR[(int)cursor1X.X].ToString("0");
                }

                if (telemetryScenariosSelection3 == 11)
                {
                    backgroundWidth1 = 110;
                    backgroundHeight1 = 20;
                    // A -40 offset moves the wider box left. It only takes effect when LineX is
                    // 140 or more, because the left-edge case below overwrites ShiftX1.
                    backgroundOffset1 = -40;

                    // Formatted with "0", so the steer angle here has no decimals, unlike the
                    // upper block's "0.0".
                    legend6 = "steer angle: " + mR_steerAngle[(int)cursor1X.X].ToString("0");

                    if (lapCompChecked == true)
                    {
                        backgroundHeight1 = 60;
                        legend7 = "steer angle: " + mC_steerAngle[(int)cursor1X.X].ToString("0");
                    }
                }

                if (telemetryScenariosSelection3 == 12)
                {
                    backgroundWidth1 = 110;
                    backgroundHeight1 = 20;
                    backgroundOffset1 = -40;

                    // The mode value is shown as a whole number without any mapping to names.
                    legend6 = "Mode: " + mR_ersDeployMode[(int)cursor1X.X].ToString("0");

                    if (lapCompChecked == true)
                    {
                        backgroundHeight1 = 60;
                        legend7 = "Mode: " + mC_ersDeployMode[(int)cursor1X.X].ToString("0");
                    }
                }

                //Platzierung der Cursorjlabels

                double ShiftX = -160;
                // ShiftX sets the left edge of each 100 px wide, right-aligned label relative to
                // LineX, so by default the text ends 60 px left of LineX. ShiftX1 shifts only the
                // lower box.
                double ShiftX1 = -10 + backgroundOffset1;

                double LineX = CursorPosX;

                // Near the left edge the labels move 100 px right. At LineX 100 the default would
                // start them at -60, while this branch starts them at 40. ShiftX1 is reset to -5,
                // which drops any backgroundOffset1.
                if (LineX < 140)
                {
                    ShiftX = -60;
                    ShiftX1 = -5;
                }

                // ShiftY is reassigned before each label. At this point 30 is the top of the upper
                // box and, plus 190, the top of the lower box (220).
                double ShiftY = 30;

                // This opaque white brush is used as the text colour of the white labels, while
                // the boxes are filled black.
                SolidColorBrush backgroundColor = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));

                Rectangle myBackground1 = new Rectangle();
                myBackground1.Width = backgroundWidth;
                myBackground1.Height = backgroundHeight;
                myBackground1.Fill = System.Windows.Media.Brushes.Black;
                myBackground1.Stroke = System.Windows.Media.Brushes.Black;
                myBackground1.StrokeThickness = 2;
                // A black fill at 0.7 opacity lets the chart show faintly through the readout.
                myBackground1.Opacity = 0.7;
                // Left edge of the upper box is LineX + ShiftX + 40 + backgroundOffsetX. At LineX
                // 500 that is 380, and a 70 px box ends at 450, just past the text end at 440.
                myBackground1.Margin = new Thickness(LineX + ShiftX + 40 + backgroundOffsetX, ShiftY, 0, 0);

                Rectangle myBackground2 = new Rectangle();
                myBackground2.Width = backgroundWidth1;
                myBackground2.Height = backgroundHeight1;
                myBackground2.Fill = System.Windows.Media.Brushes.Black;
                myBackground2.Stroke = System.Windows.Media.Brushes.Black;
                myBackground2.StrokeThickness = 2;
                myBackground2.Opacity = 0.7;
                // Lower box at LineX 500 with no offset: left edge 500 - 160 - 10 + 40 = 370, top
                // 220.
                myBackground2.Margin = new Thickness(LineX + ShiftX + ShiftX1 + 40, ShiftY + 190, 0, 0);

                // The upper rows sit 15 px apart, starting at Y 30 (legend1), then 45, 60 and 75.
                TextBlock myLabel1 = new TextBlock();
                myLabel1.Text = legend1;
                myLabel1.Width = 100;
                myLabel1.Foreground = backgroundColor;
                myLabel1.FontWeight = FontWeights.Bold;
                myLabel1.HorizontalAlignment = HorizontalAlignment.Right;
                myLabel1.TextAlignment = TextAlignment.Right;
                ShiftY = 30;
                myLabel1.Margin = new Thickness(LineX + ShiftX, ShiftY, 0, 0);   //FL

                TextBlock myLabel3 = new TextBlock();
                myLabel3.Text = legend3;
                myLabel3.Width = 100;
                myLabel3.Foreground = backgroundColor;
                myLabel3.FontWeight = FontWeights.Bold;
                myLabel3.TextAlignment = TextAlignment.Right;
                ShiftY = 45;
                myLabel3.Margin = new Thickness(LineX + ShiftX, ShiftY, 0, 0);   //FR

                TextBlock myLabel4 = new TextBlock();
                myLabel4.Text = legend4;
                myLabel4.Width = 100;
                myLabel4.Foreground = backgroundColor;
                myLabel4.FontWeight = FontWeights.Bold;
                myLabel4.TextAlignment = TextAlignment.Right;
                ShiftY = 60;
                myLabel4.Margin = new Thickness(LineX + ShiftX, ShiftY, 0, 0);   //RL

                TextBlock myLabel5 = new TextBlock();
                myLabel5.Text = legend5;
                myLabel5.Width = 100;
                myLabel5.Foreground = backgroundColor;
                myLabel5.FontWeight = FontWeights.Bold;
                myLabel5.TextAlignment = TextAlignment.Right;
                ShiftY = 75;
                myLabel5.Margin = new Thickness(LineX + ShiftX, ShiftY, 0, 0);   //RR

                // myLabel2 shares Y 45 with myLabel3. No branch fills legend2 and legend3
                // together, so the dark gray comparison row and the FR row never overlap.
                TextBlock myLabel2 = new TextBlock();
                myLabel2.Text = legend2;
                myLabel2.Width = 100;
                myLabel2.Foreground = System.Windows.Media.Brushes.DarkGray;
                myLabel2.FontWeight = FontWeights.Bold;
                myLabel2.TextAlignment = TextAlignment.Right;
                ShiftY = 45;
                myLabel2.Margin = new Thickness(LineX + ShiftX, ShiftY, 0, 0);

                // The lower rows start at 220 and are placed in the order 6, 8, 7, 9, which
                // decides which slot shows which value.
                TextBlock myLabel6 = new TextBlock();
                myLabel6.Text = legend6;
                myLabel6.Width = 100;
                myLabel6.Foreground = backgroundColor;
                myLabel6.FontWeight = FontWeights.Bold;
                myLabel6.TextAlignment = TextAlignment.Right;
                ShiftY = 0;
                myLabel6.Margin = new Thickness(LineX + ShiftX, ShiftY + 220, 0, 0);

                TextBlock myLabel8 = new TextBlock();
                myLabel8.Text = legend8;
                myLabel8.Width = 100;
                myLabel8.Foreground = backgroundColor;
                myLabel8.FontWeight = FontWeights.Bold;
                myLabel8.TextAlignment = TextAlignment.Right;
                ShiftY = 15;
                myLabel8.Margin = new Thickness(LineX + ShiftX, ShiftY + 220, 0, 0);

                // Labels 7 and 9 start gray, which marks the mC_ comparison rows of cases 0 to 3.
                TextBlock myLabel7 = new TextBlock();
                myLabel7.Text = legend7;
                myLabel7.Width = 100;
                myLabel7.Foreground = System.Windows.Media.Brushes.Gray;
                myLabel7.FontWeight = FontWeights.Bold;
                myLabel7.TextAlignment = TextAlignment.Right;
                ShiftY = 30;
                myLabel7.Margin = new Thickness(LineX + ShiftX, ShiftY + 220, 0, 0);

                TextBlock myLabel9 = new TextBlock();
                myLabel9.Text = legend9;
                myLabel9.Width = 100;
                myLabel9.Foreground = System.Windows.Media.Brushes.Gray;
                myLabel9.FontWeight = FontWeights.Bold;
                myLabel9.TextAlignment = TextAlignment.Right;
                ShiftY = 45;
                myLabel9.Margin = new Thickness(LineX + ShiftX, ShiftY + 220, 0, 0);

                // For a selection of 4 or more, labels 7 and 9 turn white. In cases 5 to 10 they
                // carry the RL and RR rows of the same lap, and in cases 4, 11 and 12 the
                // comparison row turns white too.
                if (telemetryScenariosSelection3 >= 4)
                {

                    myLabel7.Foreground = System.Windows.Media.Brushes.White;
                    myLabel9.Foreground = System.Windows.Media.Brushes.White;
                }


                // Add order sets the stacking: the boxes go first so the text draws over them, and
                // the cursor line goes last so it draws over everything.
                myTDA.Children.Add(myBackground1);
                myTDA.Children.Add(myBackground2);

                myTDA.Children.Add(myLabel1);
                myTDA.Children.Add(myLabel2);

                myTDA.Children.Add(myLabel3);
                myTDA.Children.Add(myLabel4);
                myTDA.Children.Add(myLabel5);

                myTDA.Children.Add(myLabel6);
                myTDA.Children.Add(myLabel8);
                myTDA.Children.Add(myLabel7);
                myTDA.Children.Add(myLabel9);

                myTDA.Children.Add(cursorLineRace);

                // Runs only on the active branch, after the overlay is complete, passing
                // MainWindow.setupTrackId.
                DrawRaceTrackWindowPositionSetup(MainWindow.setupTrackId);
            }
            else
            {
                // If the measurement is empty or the overlay is inactive, the previous overlay is
                // removed and the track window call is skipped.
                myTDA.Children.Clear();
            }
        }
    }
}
