// Stand-in for the LiveCharts.Wpf package (not served here): the chart controls (Charts.Base.Chart and
// CartesianChart), LegendLocation, SeriesOrientation and Extentions.ConvertToChartValues. The chart
// holds what the code sets and draws its series plainly: the plot fills the control, X runs from the
// X axis minimum (left) to its maximum (right), Y from the Y axis minimum (bottom) to its maximum (top);
// an axis limit left at NaN comes from the data.
using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LiveCharts.Defaults;
using LiveCharts.Definitions.Series;
using LiveCharts.Wpf.Charts.Base;

namespace LiveCharts
{
    /// <summary>
    /// Only None and Bottom are defined here, while LiveCharts also has Top, Left and Right.
    /// </summary>
    public enum LegendLocation
    {
        None,
        Bottom
    }

    /// <summary>
    /// This enum has no members here, unlike LiveCharts, which defines Horizontal and Vertical.
    /// </summary>
    public enum SeriesOrientation
    {
    }
}

namespace LiveCharts.Wpf.Charts.Base
{
    public abstract class Chart : Control
    {
        public static readonly DependencyProperty SeriesProperty = DependencyProperty.Register(
            nameof(Series), typeof(SeriesCollection), typeof(Chart), new PropertyMetadata(null, OnSeriesChanged));

        public static readonly DependencyProperty AxisXProperty = DependencyProperty.Register(
            nameof(AxisX), typeof(AxesCollection), typeof(Chart), new PropertyMetadata(null, OnAxesChanged));

        public static readonly DependencyProperty AxisYProperty = DependencyProperty.Register(
            nameof(AxisY), typeof(AxesCollection), typeof(Chart), new PropertyMetadata(null, OnAxesChanged));

        private static readonly Brush SectionBrush = Frozen(new SolidColorBrush(Color.FromArgb(0x40, 0x80, 0x80, 0x80)));

        private readonly List<INotifyCollectionChanged> watchedValues = new List<INotifyCollectionChanged>();
        private readonly List<Series> watchedSeries = new List<Series>();
        private bool redrawPending;

        protected Chart()
        {
            AxisX = AxesCollection.WithDefaultAxis();
            AxisY = AxesCollection.WithDefaultAxis();
        }

        public SeriesCollection Series
        {
            get { return (SeriesCollection)GetValue(SeriesProperty); }
            set { SetValue(SeriesProperty, value); }
        }

        public AxesCollection AxisX
        {
            get { return (AxesCollection)GetValue(AxisXProperty); }
            set { SetValue(AxisXProperty, value); }
        }

        public AxesCollection AxisY
        {
            get { return (AxesCollection)GetValue(AxisYProperty); }
            set { SetValue(AxisYProperty, value); }
        }

        /// <summary>
        /// The value is only stored, because this stub draws no legend, while LiveCharts places one
        /// at this location.
        /// </summary>
        public LegendLocation LegendLocation { get; set; }

        /// <summary>
        /// The value is only stored, because this stub draws without animation either way.
        /// </summary>
        public bool DisableAnimations { get; set; }

        /// <summary>
        /// Nothing here ever shows this control, so no tooltip appears on hover, unlike LiveCharts,
        /// whose default tooltip shows the values under the pointer.
        /// </summary>
        public UserControl DataTooltip { get; set; } = new UserControl();

        /// <summary>
        /// This control is never shown either, since no legend is drawn whatever LegendLocation
        /// holds.
        /// </summary>
        public UserControl ChartLegend { get; set; } = new UserControl();

        /// <summary>
        /// Both arguments are ignored and the call only asks for a redraw, while in LiveCharts
        /// restartView restarts the view and its animations, and force runs the update at once
        /// instead of at the next update step.
        /// </summary>
        public void Update(bool restartView = false, bool force = false)
        {
            Redraw();
        }

        // Callable from any thread; the render itself runs on the chart's thread.
        internal void Redraw()
        {
            if (Dispatcher.CheckAccess())
            {
                InvalidateVisual();
                return;
            }
            if (redrawPending)
                return;
            redrawPending = true;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                redrawPending = false;
                InvalidateVisual();
            }));
        }

        private static void OnSeriesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Chart chart = (Chart)d;
            if (e.OldValue is SeriesCollection oldSeries)
                oldSeries.CollectionChanged -= chart.OnSeriesCollectionChanged;
            if (e.NewValue is SeriesCollection newSeries)
                newSeries.CollectionChanged += chart.OnSeriesCollectionChanged;
            chart.WatchValues();
            chart.Redraw();
        }

        private void OnSeriesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            WatchValues();
            Redraw();
        }

        private void OnValuesReplaced(object sender, EventArgs e)
        {
            WatchValues();
            Redraw();
        }

        private void OnValuesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Redraw();
        }

        // Listens to the value collections of the current series, so added points show up.
        private void WatchValues()
        {
            foreach (INotifyCollectionChanged values in watchedValues)
                values.CollectionChanged -= OnValuesChanged;
            foreach (Series series in watchedSeries)
                series.ValuesReplaced -= OnValuesReplaced;
            watchedValues.Clear();
            watchedSeries.Clear();
            if (Series == null)
                return;
            foreach (ISeriesView view in Series)
            {
                if (view is Series series)
                {
                    series.ValuesReplaced += OnValuesReplaced;
                    watchedSeries.Add(series);
                }
                if (view?.Values is INotifyCollectionChanged values)
                {
                    values.CollectionChanged += OnValuesChanged;
                    watchedValues.Add(values);
                }
            }
        }

        // Axes become logical children of the chart, so bindings on them see the chart's DataContext.
        private static void OnAxesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Chart chart = (Chart)d;
            if (e.OldValue is AxesCollection oldAxes)
            {
                oldAxes.CollectionChanged -= chart.OnAxesCollectionChanged;
                foreach (Axis axis in oldAxes)
                    chart.RemoveLogicalChild(axis);
            }
            if (e.NewValue is AxesCollection newAxes)
            {
                newAxes.CollectionChanged += chart.OnAxesCollectionChanged;
                foreach (Axis axis in newAxes)
                    chart.AdoptAxis(axis);
            }
            chart.Redraw();
        }

        private void OnAxesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (Axis axis in e.OldItems)
                    RemoveLogicalChild(axis);
            if (e.NewItems != null)
                foreach (Axis axis in e.NewItems)
                    AdoptAxis(axis);
            Redraw();
        }

        // Lets inherited values (DataContext) reach the axes when they change on the window.
        protected override IEnumerator LogicalChildren
        {
            get
            {
                IEnumerable<Axis> axes = (AxisX ?? new AxesCollection()).Concat(AxisY ?? new AxesCollection());
                return axes.Where(axis => axis != null && axis.Parent == this).ToList().GetEnumerator();
            }
        }

        private void AdoptAxis(Axis axis)
        {
            if (axis != null && axis.Parent == null)
                AddLogicalChild(axis);
        }

        // The points of a value collection: a plain value is (index, value), a ScatterPoint (X, Y).
        internal static IEnumerable<Point> PointsOf(IChartValues values)
        {
            if (values == null)
                yield break;
            for (int i = 0; i < values.Count; i++)
            {
                object item = values[i];
                if (item is ScatterPoint scatterPoint)
                    yield return new Point(scatterPoint.X, scatterPoint.Y);
                else if (item is IConvertible)
                    yield return new Point(i, Convert.ToDouble(item));
            }
        }

        // The shown range of an axis: its MinValue/MaxValue, or where NaN, the range of the data of
        // the series on it (every series for X, the series with ScalesYAt == index for Y).
        internal void GetRange(bool xAxis, int index, out double min, out double max)
        {
            double dataMin = double.PositiveInfinity;
            double dataMax = double.NegativeInfinity;
            if (Series != null)
            {
                foreach (ISeriesView view in Series)
                {
                    if (view == null || (!xAxis && view.ScalesYAt != index))
                        continue;
                    // Columns stand half a step either side of their index.
                    double pad = xAxis && view is ColumnSeries ? 0.5 : 0.0;
                    foreach (Point p in PointsOf(view.Values))
                    {
                        double v = xAxis ? p.X : p.Y;
                        if (double.IsNaN(v) || double.IsInfinity(v))
                            continue;
                        dataMin = Math.Min(dataMin, v - pad);
                        dataMax = Math.Max(dataMax, v + pad);
                    }
                }
            }
            if (dataMin > dataMax)
            {
                dataMin = 0.0;
                dataMax = 1.0;
            }
            else if (dataMin == dataMax)
            {
                dataMin -= 1.0;
                dataMax += 1.0;
            }

            AxesCollection axes = xAxis ? AxisX : AxisY;
            Axis axis = axes != null && index >= 0 && index < axes.Count ? axes[index] : null;
            min = axis == null || double.IsNaN(axis.MinValue) ? dataMin : axis.MinValue;
            max = axis == null || double.IsNaN(axis.MaxValue) ? dataMax : axis.MaxValue;
            if (max <= min)
                max = min + 1.0;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            double width = ActualWidth;
            double height = ActualHeight;
            Rect area = new Rect(0, 0, width, height);
            // A filled background also makes the whole chart take mouse input.
            drawingContext.DrawRectangle(Background ?? Brushes.Transparent, null, area);
            if (width <= 0 || height <= 0)
                return;
            drawingContext.PushClip(new RectangleGeometry(area));

            GetRange(true, 0, out double xMin, out double xMax);
            Func<double, double> toX = x => (x - xMin) / (xMax - xMin) * width;

            if (AxisX != null && AxisX.Count > 0)
            {
                foreach (AxisSection section in AxisX[0].Sections)
                {
                    double x1 = toX(section.Value);
                    double x2 = toX(section.Value + section.SectionWidth);
                    drawingContext.DrawRectangle(SectionBrush, null, new Rect(new Point(x1, 0), new Point(x2, height)));
                }
            }
            for (int i = 0; AxisY != null && i < AxisY.Count; i++)
            {
                GetRange(false, i, out double yMin, out double yMax);
                foreach (AxisSection section in AxisY[i].Sections)
                {
                    double y1 = height - (section.Value - yMin) / (yMax - yMin) * height;
                    double y2 = height - (section.Value + section.SectionWidth - yMin) / (yMax - yMin) * height;
                    drawingContext.DrawRectangle(SectionBrush, null, new Rect(new Point(0, y1), new Point(width, y2)));
                }
            }

            if (Series != null)
            {
                foreach (ISeriesView view in Series)
                {
                    if (view == null)
                        continue;
                    int yIndex = view.ScalesYAt;
                    GetRange(false, yIndex, out double yMin, out double yMax);
                    Func<double, double> toY = y => height - (y - yMin) / (yMax - yMin) * height;
                    List<Point> points = PointsOf(view.Values).Select(p => new Point(toX(p.X), toY(p.Y))).ToList();
                    if (view is LineSeries line)
                        DrawLine(drawingContext, line, points, height);
                    else if (view is ScatterSeries scatter)
                        DrawScatter(drawingContext, scatter, points);
                    else if (view is ColumnSeries column)
                        DrawColumns(drawingContext, column, points, toY(Math.Max(yMin, Math.Min(0.0, yMax))), toX(0.4) - toX(0.0));
                }
            }
            DrawAxes(drawingContext, width, height, xMin, xMax);
            drawingContext.Pop();
        }

        // The axis scales, plainly inside the plot: at each step a faint separator line and a label,
        // those of X along the bottom, of the first Y axis on the left and of the others on the
        // right; each axis title at the end of its labels.
        private void DrawAxes(DrawingContext drawingContext, double width, double height, double xMin, double xMax)
        {
            double pixelsPerDip = VisualTreeHelper.GetDpi(this).PixelsPerDip;
            Brush textBrush = Foreground ?? Brushes.Gray;
            Brush lineBrush = textBrush.CloneCurrentValue();
            lineBrush.Opacity = 0.25;
            lineBrush.Freeze();
            Typeface typeface = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
            FormattedText Text(string text) => new FormattedText(text ?? "", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, FontSize, textBrush, pixelsPerDip);

            if (AxisX != null && AxisX.Count > 0)
            {
                Axis axis = AxisX[0];
                foreach (double v in Steps(axis, xMin, xMax))
                {
                    double x = (v - xMin) / (xMax - xMin) * width;
                    if (axis.Separator.IsEnabled)
                        drawingContext.DrawLine(new Pen(lineBrush, axis.Separator.StrokeThickness), new Point(x, 0), new Point(x, height));
                    FormattedText label = Text(LabelOf(axis, v));
                    drawingContext.DrawText(label, new Point(x - label.Width / 2, height - label.Height));
                }
                if (!string.IsNullOrEmpty(axis.Title))
                {
                    FormattedText title = Text(axis.Title);
                    drawingContext.DrawText(title, new Point(width - title.Width - 2, height - 2 * title.Height));
                }
            }
            for (int i = 0; AxisY != null && i < AxisY.Count; i++)
            {
                Axis axis = AxisY[i];
                GetRange(false, i, out double yMin, out double yMax);
                foreach (double v in Steps(axis, yMin, yMax))
                {
                    double y = height - (v - yMin) / (yMax - yMin) * height;
                    if (axis.Separator.IsEnabled)
                        drawingContext.DrawLine(new Pen(lineBrush, axis.Separator.StrokeThickness), new Point(0, y), new Point(width, y));
                    FormattedText label = Text(LabelOf(axis, v));
                    drawingContext.DrawText(label, new Point(i == 0 ? 2 : width - label.Width - 2, y - label.Height / 2));
                }
                if (!string.IsNullOrEmpty(axis.Title))
                {
                    FormattedText title = Text(axis.Title);
                    drawingContext.DrawText(title, new Point(i == 0 ? 2 : width - title.Width - 2, 0));
                }
            }
        }

        // Label of value v: the entry of Labels at index v where the axis has Labels, else
        // LabelFormatter(v), else the number.
        private static string LabelOf(Axis axis, double v)
        {
            if (axis.Labels != null)
            {
                int index = (int)Math.Round(v);
                return index >= 0 && index < axis.Labels.Count ? axis.Labels[index] : "";
            }
            return axis.LabelFormatter != null ? axis.LabelFormatter(v) : v.ToString("0.##");
        }

        // The values from min to max at Separator.Step; without a step (NaN), or with one that gives
        // more than 50 lines, five steps across the range (whole steps on an axis with Labels).
        private static IEnumerable<double> Steps(Axis axis, double min, double max)
        {
            double step = axis.Separator.Step;
            if (double.IsNaN(step) || step <= 0 || (max - min) / step > 50)
                step = (max - min) / 5;
            if (axis.Labels != null)
                step = Math.Max(1.0, Math.Round(step));
            for (double v = Math.Ceiling(min / step) * step; v <= max; v += step)
                yield return v;
        }

        private static void DrawLine(DrawingContext drawingContext, LineSeries line, List<Point> points, double bottom)
        {
            if (points.Count == 0)
                return;
            if (line.Fill != null && points.Count > 1)
            {
                StreamGeometry area = new StreamGeometry();
                using (StreamGeometryContext context = area.Open())
                {
                    context.BeginFigure(new Point(points[0].X, bottom), true, true);
                    context.PolyLineTo(points, false, false);
                    context.LineTo(new Point(points[points.Count - 1].X, bottom), false, false);
                }
                area.Freeze();
                drawingContext.DrawGeometry(line.Fill, null, area);
            }
            Pen pen = new Pen(line.Stroke ?? Brushes.Gray, line.StrokeThickness);
            pen.Freeze();
            // The line is drawn as straight segments and LineSmoothness is ignored, while
            // LiveCharts bends the line into curves for any smoothness above zero.
            if (points.Count > 1 && line.StrokeThickness > 0)
            {
                StreamGeometry path = new StreamGeometry();
                using (StreamGeometryContext context = path.Open())
                {
                    context.BeginFigure(points[0], false, false);
                    context.PolyLineTo(points.Skip(1).ToList(), true, false);
                }
                path.Freeze();
                drawingContext.DrawGeometry(null, pen, path);
            }
            if (line.PointGeometry != null && line.PointGeometrySize > 0)
            {
                double size = line.PointGeometrySize;
                foreach (Point p in points)
                {
                    drawingContext.PushTransform(new MatrixTransform(size, 0, 0, size, p.X - size / 2, p.Y - size / 2));
                    drawingContext.DrawGeometry(line.PointForeground ?? line.Stroke ?? Brushes.Gray, null, line.PointGeometry);
                    drawingContext.Pop();
                }
            }
        }

        private static void DrawScatter(DrawingContext drawingContext, ScatterSeries scatter, List<Point> points)
        {
            // Every point gets one size, half the mean of the two diameters (10 and 15 give a
            // radius of 6.25), whereas LiveCharts sizes each point between them by its weight.
            double radius = (scatter.MinPointShapeDiameter + scatter.MaxPointShapeDiameter) / 4.0;
            foreach (Point p in points)
                drawingContext.DrawEllipse(scatter.Fill ?? Brushes.Gray, null, p, radius, radius);
        }

        private static void DrawColumns(DrawingContext drawingContext, ColumnSeries column, List<Point> points, double baseline, double halfWidth)
        {
            foreach (Point p in points)
                drawingContext.DrawRectangle(column.Fill ?? Brushes.Gray, null, new Rect(new Point(p.X - halfWidth, baseline), new Point(p.X + halfWidth, p.Y)));
        }

        private static Brush Frozen(Brush brush)
        {
            brush.Freeze();
            return brush;
        }
    }
}

namespace LiveCharts.Wpf
{
    public class CartesianChart : Chart
    {
    }

    public static class Extentions
    {
        // Maps a point in the chart's own coordinates (e.g. e.GetPosition(chart)) to chart values on
        // the given X and Y axes, the inverse of the mapping the chart draws with.
        public static Point ConvertToChartValues(this Chart chart, Point screenPoint, int axisX = 0, int axisY = 0)
        {
            chart.GetRange(true, axisX, out double xMin, out double xMax);
            chart.GetRange(false, axisY, out double yMin, out double yMax);
            double width = chart.ActualWidth;
            double height = chart.ActualHeight;
            if (width <= 0 || height <= 0)
                return new Point(xMin, yMin);
            return new Point(xMin + screenPoint.X / width * (xMax - xMin), yMax - screenPoint.Y / height * (yMax - yMin));
        }
    }
}

// Namespaces the code imports without using a type from them.
namespace LiveCharts.Configurations
{
    internal static class NamespaceMarker
    {
    }
}

namespace LiveCharts.Helpers
{
    internal static class NamespaceMarker
    {
    }
}

namespace LiveCharts.Charts
{
    internal static class NamespaceMarker
    {
    }
}
