/*
 * Leaf expression that stands for one Parameter of a block: evaluation reads that parameter's
 * value from the supplied dictionary, and its text is the parameter's name. In XML it is stored by
 * name and UID. When it is loaded or moved to another block, the parameter is found again by UID
 * among that block's parameters. A global dummy parameter with a fixed UID is not in those lists
 * and is matched directly.
 */
using DASY.Blocks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DASY.Parameters;

namespace DASY.Expressions
{
    internal class ParameterExpression : Expression
    {
        private Parameter parameter;

        public ParameterExpression(Parameter parameter)
        {
            this.Parameter = parameter;
        }

        public Parameter Parameter
        {
            get { return this.parameter; }
            private set { this.parameter = value; }
        }

        /// <summary>
        /// Returns an empty string when no parameter is set, for example after the parameterless
        /// constructor.
        /// </summary>
        public override string Text => this.Parameter == null ? string.Empty : this.Parameter.Name;

        internal override string ExpressionType => "parameter";

        public ParameterExpression()
        {
        }

        /// <summary>
        /// Rebinds to the parameter with the same UID in the new block and returns false when none
        /// exists, which leaves the field null. The dummy parameter keeps its reference. The UID
        /// comparison here is case-sensitive.
        /// </summary>
        public override bool ChangeBlock(Block block)
        {
            if (!this.parameter.UID.Equals(Global.DummyParameter.UID))
            {
                this.parameter = block.Parameters.FirstOrDefault(p => p.UID.Equals(this.parameter.UID));
            }
            return this.parameter != null;
        }

        public override IEnumerable<Expression> GetAllExpressions()
        {
            return new ParameterExpression[] { this };
        }

        public override XElement ToXml()
        {
            XElement element = base.ToXml();
            element.Add(new XElement("parameter",
                new XAttribute("name", this.Parameter.Name),
                new XAttribute("uid", this.Parameter.UID)));
            return element;
        }

        internal override ExpressionResult Evaluate(Dictionary<Parameter, double> parameterValues)
        {
            // Result:
            double parameterValue;
            // When the parameter is missing, the error is reported through Global.Error.
            // TryGetValue leaves parameterValue at 0, so the result carries 0 and no error
            // message.
            if (!parameterValues.TryGetValue(this.Parameter, out parameterValue))
            {
                Global.Error("Parameter Expression", string.Format("Parameter '{0}' does not exist.", this.Parameter.Name), true, true);
            }

            return new ExpressionResult()
            {
                Value = parameterValue,
            };
        }

        protected override bool FromXml(XElement expressionElement, IList<Parameter> parameters, Block parentBlock)
        {
            if (!base.FromXml(expressionElement, parameters, parentBlock))
            {
                return false;
            }
            XElement parameterElement = expressionElement.Element("parameter");
            if (parameterElement == null)
            {
                Global.Error("Create ParameterExpression from XML", "ParameterExpression does not have Parameter.",
                    true, true);
                return false;
            }

            string name = Xml.GetString(parameterElement.Attribute("name"), string.Empty);
            // UID: used to find parameter
            string uid = Xml.GetString(parameterElement.Attribute("uid"), null);
            // Only the UID is required; the name is used just in error messages.
            if (uid == null)
            {
                Global.Error("Create ParameterExpression from XML",
                    string.Format("Parameter \"{0}\" in ParameterExpression does not have UID.", name),
                    true, true);
                return false;
            }
            // So we can find Dummy parameters. They're not in the list and have one static UID:
            if (!uid.Equals(Global.DummyParameter.UID))
            {
                // UIDs are compared without regard to case by upper-casing both sides, and the
                // first match in the list wins.
                Parameter parameter = parameters.FirstOrDefault(p => p.UID.ToUpper().Equals(uid.ToUpper()));
                if (parameter == null)
                {
                    // Full error message:
                    string message =
                        string.Format("Can not find following parameter used in ParameterExpression:\nName: {0}\nUID: {1}.",
                            name, uid);
                    Global.Error("Create ParameterExpression from XML", message, true, true);
                    return false;
                }
                this.Parameter = parameter;
            }
            else
            {
                this.Parameter = Global.DummyParameter;
            }

            return true;
        }
    }
}
