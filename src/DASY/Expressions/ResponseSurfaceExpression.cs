/*
 * An expression node that evaluates its input expressions, passes their values by position to a
 * ResponseSurface's variables and yields the value of one output parameter. Simplify works on a
 * clone, simplifies each input, and collapses the node into a constant NumberExpression when every
 * input has become a number.
 */
using System.Collections.Generic;
using System.Linq;
using DASY.Blocks;
using DASY.Parameters;

namespace DASY.Expressions
{
    internal class ResponseSurfaceExpression : Expression
    {
        public Parameter OutputParameter { get; set; }
        public IList<Expression> InputExpressions { get; set; }
        public ResponseSurface ResponseSurface { get; set; }

        public override string Text
        {
            get
            {
                // Joins the input texts with ", "; with no inputs this gives "ResponseSurface()".
                return string.Format("ResponseSurface({0})", InputExpressions.Any() ? InputExpressions.Select(e => e.Text).Aggregate((w, n) => w + ", " + n) : string.Empty);
            }
        }

        internal override string ExpressionType
        {
            get
            {
                return "response_surface";
            }
        }

        public override IEnumerable<Expression> GetAllExpressions()
        {
            // Pre-order walk: this node first, then each input's subtree in order.
            var result = new List<Expression> { this };
            foreach (var exp in InputExpressions)
            {
                result.AddRange(exp.GetAllExpressions());
            }
            return result;
        }

        internal override ExpressionResult Evaluate(Dictionary<Parameter, double> parameterValues)
        {
            var result = new ExpressionResult();
            var arguments = new double[InputExpressions.Count];
            // Inputs are evaluated in order, and the first error is returned with no value set.
            for (var i = 0; i < InputExpressions.Count; i++)
            {
                var argExpr = InputExpressions[i];
                var res = argExpr.Evaluate(parameterValues);
                if (res.Error)
                {
                    result.ErrorMessage = res.ErrorMessage;
                    return result;
                }

                arguments[i] = res.Value;
            }

            Dictionary<Parameter, double> newParameterValues;
            // The i-th variable of the surface gets arguments[i], so there must be at least as
            // many inputs as variables; extra inputs are ignored.
            var error = ResponseSurface.GetValues(ResponseSurface.Variables.Select((p, i) => new { p, i }).ToDictionary(p => p.p, p => arguments[p.i]), out newParameterValues);
            if (error != null)
            {
                result.ErrorMessage = error;
                return result;
            }
            // OutputParameter must be among the values GetValues returns, or the dictionary lookup
            // throws.
            result.Value = newParameterValues[OutputParameter];
            return result;
        }

        /// <summary>
        /// Returns null on success with simplifiedExpression set, or an error message that names
        /// the input which could not be simplified.
        /// </summary>
        public override string Simplify(Dictionary<Parameter, double> parameterValues, out Expression simplifiedExpression)
        {
            var newSelf = (ResponseSurfaceExpression)Clone();
            simplifiedExpression = newSelf;

            for (var i = 0; i < newSelf.InputExpressions.Count; i++)
            {
                var expr = newSelf.InputExpressions[i];
                Expression newExpr;
                var errorMessage = expr.Simplify(parameterValues, out newExpr);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    return string.Format("Cannot simplify expression {0}: {1}", expr.Text, errorMessage);
                }
                newSelf.InputExpressions[i] = newExpr;
            }

            if (newSelf.InputExpressions.All(arg => arg is NumberExpression))
            {
                // we will evaluate, because all parameters are known
                var res = Evaluate(parameterValues);
                if (res.Error)
                {
                    return string.Format("Cannot simplify expression {0}: {1}", Text, res.ErrorMessage);
                }

                // The constant keeps the OriginalExpression of the node it replaces.
                simplifiedExpression = new NumberExpression(res.Value)
                    {
                        OriginalExpression = newSelf.OriginalExpression
                    };

                return null;
            }

            simplifiedExpression = newSelf;
            return null;
        }
    }
}
