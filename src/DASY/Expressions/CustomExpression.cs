/*
 * Represents a call to a custom block as one node in an expression tree. The node holds the block,
 * the output parameter it computes, the block's input parameters, and one argument expression per
 * input. Text renders the call as Name(arg1, arg2). Evaluate evaluates the arguments in order and
 * passes their values to the block's ComputeParameterValue for the output parameter. Simplify
 * folds the call into a constant once every argument has become a number. ToXml and FromXml store
 * only parameter UIDs, and ChangeBlock rebinds the node to another block by UID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DASY.Blocks;
using DASY.Expressions.Operations;
using DASY.Parameters;

namespace DASY.Expressions
{
   internal class CustomExpression : Expression
   {
      private CustomBlock block;
      /// <summary>
      /// The constructor and FromXml build one ParameterExpression per input parameter, in the same
      /// order. DoSubstitution can later replace entries, so an argument need not stay a plain
      /// parameter reference.
      /// </summary>
      private List<Expression> inputExpressions = new List<Expression>();
      private List<Parameter> inputParameters = new List<Parameter>();
      private Parameter outputParameter;

      public CustomExpression(Parameter outputParameter, CustomBlock block)
      {
         this.block = block;
         this.outputParameter = outputParameter;
         inputParameters.AddRange(block.LeftParameters);
         // At first each argument is the block's own input parameter, so a block with inputs a and
         // b starts out as Name(a, b).
         inputExpressions.AddRange(block.LeftParameters.Select(p => new ParameterExpression(p)));
      }

      /// <summary>
      /// ExpressionHelper's static constructor uses this constructor only to read ExpressionType.
      /// Here block and outputParameter stay null until FromXml sets them.
      /// </summary>
      public CustomExpression()
      {
      }

      public override string Text
      {
         get
         {
            // Aggregate throws on an empty sequence, so a call with no arguments takes the
            // string.Empty branch and renders as Name().
            string args = inputExpressions.Count > 0
               ? inputExpressions.Select(p => p.Text).Aggregate((w, n) => w + ", " + n)
               : string.Empty;

            return string.Format("{0}({1})", block.Name, args);
         }
      }

      internal override string ExpressionType
      {
         get
         {
            return "custom";
         }
      }

      public override bool ChangeBlock(Blocks.Block parentBlock)
      {
         // The arguments are rebound first. If any of them fails, this method returns false before
         // this node's own block or parameters change.
         if (inputExpressions.Any(e => !e.ChangeBlock(parentBlock)))
         {
            return false;
         }

         // parentBlock must be a CustomBlock, or this cast throws InvalidCastException.
         block = (CustomBlock)parentBlock;

         // The global dummy parameter belongs to no block, so it is kept as it is rather than
         // looked up.
         if (!outputParameter.UID.Equals(Global.DummyParameter.UID))
         {
            outputParameter = parentBlock.Parameters.FirstOrDefault(p => p.UID.Equals(outputParameter.UID));
         }

         // Each input is looked up by UID in the new block. A UID that is not found becomes null,
         // and the return value reports it as false instead of throwing.
         inputParameters = inputParameters
            .Select(inputParameter => parentBlock.Parameters.FirstOrDefault(p => p.UID.Equals(inputParameter.UID)))
            .ToList();

         return outputParameter != null && inputParameters.All(p => p != null);
      }

      public override object Clone()
      {
         // The lists are replaced so that the clone and the original do not share them. The
         // Parameter objects are shared, but the argument expressions are cloned.
         CustomExpression clone = (CustomExpression)base.Clone();
         clone.inputParameters = inputParameters.ToList();
         clone.inputExpressions = inputExpressions.Select(e => (Expression)e.Clone()).ToList();

         return clone;
      }

      public override IEnumerable<Expression> GetAllExpressions()
      {
         // The list is in pre-order: this node first, then each argument's whole subtree.
         List<Expression> expressions = new List<Expression> { this };

         foreach (Expression e in inputExpressions)
         {
            expressions.AddRange(e.GetAllExpressions());
         }

         return expressions;
      }

      public override string Simplify(Dictionary<Parameter, double> parameterValues,
         out Expression simplifiedExpression)
      {
         // The work happens on a clone, so this instance is not changed. simplifiedExpression is
         // assigned at once, so it is set even when an error is returned.
         CustomExpression customExpression = (CustomExpression)Clone();
         simplifiedExpression = customExpression;

         for (int i = 0; i < customExpression.inputExpressions.Count; i++)
         {
            Expression expression = customExpression.inputExpressions[i];
            Expression simplifiedInputExpression;
            string error = expression.Simplify(parameterValues, out simplifiedInputExpression);

            if (!string.IsNullOrEmpty(error))
            {
               return string.Format("Cannot simplify expression {0}: {1}", expression.Text, error);
            }

            customExpression.inputExpressions[i] = simplifiedInputExpression;
         }

         // This check also holds when there are no arguments. The call is then computed and
         // replaced by a NumberExpression that keeps OriginalExpression for later messages.
         if (customExpression.inputExpressions.All(arg => arg is NumberExpression))
         {
            ExpressionResult expressionResult = Evaluate(parameterValues);
            if (expressionResult.Error)
            {
               return string.Format("Cannot simplify expression {0}: {1}", Text, expressionResult.ErrorMessage);
            }

            simplifiedExpression = new NumberExpression(expressionResult.Value)
            {
               OriginalExpression = customExpression.OriginalExpression
            };

            return null;
         }

         simplifiedExpression = customExpression;

         return null;
      }

      public override XElement ToXml()
      {
         XElement element = base.ToXml();
         // Only UIDs are written. FromXml rebuilds the arguments as ParameterExpressions from the
         // listed input UIDs.
         element.Add(new XElement("outputParameter", outputParameter.UID));
         XElement parametersElement = new XElement("parameters");

         foreach (Parameter parameter in inputParameters)
         {
            parametersElement.Add(new XElement("parameter", parameter.UID));
         }

         element.Add(parametersElement);

         return element;
      }

      internal override void DoSubstitution(ParameterExpression parameterExpression, Expression expression)
      {
         for (int i = 0; i < inputExpressions.Count; i++)
         {
            // The substitution recurses into the argument first. An argument that is itself a
            // ParameterExpression for the same Parameter object cannot replace itself, so this
            // parent swaps in a fresh clone of the new expression.
            inputExpressions[i].Substitute(parameterExpression, expression);

            ParameterExpression p = inputExpressions[i] as ParameterExpression;
            if (p != null && ReferenceEquals(p.Parameter, parameterExpression.Parameter))
            {
               inputExpressions[i] = (Expression)expression.Clone();
            }
         }
      }

      internal override ExpressionResult Evaluate(Dictionary<Parameter, double> parameterValues)
      {
         // The first argument that fails is returned unchanged, and the block is not called.
         List<ExpressionResult> results = new List<ExpressionResult>(inputExpressions.Count);
         foreach (Expression e in inputExpressions)
         {
            ExpressionResult result = e.Evaluate(parameterValues);
            if (result.Error)
            {
               return result;
            }
            results.Add(result);
         }

         double value;
         // The block's error string becomes ErrorMessage. ExpressionResult.Error is derived from
         // it, so a null string means success.
         string error = block.ComputeParameterValue(results.Select(r => r.Value).ToArray(), outputParameter, out value);
         return new ExpressionResult
         {
            ErrorMessage = error,
            Value = value
         };
      }

      protected override bool FromXml(XElement expressionElement, IList<Parameter> parameters, Blocks.Block parentBlock)
      {
         if (!base.FromXml(expressionElement, parameters, parentBlock))
         {
            return false;
         }

         // The base data must load before the parameters here can be resolved.
         block = (CustomBlock)parentBlock;
         string parameterUID = Xml.GetString(expressionElement.Element("outputParameter"), string.Empty);
         if (parameterUID.Equals(Global.DummyParameter.UID))
         {
            outputParameter = Global.DummyParameter;
         }
         else
         {
            // UIDs match without regard to case because both sides go through ToUpper. The dummy
            // check above, by contrast, uses exact Equals.
            outputParameter = parameters.FirstOrDefault(p => p.UID.ToUpper().Equals(parameterUID.ToUpper()));
            if (outputParameter == null)
            {
               Global.Error("Create CustomExpression from XML",
                  string.Format("Can not find parameter with UID: {0}", parameterUID), true, true);
               return false;
            }
         }

         // The list is cleared so that loading twice does not append. The UIDs resolve in document
         // order, and the first one not found is reported through Global.Error and ends the load
         // with false.
         inputParameters.Clear();
         XElement inputParametersElement = expressionElement.Element("parameters");
         if (inputParametersElement != null)
         {
            foreach (XElement inputParameterElement in inputParametersElement.Elements("parameter"))
            {
               string uid = Xml.GetString(inputParameterElement, string.Empty);
               Parameter parameter = parameters.FirstOrDefault(p => p.UID.ToUpper().Equals(uid.ToUpper()));
               if (parameter == null)
               {
                  Global.Error("Create CustomExpression from XML",
                     string.Format("Can not find parameter with UID: {0}", uid), true, true);
                  return false;
               }

               inputParameters.Add(parameter);
            }
         }

         // The arguments are rebuilt from the resolved inputs, one ParameterExpression for each.
         inputExpressions.Clear();
         inputExpressions.AddRange(inputParameters.Select(p => new ParameterExpression(p)));

         return true;
      }
   }
}
