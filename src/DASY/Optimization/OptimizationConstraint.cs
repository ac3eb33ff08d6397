using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DASY.Parameters;

namespace DASY.Optimization
{
    /// <summary>
    /// Класс, определяющий ограничения, накладываемые на параметры в процессе параметрической оптимизации.
    /// </summary>
    public class OptimizationConstraint
    {
        /// <summary>
        /// Divisors that scale a bound violation to the size of the bound. The floor of 1 avoids
        /// dividing by zero or by a tiny bound. With MaxValue 250, a value of 300 gives (300 - 250)
        /// / 250 = 0.2. With MaxValue 0.5, a value of 0.7 gives 0.2 / 1 = 0.2.
        /// </summary>
        private double maxScale;
        private double minScale;

        /// <summary>
        /// Конструктор. Создает объект, определяющий ограничения, накладываемые на параметры в процессе параметрической оптимизации.
        /// </summary>
        /// <param name="parameter">Параметр, для которого определяется ограничения в процессе оптимизации.</param>
        public OptimizationConstraint(Parameter parameter)
        {
            Parameter = parameter;

            // The scales are taken once, here. Later changes to Parameter.MaxValue or MinValue do
            // not update them.
            maxScale = Math.Max(Math.Abs(Parameter.MaxValue), 1);
            minScale = Math.Max(Math.Abs(Parameter.MinValue), 1);
        }

        /// <summary>
        /// Параметр, для которого определяются ограничения в процессе оптимизации.
        /// </summary>
        public Parameter Parameter { get; private set; }
        /// <summary>
        /// Признак требования ограничения значения параметра в процессе оптимизации на уровне максимально допустимого значения.
        /// </summary>
        public bool LimitMax { get; set; }
        /// <summary>
        /// Признак требования ограничения значения параметра в процессе оптимизации на уровне минимально допустимого значения.
        /// </summary>
        public bool LimitMin { get; set; }

        /// <summary>
        /// Returns null after reporting an error when uid, limitMin or limitMax is missing, or when
        /// no parameter has that UID. The UID match is case-sensitive and takes the first hit.
        /// </summary>
        public static OptimizationConstraint CreateFromXml(XElement xml, IEnumerable<Parameter> parameters)
        {
            string uid;
            if (!Xml.TryGetString(xml.Attribute("uid"), out uid))
            {
                Global.Error("Create optimization constraint from XML", "Parameter has no UID.", true, true);
                return null;
            }

            bool limitMin;
            if (!Xml.TryGetBool(xml.Attribute("limitMin"), out limitMin))
            {
                Global.Error("Create optimization constraint from XML", "Objective has no limitMin attribute.", true, true);
                return null;
            }

            bool limitMax;
            if (!Xml.TryGetBool(xml.Attribute("limitMax"), out limitMax))
            {
                Global.Error("Create optimization constraint from XML", "Objective has no limitMax attribute.", true, true);
                return null;
            }

            Parameter parameter = parameters.FirstOrDefault(p => p.UID.Equals(uid));
            if (parameter == null)
            {
                Global.Error("Create optimization constraint from XML", string.Format("Parameter with UID '{0}' not found.", uid), true, true);
                return null;
            }

            return new OptimizationConstraint(parameter) { LimitMin = limitMin, LimitMax = limitMax };
        }

        /// <summary>
        /// Returns 0 when the value is within bounds or the violated side is not flagged, and a
        /// positive scaled distance otherwise. The maximum is tested first, so it wins when
        /// MinValue exceeds MaxValue and both tests could hold.
        /// </summary>
        public double GetViolation(double value)
        {
            if (LimitMax && value > Parameter.MaxValue)
            {
                return (value - Parameter.MaxValue) / maxScale;
            }

            if (LimitMin && value < Parameter.MinValue)
            {
                return (Parameter.MinValue - value) / minScale;
            }

            return 0;
        }

        public XElement ToXml()
        {
            return new XElement("optimizationConstraint",
                                new XAttribute("uid", Parameter.UID),
                                new XAttribute("limitMin", LimitMin),
                                new XAttribute("limitMax", LimitMax));
        }
    }
}
