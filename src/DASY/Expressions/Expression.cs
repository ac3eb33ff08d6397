/*
 * Abstract base for expression nodes that round-trip through XML. CreateFromXml maps the "type"
 * attribute to a class through ExpressionHelper, instantiates it and lets the virtual FromXml fill
 * it. ToXml writes the type and the original text back. GetParameters walks the nodes that
 * subclasses return from GetAllExpressions.
 */
using System.Collections.Generic;
using System.Linq;

using System.Xml.Linq;

using DASY.Blocks;
using DASY.Parameters;

namespace DASY.Expressions
{
	[System.Serializable()]
	public abstract class Expression : System.ICloneable, IDependsOnBlock
	{
		public string OriginalExpression { get; set; }

		public static Expression CreateFromXml(XElement expressionElement, IList<Parameter> parameters, Block block)
		{
			string expressionType = Xml.GetString(expressionElement.Attribute("type"), null);
			if (string.IsNullOrEmpty(expressionType))
			{
                Global.Error("Create Expression from XML", "Expression must have a type.", true, true);
				return null;
			}

			var type = ExpressionHelper.GetExpressionType(expressionType);
			if (type == null)
			{
                Global.Error("Create Expression from XML", string.Format("Unknown expression type: {0}", expressionType), true, true);
				return null;
			}

			// The resolved type needs a public parameterless constructor. State is loaded
			// afterwards in FromXml, not in the constructor.
			Expression result = (Expression)System.Activator.CreateInstance(type);

			// A subclass rejects a bad element by returning false, and the partly built instance
			// is dropped as null.
			if (!result.FromXml(expressionElement, parameters, block))
			{
				return null;
			}

			return result;
		}

		public abstract string Text { get; }

		internal abstract string ExpressionType { get; }

		public abstract IEnumerable<Expression> GetAllExpressions();

		public virtual bool ChangeBlock(Block block)
		{
			return true;
		}

		public virtual object Clone()
		{
			// MemberwiseClone is shallow: child expressions and parameters are shared with the
			// copy unless a subclass overrides Clone.
			return MemberwiseClone();
		}

		internal abstract ExpressionResult Evaluate(Dictionary<Parameter, double> parameterValues);

		public IEnumerable<Parameter> GetParameters()
		{
			// Distinct lists a parameter that occurs several times in the tree only once.
			return GetAllExpressions().Where(e => e is ParameterExpression).Cast<ParameterExpression>().Select(e => e.Parameter).Distinct();
		}

		public virtual string Simplify(Dictionary<Parameter, double> parameterValues, out Expression simplifiedExpression)
		{
			// By default there is no simplification: the result is a plain clone, and the returned
			// string is null.
			simplifiedExpression = (Expression)Clone();
			return null;
		}

		public override string ToString()
		{
			return Text;
		}

		public virtual XElement ToXml()
		{
			var result = new XElement("expression",
				new XAttribute("type", ExpressionType),
				new XElement("originalExpression", OriginalExpression));

			return result;
		}

		internal virtual void DoSubstitution(ParameterExpression parameterExpression, Expression expression)
		{
		}

		internal void Substitute(Expression parameterExpression, Expression expression)
		{
			// Anything but a ParameterExpression is rejected before the virtual DoSubstitution,
			// which does nothing unless overridden.
			if (!(parameterExpression is ParameterExpression))
			{
				throw new System.ArgumentException("Wrong type of expression, must be ParameterExpression", "parameterExpression");
			}
			DoSubstitution((ParameterExpression)parameterExpression, expression);
		}

		protected virtual bool FromXml(XElement expressionElement, IList<Parameter> parameters, Block parentBlock)
		{
			OriginalExpression = Xml.GetString(expressionElement.Element("originalExpression"), string.Empty);
			return true;
		}
	}
}
