/*
 * Represents a constant leaf of an expression tree holding a double, which can only be set at
 * construction or when loading from XML. It evaluates to that value without reading the parameter
 * values, and writes and reads the value in a value element next to what the base class stores.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using DASY.Blocks;
using DASY.Parameters;

namespace DASY.Expressions
{
    class NumberExpression : Expression
    {
        public NumberExpression(double value)
        {
            Value = value;
        }

        public NumberExpression() { }

        public override string Text
        {
            get
            {
                // The invariant culture keeps the decimal point fixed, so 2.5 prints as 2.5
                // whatever the locale settings are.
                return Value.ToString(CultureInfo.InvariantCulture);
            }
        }

        public double Value { get; private set; }

        internal override string ExpressionType
        {
            get
            {
                return "number";
            }
        }

        public override IEnumerable<Expression> GetAllExpressions()
        {
            // As a leaf, the list holds only this node.
            return new[] { this };
        }

        public override XElement ToXml()
        {
            XElement numberExpressionElement = base.ToXml();
            numberExpressionElement.Add(new XElement("value", Value));
            return numberExpressionElement;
        }

        /// <summary>
        /// The parameter values are ignored, and no error message is ever set.
        /// </summary>
        internal override ExpressionResult Evaluate(Dictionary<Parameter, double> parameterValues)
        {
            return new ExpressionResult
            {
                Value = Value
            };
        }

        protected override bool FromXml(XElement expressionElement, IList<Parameter> parameters, Block parentBlock)
        {
            if (!base.FromXml(expressionElement, parameters, parentBlock))
            {
                return false;
            }
            // 0 is passed as the fallback for the value element.
            Value = Xml.GetDouble(expressionElement.Element("value"), 0);
            return true;
        }
    }
}
