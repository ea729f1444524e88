/*
 * Runs the pit-stop strategy panel of the window. Key, focus and mouse handlers change shared
 * stint fields (stint ends, tyre codes, stint count and selected track) and then call
 * PitstopSimulation, so the result follows each edit. Tyre buttons cycle a per-stint tyre code.
 * PitStopValueTextUpdate turns each code into a tyre type, copies that type's average lap time and
 * wear into the stint's base values, and writes all strategy values back to the text boxes.
 * UpdatePitstopStrategyNumStints shows or hides the rows for stints two and three from numStints,
 * and the track combo box runs a longer update chain after loading a new track.
 */
using System.Globalization;
using System.Linq;
using System.Windows;

namespace TeamTelemetry_F1;

/// <inheritdoc cref="System.Windows.Window" />
public partial class TabWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
{
    /// <summary>
    /// Pressing Return in a stint box re-reads the values, rewrites the boxes and re-simulates, in
    /// that order; other keys do nothing. Nothing runs until MainWindow.mTyreImg has been set.
    /// </summary>
    private void tb_PrepStint_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
        if (e.Key == System.Windows.Input.Key.Return && MainWindow.mTyreImg is not null)
        {
            PitstopValueUpdate();
            PitStopValueTextUpdate();
            PitstopSimulation();
        }
    }

    /// <summary>
    /// Leaving the stint 1 end box re-reads values and re-simulates but skips
    /// PitStopValueTextUpdate, so the text boxes are not rewritten from the fields here.
    /// </summary>
    private void tb_PrepStint1End_LostFocus(object sender, System.Windows.RoutedEventArgs e)
    {
        if (MainWindow.mTyreImg is not null)
        {
            PitstopValueUpdate();
            PitstopSimulation();
        }

        // Marks the routed event handled, so elements further along its route do not see it as
        // unhandled.
        e.Handled = true;
    }

    /// <summary>
    /// Leaving the stint 1 wear box only re-runs the simulation; this handler reads nothing back
    /// from the boxes first.
    /// </summary>
    private void tb_PrepStint1TyreWear_LostFocus(object sender, System.Windows.RoutedEventArgs e)
    {
        if (MainWindow.mTyreImg is not null)
        {
            PitstopSimulation();
        }

        e.Handled = true;
    }

    /// <summary>
    /// Filters typed text for decimal boxes. Setting Handled to true stops the input from reaching
    /// the box. The pattern accepts only digits with at most one dot, so "7" and "." pass while "a"
    /// or "-" is rejected.
    /// </summary>
    private void NumberDoubleValidationTextBox(object sender, System.Windows.Input.TextCompositionEventArgs e)
    {
        System.Text.RegularExpressions.Regex nonNumberEx = new System.Text.RegularExpressions.Regex("^[0-9]*(?:\\.[0-9]*)?$");
        if (nonNumberEx.IsMatch(e.Text))
        {
            // A lone dot still matches the pattern, so a second decimal point is caught by
            // checking the box's current text. Typing "." into "12.5" is blocked, while typing it
            // into "125" is accepted.
            if (e.Text == "." && ((System.Windows.Controls.TextBox)sender).Text.Contains(e.Text))
            {
                e.Handled = true;

                return;
            }

            e.Handled = false;

            return;
        }

        e.Handled = true;
    }

    /// <summary>
    /// Moves the end of stint 1 one lap later and keeps stint 2 starting at the lap where stint 1
    /// ends.
    /// </summary>
    private void button_stint1plus(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        stint1end++;
        stint2begin = stint1end;

        // Pushes stint 2's end forward so it never lies before stint 1's end. For example, ends of
        // 20 and 20 become 21 and 21.
        if (stint2end < stint1end)
        {
            stint2end = stint1end;
        }

        // With a single stint, stint 1 spans the race, so its end is pinned to raceLapLength.
        // Otherwise it is capped there: with 50 laps, an end of 50 becomes 51 and is set back to
        // 50.
        if (numStints == 1 || stint1end > raceLapLength)
        {
            stint1end = raceLapLength;
        }

        // The box is written from the field, so the user sees the clamped value.
        this.tb_PrepStint1End.Text = stint1end.ToString("0");

        PitstopSimulation();
    }

    private void button_stint2plus(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        stint2end++;

        // Caps stint 2's end at the race length. When there are two stints, stint 2 is the last
        // one and is pinned to the final lap.
        if (stint2end > raceLapLength || numStints == 2)
        {
            stint2end = raceLapLength;
        }

        this.tb_PrepStint2End.Text = stint2end.ToString("0");

        PitstopSimulation();
    }

    /// <summary>
    /// Moves the end of stint 1 one lap earlier, with stint 2 again starting at that lap.
    /// </summary>
    private void button_stint1minus(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        stint1end--;
        stint2begin = stint1end;

        // Keeps stint 1 at least one lap long: a result of 0 becomes 1.
        if (stint1end < 2)
        {
            stint1end = 1;
        }

        // Caps stint 3's end at the race length, and pins it there when there are three stints.
        if (stint3end > raceLapLength || numStints == 3)
        {
            stint3end = raceLapLength;
        }

        // A single stint spans the race, so the decrement is undone by setting the end back to
        // raceLapLength.
        if (numStints == 1)
        {
            stint1end = raceLapLength;
        }

        this.tb_PrepStint1End.Text = stint1end.ToString("0");

        PitstopSimulation();
    }

    private void button_stint2minus(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // With two stints, stint 2 is the last and its end stays at the race length. The button
        // therefore returns without changing values or re-simulating.
        if (numStints == 2)
        {
            return;
        }
        else
        {
            stint2end--;

            // Stops stint 2 from ending before stint 1 ends. Its start and end are both set to
            // stint 1's end, so its length becomes zero laps rather than negative.
            if (stint2end < stint1end)
            {
                stint2begin = stint1end;
                stint2end = stint1end;
            }

            this.tb_PrepStint2End.Text = stint2end.ToString("0");
        }

        PitstopSimulation();
    }

    private void tb_PrepStint2TyreWear_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
    {
    }

    // ------------
    // button Stint 3
    // ------------

    private void button_stint3TyreMinus(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // Steps the stint 3 tyre code backwards through 19 (era 2 only), 18, 17, 16, 8 and 7, then
        // wraps to the top. With m_era 2, code 7 becomes 6, which is below 7 and wraps to 19; code
        // 16 becomes 15 and jumps to 8.
        stint3Tyre--;

        // When m_era is 2 the cycle includes code 19, which PitStopValueTextUpdate maps to tyre
        // type 6. Other eras top out at 18.
        if (MainWindow.m_era == 2)
        {
            if (stint3Tyre < 7)
            {
                stint3Tyre = 19;
            }

            if (stint3Tyre < 16 && stint3Tyre == 15)
            {
                stint3Tyre = 8;
            }
        }
        else
        {
            if (stint3Tyre < 7)
            {
                stint3Tyre = 18;
            }

            if (stint3Tyre < 16 && stint3Tyre == 15)
            {
                stint3Tyre = 8;
            }
        }

        // The text update runs first, so the stint's base lap time and wear match the new tyre
        // before the simulation.
        PitStopValueTextUpdate();
        PitstopSimulation();
    }

    private void button_stint3TyrePlus(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // Steps forward through 7, 8, 16, 17, 18 and, in era 2, 19, then wraps back to 7. The gap
        // between 8 and 16 is skipped by turning 9 into 16.
        stint3Tyre++;

        if (MainWindow.m_era == 2)
        {
            if (stint3Tyre > 19)
            {
                stint3Tyre = 7;
            }

            if (stint3Tyre > 8 && stint3Tyre == 9)
            {
                stint3Tyre = 16;
            }
        }
        else
        {
            if (stint3Tyre > 18)
            {
                stint3Tyre = 7;
            }

            if (stint3Tyre > 8 && stint3Tyre == 9)
            {
                stint3Tyre = 16;
            }
        }

        PitStopValueTextUpdate();
        PitstopSimulation();
    }

    // ------------
    // button Stint 2
    // ------------

    private void button_stint2TyreMinus(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // Same backward cycle as the stint 3 button, applied to stint 2's tyre code.
        stint2Tyre--;

        if (MainWindow.m_era == 2)
        {
            if (stint2Tyre < 7)
            {
                stint2Tyre = 19;
            }

            if (stint2Tyre < 16 && stint2Tyre == 15)
            {
                stint2Tyre = 8;
            }
        }
        else
        {
            if (stint2Tyre < 7)
            {
                stint2Tyre = 18;
            }

            if (stint2Tyre < 16 && stint2Tyre == 15)
            {
                stint2Tyre = 8;
            }
        }

        PitStopValueTextUpdate();
        PitstopSimulation();
    }

    private void button_stint2TyrePlus(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // Same forward cycle as the stint 3 button, applied to stint 2's tyre code.
        stint2Tyre++;

        if (MainWindow.m_era == 2)
        {
            if (stint2Tyre > 19)
            {
                stint2Tyre = 7;
            }

            if (stint2Tyre > 8 && stint2Tyre == 9)
            {
                stint2Tyre = 16;
            }
        }
        else
        {
            if (stint2Tyre > 18)
            {
                stint2Tyre = 7;
            }

            if (stint2Tyre > 8 && stint2Tyre == 9)
            {
                stint2Tyre = 16;
            }
        }

        PitStopValueTextUpdate();
        PitstopSimulation();
    }

    // ------------
    // button Stint 1
    // ------------

    private void button_stint1TyreMinus(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // Same backward cycle, applied to stint 1's tyre code.
        stint1Tyre--;

        if (MainWindow.m_era == 2)
        {
            if (stint1Tyre < 7)
            {
                stint1Tyre = 19;
            }

            if (stint1Tyre < 16 && stint1Tyre == 15)
            {
                stint1Tyre = 8;
            }
        }
        else
        {
            if (stint1Tyre < 7)
            {
                stint1Tyre = 18;
            }

            if (stint1Tyre < 16 && stint1Tyre == 15)
            {
                stint1Tyre = 8;
            }
        }

        PitStopValueTextUpdate();
        PitstopSimulation();
    }

    private void button_stint1TyrePlus(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // Same forward cycle, applied to stint 1's tyre code.
        stint1Tyre++;

        if (MainWindow.m_era == 2)
        {
            if (stint1Tyre > 19)
            {
                stint1Tyre = 7;
            }

            if (stint1Tyre > 8 && stint1Tyre == 9)
            {
                stint1Tyre = 16;
            }
        }
        else
        {
            if (stint1Tyre > 18)
            {
                stint1Tyre = 7;
            }

            if (stint1Tyre > 8 && stint1Tyre == 9)
            {
                stint1Tyre = 16;
            }
        }

        PitStopValueTextUpdate();
        PitstopSimulation();
    }

    /// <summary>
    /// Leaving any stint box re-reads values, rewrites the boxes and re-simulates. Unlike the other
    /// focus handlers, it does not check MainWindow.mTyreImg.
    /// </summary>
    private void tb_PrepStint_LostFocus(object sender, System.Windows.RoutedEventArgs e)
    {
        PitstopValueUpdate();
        PitStopValueTextUpdate();
        PitstopSimulation();
    }

    /// <summary>
    /// Derives each stint's base values from its tyre code in two steps. First the code becomes a
    /// type (16 to 1, 17 to 2, 18 to 3, 19 to 6, 7 to 4, 8 to 5). Then the type selects the soft,
    /// medium, hard, inter, wet or SS averages for types 1 to 6. A code outside these six leaves
    /// the previous type and base values in place.
    /// </summary>
    private void PitStopValueTextUpdate()
    {
        if (stint1Tyre == 16)
        {
            stint1TyreType = 1;
        }

        if (stint1Tyre == 17)
        {
            stint1TyreType = 2;
        }

        if (stint1Tyre == 18)
        {
            stint1TyreType = 3;
        }

        if (stint1Tyre == 19)
        {
            stint1TyreType = 6;
        }

        if (stint1Tyre == 7)
        {
            stint1TyreType = 4;
        }

        if (stint1Tyre == 8)
        {
            stint1TyreType = 5;
        }

        if (stint2Tyre == 16)
        {
            stint2TyreType = 1;
        }

        if (stint2Tyre == 17)
        {
            stint2TyreType = 2;
        }

        if (stint2Tyre == 18)
        {
            stint2TyreType = 3;
        }

        if (stint2Tyre == 19)
        {
            stint2TyreType = 6;
        }

        if (stint2Tyre == 7)
        {
            stint2TyreType = 4;
        }

        if (stint2Tyre == 8)
        {
            stint2TyreType = 5;
        }

        if (stint3Tyre == 16)
        {
            stint3TyreType = 1;
        }

        if (stint3Tyre == 17)
        {
            stint3TyreType = 2;
        }

        if (stint3Tyre == 18)
        {
            stint3TyreType = 3;
        }

        if (stint3Tyre == 19)
        {
            stint3TyreType = 6;
        }

        if (stint3Tyre == 7)
        {
            stint3TyreType = 4;
        }

        if (stint3Tyre == 8)
        {
            stint3TyreType = 5;
        }

        // Copies each stint's lap-time and wear bases from the average fields of its tyre type.
        // For example, stint 1 with code 17 gets type 2 and therefore the medium averages.
        if (stint1TyreType == 1)
        {
            lapTimeStint1Base = avgLapTimeSoft;
            tyreWearStint1Base = avgTyreWearSoft;
        }

        if (stint1TyreType == 2)
        {
            lapTimeStint1Base = avgLapTimeMedium;
            tyreWearStint1Base = avgTyreWearMedium;
        }

        if (stint1TyreType == 3)
        {
            lapTimeStint1Base = avgLapTimeHard;
            tyreWearStint1Base = avgTyreWearHard;
        }

        if (stint1TyreType == 4)
        {
            lapTimeStint1Base = avgLapTimeInter;
            tyreWearStint1Base = avgTyreWearInter;
        }

        if (stint1TyreType == 5)
        {
            lapTimeStint1Base = avgLapTimeWet;
            tyreWearStint1Base = avgTyreWearWet;
        }

        if (stint1TyreType == 6)
        {
            lapTimeStint1Base = avgLapTimeSS;
            tyreWearStint1Base = avgTyreWearSS;
        }

        if (stint2TyreType == 1)
        {
            lapTimeStint2Base = avgLapTimeSoft;
            tyreWearStint2Base = avgTyreWearSoft;
        }

        if (stint2TyreType == 2)
        {
            lapTimeStint2Base = avgLapTimeMedium;
            tyreWearStint2Base = avgTyreWearMedium;
        }

        if (stint2TyreType == 3)
        {
            lapTimeStint2Base = avgLapTimeHard;
            tyreWearStint2Base = avgTyreWearHard;
        }

        if (stint2TyreType == 4)
        {
            lapTimeStint2Base = avgLapTimeInter;
            tyreWearStint2Base = avgTyreWearInter;
        }

        if (stint2TyreType == 5)
        {
            lapTimeStint2Base = avgLapTimeWet;
            tyreWearStint2Base = avgTyreWearWet;
        }

        if (stint2TyreType == 6)
        {
            lapTimeStint2Base = avgLapTimeSS;
            tyreWearStint2Base = avgTyreWearSS;
        }

        if (stint3TyreType == 1)
        {
            lapTimeStint3Base = avgLapTimeSoft;
            tyreWearStint3Base = avgTyreWearSoft;
        }

        if (stint3TyreType == 2)
        {
            lapTimeStint3Base = avgLapTimeMedium;
            tyreWearStint3Base = avgTyreWearMedium;
        }

        if (stint3TyreType == 3)
        {
            lapTimeStint3Base = avgLapTimeHard;
            tyreWearStint3Base = avgTyreWearHard;
        }

        if (stint3TyreType == 4)
        {
            lapTimeStint3Base = avgLapTimeInter;
            tyreWearStint3Base = avgTyreWearInter;
        }

        if (stint3TyreType == 5)
        {
            lapTimeStint3Base = avgLapTimeWet;
            tyreWearStint3Base = avgTyreWearWet;
        }

        if (stint3TyreType == 6)
        {
            lapTimeStint3Base = avgLapTimeSS;
            tyreWearStint3Base = avgTyreWearSS;
        }

        // Writes every strategy value back to the boxes. Decimal values use the invariant culture,
        // which always puts a dot as the separator, the one non-digit character
        // NumberDoubleValidationTextBox lets through.
        tb_PrepStint1End.Text = stint1end.ToString("0");
        tb_PrepStint2End.Text = stint2end.ToString("0");
        tb_PrepStint3End.Text = stint3end.ToString("0");
        tb_RacePitStopTime.Text = stintPitStopTime.ToString("0");
        tb_RaceFuelLoadStart.Text = pitstopStrategyFuelLoad.ToString("#0.00", CultureInfo.InvariantCulture);
        tb_RaceFuelLoadFactor.Text = pitstopStrategyFuelFactor.ToString("#0.00", CultureInfo.InvariantCulture);
        tb_RaceFuelConsumption.Text = stintFuelCons.ToString("#0.00", CultureInfo.InvariantCulture);
        tb_PrepStint1TyreWear.Text = tyreWearStint1Base.ToString("0.00", CultureInfo.InvariantCulture);
        // Lap times are formatted with MainWindow.timeFormat instead of a number format string.
        tb_PrepStint1LapTime.Text = MainWindow.timeFormat(lapTimeStint1Base);
        tb_PrepStint2TyreWear.Text = tyreWearStint2Base.ToString("0.00", CultureInfo.InvariantCulture);
        tb_PrepStint2LapTime.Text = MainWindow.timeFormat(lapTimeStint2Base);
        tb_PrepStint3TyreWear.Text = tyreWearStint3Base.ToString("0.00", CultureInfo.InvariantCulture);
        tb_PrepStint3LapTime.Text = MainWindow.timeFormat(lapTimeStint3Base);
        tb_PrepRaceLength.Text = raceLapLength.ToString("0");
        // The rain and tyre section thresholds are read from MainWindow, not from this window's
        // fields.
        tb_RainSectionBegin.Text = MainWindow.pRainSectionBeginThd.ToString("0");
        tb_RainSectionEnd.Text = MainWindow.pRainSectionEndThd.ToString("0");
        tb_TyreSectionBegin.Text = MainWindow.pTyreSectionBeginThd.ToString("0");
        tb_TyreSectionEnd.Text = MainWindow.pTyreSectionEndThd.ToString("0");
    }

    /// <summary>
    /// Removes the last stint, never going below one stint.
    /// </summary>
    private void button_deleteStint(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        numStints--;

        if (numStints < 1)
        {
            numStints = 1;
        }

        // Stretches whichever stint is now last to the final lap. For example, dropping from three
        // stints to two sets stint2end to raceLapLength.
        if (numStints == 1)
        {
            stint1end = raceLapLength;
            tb_PrepStint1End.Text = stint1end.ToString("0");
        }

        if (numStints == 2)
        {
            stint2end = raceLapLength;
            tb_PrepStint2End.Text = stint2end.ToString("0");
        }

        // The visibility refresh also re-runs the simulation, so no separate call is made here.
        UpdatePitstopStrategyNumStints();
    }

    /// <summary>
    /// Shows the rows and buttons for stints 2 and 3 to match numStints, and pins the last stint's
    /// end to raceLapLength. A numStints outside 1 to 3 matches no branch, and only the simulation
    /// runs.
    /// </summary>
    private void UpdatePitstopStrategyNumStints()
    {
        if (numStints == 1)
        {
            rc_StintClose.Visibility = Visibility.Hidden;
            ic_StintClose.Visibility = Visibility.Hidden;

            lb_PrepStint2.Visibility = Visibility.Hidden;
            lb_PrepStint2Range.Visibility = Visibility.Hidden;
            ic_Stint2Minus.Visibility = Visibility.Hidden;
            rc_Stint2Minus.Visibility = Visibility.Hidden;
            ic_Stint2Plus.Visibility = Visibility.Hidden;
            rc_Stint2Plus.Visibility = Visibility.Hidden;
            tb_PrepStint2End.Visibility = Visibility.Hidden;

            ic_stint2TyreMinus.Visibility = Visibility.Hidden;
            rc_stint2TyreMinus.Visibility = Visibility.Hidden;
            ic_stint2TyrePlus.Visibility = Visibility.Hidden;
            rc_stint2TyrePlus.Visibility = Visibility.Hidden;

            ic_stint3TyreMinus.Visibility = Visibility.Hidden;
            rc_stint3TyreMinus.Visibility = Visibility.Hidden;
            ic_stint3TyrePlus.Visibility = Visibility.Hidden;
            rc_stint3TyrePlus.Visibility = Visibility.Hidden;

            img_PrepStint2.Visibility = Visibility.Hidden;
            img_PrepStint3.Visibility = Visibility.Hidden;
            lb_PrepStint2TyreWear.Visibility = Visibility.Hidden;
            tb_PrepStint2TyreWear.Visibility = Visibility.Hidden;
            tb_PrepStint3TyreWear.Visibility = Visibility.Hidden;

            // With one stint, the add button stays visible while all stint 2 and stint 3 controls
            // are hidden.
            ic_StintAdd.Visibility = Visibility.Visible;

            ic_stint2TyreMinus.Visibility = Visibility.Hidden;
            rc_stint2TyreMinus.Visibility = Visibility.Hidden;
            ic_stint2TyrePlus.Visibility = Visibility.Hidden;
            rc_stint2TyrePlus.Visibility = Visibility.Hidden;
            ic_stint2LapTimeMinus.Visibility = Visibility.Hidden;
            rc_stint2LapTimeMinus.Visibility = Visibility.Hidden;
            ic_stint2LapTimePlus.Visibility = Visibility.Hidden;
            rc_stint2LapTimePlus.Visibility = Visibility.Hidden;
            lb_PrepStint2LapTime.Visibility = Visibility.Hidden;
            tb_PrepStint2LapTime.Visibility = Visibility.Hidden;

            stint1end = raceLapLength;
        }

        if (numStints == 2)
        {
            rc_StintAdd.Visibility = Visibility.Visible;
            ic_StintAdd.Visibility = Visibility.Visible;
            rc_StintClose.Visibility = Visibility.Visible;
            ic_StintClose.Visibility = Visibility.Visible;

            lb_PrepStint2.Visibility = Visibility.Visible;
            lb_PrepStint2Range.Visibility = Visibility.Visible;
            ic_Stint2Minus.Visibility = Visibility.Visible;
            rc_Stint2Minus.Visibility = Visibility.Visible;
            ic_Stint2Plus.Visibility = Visibility.Visible;
            rc_Stint2Plus.Visibility = Visibility.Visible;
            tb_PrepStint2End.Visibility = Visibility.Visible;

            ic_stint2TyreMinus.Visibility = Visibility.Visible;
            rc_stint2TyreMinus.Visibility = Visibility.Visible;
            ic_stint2TyrePlus.Visibility = Visibility.Visible;
            rc_stint2TyrePlus.Visibility = Visibility.Visible;

            img_PrepStint2.Visibility = Visibility.Visible;
            lb_PrepStint2TyreWear.Visibility = Visibility.Visible;
            tb_PrepStint2TyreWear.Visibility = Visibility.Visible;

            ic_stint2LapTimeMinus.Visibility = Visibility.Visible;
            rc_stint2LapTimeMinus.Visibility = Visibility.Visible;
            ic_stint2LapTimePlus.Visibility = Visibility.Visible;
            rc_stint2LapTimePlus.Visibility = Visibility.Visible;
            lb_PrepStint2LapTime.Visibility = Visibility.Visible;
            tb_PrepStint2LapTime.Visibility = Visibility.Visible;

            // With two stints, every stint 3 control, including its add and close buttons, is
            // hidden while stint 2 is shown in full.
            rc_Stint3Close.Visibility = Visibility.Hidden;
            ic_Stint3Close.Visibility = Visibility.Hidden;
            ic_Stint3Add.Visibility = Visibility.Hidden;
            rc_Stint3Add.Visibility = Visibility.Hidden;
            lb_PrepStint3.Visibility = Visibility.Hidden;
            lb_PrepStint3Range.Visibility = Visibility.Hidden;
            ic_Stint3Minus.Visibility = Visibility.Hidden;
            rc_Stint3Minus.Visibility = Visibility.Hidden;
            ic_Stint3Plus.Visibility = Visibility.Hidden;
            rc_Stint3Plus.Visibility = Visibility.Hidden;
            tb_PrepStint3End.Visibility = Visibility.Hidden;

            ic_stint3TyreMinus.Visibility = Visibility.Hidden;
            rc_stint3TyreMinus.Visibility = Visibility.Hidden;
            ic_stint3TyrePlus.Visibility = Visibility.Hidden;
            rc_stint3TyrePlus.Visibility = Visibility.Hidden;

            img_PrepStint3.Visibility = Visibility.Hidden;
            lb_PrepStint3TyreWear.Visibility = Visibility.Hidden;
            tb_PrepStint3TyreWear.Visibility = Visibility.Hidden;

            ic_stint3LapTimeMinus.Visibility = Visibility.Hidden;
            rc_stint3LapTimeMinus.Visibility = Visibility.Hidden;
            ic_stint3LapTimePlus.Visibility = Visibility.Hidden;
            rc_stint3LapTimePlus.Visibility = Visibility.Hidden;

            rc_stint3TyrePlus.Visibility = Visibility.Hidden;
            img_PrepStint3.Visibility = Visibility.Hidden;
            lb_PrepStint3TyreWear.Visibility = Visibility.Hidden;
            tb_PrepStint3TyreWear.Visibility = Visibility.Hidden;

            lb_PrepStint3LapTime.Visibility = Visibility.Hidden;
            tb_PrepStint3LapTime.Visibility = Visibility.Hidden;

            stint2end = raceLapLength;
        }

        if (numStints == 3)
        {
            // With three stints, the general add and close buttons and the stint 3 add button are
            // hidden, leaving only the stint 3 close button.
            rc_StintAdd.Visibility = Visibility.Hidden;
            ic_StintAdd.Visibility = Visibility.Hidden;
            ic_StintClose.Visibility = Visibility.Hidden;
            rc_StintClose.Visibility = Visibility.Hidden;
            ic_Stint3Add.Visibility = Visibility.Hidden;
            rc_Stint3Add.Visibility = Visibility.Hidden;

            rc_Stint3Close.Visibility = Visibility.Visible;
            ic_Stint3Close.Visibility = Visibility.Visible;

            lb_PrepStint2.Visibility = Visibility.Visible;
            lb_PrepStint2Range.Visibility = Visibility.Visible;
            ic_Stint2Minus.Visibility = Visibility.Visible;
            rc_Stint2Minus.Visibility = Visibility.Visible;
            ic_Stint2Plus.Visibility = Visibility.Visible;
            rc_Stint2Plus.Visibility = Visibility.Visible;
            tb_PrepStint2End.Visibility = Visibility.Visible;

            ic_stint2TyreMinus.Visibility = Visibility.Visible;
            rc_stint2TyreMinus.Visibility = Visibility.Visible;
            ic_stint2TyrePlus.Visibility = Visibility.Visible;
            rc_stint2TyrePlus.Visibility = Visibility.Visible;

            img_PrepStint2.Visibility = Visibility.Visible;
            lb_PrepStint2TyreWear.Visibility = Visibility.Visible;
            tb_PrepStint2TyreWear.Visibility = Visibility.Visible;

            ic_stint2LapTimeMinus.Visibility = Visibility.Visible;
            rc_stint2LapTimeMinus.Visibility = Visibility.Visible;
            ic_stint2LapTimePlus.Visibility = Visibility.Visible;
            rc_stint2LapTimePlus.Visibility = Visibility.Visible;
            lb_PrepStint2LapTime.Visibility = Visibility.Visible;
            tb_PrepStint2LapTime.Visibility = Visibility.Visible;

            lb_PrepStint3.Visibility = Visibility.Visible;
            lb_PrepStint3Range.Visibility = Visibility.Visible;
            ic_Stint3Minus.Visibility = Visibility.Visible;
            rc_Stint3Minus.Visibility = Visibility.Visible;
            ic_Stint3Plus.Visibility = Visibility.Visible;
            rc_Stint3Plus.Visibility = Visibility.Visible;
            tb_PrepStint3End.Visibility = Visibility.Visible;

            ic_stint3TyreMinus.Visibility = Visibility.Visible;
            rc_stint3TyreMinus.Visibility = Visibility.Visible;
            ic_stint3TyrePlus.Visibility = Visibility.Visible;
            rc_stint3TyrePlus.Visibility = Visibility.Visible;

            img_PrepStint3.Visibility = Visibility.Visible;
            lb_PrepStint3TyreWear.Visibility = Visibility.Visible;
            tb_PrepStint3TyreWear.Visibility = Visibility.Visible;

            ic_stint3LapTimeMinus.Visibility = Visibility.Visible;
            rc_stint3LapTimeMinus.Visibility = Visibility.Visible;
            rc_stint3LapTimePlus.Visibility = Visibility.Visible;
            ic_stint3LapTimePlus.Visibility = Visibility.Visible;

            lb_PrepStint3TyreWear.Visibility = Visibility.Visible;
            tb_PrepStint3TyreWear.Visibility = Visibility.Visible;

            lb_PrepStint3LapTime.Visibility = Visibility.Visible;
            tb_PrepStint3LapTime.Visibility = Visibility.Visible;

            stint3end = raceLapLength;
        }

        // Re-simulates after every stint-count change, using the ends pinned above.
        PitstopSimulation();
    }

    /// <summary>
    /// Adds a stint, then runs PitStopStrategyStintValueCheck and the text update before the
    /// visibility refresh. That refresh pins the new last stint to the race length and simulates.
    /// This method does not cap numStints.
    /// </summary>
    private void button_addStint(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        numStints++;

        PitStopStrategyStintValueCheck();
        PitStopValueTextUpdate();
        UpdatePitstopStrategyNumStints();
    }

    private void tb_racePrep_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
    }

    private void cmb_track_Loaded(object sender, System.Windows.RoutedEventArgs e)
    {
        // Takes track names from the values of MainWindow.trackDict. A dictionary enumerates its
        // Keys in the same order as its Values, so counting keys gives a track id's index in this
        // list.
        System.Collections.Generic.List<string> trackList = [];
        trackList.AddRange(MainWindow.trackDict.Values);

        if (sender is System.Windows.Controls.ComboBox comboBox)
        {
            comboBox.ItemsSource = trackList;

            int i = 0;

            // Finds the position of racePrepTrackId: if it is the third key, i ends at 2. If the
            // id is absent, i ends equal to the number of tracks.
            foreach (int key in MainWindow.trackDict.Keys)
            {
                if (key == racePrepTrackId)
                {
                    break;
                }
                else
                {
                    i++;
                }
            }

            // Changing SelectedIndex raises SelectionChanged, so this selection also runs the
            // track-loading chain in cmb_track_SelectionChanged.
            comboBox.SelectedIndex = i;
        }
    }

    private void cmb_track_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
        if (sender is System.Windows.Controls.ComboBox cmb)
        {
            string? selectedItem = cmb.SelectedItem as string;
            // Looks up the id from the selected name by taking the first pair whose value equals
            // it. With no match, FirstOrDefault returns the default pair, so the id becomes 0. The
            // int key is narrowed to byte.
            racePrepTrackId = (byte)MainWindow.trackDict.FirstOrDefault(x => x.Value == selectedItem).Key;
            // The user-selected flag is set even when the selection came from cmb_track_Loaded.
            racePrepTrackUserSelected = true;
            // Loads the track before any strategy value is checked or redrawn. PitstopSimulation
            // is called last, after every other update in the chain.
            MainWindow.LoadTrack(racePrepTrackId);
            PitStopStrategyStintValueCheck();
            PitStopValueTextUpdate();
            UpdateRacePrep();
            UpdatePitstopStrategyPreparation();
            UpdatePitstopStrategyNumStints();
            PitstopValueUpdate();
            UpdatePitStopScenario();
            PitstopSimulation();
        }
    }
}
