/*
 * Draws a ring-shaped pie chart on a canvas, adding one filled wedge per segment and covering the
 * middle with a mask. When the control loads, it sizes the canvas from Radius, fixes the centre
 * point, adds a callback for each segment's Percentage and builds every wedge in list order. Each
 * wedge starts where the previous one ended, so GetPathShape keeps the running angle and the last
 * arc end point in fields. Those fields must be reset to zero before any full redraw, which
 * happens on a percentage change and on a theme change.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Windows.Foundation;
using Windows.Foundation.Collections;

namespace Presentation.Views
{
    public sealed partial class PieChartUserControl : UserControl
    {
        public PieChartUserControl()
        {
            // The list is assigned before InitializeComponent, so the Loaded handler finds an
            // empty list rather than the registered null default unless a caller sets null.
            PieSegments = new List<PieSegment>();
            this.InitializeComponent();
            // With DataContext set to the control itself, bindings in its markup resolve against
            // its own properties.
            this.DataContext = this;
        }

        public static readonly DependencyProperty StrokeBrushProperty = DependencyProperty.Register(nameof(StrokeBrush), typeof(SolidColorBrush), typeof(PieChartUserControl), new PropertyMetadata(null));
        public static readonly DependencyProperty RadiusProperty = DependencyProperty.Register(nameof(Radius), typeof(double), typeof(PieChartUserControl), new PropertyMetadata(100d));
        public static readonly DependencyProperty PieSegmentsProperty = DependencyProperty.Register(nameof(PieSegments), typeof(IList<PieSegment>), typeof(PieChartUserControl), new PropertyMetadata(null));
 
        /// <summary>
        /// This value sets the width of the visible ring. The inner mask is the diameter minus this
        /// value, so with Radius 100 the mask is 140 wide, leaving a ring 30 thick on each side.
        /// </summary>
        private double _chartThickness = 60;
        private Point _canvasCentre;
        /// <summary>
        /// These two fields carry state from one GetPathShape call to the next, and the callers set
        /// both to zero before a redraw.
        /// </summary>
        private Point _lastArcEndPoint;
        private double _lastSegmentDegrees;

        public SolidColorBrush StrokeBrush
        {
            get => (SolidColorBrush)GetValue(StrokeBrushProperty);
            set => SetValue(StrokeBrushProperty, value);
        }

        public double Radius
        {
            get => (double)GetValue(RadiusProperty);
            set => SetValue(RadiusProperty, value);
        }

        public IList<PieSegment> PieSegments
        {
            get => (IList<PieSegment>)GetValue(PieSegmentsProperty);
            set => SetValue(PieSegmentsProperty, value);
        }

        /// <summary>
        /// Any single Percentage change redraws every wedge, because each wedge's start angle
        /// depends on all the wedges before it.
        /// </summary>
        private void OnPercentageUpdated(DependencyObject sender, DependencyProperty dp)
        {
            drawingCanvas.Children.Clear();
            _lastSegmentDegrees = 0;
            _lastArcEndPoint.X = 0;
            _lastArcEndPoint.Y = 0;
            UpdatePie();
        }

        private Path GetPathShape(PieSegment pieSegment)
        {
            Path pathSegment = new Path();
            pathSegment.Fill = pieSegment.ColorBrush;
            pathSegment.StrokeThickness = 1;
            pathSegment.Stroke = StrokeBrush;

            // Percentage is read as a fraction of the whole, so 0.25 gives 90 degrees. A wedge
            // over 180 degrees needs the large-arc flag so that the arc takes the long way round.
            double pieSegmentDegree = pieSegment.Percentage * 360;
            bool isLargeArc = pieSegmentDegree > 180;
            // Angles count counterclockwise from the positive x axis, and the 90 offset starts the
            // first wedge at the top. For example, a first wedge of 0.25 gives totalDegree 180.
            // With Radius 100 and centre (100,100), its arc then ends at (0,100), the left edge.
            double totalDegree = 90 + pieSegmentDegree + _lastSegmentDegrees;
            _lastSegmentDegrees += pieSegmentDegree;

            PathGeometry pathGeometry = new PathGeometry();

            LineSegment line = new LineSegment();
            // An end point of (0,0) means no wedge has been drawn yet, so the first wedge starts
            // at the top of the circle and later wedges start where the previous arc ended.
            if (_lastArcEndPoint.X == 0 && _lastArcEndPoint.Y == 0)
            {
                line.Point = new Point(_canvasCentre.X, _canvasCentre.Y - Radius);
            }
            else
            {
                line.Point = _lastArcEndPoint;
            }

            ArcSegment arc = new ArcSegment();
            arc.Size = new Size(Radius, Radius);
            arc.RotationAngle = 0;
            arc.IsLargeArc = isLargeArc;
            arc.SweepDirection = SweepDirection.Counterclockwise;

            double angle = totalDegree * Math.PI / 180.0;
            double sin = Math.Sin(angle);
            double cos = Math.Cos(angle);
            double dx = Radius * cos;
            double dy = Radius * sin;
            dx = dx + _canvasCentre.X;
            // Screen y grows downward, so the sine term is subtracted to keep angles
            // counterclockwise on screen.
            dy = _canvasCentre.Y - dy;
            _lastArcEndPoint = new Point(dx, dy);
            arc.Point = _lastArcEndPoint;

            // The closed figure runs from the centre, along a line to the circle, around the arc
            // and back to the centre, forming one wedge.
            PathFigure pathFigure = new PathFigure();
            pathFigure.IsClosed = true;
            pathFigure.StartPoint = _canvasCentre;
            pathFigure.Segments.Add(line);
            pathFigure.Segments.Add(arc);

            pathGeometry.Figures.Add(pathFigure);

            pathSegment.Data = pathGeometry;

            return pathSegment;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The canvas size and centre must be set before any GetPathShape call, because every
            // point is computed from _canvasCentre.
            double diameter = Radius * 2;
            drawingCanvas.Width = diameter;
            drawingCanvas.Height = diameter;
            _canvasCentre = new Point(drawingCanvas.Width / 2, drawingCanvas.Height / 2);
            foreach (var pieSegment in PieSegments)
            {
                // The token is stored on the segment so that Unloaded can remove this exact
                // callback.
                pieSegment.CallBackToken = pieSegment.RegisterPropertyChangedCallback(PieSegment.PercentageProperty, OnPercentageUpdated);
                drawingCanvas.Children.Add(GetPathShape(pieSegment));
            }
            innerCircleMask.Width = diameter - _chartThickness;
            innerCircleMask.Height = innerCircleMask.Width;
        }

        /// <summary>
        /// This method depends on its caller having cleared the canvas and reset the running angle
        /// and end point.
        /// </summary>
        private void UpdatePie()
        {
            foreach (var pieSegment in PieSegments)
            {
                drawingCanvas.Children.Add(GetPathShape(pieSegment));
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            foreach (var pieSegment in PieSegments)
            {
                pieSegment.UnregisterPropertyChangedCallback(PieSegment.PercentageProperty, pieSegment.CallBackToken);
            }
        }

        /// <summary>
        /// After a theme change, the chart is rebuilt by resetting the same state as
        /// OnPercentageUpdated and then rerunning the load steps.
        /// </summary>
        private void UserControl_ActualThemeChanged(FrameworkElement sender, object args)
        {
            drawingCanvas.Children.Clear();
            _lastSegmentDegrees = 0;
            _lastArcEndPoint.X = 0;
            _lastArcEndPoint.Y = 0;
            this.UserControl_Loaded(null, null);
        }
    }
}
