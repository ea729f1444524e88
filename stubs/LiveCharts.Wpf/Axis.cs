// Stand-in for the LiveCharts.Wpf package (not served here): a chart axis (Axis, usable as a XAML
// element), the AxesCollection of a chart's AxisX / AxisY, axis sections (AxisSection) and the
// separator settings (Separator).
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using LiveCharts.Wpf.Charts.Base;

namespace LiveCharts.Wpf
{
    public class Axis : FrameworkElement
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            nameof(Title), typeof(string), typeof(Axis), new PropertyMetadata(null));

        // NaN: the chart takes the limit from the data.
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(
            nameof(MinValue), typeof(double), typeof(Axis), new PropertyMetadata(double.NaN, OnLimitChanged));

        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register(
            nameof(MaxValue), typeof(double), typeof(Axis), new PropertyMetadata(double.NaN, OnLimitChanged));

        public static readonly DependencyProperty LabelFormatterProperty = DependencyProperty.Register(
            nameof(LabelFormatter), typeof(Func<double, string>), typeof(Axis), new PropertyMetadata(null));

        public static readonly DependencyProperty LabelsProperty = DependencyProperty.Register(
            nameof(Labels), typeof(IList<string>), typeof(Axis), new PropertyMetadata(null));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public double MinValue
        {
            get { return (double)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        public Func<double, string> LabelFormatter
        {
            get { return (Func<double, string>)GetValue(LabelFormatterProperty); }
            set { SetValue(LabelFormatterProperty, value); }
        }

        public IList<string> Labels
        {
            get { return (IList<string>)GetValue(LabelsProperty); }
            set { SetValue(LabelsProperty, value); }
        }

        public Separator Separator { get; set; } = new Separator();

        public SectionsCollection Sections { get; set; } = new SectionsCollection();

        private static void OnLimitChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The chart an axis belongs to is its logical parent (see Chart).
            ((d as FrameworkElement)?.Parent as Chart)?.Redraw();
        }
    }

    public class AxesCollection : ObservableCollection<Axis>
    {
        private Axis defaultAxis;

        // A chart starts with one default axis, so AxisX[0] / AxisY[0] exist; the first axis
        // added (e.g. from XAML) replaces it.
        internal static AxesCollection WithDefaultAxis()
        {
            AxesCollection axes = new AxesCollection();
            axes.defaultAxis = new Axis();
            axes.Add(axes.defaultAxis);
            return axes;
        }

        protected override void InsertItem(int index, Axis item)
        {
            if (defaultAxis != null && item != defaultAxis && Count == 1 && this[0] == defaultAxis)
            {
                defaultAxis = null;
                RemoveAt(0);
                index = 0;
            }
            base.InsertItem(index, item);
        }
    }

    // A band across the chart from Value to Value + SectionWidth on its axis.
    public class AxisSection
    {
        public double Value { get; set; }

        public double SectionWidth { get; set; }
    }

    public class SectionsCollection : ObservableCollection<AxisSection>
    {
    }

    public class Separator
    {
        // NaN: no fixed step.
        public double Step { get; set; } = double.NaN;

        public double StrokeThickness { get; set; } = 1.0;

        public bool IsEnabled { get; set; } = true;
    }
}
