using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DASY.Parameters;

namespace DASY.Optimization
{
    /// <summary>
    /// Класс, определяющий целевую функцию в параметрической оптимизации.
    /// </summary>
    public class OptimizationObjective
    {
        /// <summary>
        /// Read-only: an objective stays bound to one parameter for its whole life.
        /// </summary>
        private readonly Parameter parameter;
        /// <summary>
        /// Конструктор. Создает новый объект, определяющий целевую функцию в параметрической оптимизации.
        /// </summary>
        /// <param name="parameter">Параметр, на значение которого определяется целевая функция.</param>
        public OptimizationObjective(Parameter parameter)
        {
            this.parameter = parameter;
            // Defaults to 1. CreateFromXml overwrites it with whatever integer is stored, without
            // a range check.
            MinMax = 1;
        }

        /// <summary>
        /// Признак задачи оптимизации для целевой функции - максимум или минимум.
        /// </summary>
        public int MinMax { get; set; }

        /// <summary>
        /// Параметр, определяющий целевую функцию.
        /// </summary>
        public Parameter Parameter
        {
            get { return parameter; }
        }

        /// <summary>
        /// The minMax attribute is required here even though the constructor has a default. Returns
        /// null after reporting an error on a missing uid, a missing or non-integer minMax, or an
        /// unknown parameter UID.
        /// </summary>
        public static OptimizationObjective CreateFromXml(XElement xml, IEnumerable<Parameter> parameters)
        {
            string uid;
            if (!Xml.TryGetString(xml.Attribute("uid"), out uid))
            {
                Global.Error("Create optimization objective from XML", "Parameter has no UID.", true, true);
                return null;
            }

            int minMax;
            if (!Xml.TryGetInt(xml.Attribute("minMax"), out minMax))
            {
                Global.Error("Create optimization objective from XML", "Objective has no MinMax attribute.", true, true);
                return null;
            }

            Parameter parameter = parameters.FirstOrDefault(p => p.UID.Equals(uid));
            if (parameter == null)
            {
                Global.Error("Create optimization objective from XML", string.Format("Parameter with UID '{0}' not found.", uid), true, true);
                return null;
            }

            return new OptimizationObjective(parameter) { MinMax = minMax };
        }

        public XElement ToXml()
        {
            // The element and attribute names must match those read by CreateFromXml.
            return new XElement("optimizationObjective",
                                new XAttribute("uid", Parameter.UID),
                                new XAttribute("minMax", MinMax));
        }
    }
}
