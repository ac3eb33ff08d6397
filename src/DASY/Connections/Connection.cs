using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DASY.Blocks;
using DASY.Parameters;

namespace DASY.Connections
{
    /// <summary>
    /// A line between two block parameters that makes them equal. It begins at one parameter and
    /// ends at another; either end may be loose. Its points form a line of horizontal and
    /// vertical segments from the begin port to the end port.
    /// </summary>
    public class Connection : ICloneable
    {
        private List<ConnectionPoint> points = new List<ConnectionPoint>();

        public Block BeginBlock { get; private set; }

        public Parameter BeginParameter { get; private set; }

        public bool Connected
        {
            get { return BeginBlock != null && BeginParameter != null && EndBlock != null && EndParameter != null; }
        }

        public Block EndBlock { get; private set; }

        public Parameter EndParameter { get; private set; }

        public IList<ConnectionPoint> Points
        {
            get { return points; }
        }

        /// <summary>
        /// Reads a connection saved by ToXml. The ends are looked up by UID among the model's
        /// blocks and their parameters; an end that cannot be found fails the load.
        /// </summary>
        public static Connection CreateFromXml(XElement connectionElement, IList<Block> blocks, IList<Parameter> parameters)
        {
            var connection = new Connection();
            foreach (bool begin in new[] { true, false })
            {
                XElement endElement = connectionElement.Element(begin ? "begin" : "end");
                if (endElement == null)
                    continue;

                string blockUid = endElement.Attribute("block").GetString(string.Empty);
                string parameterUid = endElement.Attribute("parameter").GetString(string.Empty);
                Block block = blocks.FirstOrDefault(b => string.Equals(b.UID, blockUid, StringComparison.OrdinalIgnoreCase));
                Parameter parameter = block == null ? null
                    : block.Parameters.FirstOrDefault(p => string.Equals(p.UID, parameterUid, StringComparison.OrdinalIgnoreCase));
                if (parameter == null)
                {
                    Global.Error("Create Connection from XML",
                                 string.Format("Can not find connected parameter:\nBlock UID: {0}\nParameter UID: {1}.", blockUid, parameterUid), true, true);
                    return null;
                }

                if (begin)
                    connection.SetBegin(parameter, block);
                else
                    connection.SetEnd(parameter, block);
            }

            XElement pointsElement = connectionElement.Element("points");
            if (pointsElement != null)
            {
                foreach (XElement pointElement in pointsElement.Elements("point"))
                {
                    ConnectionPoint point = ConnectionPoint.CreateFromXml(pointElement);
                    if (point == null)
                        return null;
                    connection.points.Add(point);
                }
            }

            if (connection.points.Count < 2)
            {
                Global.Error("Create Connection from XML", "Connection must have at least two points.", true, true);
                return null;
            }

            return connection;
        }

        /// <summary>
        /// Copies the points; the ends still refer to the same blocks and parameters until
        /// RestoreBlocksAndParameters points them at the copies.
        /// </summary>
        public object Clone()
        {
            var connection = (Connection) MemberwiseClone();
            connection.points = points.Select(p => (ConnectionPoint) p.Clone()).ToList();
            return connection;
        }

        /// <summary>
        /// Removes points that add nothing: repeated points and points in the middle of a straight
        /// run. The two end points always stay.
        /// </summary>
        public void Merge()
        {
            int i = 1;
            while (i < points.Count - 1 && points.Count > 2)
            {
                ConnectionPoint previous = points[i - 1];
                ConnectionPoint point = points[i];
                ConnectionPoint next = points[i + 1];
                bool same = point.X == previous.X && point.Y == previous.Y || point.X == next.X && point.Y == next.Y;
                bool straight = previous.X == point.X && point.X == next.X || previous.Y == point.Y && point.Y == next.Y;
                if (same || straight)
                {
                    points.RemoveAt(i);
                    if (i > 1)
                        i--;
                }
                else
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// Makes every segment horizontal or vertical again after a point moved. A slanted segment
        /// is straightened by moving a neighbouring corner along the segment before or after it;
        /// where that corner is fixed or there is none, two corners are added half way across.
        /// </summary>
        public void Refresh()
        {
            for (int i = 0; i < points.Count - 1; i++)
            {
                ConnectionPoint p = points[i];
                ConnectionPoint q = points[i + 1];
                if (IsStraight(p, q))
                    continue;

                if (i + 2 < points.Count && AlignCorner(q, points[i + 2], p))
                    continue;
                if (i > 0 && AlignCorner(p, points[i - 1], q))
                    continue;

                int middle = (p.X + q.X) / 2;
                points.Insert(i + 1, new ConnectionPoint(middle, p.Y));
                points.Insert(i + 2, new ConnectionPoint(middle, q.Y));
                i += 2;
            }
        }

        /// <summary>
        /// Points both ends at the blocks of another copy of the model, found by UID.
        /// </summary>
        public bool RestoreBlocksAndParameters(IList<Block> blocks)
        {
            Block beginBlock, endBlock;
            Parameter beginParameter, endParameter;
            if (!FindEnd(blocks, BeginBlock, BeginParameter, out beginBlock, out beginParameter) ||
                !FindEnd(blocks, EndBlock, EndParameter, out endBlock, out endParameter))
                return false;

            BeginBlock = null;
            EndBlock = null;
            SetBegin(beginParameter, beginBlock);
            SetEnd(endParameter, endBlock);
            return true;
        }

        public void SetBegin(Parameter parameter, Block block)
        {
            Block oldBlock = BeginBlock;
            BeginParameter = parameter;
            BeginBlock = block;
            Notify(oldBlock, block);
        }

        public void SetEnd(Parameter parameter, Block block)
        {
            Block oldBlock = EndBlock;
            EndParameter = parameter;
            EndBlock = block;
            Notify(oldBlock, block);
        }

        public XElement ToXml()
        {
            var connectionElement = new XElement("connection");
            if (BeginBlock != null && BeginParameter != null)
                connectionElement.Add(new XElement("begin", new XAttribute("block", BeginBlock.UID), new XAttribute("parameter", BeginParameter.UID)));
            if (EndBlock != null && EndParameter != null)
                connectionElement.Add(new XElement("end", new XAttribute("block", EndBlock.UID), new XAttribute("parameter", EndParameter.UID)));
            connectionElement.Add(new XElement("points", points.Select(p => p.ToXml())));
            return connectionElement;
        }

        /// <summary>
        /// Moves corner so that the segment from other to it is straight, keeping the segment from
        /// corner to neighbour straight. False when the fixed coordinate forbids it.
        /// </summary>
        private static bool AlignCorner(ConnectionPoint corner, ConnectionPoint neighbour, ConnectionPoint other)
        {
            if (corner.X == neighbour.X && !corner.FixedY)
            {
                corner.Y = other.Y;
                return true;
            }
            if (corner.Y == neighbour.Y && !corner.FixedX)
            {
                corner.X = other.X;
                return true;
            }
            return false;
        }

        private static bool FindEnd(IList<Block> blocks, Block block, Parameter parameter, out Block newBlock, out Parameter newParameter)
        {
            newBlock = null;
            newParameter = null;
            if (block == null || parameter == null)
                return true;

            newBlock = blocks.FirstOrDefault(b => b.UID == block.UID);
            if (newBlock != null)
                newParameter = newBlock.Parameters.FirstOrDefault(p => p.UID == parameter.UID);
            return newParameter != null;
        }

        private static bool IsStraight(ConnectionPoint p, ConnectionPoint q)
        {
            return p.X == q.X || p.Y == q.Y;
        }

        private void Notify(Block oldBlock, Block newBlock)
        {
            if (oldBlock != null && oldBlock != newBlock)
                oldBlock.OnDisconnect(this);
            if (newBlock != null)
                newBlock.OnConnect(this);
        }
    }
}
