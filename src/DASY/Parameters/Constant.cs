/*
 * A named numeric value with units, a description and a string UID, which can be written to and
 * read from a constant element and copied with Clone. Parameter objects link to a Constant by
 * reference and save only its UID.
 */
using System;
using System.Xml.Linq;

namespace DASY.Parameters
{
    public class Constant : ICloneable
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public Constant()
        {
            // Each new instance gets a fresh GUID string. CreateFromXml replaces it with the
            // stored uid through the object initializer.
            UID = Guid.NewGuid().ToString();
        }
        public string Description { get; set; }
        public string Name { get; set; }
        public string UID { get; set; }
        public string Units { get; set; }
        public double Value { get; set; }

        public static Constant CreateFromXml(XElement xml)
        {
            string uid = Xml.GetString(xml.Attribute("uid"), null);
            if (string.IsNullOrEmpty(uid))
            {
                Global.Error("Create Constant from XML", "Constant must have UID.", true, true);
                return null;
            }
            string name = Xml.GetString(xml.Element("name"), null);
            if (string.IsNullOrEmpty(name))
            {
                Global.Error("Create Constant from XML", "Constant must have name.", true, true);
                return null;
            }

            double value;
            if (!Xml.TryGetDouble(xml.Element("value"), out value))
            {
                Global.Error("Create Constant from XML", "Constant must have value.", true, true);
                return null;
            }

            // Name and value are required, while units and description fall back to empty strings
            // when their elements are missing.
            return new Constant
                                   {
                                       UID = uid,
                                       Name = name,
                                       Value = value,
                                       Units = Xml.GetString(xml.Element("units"), string.Empty),
                                       Description = Xml.GetString(xml.Element("description"), string.Empty),
                                   };
        }

        #region ICloneable Members

        public object Clone()
        {
            // A shallow copy; because every member is a string or a double, the copy is fully
            // independent. It keeps the same UID, so a parameter that resolves constants by UID
            // cannot tell the copy from the original.
            return MemberwiseClone();
        }

        #endregion

        public XElement ToXml()
        {
            return new XElement("constant",
                                   new XAttribute("uid", UID),
                                   new XElement("name", Name),
                                   new XElement("value", Value),
                                   new XElement("units", Units),
                                   new XElement("description", Description)
                                   );
        }
    }
}
