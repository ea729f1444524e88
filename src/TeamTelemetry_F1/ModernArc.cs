/*
 * A WPF shape that draws a ring segment (an annular arc) between StartAngle and EndAngle in
 * degrees, with ArcThickness as the band width. DefiningGeometry recomputes the outline from the
 * three dependency properties, and AffectsRender makes any change redraw it. Sweeps of 360 degrees
 * or more become a full ring. Smaller sweeps become one closed path made of an outer arc, an inner
 * arc and two radial edges. GetPointOnCircle maps an angle to a point, with 0 degrees at the top
 * and angles increasing clockwise.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TeamTelemetry_F1;

public class ModernArc : Shape
{
    public static readonly DependencyProperty StartAngleProperty =
        DependencyProperty.Register("StartAngle", typeof(double), typeof(ModernArc),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

    public static readonly DependencyProperty EndAngleProperty =
        DependencyProperty.Register("EndAngle", typeof(double), typeof(ModernArc),
            new FrameworkPropertyMetadata(90.0, FrameworkPropertyMetadataOptions.AffectsRender));

    public static readonly DependencyProperty ArcThicknessProperty =
        DependencyProperty.Register("ArcThickness", typeof(double), typeof(ModernArc),
            new FrameworkPropertyMetadata(10.0, FrameworkPropertyMetadataOptions.AffectsRender));

    public double StartAngle { get => (double)GetValue(StartAngleProperty); set => SetValue(StartAngleProperty, value); }
    public double EndAngle { get => (double)GetValue(EndAngleProperty); set => SetValue(EndAngleProperty, value); }
    public double ArcThickness { get => (double)GetValue(ArcThicknessProperty); set => SetValue(ArcThicknessProperty, value); }

    protected override Geometry DefiningGeometry
    {
        get
        {
            double start = StartAngle, end = EndAngle, thickness = ArcThickness;
            // The radius fits the arc into the smaller of the explicit Width and Height, so a 200
            // by 100 shape gets radius 50.
            double radius = Math.Min(Width, Height) / 2.0;
            double innerRadius = radius - thickness;

            // An empty geometry covers a band thicker than the radius, a zero-size shape, and a
            // reversed or zero-length sweep.
            if (radius <= 0 || innerRadius < 0 || end <= start) return Geometry.Empty;

            Point center = new Point(Width / 2.0, Height / 2.0);
            // For a full circle the start and end points coincide, so an arc segment would draw
            // nothing and two circles are used instead.
            if (end - start >= 360.0)
            {
                // With EvenOdd the inner ellipse punches a hole in the outer one, which leaves
                // only the band.
                GeometryGroup ring = new GeometryGroup { FillRule = FillRule.EvenOdd };
                ring.Children.Add(new EllipseGeometry(center, radius, radius));
                ring.Children.Add(new EllipseGeometry(center, innerRadius, innerRadius));
                return ring;
            }
            Point startPoint = GetPointOnCircle(center, radius, start);
            Point endPoint = GetPointOnCircle(center, radius, end);
            Point startInner = GetPointOnCircle(center, innerRadius, start);
            Point endInner = GetPointOnCircle(center, innerRadius, end);

            // An ArcSegment has two possible arcs between the same two points, and this flag picks
            // the longer one once the sweep passes 180 degrees.
            bool isLargeArc = (end - start) > 180.0;

            PathFigure figure = new PathFigure { StartPoint = startPoint, IsClosed = true };
            // The outline runs clockwise along the outer edge, then inward to the inner end point.
            // It returns counterclockwise along the inner edge, and IsClosed draws the last radial
            // edge back to startPoint.
            figure.Segments.Add(new ArcSegment { Point = endPoint, Size = new Size(radius, radius), SweepDirection = SweepDirection.Clockwise, IsLargeArc = isLargeArc });
            figure.Segments.Add(new LineSegment(endInner, true));
            figure.Segments.Add(new ArcSegment { Point = startInner, Size = new Size(innerRadius, innerRadius), SweepDirection = SweepDirection.Counterclockwise, IsLargeArc = isLargeArc });

            PathGeometry geometry = new PathGeometry();
            geometry.Figures.Add(figure);
            return geometry;
        }
    }

    private Point GetPointOnCircle(Point center, double radius, double angleInDegrees)
    {
        // Subtracting 90 puts 0 degrees at the top. With angle 0 the radians are -π/2, which gives
        // (cx, cy - r), and 90 degrees gives (cx + r, cy). Because screen Y points down, larger
        // angles move clockwise.
        double angleInRadians = (angleInDegrees - 90) * Math.PI / 180.0;
        return new Point(center.X + radius * Math.Cos(angleInRadians), center.Y + radius * Math.Sin(angleInRadians));
    }
}
