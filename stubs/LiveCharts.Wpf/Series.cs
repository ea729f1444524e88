// Stand-in for the LiveCharts / LiveCharts.Wpf packages (not served here): the series a chart draws
// (LineSeries, ColumnSeries, ScatterSeries), the SeriesCollection that holds them, the series view
// interface (namespace LiveCharts.Definitions.Series), the ChartPoint a point label is made from and
// the point shapes of DefaultGeometries.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using LiveCharts.Definitions.Series;

namespace LiveCharts.Definitions.Series
{
    // What an entry of a SeriesCollection offers without a cast.
    public interface ISeriesView
    {
        IChartValues Values { get; set; }

        // Index of the Y axis (chart.AxisY) the series is scaled on.
        int ScalesYAt { get; set; }

        // Makes the label text of a point.
        Func<ChartPoint, string> LabelPoint { get; set; }
    }
}

namespace LiveCharts
{
    public class SeriesCollection : ObservableCollection<ISeriesView>
    {
    }

    // A point of a series: Key is its index in the series' values, Y its value.
    public class ChartPoint
    {
        public int Key { get; set; }

        public double Y { get; set; }
    }
}

namespace LiveCharts.Wpf
{
    public abstract class Series : FrameworkElement, ISeriesView
    {
        private IChartValues values;

        // Raised when Values is replaced, so the chart showing the series listens to the new collection.
        internal event EventHandler ValuesReplaced;

        public IChartValues Values
        {
            get { return values; }
            set
            {
                values = value;
                ValuesReplaced?.Invoke(this, EventArgs.Empty);
            }
        }

        public string Title { get; set; }

        public Brush Fill { get; set; }

        public int ScalesYAt { get; set; }

        public Func<ChartPoint, string> LabelPoint { get; set; }
    }

    public class LineSeries : Series
    {
        public Brush Stroke { get; set; }

        public double StrokeThickness { get; set; } = 2.0;

        public double LineSmoothness { get; set; }

        public Brush PointForeground { get; set; }

        public Geometry PointGeometry { get; set; } = DefaultGeometries.Circle;

        public double PointGeometrySize { get; set; } = 8.0;
    }

    public class ColumnSeries : Series
    {
    }

    public class ScatterSeries : Series
    {
        public double MinPointShapeDiameter { get; set; } = 10.0;

        public double MaxPointShapeDiameter { get; set; } = 15.0;
    }

    // Point shapes in a unit square (0..1); None draws no points.
    public static class DefaultGeometries
    {
        public static readonly Geometry None = null;

        public static readonly Geometry Circle = Frozen(new EllipseGeometry(new System.Windows.Point(0.5, 0.5), 0.5, 0.5));

        public static readonly Geometry Diamond = Frozen(Geometry.Parse("M 0.5,0 L 1,0.5 L 0.5,1 L 0,0.5 Z"));

        private static Geometry Frozen(Geometry geometry)
        {
            geometry.Freeze();
            return geometry;
        }
    }
}
