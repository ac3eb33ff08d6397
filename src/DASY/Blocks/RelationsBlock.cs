/*
 * Block that carries a list of relation strings and is named by a static counter, as "Relations
 * 0", "Relations 1" and so on. Its relations are saved as relation elements inside a relations
 * element added after the base block data. The Relations property exposes the live list, so
 * callers edit it in place, while Clone and FromXml replace or refill that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DASY.Parameters;
using S = System.Xml.Linq;

namespace DASY.Blocks
{
    /// <summary>
    /// Данный класс представляет блок "Зависимости" 
    /// </summary>
    public class RelationsBlock : Block
    {
        #region Members

        private const string DefaultName = "Relations";
        /// <summary>
        /// Shared by all instances and incremented once per constructor call, so default names stay
        /// distinct within a run but restart at 0 each time the program starts.
        /// </summary>
        private static int relationsNum;
        private List<string> relations = new List<string>();

        #endregion

        #region Properties 

        /// <summary>
        /// Описание
        /// </summary>
        public override string BlockTypeName { get { return DefaultName; } }

        /// <summary>
        /// Список зависимостей, описанных в параметрах 
        /// </summary>
        public IList<string> Relations { get { return relations; } }

        #endregion

        #region Constructors

        public RelationsBlock()
            : base(string.Format("{0} {1}", DefaultName, relationsNum++), string.Empty)
        {
        }

        #endregion

        #region ICloneable implementation

        public override object Clone()
        {
            RelationsBlock result = (RelationsBlock)base.Clone();
            // Copies the list so relations added to the clone do not appear in the original.
            result.relations = relations.ToList();
            return result;
        }

        #endregion

        #region xml serialization

        public override bool FromXml(S.XElement blockElement, IList<Parameter> parameters)
        {
            if (!base.FromXml(blockElement, parameters))
                return false;

            // Cleared before reading so that loading into an existing block replaces its relations
            // instead of appending; a missing relations element leaves the list empty.
            relations.Clear();
            S.XElement xRelations = blockElement.Element("relations");
            if (xRelations != null)
                foreach (S.XElement xRelation in xRelations.Elements("relation"))
                {
                    string relation = xRelation.GetString(null);
                    if (relation == null)
                    {
                        Global.Error("Create RelationsBlock from XML",
                                     string.Format("Can not read relation for relations block:\n{0}", Name),
                                     true, true);
                        return false;
                    }
                    relations.Add(relation);
                }
            return true;
        }

        public override S.XElement ToXml()
        {
            S.XElement xBlock = base.ToXml();
            S.XElement xmlRelations = new S.XElement("relations");
            // The relations element is always written, even when the list is empty.
            relations.ForEach(r => xmlRelations.Add(new S.XElement("relation", r)));
            xBlock.Add(xmlRelations);
            return xBlock;
        }

        #endregion
    }
}
