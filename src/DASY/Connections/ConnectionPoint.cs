/*
 * Holds one corner of a connection line as mutable integer coordinates, plus flags for the
 * coordinates that Connection.Refresh must leave in place. It reads itself from and writes itself
 * to a point XML element, and converts to and from a System.Drawing.Point.
 */
using System;
using System.Drawing;
using System.Xml.Linq;

namespace DASY.Connections
{
    /// <summary>
    /// A corner of a connection line in model coordinates. FixedX and FixedY mark coordinates that
    /// the user placed by dragging; Connection.Refresh does not move them.
    /// </summary>
    public class ConnectionPoint : ICloneable
    {
        public ConnectionPoint(int x, int y)
        {
            X = x;
            Y = y;
        }

        public ConnectionPoint(Point point)
            : this(point.X, point.Y)
        {
        }

        public bool FixedX { get; set; }

        public bool FixedY { get; set; }

        public int X { get; set; }

        public int Y { get; set; }

        public static ConnectionPoint CreateFromXml(XElement pointElement)
        {
            int x, y;
            // Both x and y must parse, or the point is rejected with an error. A missing fixedX or
            // fixedY attribute means false.
            if (!pointElement.Attribute("x").TryGetInt(out x) || !pointElement.Attribute("y").TryGetInt(out y))
            {
                Global.Error("Create Connection from XML", "Connection point has wrong coordinates.", true, true);
                return null;
            }
            return new ConnectionPoint(x, y)
                {
                    FixedX = pointElement.Attribute("fixedX").GetBool(false),
                    FixedY = pointElement.Attribute("fixedY").GetBool(false)
                };
        }

        public object Clone()
        {
            // Every field is a value type, so the copy shares no state with the original.
            return MemberwiseClone();
        }

        public void Offset(int dx, int dy)
        {
            // Moves both coordinates even when FixedX or FixedY is set.
            X += dx;
            Y += dy;
        }

        public Point ToPoint()
        {
            return new Point(X, Y);
        }

        public XElement ToXml()
        {
            return new XElement("point", new XAttribute("x", X), new XAttribute("y", Y),
                                new XAttribute("fixedX", FixedX), new XAttribute("fixedY", FixedY));
        }
    }
}
