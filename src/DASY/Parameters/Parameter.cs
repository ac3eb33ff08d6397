/*
 * Models one named quantity in the mathematical model: its UID, its owning Block, an optional
 * linked Constant, optional min/max limits and display flags. CreateFromXml and ToXml round-trip
 * every field except Block, and resolve the Constant through its UID against a supplied constant
 * list. Clone and CloneWithNewUid copy the members directly, so copies share the same Block and
 * Constant objects. The path helpers build a display path from the owning block's path plus the
 * parameter name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DASY.Blocks;

namespace DASY.Parameters
{
    /// <summary>
    /// Класс, представляющий параметр, участвующий в математической модели
    /// </summary>
    public class Parameter : ICloneable
    {
        public Parameter(string name)
        {
            // A fresh GUID string per instance; CreateFromXml overwrites it with the stored uid.
            UID = Guid.NewGuid().ToString();
            Name = name;
            Units = string.Empty;
            Description = string.Empty;
            ShowInBlock = true;
            IsKnown = false;
            HasLimits = false;
        }

        /// <summary>
        /// Блок, владеющий параметром.
        /// </summary>
        public Block Block { get; set; }
        /// <summary>
        /// Only the constant's UID is saved by ToXml, and the link is restored by lookup in
        /// CreateFromXml.
        /// </summary>
        public Constant Constant { get; set; }
        /// <summary>
        /// Описание
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Признак наличия ограничений на значения.
        /// </summary>
        public bool HasLimits { get; set; }
        /// <summary>
        /// Признак того, является ли параеметр изветным.
        /// </summary>
        public bool IsKnown { get; set; }
        /// <summary>
        /// Максимальное значение параметра. Значение истинно, если установлен признак наличия ограничений.
        /// </summary>
        public double MaxValue { get; set; }
        /// <summary>
        /// Минимальное значение параметра. Значение истинно, если установлен признак наличия ограничений.
        /// </summary>
        public double MinValue { get; set; }
        /// <summary>
        /// Название
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Признак того, отображать ли параметра в блоке.
        /// </summary>
        public bool ShowInBlock { get; set; }
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public string UID { get; internal set; }
        /// <summary>
        /// Единицы измерения.
        /// </summary>
        public string Units { get; set; }


        /// <summary>
        /// Block is never set here, so a parameter read from XML has a null Block and an empty
        /// block path until a Block is assigned.
        /// </summary>
        public static Parameter CreateFromXml(XElement parameterElement, IEnumerable<Constant> constants)
        {
            string name = Xml.GetString(parameterElement.Attribute("name"), null);
            // Only a missing name attribute is rejected; an empty name passes, unlike the UID,
            // which must be non-empty.
            if (name == null)
            {
                Global.Error("Create Parameter from XML", "Parameter name can not be empty.", true, true);
                return null;
            }
            string uid = Xml.GetString(parameterElement.Attribute("uid"), null);
            if (string.IsNullOrEmpty(uid))
            {
                Global.Error("Create Parameter from XML", "Parameter must have UID.", true, true);
                return null;
            }

            // ToXml writes an empty constant element when no constant is linked, and IsNullOrEmpty
            // treats that as "no constant". The constants list is then not consulted.
            string constantUID = Xml.GetString(parameterElement.Element("constant"), null);

            Constant linkedConstant = null;
            if (!string.IsNullOrEmpty(constantUID))
            {
                // A null constants list is acceptable as long as the parameter does not reference
                // a constant.
                if (constants == null)
                {
                    Global.Error("Create Parameter from XML", "List of constants is null.", true, true);
                    return null;
                }
                linkedConstant = constants.FirstOrDefault(c => c.UID.Equals(constantUID));
                if (linkedConstant == null)
                {
                    string message = string.Format("Can not restore Parameter after deserialization, can not find constant with UID: {0}.", constantUID);
                    Global.Error("Create Parameter from XML", message, true, true);
                    return null;

                }
            }
            // MinValue and MaxValue default to 0 when their elements are absent, even if hasLimits
            // is true.
            return new Parameter(name)
                                {
                                    UID = uid,
                                    Constant = linkedConstant,
                                    Units = Xml.GetString(parameterElement.Element("units"), string.Empty),
                                    Description = Xml.GetString(parameterElement.Element("description"), string.Empty),
                                    ShowInBlock = Xml.GetBool(parameterElement.Element("showInBlock"), true),
                                    IsKnown = Xml.GetBool(parameterElement.Element("isKnown"), false),
                                    HasLimits = Xml.GetBool(parameterElement.Element("hasLimits"), false),
                                    MinValue = Xml.GetDouble(parameterElement.Element("minValue"), 0),
                                    MaxValue = Xml.GetDouble(parameterElement.Element("maxValue"), 0),
                                };
        }

        #region ICloneable Members

        public object Clone()
        {
            // A shallow copy: the clone keeps the same UID and refers to the same Block and
            // Constant objects as the original.
            return MemberwiseClone();
        }

        #endregion

        /// <summary>
        /// Создает клон, являющийся этим параметром, но имеющий другой идентификационный номер
        /// </summary>
        /// <returns>Новый параметр. Идентичный в плане вычислений старому параметру</returns>
        public Parameter CloneWithNewUid()
        {
            Parameter p = (Parameter)Clone();
            // Only the UID changes. Block and Constant remain shared with the original, and
            // because Parameter is compared by reference, the clone is a separate dictionary key.
            p.UID = Guid.NewGuid().ToString();
            return p;
        }

        /// <summary>
        /// Получает путь в наследственности к блоку, к которому принадлежит этот параметр
        /// </summary>
        public string GetPathToBlock()
        {
            if (Block == null)
            {
                return string.Empty;
            }

            return Block.GetPathInModel();
        }

        /// <summary>
        /// Получает путь в наследственности вместе с именем параметра
        /// </summary>
        public string GetPathWithName()
        {
            string blockPath = GetPathToBlock();

            // GetPathToBlock is evaluated a second time inside the format call. For example, a
            // block path "A\\B" and Name "Q" give "A\\B\\Q", while a parameter without a block
            // gives just "Q".
            if (!string.IsNullOrEmpty(blockPath))
                return string.Format("{0}\\{1}", GetPathToBlock(), Name);
            return Name;
        }

        public override string ToString()
        {
            return Name ?? string.Empty;
        }

        public XElement ToXml()
        {
            // Name and UID are written as attributes and everything else as child elements, which
            // is the layout CreateFromXml reads back.
            return new XElement("parameter",
                                   new XAttribute("name", Name),
                                   new XAttribute("uid", UID),
                                   new XElement("constant", Constant != null ? Constant.UID : string.Empty),
                                   new XElement("units", Units),
                                   new XElement("description", Description),
                                   new XElement("showInBlock", ShowInBlock),
                                   new XElement("isKnown", IsKnown),
                                   new XElement("hasLimits", HasLimits),
                                   new XElement("minValue", MinValue),
                                   new XElement("maxValue", MaxValue));
        }
    }
}
