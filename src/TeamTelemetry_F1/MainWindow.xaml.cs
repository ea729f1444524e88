/*
 * Draws one race-track snapshot into a single DrawingVisual, then makes that visual the only child
 * of the target canvas. Drawing runs in layers: optional track-description text, a marker and name
 * label for each visible car, pit-stop simulation and cursor circles, and an optional ring view
 * that places cars around a circle by their lap-distance fraction. Most values come from the
 * snapshot, but brushes, team colours, `windowRaceTrack`, `m_car_distanceCOT` and the simulation
 * indices are shared static state, and the shared `trackDesc` flag is written. A small helper
 * remaps session type numbers.
 */
using System;

namespace TeamTelemetry_F1
{
    public partial class MainWindow : System.Windows.Window
    {
        public static void RenderRaceTrackFromSnapshot(MainWindow.RaceTrackUpdater.RaceTrackSnapshot snapshot, System.Windows.Controls.Canvas targetCanvas)
        {
            var drawingVisual = new System.Windows.Media.DrawingVisual();
            using (var dc = drawingVisual.RenderOpen())
            {
                // The DPI is taken from `windowRaceTrack`, or from the target canvas when that is
                // null, and is passed to every FormattedText built below.
                var dpiScale = System.Windows.Media.VisualTreeHelper.GetDpi((System.Windows.Media.Visual)windowRaceTrack ?? targetCanvas).DpiScaleX;

                // --- Static track description ---
                if (snapshot.ShowTrackDesc && snapshot.NumTrackDescriptions > 0)
                {
                    for (int i = 0; i < snapshot.NumTrackDescriptions; i++)
                    {
                        var desc = snapshot.TrackDescriptions[i];
                        // An alignment of "R" gives LeftToRight; any other value, including null,
                        // gives RightToLeft.
                        var flowDir = desc.Alignment == "R"
                            ? System.Windows.FlowDirection.LeftToRight
                            : System.Windows.FlowDirection.RightToLeft;
                        var ft = new System.Windows.Media.FormattedText(
                            desc.Text,
                            System.Globalization.CultureInfo.GetCultureInfo("en-us"),
                            flowDir, s_typefaceVerdana, 20, s_brushLightGray, dpiScale);
                        dc.DrawText(ft, new System.Windows.Point(
                            desc.ScreenX + desc.OffsetX, desc.ScreenY + desc.OffsetY));
                    }
                }

                // --- Car dots ---
                for (int i = snapshot.NumCars - 1; i >= 0; --i)
                {
                    var d = snapshot.Drivers[i];
                    if (!d.IsVisible) continue;

                    var screenX = d.ScreenX;
                    var screenY = d.ScreenY;
                    // The 9x20 team-colour bar sits just left of the car point and above it; for a
                    // car at (100, 200) it covers x 90 to 99 and y 166 to 186.
                    var rect = new System.Windows.Rect(screenX - 10, screenY - 40 + 6, 9, 20);

                    System.Windows.Media.Brush dotBrush;
                    // The player and any car sharing the player's team colour index get
                    // `myTeamBrush` when team colour overwrite is on; all other cars use their
                    // team colour.
                    if (d.IsPlayer || d.TeamColorIndex == d.PlayerTeamColorIndex)
                        dotBrush = snapshot.TeamColorOverwrite ? myTeamBrush : teamColorsArray[d.TeamColorIndex];
                    else
                        dotBrush = teamColorsArray[d.TeamColorIndex];

                    dc.DrawRectangle(dotBrush, s_penTransparent3, rect);

                    var center = new System.Windows.Point(screenX, screenY);
                    if (d.IsPlayer)
                        dc.DrawEllipse(s_brushDarkOrange, s_penLightGreen12, center, 6, 6);
                    else
                    {
                        System.Windows.Media.Pen tyrePen;
                        // When tyres are shown, a compound index inside the brush table picks its
                        // tyre colour and any out-of-range value falls back to pink; when tyres
                        // are hidden, every non-player ring is white smoke. A new 8-wide pen is
                        // built per car.
                        if (snapshot.ShowTyre && d.TyreVisualCompound >= 0 && d.TyreVisualCompound < s_tyreBrushes.Length)
                            tyrePen = new System.Windows.Media.Pen(s_tyreBrushes[d.TyreVisualCompound], 8);
                        else if (snapshot.ShowTyre)
                            tyrePen = new System.Windows.Media.Pen(s_brushPink, 8);
                        else
                            tyrePen = new System.Windows.Media.Pen(s_brushWhiteSmoke, 8);
                        dc.DrawEllipse(s_brushDarkGray, tyrePen, center, 6, 6);
                    }

                    // Driver label
                    var textBrush = d.Position == 1 ? s_brushLightSeaGrn : s_brushWhite;
                    var displayText = d.DriverAbbreviation;
                    // TrackInfo 1 appends the penalty and 2 appends the speed, giving e.g.
                    // "ABC(5)"; any other value shows the abbreviation alone.
                    if (snapshot.TrackInfo == 1)
                        displayText = d.DriverAbbreviation + "(" + d.CarPenalty.ToString() + ")";
                    else if (snapshot.TrackInfo == 2)
                        displayText = d.DriverAbbreviation + "(" + d.CarSpeed.ToString() + ")";

                    var ftLabel = new System.Windows.Media.FormattedText(
                        displayText, System.Globalization.CultureInfo.GetCultureInfo("en-us"),
                        System.Windows.FlowDirection.LeftToRight,
                        s_typefaceVerdana, 24, textBrush, dpiScale);

                    var labelPos = new System.Windows.Point(screenX, screenY - 40);
                    var bgRect = new System.Windows.Rect(labelPos.X, labelPos.Y,
                        ftLabel.WidthIncludingTrailingWhitespace, ftLabel.Height);
                    // The background is widened by 1 on each side and trimmed by 3 at top and
                    // bottom, so it hugs the text more tightly than the full line height.
                    bgRect.Inflate(1, -3);
                    dc.DrawRoundedRectangle(s_brushNameBg, null, bgRect, 3, 3);
                    dc.DrawText(ftLabel, labelPos);
                }

                // Both pit-stop circles are drawn only in a race session and only when their own
                // toggle is on.
                if (snapshot.IsRaceSession && snapshot.ShowPitStopSim)
                    dc.DrawEllipse(s_brushEmpty, s_penLightGreen8,
                        new System.Windows.Point(snapshot.PitStopScreenX, snapshot.PitStopScreenY), 8, 8);

                if (snapshot.IsRaceSession && snapshot.ShowRivalPitStopSim)
                    dc.DrawEllipse(s_brushEmpty, s_penOrange8,
                        new System.Windows.Point(snapshot.RivalPitStopScreenX, snapshot.RivalPitStopScreenY), 8, 8);

                if (snapshot.ShowTrackDescCursor)
                {
                    dc.DrawEllipse(s_brushEmpty, s_penGreen8,
                        new System.Windows.Point(snapshot.TrackDescCursorX, snapshot.TrackDescCursorY), 8, 8);
                    // Drawing the cursor also clears the shared `trackDesc` flag.
                    trackDesc = false;
                }

                // --- Ring view ---
                if (snapshot.ShowCircle)
                {
                    // The ring's centre and radius are fixed canvas coordinates and do not follow
                    // the canvas size.
                    var ringCenter = new System.Windows.Point(150, 570);
                    double radius = 100, dotW = 5;
                    double lineW = 30, lineH = 25, txtOffset = 0;
                    int activeCount = 0;
                    double firstDelta = 0;

                    dc.DrawEllipse(null, s_penCircleRing, ringCenter, radius, radius);

                    for (int idx = 0; idx < snapshot.NumCars; ++idx)
                    {
                        var d = snapshot.Drivers[idx];
                        if (!d.IsVisible) continue;
                        var brush = teamColorsArray[d.TeamColorIndex];

                        // Checked drivers get a longer tick (70 against 30) and their outer label
                        // is pushed further out (45 against 25).
                        lineW = d.IsCheckedDetail ? 70 : 30;
                        lineH = d.IsCheckedDetail ? 45 : 25;

                        // DistanceCOT is a fraction of the lap turned into degrees: 0.25 gives
                        // 90°. Because screen y points down, that puts the car straight below the
                        // centre.
                        var angleDeg = d.DistanceCOT * 360;
                        var angleRad = angleDeg * Math.PI / 180;

                        // The horizontal bar, centred on the ring centre, is first rotated about
                        // that centre and then moved 97.5 along the same angle, so it ends up
                        // straddling the ring and pointing radially.
                        var tg = new System.Windows.Media.TransformGroup();
                        tg.Children.Add(new System.Windows.Media.RotateTransform(angleDeg, ringCenter.X, ringCenter.Y));
                        tg.Children.Add(new System.Windows.Media.TranslateTransform(
                            Math.Cos(angleRad) * (radius - dotW / 2), Math.Sin(angleRad) * (radius - dotW / 2)));

                        // Each PushTransform must be matched by a Pop before text is drawn,
                        // otherwise labels would inherit the rotation.
                        dc.PushTransform(tg);
                        dc.DrawRectangle(brush, null, new System.Windows.Rect(
                            ringCenter.X - lineW / 2, ringCenter.Y - dotW / 2, lineW, dotW));
                        dc.Pop();

                        var txtOuter = new System.Windows.Media.FormattedText(
                            d.DriverAbbreviation, System.Globalization.CultureInfo.InvariantCulture,
                            System.Windows.FlowDirection.LeftToRight, s_typefaceArial, 12, s_brushWhite, dpiScale);
                        // Outer labels are centred on a point at 127.5 from the centre for normal
                        // drivers and 147.5 for checked ones.
                        var offsetOuter = radius + dotW / 2 + lineH;
                        dc.DrawText(txtOuter, new System.Windows.Point(
                            ringCenter.X + Math.Cos(angleRad) * offsetOuter - txtOuter.Width / 2,
                            ringCenter.Y + Math.Sin(angleRad) * offsetOuter - txtOuter.Height / 2));

                        if (d.IsCheckedDetail)
                        {
                            // The first checked visible driver sets the baseline gap that later
                            // deltas are measured against.
                            if (activeCount == 0) firstDelta = d.TimeDeltaFirst;
                            var txt = new System.Windows.Media.FormattedText(
                                d.DriverAbbreviation, System.Globalization.CultureInfo.InvariantCulture,
                                System.Windows.FlowDirection.LeftToRight, s_typefaceArial, 18,
                                teamColorsArray[d.TeamColorIndex], dpiScale);
                            txt.LineHeight = 25;
                            dc.DrawText(txt, new System.Windows.Point(
                                ringCenter.X - txt.Width / 2, ringCenter.Y - radius / 3 - txt.Height / 2 + txtOffset));

                            // The delta is drawn only when the checked-driver count equals the
                            // count including this driver. With two checked drivers it shows the
                            // second one's gap to the first, placed 15 above the second name.
                            if (snapshot.CntCheckedDrivers == activeCount + 1)
                            {
                                var txtDelta = new System.Windows.Media.FormattedText(
                                    timeFormatDelta(d.TimeDeltaFirst - firstDelta),
                                    System.Globalization.CultureInfo.InvariantCulture,
                                    System.Windows.FlowDirection.LeftToRight, s_typefaceArial, 18, s_brushWhite, dpiScale);
                                dc.DrawText(txtDelta, new System.Windows.Point(
                                    ringCenter.X - txtDelta.Width / 2, ringCenter.Y - radius / 3 - txtDelta.Height / 2 + txtOffset - 15));
                            }
                            // Each checked name moves the next one down by its own height plus 15,
                            // stacking the names inside the ring.
                            txtOffset += txt.Height + 15;
                            activeCount++;
                        }

                        // The tyre dot sits at (2.5 + 145) / 2 = 73.75 from the centre, well
                        // inside the ring's radius of 100.
                        var dotOffset = dotW / 2 + 145;
                        var dotX = ringCenter.X + Math.Cos(angleRad) * dotOffset / 2;
                        var dotY = ringCenter.Y + Math.Sin(angleRad) * dotOffset / 2;
                        // Unlike the track markers, the ring's tyre dot ignores ShowTyre and falls
                        // back to pink only for an out-of-range compound.
                        var tyreBrush = d.TyreVisualCompound >= 0 && d.TyreVisualCompound < s_tyreBrushes.Length
                            ? s_tyreBrushes[d.TyreVisualCompound] : s_brushPink;
                        dc.DrawEllipse(tyreBrush, null, new System.Windows.Point(dotX, dotY), 5, 5);

                        if (snapshot.IsRaceSession)
                        {
                            bool showPlayerMarker = d.IsPlayer && snapshot.ShowPitStopSim;
                            // The rival marker is tied to the driver whose CarIndex matches
                            // RivalPlayerIndex; if the same car is also the player, the player
                            // marker wins.
                            bool showRivalMarker = d.CarIndex == snapshot.RivalPlayerIndex && snapshot.ShowRivalPitStopSim;
                            if (showPlayerMarker || showRivalMarker)
                            {
                                double simAngleDeg; string markerText; double offsetSim;
                                if (showPlayerMarker)
                                { simAngleDeg = m_car_distanceCOT[PitStopSimulationPlayerIndex] * 360; markerText = "Pit"; offsetSim = -30; }
                                else
                                { simAngleDeg = m_car_distanceCOT[PitStopSimulationRivalIndex] * 360; markerText = "Pit Rival"; offsetSim = 40; }

                                var simAngleRad = simAngleDeg * Math.PI / 180;
                                var tgSim = new System.Windows.Media.TransformGroup();
                                tgSim.Children.Add(new System.Windows.Media.RotateTransform(simAngleDeg, ringCenter.X, ringCenter.Y));
                                tgSim.Children.Add(new System.Windows.Media.TranslateTransform(
                                    Math.Cos(simAngleRad) * (radius - dotW / 2), Math.Sin(simAngleRad) * (radius - dotW / 2)));
                                dc.PushTransform(tgSim);
                                // The simulation bar uses the same rotate-then-translate placement
                                // as the car ticks, with a fixed width of 30.
                                dc.DrawRectangle(s_myRadiantBrush, null, new System.Windows.Rect(
                                    ringCenter.X - 15, ringCenter.Y - dotW / 2, 30, dotW));
                                dc.Pop();

                                var txtSim = new System.Windows.Media.FormattedText(
                                    markerText, System.Globalization.CultureInfo.InvariantCulture,
                                    System.Windows.FlowDirection.LeftToRight, s_typefaceArial, 12, s_brushWhite, dpiScale);
                                var offsetSimFull = radius + dotW / 2 + offsetSim;
                                dc.DrawText(txtSim, new System.Windows.Point(
                                    ringCenter.X + Math.Cos(simAngleRad) * offsetSimFull - txtSim.Width / 2,
                                    ringCenter.Y + Math.Sin(simAngleRad) * offsetSimFull - txtSim.Height / 2));
                            }
                        }
                    }
                }
            }

            // Clearing first means the canvas afterwards holds only the host for this frame's
            // visual.
            targetCanvas.Children.Clear();
            targetCanvas.Children.Add(new SnapshotVisualHost(drawingVisual));
        }
        /// <summary>
        /// Session numbers 10 and 11 map to 15 and 16, both 12 and 13 map to 18, and any other
        /// value is returned unchanged.
        /// </summary>
        private static int ConvertSessionType2020ToModern(int sessionType)
        {
            switch (sessionType)
            {
                case 10: return 15;
                case 11: return 16;
                case 12: return 18;
                case 13: return 18;
                default: return sessionType;
            }
        }
    }
}
