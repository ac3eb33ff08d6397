/*
 * Holds, for every MassPropertyType value, a CadMassProperty saying whether that mass quantity is
 * wanted and which parameter name receives it, and saves or restores these settings as XML. The
 * constructor fills one disabled entry per enum value, with names from a static table built once
 * on first construction, so the indexer can look up any defined type without a missing key. Clone
 * deep-copies the entries while the name table stays shared. Only enabled entries are written,
 * keyed by the enum's integer value, and reading applies each stored entry onto the matching
 * existing one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using X = System.Xml.Linq;

namespace DASY.Blocks.CAD
{
    [Serializable]
    public class CadMassProperties : IEnumerable<KeyValuePair<CadMassProperties.MassPropertyType, CadMassProperty>>, ICloneable
    {
        /// <summary>
        /// Saved XML identifies each property by this enum's integer value (Mass is 0,
        /// CenterOfGravityX is 2), so inserting or reordering members changes which property a
        /// stored file refers to.
        /// </summary>
        public enum MassPropertyType
        {
            Mass,
            Volume,
            CenterOfGravityX,
            CenterOfGravityY,
            CenterOfGravityZ,
            InertiaXx,
            InertiaXy,
            InertiaXz,
            InertiaYy,
            InertiaYz,
            InertiaZz,
            InertiaCgXx,
            InertiaCgXy,
            InertiaCgXz,
            InertiaCgYy,
            InertiaCgYz,
            InertiaCgZz,
            Inertia1,
            Inertia2,
            Inertia3,
            Rotation1X,
            Rotation1Y,
            Rotation1Z,
            Rotation2X,
            Rotation2Y,
            Rotation2Z,
            Rotation3X,
            Rotation3Y,
            Rotation3Z,
        }

        #region Members

        /// <summary>
        /// Static and filled by the first constructor call only; every later instance reuses the
        /// same table.
        /// </summary>
        private static Dictionary<MassPropertyType, string> defaultParameterNames = null;
        private Dictionary<MassPropertyType, CadMassProperty> properties = new Dictionary<MassPropertyType, CadMassProperty>();

        #endregion

        #region Constructors

        public CadMassProperties()
        {
            if (defaultParameterNames == null)
            {
                defaultParameterNames = new Dictionary<MassPropertyType, string>();
                FillDefaultParametersNames();
            }

            IEnumerable<MassPropertyType> types = Enum.GetValues(typeof (MassPropertyType)).Cast<MassPropertyType>();
            foreach (MassPropertyType massPropertyType in types)
            {
                // A type with no table entry would be named by its enum member name instead.
                if (!defaultParameterNames.TryGetValue(massPropertyType, out string parameterName))
                    parameterName = Enum.GetName(typeof (MassPropertyType), massPropertyType);

                // Available keeps the CadMassProperty constructor default of true.
                properties.Add(massPropertyType, new CadMassProperty { Enabled = false, Parameter = parameterName });
            }
        }

        #endregion

        #region Interface Implementations

        public object Clone()
        {
            CadMassProperties result = (CadMassProperties) this.MemberwiseClone();

            // Each entry is cloned so enabling or renaming a property on the copy does not affect
            // the source; MemberwiseClone alone would share the dictionary.
            result.properties = properties.ToDictionary(p => p.Key,
                                                        p => (CadMassProperty) p.Value.Clone());
            return result;
        }

        #endregion

        private void FillDefaultParametersNames()
        {
            defaultParameterNames.Add(MassPropertyType.Mass, "mass");
            defaultParameterNames.Add(MassPropertyType.Volume, "volume");
            defaultParameterNames.Add(MassPropertyType.CenterOfGravityX, "cgx");
            defaultParameterNames.Add(MassPropertyType.CenterOfGravityY, "cgy");
            defaultParameterNames.Add(MassPropertyType.CenterOfGravityZ, "cgz");
            defaultParameterNames.Add(MassPropertyType.InertiaXx, "Ixx");
            defaultParameterNames.Add(MassPropertyType.InertiaXy, "Ixy");
            defaultParameterNames.Add(MassPropertyType.InertiaXz, "Ixz");
            defaultParameterNames.Add(MassPropertyType.InertiaYy, "Iyy");
            defaultParameterNames.Add(MassPropertyType.InertiaYz, "Iyz");
            defaultParameterNames.Add(MassPropertyType.InertiaZz, "Izz");
            defaultParameterNames.Add(MassPropertyType.InertiaCgXx, "cgIxx");
            defaultParameterNames.Add(MassPropertyType.InertiaCgXy, "cgIxy");
            defaultParameterNames.Add(MassPropertyType.InertiaCgXz, "cgIxz");
            defaultParameterNames.Add(MassPropertyType.InertiaCgYy, "cgIyy");
            defaultParameterNames.Add(MassPropertyType.InertiaCgYz, "cgIyz");
            defaultParameterNames.Add(MassPropertyType.InertiaCgZz, "cgIzz");
            defaultParameterNames.Add(MassPropertyType.Inertia1, "I1");
            defaultParameterNames.Add(MassPropertyType.Inertia2, "I2");
            defaultParameterNames.Add(MassPropertyType.Inertia3, "I3");
            defaultParameterNames.Add(MassPropertyType.Rotation1X, "R1x");
            defaultParameterNames.Add(MassPropertyType.Rotation1Y, "R1y");
            defaultParameterNames.Add(MassPropertyType.Rotation1Z, "R1z");
            defaultParameterNames.Add(MassPropertyType.Rotation2X, "R2x");
            defaultParameterNames.Add(MassPropertyType.Rotation2Y, "R2y");
            defaultParameterNames.Add(MassPropertyType.Rotation2Z, "R2z");
            defaultParameterNames.Add(MassPropertyType.Rotation3X, "R3x");
            defaultParameterNames.Add(MassPropertyType.Rotation3Y, "R3y");
            defaultParameterNames.Add(MassPropertyType.Rotation3Z, "R3z");
        }

        #region xml serialization

        public bool FromXml(X.XElement xml)
        {
            foreach (X.XElement xProperty in xml.Elements("property"))
            {
                // The attribute must parse as an integer naming a defined member; for example 2
                // maps to CenterOfGravityX, while 29 or non-numeric text fails the whole load.
                if (!xProperty.Attribute("property").TryGetInt(out var property) ||
                    !Enum.IsDefined(typeof(MassPropertyType), property))
                {
                    Global.Error("CAD mass properties from XML",
                                 "Cannot read CAD mass property.",
                                 true, true);
                    return false;
                }

                MassPropertyType massPropertyType = (MassPropertyType) Enum.ToObject(typeof(MassPropertyType), property);
                // The entry's own FromXml overwrites Enabled and Parameter. Entries with no stored
                // element keep the values they had, so a load does not reset earlier settings.
                // Reading stops at the first failure, and entries read before it stay updated.
                if (!properties[massPropertyType].FromXml(xProperty))
                {
                    Global.Error("CAD mass properties from XML",
                                 "Required CAD system was not found. Maybe plugin is missing?",
                                 true, true);
                    return false;
                }
            }
            return true;
        }

        public X.XElement ToXml()
        {
            var xResults = new X.XElement("cadMassProperties");
            // Disabled entries are not written, so their parameter names are not saved and read
            // back as constructor defaults in a fresh instance.
            foreach (KeyValuePair<MassPropertyType, CadMassProperty> kv in properties.Where(p => p.Value.Enabled))
            {
                var xProperty = kv.Value.ToXml();
                xProperty.Add(new X.XAttribute("property", (int) kv.Key));
                xResults.Add(xProperty);
            }
            return xResults;
        }

        #endregion

        #region Interface implementation

        public IEnumerator<KeyValuePair<MassPropertyType, CadMassProperty>> GetEnumerator()
        {
            return properties.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Every enum value has an entry from construction, so the getter finds any defined type;
        /// the setter replaces the entry object itself.
        /// </summary>
        public CadMassProperty this[MassPropertyType propertyType]
        {
            get { return properties[propertyType]; }
            set { properties[propertyType] = value; }
        }

        #endregion
    }
}
