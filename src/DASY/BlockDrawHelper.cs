/*
 * Lays out and paints one block of a model diagram with GDI+. UpdateSize measures the block's
 * text, name and shown parameter names, builds the body rectangle relative to the block location,
 * writes the overall size back to the block, and then rebuilds the slot order and the port points
 * in model coordinates. DrawBlock runs that layout first and then paints the body, text, name,
 * port chevrons and parameter names, converting model points to window coordinates through the
 * model view. The hit tests and GetPortPosition read the port and order lists from the last
 * layout, so they expect UpdateSize or DrawBlock to have run since the shown parameters last
 * changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

using DASY.Blocks;
using DASY.UI.Controls;

namespace DASY
{
    /// <summary>
    /// Holds the layout state of one block; the block and view it serves are fixed at construction.
    /// </summary>
    internal class BlockDrawHelper
    {
        /// <summary>
        /// Port extent: port points are placed PortSize / 2 outside the body edge, and each drawn
        /// chevron spans PortSize / 2 pixels.
        /// </summary>
        public const int PortSize = 10;

        private const int BorderWidth = 1;
        private const int MinHeight = 40;
        private const int MinWidth = 40;
        private const int ParameterNameMargin = 5;
        /// <summary>
        /// Vertical spacing between neighbouring ports; it is also the extra width of
        /// RectangleWithPorts.
        /// </summary>
        private const int PortsDistance = 20;
        /// <summary>
        /// Horizontal room reserved on a side of the body that has any ports, so a port outside the
        /// body still falls inside the block's size.
        /// </summary>
        private const int PortsMinMargin = 10;
        private const int TextMargin = 5;

        public BlockDrawHelper(Block block, ModelView modelView)
        {
            this.block = block;
            this.modelView = modelView;
        }
        /// <summary>
        /// Body rectangle in model coordinates, as of the last UpdateSize.
        /// </summary>
        public Rectangle RectangleInModel { get { return rectangleInModel; } }
        /// <summary>
        /// RectangleInModel widened by 10 on the left and by PortsDistance in total, i.e. 10 on
        /// each side, so it also covers the ports; the height is unchanged.
        /// </summary>
        public Rectangle RectangleWithPorts { get { return rectangleWithPorts; } }

        /// <summary>
        /// Repaints the block from scratch; the layout is recomputed before painting, so the
        /// picture and the port points used by the hit tests match the current text and parameters.
        /// </summary>
        public void DrawBlock(Graphics graphics, bool selected)
        {
            UpdateSize(graphics);

            var blockLocationInWindow = modelView.ModelToWindowCoordinates(block.Location);

            // Painting order matters: the white clear covers whatever lies under the body, and the
            // fill and outline then sit on it. When selected, both are inset by BorderWidth on
            // every side to make room for the 2-pixel selection pen; otherwise width and height
            // shrink by BorderWidth so the 1-pixel outline stays inside the rectangle.
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            // Очистка области блока
            graphics.FillRectangle(ClearBrush,
                blockLocationInWindow.X + rectangle.X,
                blockLocationInWindow.Y + rectangle.Y,
                rectangle.Width,
                rectangle.Height);

            // Заливка блока в цвет
            graphics.FillRectangle((selected) ? BlockSelectedBrush : BlockBrush,
                blockLocationInWindow.X + rectangle.X + ((selected) ? BorderWidth : 0),
                blockLocationInWindow.Y + rectangle.Y + ((selected) ? BorderWidth : 0),
                rectangle.Width - ((selected) ? BorderWidth * 2 : BorderWidth),
                rectangle.Height - ((selected) ? BorderWidth * 2 : BorderWidth));

            // Обводка блока
            graphics.DrawRectangle((selected) ? BlockSelectedPen : BlockPen,
                blockLocationInWindow.X + rectangle.X + ((selected) ? BorderWidth : 0),
                blockLocationInWindow.Y + rectangle.Y + ((selected) ? BorderWidth : 0),
                rectangle.Width - ((selected) ? BorderWidth * 2 : BorderWidth),
                rectangle.Height - ((selected) ? BorderWidth * 2 : BorderWidth));

            // Текст блока
            var textPoint = new PointF(
                blockLocationInWindow.X + rectangle.X + leftParametersWidth + (rectangle.Width - leftParametersWidth - rightParametersWidth) / 2f,
                blockLocationInWindow.Y + rectangle.Y + rectangle.Height / 2f);
            // The text centre lies midway between the left and right name columns, not at the body
            // centre; with left width 40, right width 0 and body width 120 it sits at X + 40 +
            // (120 - 40) / 2 = X + 80.
            graphics.DrawString(block.Text, TextFont, TextBrush, textPoint, TextFormat);

            // Имя блока
            var namePoint = new PointF(
                blockLocationInWindow.X + rectangle.X + rectangle.Width / 2f,
                blockLocationInWindow.Y + rectangle.Y + rectangle.Height);
            // The name is centred on the body and hangs below its bottom edge (NameFormat aligns
            // its top), inside the extra height UpdateSize added for it.
            graphics.DrawString(block.Name, NameFont, NameBrush, namePoint, NameFormat);

            UpdatePortsPositions();

            // Левые порты
            Point portInWindow;
            if (leftPorts.Count > 0)
            {
                foreach (var portLocationInModel in leftPorts)
                {
                    portInWindow = modelView.ModelToWindowCoordinates(portLocationInModel);
                    // Left port chevron: its tip is PortSize / 2 pixels right of the port point,
                    // and its arms end one pixel right of it, PortSize / 2 - 1 above and below;
                    // with PortSize 10 the tip is at +5 and the arms at (+1, ±4).
                    graphics.DrawLine((selected) ? LeftPortSelectedPen : LeftPortPen,
                        portInWindow.X + PortSize / 2,
                        portInWindow.Y,
                        portInWindow.X + 1,
                        portInWindow.Y - PortSize / 2 + 1);
                    graphics.DrawLine((selected) ? LeftPortSelectedPen : LeftPortPen,
                        portInWindow.X + PortSize / 2,
                        portInWindow.Y,
                        portInWindow.X + 1,
                        portInWindow.Y + PortSize / 2 - 1);
                }
            }

            // Правые порты
            if (rightPorts.Count > 0)
            {
                foreach (var portLocationInModel in rightPorts)
                {
                    portInWindow = modelView.ModelToWindowCoordinates(portLocationInModel);
                    // The right port chevron mirrors the left one: its tip is PortSize / 2 pixels
                    // left of the port point, and its arms end one pixel left of it at ±(PortSize
                    // / 2 - 1).
                    graphics.DrawLine((selected) ? RightPortSelectedPen : RightPortPen,
                        portInWindow.X - 1,
                        portInWindow.Y - PortSize / 2 + 1,
                        portInWindow.X - PortSize / 2,
                        portInWindow.Y);
                    graphics.DrawLine((selected) ? RightPortSelectedPen : RightPortPen,
                        portInWindow.X - 1,
                        portInWindow.Y + PortSize / 2 - 1,
                        portInWindow.X - PortSize / 2,
                        portInWindow.Y);
                }
            }

            // Имена левых параметров
            for (int i = 0; i < block.LeftParametersToShow.Count; i++)
            {
                // Slot i uses the i-th port point, but the name shown there belongs to parameter
                // leftParametersOrder[i]; both lists must hold as many entries as
                // LeftParametersToShow.
                var portLocationInWindow = modelView.ModelToWindowCoordinates(leftPorts[i]);

                int index = leftParametersOrder[i];

                // The name starts PortSize / 2 + ParameterNameMargin right of the port point,
                // left-aligned and vertically centred on it, inside the column measured in
                // UpdateSize.
                graphics.DrawString(block.LeftParametersToShow[index].Name,
                    LeftParameterFont,
                    LeftParameterBrush,
                    portLocationInWindow.X + PortSize - (PortSize / 2) + ParameterNameMargin,
                    portLocationInWindow.Y,
                    LeftParameterFormat);
            }

            // Имена правых параметров
            for (int i = 0; i < block.RightParametersToShow.Count; i++)
            {
                var portLocationInWindow = modelView.ModelToWindowCoordinates(rightPorts[i]);

                int index = rightParametersOrder[i];

                // Right names end PortSize / 2 + ParameterNameMargin left of the port point and
                // are right-aligned, so they extend inward into the body.
                graphics.DrawString(block.RightParametersToShow[index].Name,
                    RightParameterFont,
                    RightParameterBrush,
                    portLocationInWindow.X - (PortSize / 2) - ParameterNameMargin,
                    portLocationInWindow.Y,
                    RightParameterFormat);
            }
        }
        /// <summary>
        /// Hit-tests the left ports against points in model coordinates, so location must be in
        /// model coordinates too; a hit is a distance of at most portSize / 2. For a port at (100,
        /// 50), the point (103, 54) and portSize 10, the distance is 5, which is a hit. Returns the
        /// LeftParametersToShow index of the parameter at the first slot hit, or -1.
        /// </summary>
        public int GetLeftParameterIndex(Point location, int portSize)
        {
            for (int i = 0; i < block.LeftParametersToShow.Count; i++)
            {
                var portLocation = leftPorts[i];

                // Длина от порта до указанной точки
                int dx = portLocation.X - location.X;
                int dy = portLocation.Y - location.Y;
                double distance = Math.Sqrt(dx * dx + dy * dy);

                if (distance <= portSize / 2.0)
                {
                    return leftParametersOrder[i];
                }
            }

            return -1;
        }
        /// <summary>
        /// Inverts the slot mapping: it finds the parameter's index in the shown list, then the
        /// slot that holds that index, and returns that slot's port in model coordinates. Left
        /// parameters are checked first, and a parameter in neither list throws.
        /// </summary>
        public Point GetPortPosition(Parameters.Parameter parameter)
        {
            int index = block.LeftParametersToShow.IndexOf(parameter);
            if (index != -1)
            {
                return leftPorts[leftParametersOrder.IndexOf(index)];
            }

            index = block.RightParametersToShow.IndexOf(parameter);
            if (index != -1)
            {
                return rightPorts[rightParametersOrder.IndexOf(index)];
            }

            throw new Exception("Can not find specified parameter in block!");
        }
        /// <summary>
        /// Same circle test as GetLeftParameterIndex, applied to the right ports and returning a
        /// RightParametersToShow index or -1.
        /// </summary>
        public int GetRightParameterIndex(Point location, int portSize)
        {
            for (int i = 0; i < block.RightParametersToShow.Count; i++)
            {
                var portLocation = rightPorts[i];

                // Длина от порта до указанной точки
                int dx = portLocation.X - location.X;
                int dy = portLocation.Y - location.Y;
                double distance = Math.Sqrt(dx * dx + dy * dy);

                if (distance <= portSize / 2.0)
                {
                    return rightParametersOrder[i];
                }
            }

            return -1;
        }
        /// <summary>
        /// Recomputes the whole layout. The rectangle ends up relative to block.Location with Y at
        /// 0, and block.Size, RectangleInModel, RectangleWithPorts, the order lists and the port
        /// points are all refreshed from it.
        /// </summary>
        public void UpdateSize(Graphics graphics)
        {
            // Main text size
            var textSize = new Size(0, 0);
            if (!string.IsNullOrEmpty(block.Text))
            {
                // The measured text gets 10 units of padding added to both width and height; an
                // empty text adds nothing, so the body falls back to the minimum size.
                textSize = modelView.MeasureString(block.Text, TextFont, 1.1f, graphics);
                textSize.Width += 10;
                textSize.Height += 10;
            }

            // Name size
            var nameSize = modelView.MeasureString(block.Name, NameFont, 1.1f, graphics);

            // Margins
            int leftMargin = (block.LeftParametersToShow.Any()) ? PortsMinMargin : 0;
            int rightMargin = (block.RightParametersToShow.Any()) ? PortsMinMargin : 0;

            // Left parameter names size
            leftParametersWidth = block.LeftParametersToShow
                .Select(p => modelView.MeasureString(p.Name, LeftParameterFont, 1.2f, graphics))
                .Select(s => s.Width)
                .Concat(new[] { 0 })
                .Max();

            // Right parameter names size
            rightParametersWidth = block.RightParametersToShow
                .Select(p => modelView.MeasureString(p.Name, RightParameterFont, 1.2f, graphics))
                .Select(s => s.Width)
                .Concat(new[] { 0 })
                .Max();

            // Max over an empty sequence throws, hence the 0 appended in the queries above; the
            // margin is added only when a side has names, so a side without parameters takes no
            // width.
            leftParametersWidth += (leftParametersWidth > 0) ? ParameterNameMargin : 0;
            rightParametersWidth += (rightParametersWidth > 0) ? ParameterNameMargin : 0;

            // Ports height
            int leftPortsHeight = 0;
            if (block.LeftParametersToShow.Count > 0)
            {
                // n ports need (n - 1) * PortsDistance between the outer ones, plus PortsDistance
                // of room and a border; 3 ports give 40 + 20 + 1 = 61.
                leftPortsHeight = (block.LeftParametersToShow.Count - 1) * PortsDistance +
                    PortsDistance + BorderWidth;
            }

            int rightPortsHeight = 0;
            if (block.RightParametersToShow.Count > 0)
            {
                rightPortsHeight = (block.RightParametersToShow.Count - 1) * PortsDistance +
                    PortsDistance + BorderWidth;
            }

            int portsHeight = Math.Max(leftPortsHeight, rightPortsHeight);

            // Size and location
            rectangle = new Rectangle();
            rectangle.X = leftMargin;
            // Width fits the text, both name columns and two borders, never less than MinWidth;
            // height fits the text or the taller port column, never less than MinHeight.
            rectangle.Width = Math.Max(MinWidth, textSize.Width + leftParametersWidth + rightParametersWidth + BorderWidth * 2);
            rectangle.Height = Math.Max(MinHeight, Math.Max(textSize.Height, portsHeight));

            // When the name is wider than the body plus its left margin, the body shifts right to
            // stay centred under the name: name width 120, body width 60 and left margin 10 give
            // 60 > 40, so X moves from 10 to 30.
            if (nameSize.Width / 2 > rectangle.Width / 2 + leftMargin)
            {
                rectangle.X += nameSize.Width / 2 - (rectangle.Width / 2 + leftMargin);
            }

            Size blockSize = new Size();
            // Each side of the body centre takes the larger of half the name and half the body
            // plus that side's margin; continuing the example with a right margin of 10, the width
            // is 60 + 60 = 120. The height adds the name below the body.
            blockSize.Width = Math.Max(nameSize.Width / 2, rectangle.Width / 2 + leftMargin) +
                 Math.Max(nameSize.Width / 2, rectangle.Width / 2 + rightMargin);
            blockSize.Height = rectangle.Height + nameSize.Height;
            block.Size = blockSize;

            rectangleInModel = new Rectangle(
                new Point(block.Location.X + rectangle.X, block.Location.Y + rectangle.Y),
                rectangle.Size);

            rectangleWithPorts = new Rectangle(rectangleInModel.X - 10, rectangleInModel.Y,
                rectangleInModel.Width + PortsDistance, rectangleInModel.Height);

            // Both refreshes must follow the rectangle update, because the port points are derived
            // from rectangle.
            UpdateParametersOrder();
            UpdatePortsPositions();
        }

        /// <summary>
        /// Rebuilds the slot-to-parameter maps for both sides, using the block's own ordering
        /// delegate when it has one and the global default otherwise; the result is taken as is,
        /// with one entry per slot.
        /// </summary>
        private void UpdateParametersOrder()
        {
            leftParametersOrder.Clear();
            rightParametersOrder.Clear();

            if (block.CustomGetParametersOrder != null)
            {
                leftParametersOrder.AddRange(block.CustomGetParametersOrder(block.LeftParametersToShow));
                rightParametersOrder.AddRange(block.CustomGetParametersOrder(block.RightParametersToShow));
            }
            else
            {
                leftParametersOrder.AddRange(Global.DefaultGetParametersOrder(block.LeftParametersToShow));
                rightParametersOrder.AddRange(Global.DefaultGetParametersOrder(block.RightParametersToShow));
            }
        }
        /// <summary>
        /// Places ports in model coordinates: left ports PortSize / 2 plus a border left of the
        /// body, right ports PortSize / 2 right of it. A single port sits at mid-height; several
        /// are spaced PortsDistance apart and centred as a group, so height 61 with 3 ports starts
        /// at (61 - 40) / 2 = 10, giving offsets 10, 30 and 50.
        /// </summary>
        private void UpdatePortsPositions()
        {
            leftPorts.Clear();

            // Левые порты
            var xLeftPort = block.Location.X + rectangle.X - PortSize / 2 - BorderWidth;
            if (block.LeftParametersToShow.Count == 1)
            {
                leftPorts.Add(new Point(xLeftPort, block.Location.Y + rectangle.Y + rectangle.Height / 2));
            }
            else if (block.LeftParametersToShow.Count > 1)
            {
                var yLeftPort = block.Location.Y + rectangle.Y +
                    (rectangle.Height - (block.LeftParametersToShow.Count - 1) * PortsDistance) / 2;
                for (int i = 0; i < block.LeftParametersToShow.Count; i++)
                {
                    leftPorts.Add(new Point(xLeftPort, yLeftPort + i * PortsDistance));
                }
            }

            // Правые порты
            rightPorts.Clear();
            var xRightPort = block.Location.X + rectangle.X + rectangle.Width + PortSize / 2;
            if (block.RightParametersToShow.Count == 1)
            {
                rightPorts.Add(new Point(xRightPort, block.Location.Y + rectangle.Y + rectangle.Height / 2));
            }
            else if (block.RightParametersToShow.Count > 1)
            {
                var yRightPort = block.Location.Y + rectangle.Y +
                    (rectangle.Height - (block.RightParametersToShow.Count - 1) * PortsDistance) / 2;
                for (int i = 0; i < block.RightParametersToShow.Count; i++)
                {
                    rightPorts.Add(new Point(xRightPort, yRightPort + i * PortsDistance));
                }
            }
        }

        private static readonly Brush BlockBrush = new SolidBrush(Color.White);
        private static readonly Pen BlockPen = new Pen(Color.Black, 1);
        /// <summary>
        /// The selection fill is the selection blue at alpha 50, so the white below shows through
        /// lightly; the selection pen is the same blue, opaque and 2 pixels wide.
        /// </summary>
        private static readonly Brush BlockSelectedBrush = new SolidBrush(Color.FromArgb(50, 51, 153, 255));
        private static readonly Pen BlockSelectedPen = new Pen(Color.FromArgb(255, 51, 153, 255), 2);
        private static readonly Brush ClearBrush = new SolidBrush(Color.White);
        private static readonly Brush LeftParameterBrush = new SolidBrush(Color.Black);
        /// <summary>
        /// These drawing resources are static and shared by all instances.
        /// </summary>
        private static readonly Font LeftParameterFont = new Font("Arial", 7);
        private static readonly StringFormat LeftParameterFormat = new StringFormat()
        {
            Alignment = StringAlignment.Near,
            LineAlignment = StringAlignment.Center,
        };
        private static readonly Pen LeftPortPen = new Pen(Color.Black, 1);
        private static readonly Pen LeftPortSelectedPen = new Pen(Color.FromArgb(255, 51, 153, 255), 1);
        private static readonly Brush NameBrush = new SolidBrush(Color.Black);
        private static readonly Font NameFont = new Font("Arial", 8);
        private static readonly StringFormat NameFormat = new StringFormat()
        {
            Alignment = StringAlignment.Center,
            LineAlignment = StringAlignment.Near,
        };
        private static readonly Brush RightParameterBrush = new SolidBrush(Color.Black);
        private static readonly Font RightParameterFont = new Font("Arial", 7);
        private static readonly StringFormat RightParameterFormat = new StringFormat()
        {
            Alignment = StringAlignment.Far,
            LineAlignment = StringAlignment.Center,
        };
        private static readonly Pen RightPortPen = new Pen(Color.Black, 1);
        private static readonly Pen RightPortSelectedPen = new Pen(Color.FromArgb(255, 51, 153, 255), 1);
        private static readonly Brush TextBrush = new SolidBrush(Color.Black);
        private static readonly Font TextFont = new Font("Arial", 8);
        private static readonly StringFormat TextFormat = new StringFormat()
        {
            Alignment = StringAlignment.Center,
            LineAlignment = StringAlignment.Center,
        };

        private readonly Block block;
        private readonly ModelView modelView;
        /// <summary>
        /// Slot-to-parameter map: entry i is the index in LeftParametersToShow of the parameter
        /// drawn at port slot i; rightParametersOrder does the same for the right side.
        /// </summary>
        private readonly List<int> leftParametersOrder = new List<int>();
        /// <summary>
        /// Port points in model coordinates, one per shown parameter, in slot order.
        /// </summary>
        private readonly List<Point> leftPorts = new List<Point>();
        private readonly List<int> rightParametersOrder = new List<int>();
        private readonly List<Point> rightPorts = new List<Point>();

        /// <summary>
        /// Width of the widest parameter name on the side plus ParameterNameMargin, or 0 when the
        /// side has none.
        /// </summary>
        private int leftParametersWidth;
        /// <summary>
        /// Body rectangle relative to block.Location; RectangleInModel is this rectangle offset by
        /// the location.
        /// </summary>
        private Rectangle rectangle;
        private Rectangle rectangleInModel;
        private Rectangle rectangleWithPorts;
        private int rightParametersWidth;
    }
}
