/*
 * Plots a scrolling oscilloscope view of four telemetry channels on a fixed 250 by 100 drawing
 * area. Each AddPoint call shifts one sample into each of four fixed-length histories and
 * invalidates the element, and WPF then calls OnRender to redraw. The first two histories are
 * always drawn; the third and fourth are drawn only when flags on MainWindow are set. Channels one
 * to three are read as percentages, and the fourth is an ERS rate drawn around a centre line and
 * scaled by bounds from SetErsRateBounds.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System;

namespace TeamTelemetry_F1
{
    public class OscilloscopeVisualHost : FrameworkElement
    {
        private readonly List<double> _values1;
        private readonly List<double> _values2;
        private readonly List<double> _values3;
        private readonly List<double> _values4;
        private readonly List<Point> _pointsG;
        private readonly Pen _greenPen;
        private readonly Pen _redPen;
        private readonly Pen _whitePen;
        private readonly Pen _whiteSteerPen;
        private readonly Pen _blueERSPen;
        private readonly SolidColorBrush[] _gForceBrushes;
        /// <summary>
        /// History length per channel; the x step is derived from it so the full buffer spans
        /// exactly _width.
        /// </summary>
        private readonly int _maxPoints = 250; // Max points to keep in history singal 1
        private readonly int _maxPointsG = 100; // Max points to keep in history singal g association
        private readonly double _width = 250;
        private readonly double _height = 100;
        /// <summary>
        /// Full-scale ERS rates in joules per second: a rate at or beyond these bounds reaches the
        /// top or bottom edge.
        /// </summary>
        private double _ersRateDeployMaxJps = 500000.0;
        private double _ersRateRecoverMaxJps = 500000.0;

        public OscilloscopeVisualHost()
        {
            _values1 = new List<double>(_maxPoints);
            _values2 = new List<double>(_maxPoints);
            _values3 = new List<double>(_maxPoints);
            _values4 = new List<double>(_maxPoints);
            _pointsG = new List<Point>(_maxPointsG);

            // Prefilling with zeros keeps every buffer at _maxPoints long, so the traces start as
            // flat lines and AddPoint can always remove the first item.
            for (int i = 0; i < _maxPoints; i++)
            {
                _values1.Add(0);
                _values2.Add(0);
                _values3.Add(0);
                _values4.Add(0);
            }

            // Freezing makes each pen immutable, which lets WPF share it across renders without
            // tracking changes.
            _greenPen = new Pen(Brushes.LightGreen, 3);
            _greenPen.Freeze();

            _redPen = new Pen(Brushes.Red, 3);
            _redPen.Freeze();

            _whitePen = new Pen(Brushes.White, 1);
            _whitePen.Freeze();

            _whiteSteerPen = new Pen(Brushes.White, 2);
            _whiteSteerPen.Freeze();

            _blueERSPen = new Pen(Brushes.LightBlue, 2);
            _blueERSPen.Freeze();

            _gForceBrushes = new SolidColorBrush[_maxPointsG];
            for (int i = 0; i < _maxPointsG; i++)
            {
                // Alpha ramps with the index, from (1*255)/100 = 2 at i = 0 up to 255 at the last
                // brush.
                var alpha = (byte)(((i + 1) * 255) / _maxPointsG);
                _gForceBrushes[i] = new SolidColorBrush(Color.FromArgb(alpha, 255, 55, 14));
                _gForceBrushes[i].Freeze();
            }

            RenderOptions.SetEdgeMode(this, EdgeMode.Unspecified);
        }

        public void AddPoint(double y1, double y2, double y3, double y4, Point g)
        {
            // Dropping the oldest sample before appending keeps each buffer at a constant length,
            // so each call scrolls the trace left by one step.
            _values1.RemoveAt(0);
            _values2.RemoveAt(0);
            _values3.RemoveAt(0);
            _values4.RemoveAt(0);
            _values1.Add(y1);
            _values2.Add(y2);
            _values3.Add(y3);
            _values4.Add(y4);
            InvalidateVisual();
        }

        public void SetErsRateBounds(double maxDeployRateJps, double maxRecoverRateJps)
        {
            // Bounds are clamped to at least 1 so ErsRateToY never divides by zero or flips sign
            // on a negative bound.
            _ersRateDeployMaxJps = Math.Max(1.0, maxDeployRateJps);
            _ersRateRecoverMaxJps = Math.Max(1.0, maxRecoverRateJps);
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            DrawContinuousWaveform(drawingContext, _values1, _greenPen);
            DrawContinuousWaveform(drawingContext, _values2, _redPen);
            // The static flags are read on each render, so a change takes effect at the next
            // redraw.
            if (MainWindow.pW4Steer)
            {
                DrawContinuousWaveform(drawingContext, _values3, _whiteSteerPen);
            }
            if (MainWindow.pW4ERSRATE)
            {
                DrawErsRateWaveform(drawingContext, _values4, _blueERSPen);
            }
        }

        private void DrawContinuousWaveform(DrawingContext drawingContext, List<double> values, Pen pen)
        {
            if (values.Count < 2)
                return;

            var geometry = new StreamGeometry();
            using (var context = geometry.Open())
            {
                // With 250 points the step is 250/249, about 1.004, so index 249 lands at x = 250.
                var pixelPerPoint = _width / (_maxPoints - 1);
                var x = 0.0;
                // Maps 0 to the bottom (y = 100) and 100 to the top (y = 0); a value of 25 gives y
                // = 75, and values outside 0 to 100 are drawn outside the area.
                var y = _height - values[0] * _height / 100.0;

                context.BeginFigure(new Point(x, y), isFilled: false, isClosed: false);

                for (int i = 1; i < values.Count; i++)
                {
                    x = i * pixelPerPoint;
                    y = _height - values[i] * _height / 100.0;
                    context.LineTo(new Point(x, y), isStroked: true, isSmoothJoin: true);
                }
            }

            geometry.Freeze();
            drawingContext.DrawGeometry(null, pen, geometry);
        }

        private void DrawErsRateWaveform(DrawingContext drawingContext, List<double> values, Pen pen)
        {
            if (values.Count < 2)
                return;

            var centerY = _height / 2.0;
            // A reference line at the vertical centre marks zero rate.
            drawingContext.DrawLine(_whitePen, new Point(0, centerY), new Point(_width, centerY));

            var geometry = new StreamGeometry();
            using (var context = geometry.Open())
            {
                var pixelPerPoint = _width / (_maxPoints - 1);
                var x = 0.0;
                var y = ErsRateToY(values[0], centerY);

                context.BeginFigure(new Point(x, y), isFilled: false, isClosed: false);

                for (int i = 1; i < values.Count; i++)
                {
                    x = i * pixelPerPoint;
                    y = ErsRateToY(values[i], centerY);
                    context.LineTo(new Point(x, y), isStroked: true, isSmoothJoin: true);
                }
            }

            geometry.Freeze();
            drawingContext.DrawGeometry(null, pen, geometry);
        }

        /// <summary>
        /// Positive rates (recovery) rise above the centre and negative rates (deploy) fall below
        /// it, each clamped to its own bound. With bounds of 500000, a rate of 250000 gives 50 -
        /// 0.5*50 = 25, and -600000 clamps to 500000 and gives 100.
        /// </summary>
        private double ErsRateToY(double rateJps, double centerY)
        {
            if (rateJps >= 0)
            {
                var recoverWatts = Math.Min(rateJps, _ersRateRecoverMaxJps);
                return centerY - ((recoverWatts / _ersRateRecoverMaxJps) * centerY);
            }

            var deployWatts = Math.Min(-rateJps, _ersRateDeployMaxJps);
            return centerY + ((deployWatts / _ersRateDeployMaxJps) * centerY);
        }
    }
}
