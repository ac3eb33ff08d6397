/*
 * Reduces a set of expressions, each treated as equal to zero, and records how to recover the
 * parameters it eliminates. SimplifyExpressions clones the input and can first put known parameter
 * values in place. It then runs passes: it simplifies each expression, drops those that reach zero
 * and fails on any other constant. A top-level sum or difference of a parameter and a number is
 * solved for that parameter and substituted everywhere, and the pass restarts. Each solved
 * parameter is kept as a restore expression of the form p - value. RestoreExpressions evaluates
 * these restore expressions into parameterValues. A static map from type names to the five
 * expression classes backs GetExpressionType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DASY.Expressions.Functions;
using DASY.Expressions.Operations;
using DASY.Parameters;

namespace DASY.Expressions
{
   public static class ExpressionHelper
   {
      /// <summary>
      /// The keys are each class's ExpressionType string. Dictionary.Add throws on a duplicate key,
      /// so two classes with the same name would make the static constructor fail.
      /// </summary>
      private static readonly Dictionary<string, Type> ExpressionTypes = new Dictionary<string, Type>();

      static ExpressionHelper()
      {
         // These instances are built only to read ExpressionType.
         ExpressionTypes.Add(new NumberExpression().ExpressionType, typeof(NumberExpression));
         ExpressionTypes.Add(new ParameterExpression().ExpressionType, typeof(ParameterExpression));
         ExpressionTypes.Add(new OperationsFactory.OperationExpression().ExpressionType, typeof(OperationsFactory.OperationExpression));
         ExpressionTypes.Add(new FunctionsFactory.FunctionExpression().ExpressionType, typeof(FunctionsFactory.FunctionExpression));
         ExpressionTypes.Add(new CustomExpression().ExpressionType, typeof(CustomExpression));
      }

      public static bool SimplifyExpressions(IEnumerable<Expression> expressions, Dictionary<Parameter, double> parameterValues, out IList<Expression> simplifiedExpressions, out IList<Expression> restoreExpressions, bool substituteKnownParameters = false, bool simplifyExpressionsWithOneUnknown = false, bool silent = false)
      {
         // Substitute changes expressions in place, so the work is done on clones and the caller's
         // expressions stay untouched.
         simplifiedExpressions = new List<Expression>(expressions.Select(e => (Expression)e.Clone()));
         restoreExpressions = new List<Expression>();

         if (substituteKnownParameters && !ReplaceKnownParameters(ref simplifiedExpressions, parameterValues, silent))
         {
            return false;
         }

         bool simplified = false;
         // A pass that ends with no substitution leaves simplified true and stops the loop. A
         // numeric substitution sets it to false and breaks out, so the next pass works on the new
         // expressions.
         while (!simplified)
         {
            simplified = true;
            for (int i = 0; i < simplifiedExpressions.Count; i++)
            {
               Expression simplifiedExpression;
               string error = simplifiedExpressions[i].Simplify(parameterValues, out simplifiedExpression);
               if (!String.IsNullOrEmpty(error))
               {
                  if (!silent)
                  {
                     Global.Error("Expressions simplification", error, true, true);
                  }

                  return false;
               }

               simplifiedExpressions[i] = simplifiedExpression;
            }

            // The loop below removes items from simplifiedExpressions, so it walks a copy instead.
            List<Expression> simplifiedExpressionsSnapshot = simplifiedExpressions.ToList();

            foreach (Expression expression in simplifiedExpressionsSnapshot)
            {
               NumberExpression number = expression as NumberExpression;
               if (number != null)
               {
                  // A value below 1e-20 counts as zero, so the equation 0 = 0 holds and is
                  // dropped. A constant such as 5 would mean 5 = 0, which cannot hold, so it is an
                  // error.
                  if (Math.Abs(number.Value) < 0.00000000000000000001)
                  {
                     simplifiedExpressions.Remove(expression);
                  }
                  else
                  {
                     if (!silent)
                     {
                        string message = String.Format("Expression does not contain parameters:\n\n{0}",
                           expression.OriginalExpression);
                        Global.Error("Expressions simplification", message, true, true);
                     }

                     return false;
                  }
               }

               if (expression.IsSumOperation())
               {
                  OperationsFactory.OperationExpression operation = (OperationsFactory.OperationExpression)expression;
                  // For example, p + 3 gives p = -1*3, p - 3 gives p = 3, and 3 - p also gives p =
                  // 3. Likewise 3 + p gives p = -1*3.
                  bool add = operation.Operation == '+';

                  ParameterExpression parameterExpression = null;
                  Expression secondExpression = null;
                  // When both operands are parameters, Operand1 is the one solved for.
                  if (operation.Operand1 is ParameterExpression)
                  {
                     parameterExpression = operation.Operand1 as ParameterExpression;
                     secondExpression = operation.Operand2;
                  }
                  else if (operation.Operand2 is ParameterExpression)
                  {
                     parameterExpression = operation.Operand2 as ParameterExpression;
                     secondExpression = operation.Operand1;
                  }

                  if (parameterExpression != null && secondExpression != null)
                  {
                     Expression expressionToSubstitute = add
                        ? OperationsFactory.CreateOperation(
                           '*', new NumberExpression(-1), secondExpression)
                        : secondExpression;

                     // Terms holding the dummy parameter are set aside and not solved. Like every
                     // restore expression they are stored as p - value.
                     if (Global.IsDummy(parameterExpression.Parameter))
                     {
                        restoreExpressions.Add(OperationsFactory.CreateOperation('-', parameterExpression, expressionToSubstitute));
                        simplifiedExpressions.Remove(expression);
                     }
                     else
                     {
                        // Only a numeric other side is substituted into the rest of the
                        // expressions. Those expressions have changed, so the pass breaks and
                        // restarts.
                        if (secondExpression is NumberExpression)
                        {
                           simplifiedExpressions.Remove(expression);

                           if (!Substitute(ref simplifiedExpressions, parameterExpression,
                              expressionToSubstitute, parameterValues, silent))
                           {
                              return false;
                           }

                           // AddRestoreExpression puts this restore expression before any earlier
                           // one that mentions the same parameter.
                           restoreExpressions.AddRestoreExpression(OperationsFactory.CreateOperation(
                              '-', parameterExpression, expressionToSubstitute), parameterExpression.Parameter);
                           simplified = false;
                           break;
                        }

                        // With this option, a parameter that no other expression in the snapshot
                        // uses is solved in terms of the other side, for example p = x*2. This is
                        // done without substitution and without restarting the pass.
                        if (simplifyExpressionsWithOneUnknown)
                        {
                           bool containsParameter = simplifiedExpressionsSnapshot.Where(e => e != expression)
                              .Any(e => e.GetParameters().Contains(parameterExpression.Parameter));
                           if (!containsParameter)
                           {
                              restoreExpressions.AddRestoreExpression(OperationsFactory.CreateOperation(
                                 '-', parameterExpression, expressionToSubstitute), parameterExpression.Parameter);
                              simplifiedExpressions.Remove(expression);
                           }
                        }
                     }
                  }
               }
            }
         }

         return true;
      }

      /// <summary>
      /// Only the top-level node is checked. A '+' or '-' nested deeper does not count.
      /// </summary>
      private static bool IsSumOperation(this Expression expression)
      {
         OperationsFactory.OperationExpression operation = expression as OperationsFactory.OperationExpression;
         return operation != null && (operation.Operation == '+' || operation.Operation == '-');
      }

      /// <summary>
      /// Returns null for an unknown type name.
      /// </summary>
      internal static Type GetExpressionType(string type)
      {
         Type t;
         if (ExpressionTypes.TryGetValue(type, out t))
         {
            return t;
         }

         return null;
      }

      /// <summary>
      /// Returns null on success or an error message. The loop repeats until every restore
      /// expression is evaluated, each once all unknowns on its right side are known. A pass that
      /// makes no progress ends it with an error.
      /// </summary>
      internal static string RestoreExpressions(IEnumerable<Parameter> knownParameters,
         Dictionary<Parameter, double> parameterValues, IEnumerable<Expression> restoreExpressions,
         bool skipDummyParameters = true, bool silent = false)
      {
         // known grows as parameters are computed, so a later expression in the same pass can
         // already use a value set earlier in it.
         List<Parameter> known = new List<Parameter>(knownParameters);
         List<Expression> expressions = new List<Expression>(restoreExpressions);
         List<Expression> restoredExpressions = new List<Expression>();

         while (expressions.Any())
         {
            // Every restore expression must be an OperationExpression whose Operand1 is a
            // ParameterExpression, which is the p - value form SimplifyExpressions builds.
            // Anything else makes a cast throw.
            foreach (OperationsFactory.OperationExpression expression in expressions)
            {
               Parameter parameter = ((ParameterExpression)expression.Operand1).Parameter;
               Expression secondExpression = expression.Operand2;
               // When skipDummyParameters is set, dummy entries are removed without being
               // evaluated.
               if (parameter.UID.Equals(Global.DummyParameter.UID) && skipDummyParameters)
               {
                  restoredExpressions.Add(expression);
                  continue;
               }

               if (parameter.IsKnown)
               {
                  return "Restore expression: Can not set value for known parameter.";
               }

               IEnumerable<Parameter> parameters = secondExpression.GetParameters();
               // The right side can be computed once each parameter in it is either IsKnown or
               // already restored.
               if (!parameters.Any(p => !p.IsKnown && !known.Contains(p)))
               {
                  ExpressionResult result = secondExpression.Evaluate(parameterValues);
                  if (result.Error)
                  {
                     return String.Format("Error while computing expression ({0}): {1}",
                        secondExpression.Text, result.ErrorMessage);
                  }

                  parameterValues[parameter] = result.Value;
                  restoredExpressions.Add(expression);
                  known.Add(parameter);
               }
            }

            // An unknown that no restore expression computes would make every later pass the same.
            if (restoredExpressions.Count == 0)
            {
               return String.Format("Restore expression: Can not compute {0}, it depends on unknown parameters.",
                  expressions[0].Text);
            }

            // The foreach cannot change the list it walks, so the restored entries are removed
            // after the pass.
            restoredExpressions.ForEach(e => expressions.Remove(e));
            restoredExpressions.Clear();
         }

         return null;
      }

      private static void AddRestoreExpression(this IList<Expression> restoreExpressions, Expression expression,
         Parameter parameter)
      {
         // For example, given [q - p*2], adding p - 3 inserts it at index 0 to give [p - 3, q -
         // p*2]. With no match, the new expression is appended.
         for (int i = 0; i < restoreExpressions.Count; i++)
         {
            if (restoreExpressions[i].GetParameters().Contains(parameter))
            {
               restoreExpressions.Insert(i, expression);

               return;
            }
         }

         restoreExpressions.Add(expression);
      }

      /// <summary>
      /// Every node is gathered before any substitution starts. Each known parameter is substituted
      /// once, and parameterValues must hold a value for it, or the indexer throws
      /// KeyNotFoundException.
      /// </summary>
      private static bool ReplaceKnownParameters(ref IList<Expression> expressions,
         Dictionary<Parameter, double> parameterValues, bool silent)
      {
         List<Expression> expList = new List<Expression>();
         HashSet<Parameter> substitutedParameters = new HashSet<Parameter>();

         foreach (Expression expression in expressions)
         {
            expList.AddRange(expression.GetAllExpressions().ToList());
         }

         foreach (Expression expression in expList)
         {
            ParameterExpression parameterExpression = expression as ParameterExpression;
            if (parameterExpression != null)
            {
               Parameter parameter = parameterExpression.Parameter;
               if (parameter.IsKnown && !substitutedParameters.Contains(parameter))
               {
                  substitutedParameters.Add(parameter);
                  if (!Substitute(ref expressions, parameterExpression,
                     new NumberExpression(parameterValues[parameter]), parameterValues, silent))
                  {
                     return false;
                  }
               }
            }
         }

         return true;
      }

      /// <summary>
      /// Each expression is changed in place and then simplified. The first error stops the loop,
      /// and entries already handled keep their new form.
      /// </summary>
      private static bool Substitute(ref IList<Expression> expressions, ParameterExpression parameter,
         Expression newExpression, Dictionary<Parameter, double> parameterValues, bool silent)
      {
         for (int i = 0; i < expressions.Count; i++)
         {
            Expression expression = expressions[i];
            expression.Substitute(parameter, newExpression);
            Expression simplifiedExpression;
            string error = expression.Simplify(parameterValues, out simplifiedExpression);
            if (!string.IsNullOrEmpty(error))
            {
               if (!silent)
               {
                  Global.Error("Expression simplification", error, true, true);
               }
               return false;
            }

            expressions[i] = simplifiedExpression;
         }

         return true;
      }
   }
}
