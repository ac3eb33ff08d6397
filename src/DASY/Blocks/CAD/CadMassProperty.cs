using System;
using System.Linq;
using X = System.Xml.Linq;


namespace DASY.Blocks.CAD
{
    /// <summary>
    /// Класс, представляющий одно из свойств с массы трёхмерной модели CAD-системы. 
    /// </summary>
    public class CadMassProperty : ICloneable
    {
        #region Constructors

        public CadMassProperty()
        {
            // A property starts out marked available; a CAD system may clear this through
            // SetAvailableMassProperties.
            Available = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Можно ли данное свойство с массы трёхмерной модели получить средствами данной CAD-системы. 
        /// </summary>
        public bool Available { get; set; }

        /// <summary>
        /// необходимо ли получить данное свойство с массы трёхмерной модели. 
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Параметр, в который должно произвестись запись данного свойства массы трёмерной модели. 
        /// </summary>
        public string Parameter { get; set; }

        #endregion

        #region Interface Implementations

        public object Clone()
        {
            // A shallow copy is enough because every field is a bool or a string.
            return MemberwiseClone();
        }

        #endregion

        #region xml serialization

        public bool FromXml(X.XElement xml)
        {
            bool value;
            // Both attributes are required, and the first one that is missing stops the load with
            // an error.
            if (!xml.Attribute("enabled").TryGetBool(out value))
            {
                Global.Error("CAD mass property from XML",
                             "Enabled attribute is missing for CAD mass property.",
                             true, true);
                return false;
            }
            // Enabled is set before Parameter is read, so a failure on Parameter leaves the object
            // partly updated.
            Enabled = value;

            string valueStr;
            if (!xml.Attribute("parameter").TryGetString(out valueStr))
            {
                Global.Error("CAD mass property from XML",
                             "Parameter attribute is missing for CAD mass property.",
                             true, true);
                return false;
            }
            Parameter = valueStr;
            return true;
        }

        public X.XElement ToXml()
        {
            return new X.XElement("property", 
                                          new X.XAttribute("enabled", Enabled),
                                          new X.XAttribute("parameter", Parameter ?? string.Empty));
        }

        #endregion xml serialization
    }
}
