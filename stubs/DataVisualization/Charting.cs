// A stand-in for the chart control of System.Windows.Forms.DataVisualization: Mono ships that
// assembly with its members unimplemented (adding a chart area already throws), so the XY plot
// could not open. Only the members the plot forms use are here; they draw point, line and spline
// series with axes and legend, hit-test data points, zoom on a mouse selection and draw callouts.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    // Inside System.Windows a bare Point would be WindowsBase's.
    using Point = System.Drawing.Point;

    public enum ChartDashStyle { NotSet, Solid }

    public enum ChartElementType { Nothing, DataPoint }

    public enum SeriesChartType { Point, Line, Spline }

    public class CursorEventArgs : EventArgs { }

    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; internal set; }
        public object Object { get; internal set; }
        public Series Series { get; internal set; }
    }

    /// <summary>Every change to a chart's collections repaints the chart.</summary>
    public class ChartCollection<T> : Collection<T>
    {
        private readonly Chart _chart;
        internal ChartCollection(Chart chart) { _chart = chart; }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Changed(item); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); Changed(item); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed(default(T)); }
        protected override void ClearItems() { base.ClearItems(); Changed(default(T)); }
        private void Changed(T item)
        {
            var element = item as ChartElement;
            if (element != null) element.Chart = _chart;
            if (_chart != null) _chart.Invalidate();
        }
    }

    public abstract class ChartElement
    {
        internal Chart Chart;
        internal void Repaint() { if (Chart != null) Chart.Invalidate(); }
    }

    public class DataPoint
    {
        public DataPoint(double xValue, double yValue) { XValue = xValue; YValues = new[] { yValue }; }
        public double XValue { get; set; }
        public double[] YValues { get; set; }
        public object Tag { get; set; }
    }

    public class Series : ChartElement
    {
        /// <summary>
        /// In this stub the points belong to no chart, so adding or removing points does not
        /// repaint it. In the library the chart redraws when a series' points change.
        /// </summary>
        public Series(string name) { Name = name; Points = new ChartCollection<DataPoint>(null); BorderWidth = 1; IsVisibleInLegend = true; }
        public string Name { get; set; }
        /// <summary>
        /// A new series keeps Point, the first value of this enum. In the library a new series is a
        /// Column chart, a type this stub does not have.
        /// </summary>
        public SeriesChartType ChartType { get; set; }
        public ChartCollection<DataPoint> Points { get; private set; }
        public int BorderWidth { get; set; }
        /// <summary>
        /// Legend is stored but not read: every series marked visible is listed in the one legend
        /// drawn. The library lists a series only in the legend it names.
        /// </summary>
        public string Legend { get; set; }
        public bool IsVisibleInLegend { get; set; }
    }

    public class Legend : ChartElement
    {
        public Legend(string name) { Name = name; }
        public string Name { get; set; }
    }

    public class CalloutAnnotation : ChartElement
    {
        private string _text = string.Empty;
        private DataPoint _anchor;
        private bool _visible = true;
        /// <summary>
        /// Alignment is stored but not used when drawing here, unlike the library, which aligns the
        /// callout text by it.
        /// </summary>
        public ContentAlignment Alignment { get; set; }
        public string Text { get { return _text; } set { _text = value; Repaint(); } }
        public DataPoint AnchorDataPoint { get { return _anchor; } set { _anchor = value; Repaint(); } }
        public bool Visible { get { return _visible; } set { _visible = value; Repaint(); } }
    }

    /// <summary>The visible part of an axis; zooming narrows it, a new Minimum or Maximum resets it.</summary>
    public class AxisScaleView
    {
        internal double ZoomMinimum = double.NaN, ZoomMaximum = double.NaN;
        internal Axis Axis;
        public double ViewMinimum { get { return double.IsNaN(ZoomMinimum) ? Axis.ActualMinimum : ZoomMinimum; } }
        public double ViewMaximum { get { return double.IsNaN(ZoomMaximum) ? Axis.ActualMaximum : ZoomMaximum; } }
    }

    public class Axis
    {
        private double _minimum = double.NaN, _maximum = double.NaN;
        private string _title = string.Empty;
        internal ChartArea Area;
        internal bool IsX;
        internal Axis() { ScaleView = new AxisScaleView { Axis = this }; }
        public string Title { get { return _title; } set { _title = value; Area.Repaint(); } }
        public double Minimum { get { return _minimum; } set { _minimum = value; ResetZoom(); } }
        public double Maximum { get { return _maximum; } set { _maximum = value; ResetZoom(); } }
        public AxisScaleView ScaleView { get; private set; }
        internal void ResetZoom() { ScaleView.ZoomMinimum = ScaleView.ZoomMaximum = double.NaN; Area.Repaint(); }

        /// <summary>Unset bounds follow the data; a flat range is widened by one each way.</summary>
        internal double ActualMinimum { get { return double.IsNaN(_minimum) ? DataRange().Item1 : _minimum; } }
        internal double ActualMaximum { get { return double.IsNaN(_maximum) ? DataRange().Item2 : _maximum; } }
        private Tuple<double, double> DataRange()
        {
            var values = Area.Chart == null ? new double[0]
                : Area.Chart.Series.SelectMany(s => s.Points).Select(p => IsX ? p.XValue : p.YValues[0]).ToArray();
            if (values.Length == 0) return Tuple.Create(0.0, 1.0);
            double min = values.Min(), max = values.Max();
            return max - min < 1e-300 ? Tuple.Create(min - 1, max + 1) : Tuple.Create(min, max);
        }
    }

    public class Cursor
    {
        public bool IsUserSelectionEnabled { get; set; }
        /// <summary>
        /// Interval is stored, but in this stub the zoom does not snap to it. The library rounds a
        /// user selection to the cursor's interval.
        /// </summary>
        public double Interval { get; set; }
    }

    public class ChartArea : ChartElement
    {
        public ChartArea()
        {
            AxisX = new Axis { Area = this, IsX = true };
            AxisY = new Axis { Area = this };
            CursorX = new Cursor();
            CursorY = new Cursor();
        }
        public string Name { get; set; }
        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        public Cursor CursorX { get; private set; }
        public Cursor CursorY { get; private set; }
    }

    /// <summary>
    /// Draws the series of its first chart area. Dragging the mouse with selection enabled zooms
    /// to the selected rectangle and raises SelectionRangeChanged; a double click zooms out.
    /// </summary>
    public class Chart : Control, ISupportInitialize
    {
        private static readonly Color[] Palette = { Color.RoyalBlue, Color.DarkOrange, Color.ForestGreen, Color.Crimson, Color.MediumPurple, Color.SaddleBrown, Color.DeepPink, Color.Gray, Color.Olive, Color.DarkCyan };
        private const int MarkerRadius = 4, HitRadius = 6, LegendWidth = 130;
        private Point? _selectionStart;
        private Rectangle _selection;

        public Chart()
        {
            ChartAreas = new ChartCollection<ChartArea>(this);
            Series = new ChartCollection<Series>(this);
            Legends = new ChartCollection<Legend>(this);
            Annotations = new ChartCollection<CalloutAnnotation>(this);
            BackColor = Color.White;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public Color BorderlineColor { get; set; }
        public ChartDashStyle BorderlineDashStyle { get; set; }
        public ChartCollection<ChartArea> ChartAreas { get; private set; }
        public ChartCollection<Series> Series { get; private set; }
        public ChartCollection<Legend> Legends { get; private set; }
        public ChartCollection<CalloutAnnotation> Annotations { get; private set; }
        public event EventHandler<CursorEventArgs> SelectionRangeChanged;

        public void BeginInit() { }
        public void EndInit() { Invalidate(); }

        /// <summary>
        /// Any requested type other than DataPoint returns a Nothing result in this stub. The
        /// library also finds axes, legends and other elements.
        /// </summary>
        public HitTestResult HitTest(int x, int y, ChartElementType requestedElement)
        {
            var result = new HitTestResult();
            if (requestedElement != ChartElementType.DataPoint || ChartAreas.Count == 0)
                return result;
            // The series drawn last lies on top, so it is tried first.
            foreach (var series in Series.Reverse())
                foreach (var point in series.Points)
                {
                    PointF p = ToPixel(point);
                    if (Math.Abs(p.X - x) <= HitRadius && Math.Abs(p.Y - y) <= HitRadius)
                        return new HitTestResult { ChartElementType = ChartElementType.DataPoint, Object = point, Series = series };
                }
            return result;
        }

        private Rectangle PlotArea
        {
            get
            {
                int right = Legends.Count > 0 ? LegendWidth : 15;
                return new Rectangle(70, 15, Math.Max(ClientSize.Width - 70 - right, 10), Math.Max(ClientSize.Height - 15 - 50, 10));
            }
        }

        private PointF ToPixel(DataPoint point)
        {
            Rectangle plot = PlotArea;
            Axis ax = ChartAreas[0].AxisX, ay = ChartAreas[0].AxisY;
            double x0 = ax.ScaleView.ViewMinimum, x1 = ax.ScaleView.ViewMaximum, y0 = ay.ScaleView.ViewMinimum, y1 = ay.ScaleView.ViewMaximum;
            double px = plot.Left + (point.XValue - x0) / (x1 - x0) * plot.Width;
            double py = plot.Bottom - (point.YValues[0] - y0) / (y1 - y0) * plot.Height;
            // Far-off points are clamped so GDI+ never gets coordinates it cannot draw.
            return new PointF((float)Math.Max(-1e6, Math.Min(1e6, px)), (float)Math.Max(-1e6, Math.Min(1e6, py)));
        }

        private double FromPixel(Axis axis, int pixel)
        {
            Rectangle plot = PlotArea;
            double v0 = axis.ScaleView.ViewMinimum, v1 = axis.ScaleView.ViewMaximum;
            return axis.IsX ? v0 + (pixel - plot.Left) * (v1 - v0) / plot.Width : v0 + (plot.Bottom - pixel) * (v1 - v0) / plot.Height;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // The stub always draws a border, gray when no color is set, and ignores
            // BorderlineDashStyle. The library draws no border while the dash style is NotSet.
            using (var border = new Pen(BorderlineColor.IsEmpty ? Color.Gray : BorderlineColor))
                g.DrawRectangle(border, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            if (ChartAreas.Count == 0)
                return;
            Rectangle plot = PlotArea;
            DrawAxes(g, plot);
            var clip = g.Clip;
            g.SetClip(plot);
            for (int i = 0; i < Series.Count; i++)
            {
                var series = Series[i];
                var pixels = series.Points.Select(ToPixel).ToArray();
                using (var pen = new Pen(Palette[i % Palette.Length], Math.Max(series.BorderWidth, 1)))
                using (var brush = new SolidBrush(Palette[i % Palette.Length]))
                {
                    if (series.ChartType == SeriesChartType.Point)
                        foreach (var p in pixels)
                            g.FillEllipse(brush, p.X - MarkerRadius, p.Y - MarkerRadius, 2 * MarkerRadius, 2 * MarkerRadius);
                    else if (pixels.Length > 1 && series.ChartType == SeriesChartType.Spline)
                        g.DrawCurve(pen, pixels);
                    else if (pixels.Length > 1)
                        g.DrawLines(pen, pixels);
                }
            }
            g.Clip = clip;
            if (_selectionStart.HasValue)
                using (var pen = new Pen(Color.Gray) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
                    g.DrawRectangle(pen, _selection);
            DrawLegend(g, plot);
            DrawCallouts(g);
        }

        private void DrawAxes(Graphics g, Rectangle plot)
        {
            ChartArea area = ChartAreas[0];
            g.DrawRectangle(Pens.Black, plot);
            using (var grid = new Pen(Color.Gainsboro))
                for (int i = 0; i <= 5; i++)
                {
                    // Labels fall at five equal steps of the view, unlike the library, which picks
                    // rounded intervals.
                    double xv = area.AxisX.ScaleView.ViewMinimum + i * (area.AxisX.ScaleView.ViewMaximum - area.AxisX.ScaleView.ViewMinimum) / 5;
                    double yv = area.AxisY.ScaleView.ViewMinimum + i * (area.AxisY.ScaleView.ViewMaximum - area.AxisY.ScaleView.ViewMinimum) / 5;
                    float x = plot.Left + i * plot.Width / 5f, y = plot.Bottom - i * plot.Height / 5f;
                    if (i > 0 && i < 5)
                    {
                        g.DrawLine(grid, x, plot.Top + 1, x, plot.Bottom - 1);
                        g.DrawLine(grid, plot.Left + 1, y, plot.Right - 1, y);
                    }
                    string xs = xv.ToString("G4", CultureInfo.InvariantCulture), ys = yv.ToString("G4", CultureInfo.InvariantCulture);
                    SizeF xsz = g.MeasureString(xs, Font), ysz = g.MeasureString(ys, Font);
                    g.DrawString(xs, Font, Brushes.Black, x - xsz.Width / 2, plot.Bottom + 3);
                    g.DrawString(ys, Font, Brushes.Black, plot.Left - ysz.Width - 3, y - ysz.Height / 2);
                }
            // Only the X axis title is drawn; the library also draws the Y axis title.
            SizeF tsz = g.MeasureString(area.AxisX.Title ?? string.Empty, Font);
            g.DrawString(area.AxisX.Title ?? string.Empty, Font, Brushes.Black, plot.Left + (plot.Width - tsz.Width) / 2, plot.Bottom + 22);
        }

        private void DrawLegend(Graphics g, Rectangle plot)
        {
            if (Legends.Count == 0)
                return;
            float y = plot.Top;
            for (int i = 0; i < Series.Count; i++)
            {
                if (!Series[i].IsVisibleInLegend)
                    continue;
                using (var brush = new SolidBrush(Palette[i % Palette.Length]))
                    g.FillRectangle(brush, plot.Right + 10, y + 3, 12, 8);
                g.DrawString(Series[i].Name, Font, Brushes.Black, new RectangleF(plot.Right + 26, y, LegendWidth - 30, 15));
                y += 16;
            }
        }

        private void DrawCallouts(Graphics g)
        {
            foreach (var callout in Annotations.Where(a => a.Visible && a.AnchorDataPoint != null && !string.IsNullOrEmpty(a.Text)))
            {
                PointF anchor = ToPixel(callout.AnchorDataPoint);
                SizeF size = g.MeasureString(callout.Text, Font);
                // The box sits up and right of the point, pulled back inside when it would leave the chart.
                float x = Math.Min(anchor.X + 12, ClientSize.Width - size.Width - 6), y = Math.Max(anchor.Y - size.Height - 12, 2);
                var box = new RectangleF(x, y, size.Width + 4, size.Height + 4);
                g.DrawLine(Pens.DimGray, anchor, new PointF(box.Left, box.Bottom));
                g.FillRectangle(Brushes.LightYellow, box);
                g.DrawRectangle(Pens.DimGray, box.X, box.Y, box.Width, box.Height);
                g.DrawString(callout.Text, Font, Brushes.Black, x + 2, y + 2);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // In this stub, zooming of both axes depends on CursorX alone. The library zooms Y
            // only when CursorY allows selection.
            if (e.Button == MouseButtons.Left && ChartAreas.Count > 0 && ChartAreas[0].CursorX.IsUserSelectionEnabled && PlotArea.Contains(e.Location))
            {
                _selectionStart = e.Location;
                _selection = Rectangle.Empty;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_selectionStart.HasValue)
            {
                Point s = _selectionStart.Value;
                _selection = Rectangle.FromLTRB(Math.Min(s.X, e.X), Math.Min(s.Y, e.Y), Math.Max(s.X, e.X), Math.Max(s.Y, e.Y));
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        /// <summary>A drag of a few pixels or more zooms; a shorter one is left to the click handlers.</summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_selectionStart.HasValue)
            {
                _selectionStart = null;
                Rectangle r = Rectangle.Intersect(_selection, PlotArea);
                if (r.Width > 4 && r.Height > 4)
                {
                    ChartArea area = ChartAreas[0];
                    double x0 = FromPixel(area.AxisX, r.Left), x1 = FromPixel(area.AxisX, r.Right);
                    double y0 = FromPixel(area.AxisY, r.Bottom), y1 = FromPixel(area.AxisY, r.Top);
                    area.AxisX.ScaleView.ZoomMinimum = x0; area.AxisX.ScaleView.ZoomMaximum = x1;
                    area.AxisY.ScaleView.ZoomMinimum = y0; area.AxisY.ScaleView.ZoomMaximum = y1;
                    if (SelectionRangeChanged != null)
                        SelectionRangeChanged(this, new CursorEventArgs());
                }
                Invalidate();
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Resetting the zoom on a double click belongs to this stub alone. The library has no such
        /// gesture and resets through the scroll bar's zoom-reset button or ScaleView.ZoomReset.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (ChartAreas.Count == 0)
                return;
            ChartAreas[0].AxisX.ResetZoom();
            ChartAreas[0].AxisY.ResetZoom();
            if (SelectionRangeChanged != null)
                SelectionRangeChanged(this, new CursorEventArgs());
        }
    }
}
