// Stand-in for the LiveCharts package (not served here): the value collections a chart series holds,
// IChartValues and ChartValues<T> (namespace LiveCharts) and ScatterPoint (namespace LiveCharts.Defaults).
using System.Collections;
using System.Collections.ObjectModel;

namespace LiveCharts
{
    // The code casts Values to ICollection / IList and adds items through it.
    public interface IChartValues : IList
    {
    }

    // A plain value: its position in the collection is the X value, the value itself the Y value.
    public class ChartValues<T> : ObservableCollection<T>, IChartValues
    {
    }
}

namespace LiveCharts.Defaults
{
    public class ScatterPoint
    {
        public ScatterPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }
    }
}
