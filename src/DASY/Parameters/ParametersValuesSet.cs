/*
 * A named set of parameter values keyed by parameter UID string rather than by Parameter object,
 * so it stays valid across clones that keep their UID. CreateFromXml resolves the UIDs against a
 * parameter list, skips bad entries and reports them together as one warning. ToXml writes the
 * stored UIDs back out unchanged, and Clone copies the value map so the copy can be edited
 * separately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace DASY.Parameters
{
    /// <summary>
    /// класс набора значений параметров
    /// </summary>
    public class ParametersValuesSet : ICloneable
    {
        /// <summary>
        /// Maps UID to value and is exposed directly through Parameters.
        /// </summary>
        private Dictionary<string, double> parameters = new Dictionary<string, double>();
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="name">Имя</param>
        /// <param name="parameters">Значения параметров</param>
        public ParametersValuesSet(string name, Dictionary<Parameter, double> parameters)
        {
            Name = name;
            if (parameters != null)
                foreach (var item in parameters)
                {
                    // When two parameters share a UID, the first value is kept and later ones are
                    // ignored.
                    if (!this.parameters.ContainsKey(item.Key.UID))
                    {
                        this.parameters.Add(item.Key.UID, item.Value);                      
                    }
                }
        }

        /// <summary>
        /// Имя
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Значения параметров по их UID
        /// </summary>
        public Dictionary<string, double> Parameters
        {
            // Returns the live dictionary, so callers edit the set's contents directly.
            get 
            {
                return parameters;
            }
        }

        /// <summary>
        /// Создание объекта из XML.
        /// </summary>
        /// <param name="setElement">XML элемент, содержащий необходимые для создания данные.</param>
        /// <param name="parameters">Параметры, для которых будут установлены значения из набора.</param>
        public static ParametersValuesSet CreateFromXml(XElement setElement, IList<Parameter> parameters)
        {
            var sb = new StringBuilder();
            if (setElement == null)
            {
                // A null element yields null without any error report, unlike a missing name.
                return null;
            }

            string name = Xml.GetString(setElement.Attribute("name"), null);
            if (string.IsNullOrEmpty(name))
            {
                Global.Error("Create ParametersValuesSet from XML", "Parameters values set does not have a name.", true, true);
                return null;
            }
            var set = new ParametersValuesSet(name, null);
            foreach (var el in setElement.Elements("parameter"))
            {
                string uid;

                if (!Xml.TryGetString(el.Attribute("uid"), out uid))
                {
                    sb.AppendLine("Parameter in parameters values set does not have UID.");
                    continue;
                }
                
                // The comparison is case-insensitive; for example, a stored "ab12" matches a
                // parameter with UID "AB12".
                Parameter p = parameters.FirstOrDefault(par => par.UID.ToUpper().Equals(uid.ToUpper()));
                
                if (p == null)
                {
                    sb.AppendLine(string.Format("There is no parameter with UID: {0}", uid));
                    continue;
                }

                double value;
                if (!Xml.TryGetDouble(el.Attribute("value"), out value))
                {
                    sb.AppendLine(string.Format("Parameter with \"{0}\" in parameters values set does not have value.", p.Name));
                    continue;
                }
                // The key stored is the parameter's own UID casing, not the text from the XML. A
                // second entry that resolves to the same parameter makes Add throw
                // ArgumentException, which is not collected into the warning.
                set.parameters.Add(p.UID, value);
            }
            // Skipped entries are reported together as one warning, and the partially filled set
            // is still returned.
            if (sb.Length > 0)
            {
                string message = string.Format("Tehre were some errors in parameter set '{0}':\n\n{1}", name, sb);
                Global.Warning("Create ParametersValuesSet from XML", message, false, true);
            }
            return set;
        }

        public XElement ToXml()
        {
            var xml = new XElement("set", new XAttribute("name", Name));
            foreach (var kvp in parameters)
            {
                xml.Add(new XElement("parameter", new XAttribute("uid", kvp.Key), new XAttribute("value", kvp.Value)));
            }
            return xml;
        }

        #region ICloneable Members

        public object Clone()
        {
            var clone = (ParametersValuesSet)this.MemberwiseClone();
            // The dictionary is replaced with a copy so that edits to the clone's values do not
            // affect the original.
            clone.parameters = parameters.ToDictionary(p => p.Key, p => p.Value);
            return clone;
        }

        #endregion
    }
}
