/*
 * Maps lowercase function names to their argument count and an evaluating delegate, and builds and
 * runs function-call nodes in an expression tree. CreateFunction looks the name up in the table
 * filled by the static constructor and returns a FunctionExpression only when the argument count
 * matches. That node evaluates its arguments first, stops at the first failed one, and passes the
 * results together with itself to the delegate, which may return an error message instead of a
 * value. Simplify folds a call into a NumberExpression once every argument has reduced to a
 * number, and ToXml and FromXml store and check the function name, the argument count and the
 * index-tagged arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using DASY.Blocks;
using DASY.Parameters;

namespace DASY.Expressions.Functions
{
    static class FunctionsFactory
    {
        /// <summary>
        /// Keyed by the exact name used in expressions, and the default string comparer is
        /// case-sensitive, so "Sin" is not found. It is filled once in the static constructor and
        /// only read after that.
        /// </summary>
        private static readonly Dictionary<string, FunctionInfo> listOfFunctions = new Dictionary<string, FunctionInfo>();
         
        /// <summary>
        /// Every entry repeats its key in Function, which Text, ToXml and the error messages print.
        /// Dictionary.Add throws on a duplicate key, so registering a name twice would make type
        /// initialisation fail.
        /// </summary>
        static FunctionsFactory()
        {
            // Fill list of available functions
            listOfFunctions.Add("sign", new FunctionInfo {Function = "sign", NumberOfArguments = 1, Execute = Sign});
            listOfFunctions.Add("sqrt", new FunctionInfo {Function = "sqrt", NumberOfArguments = 1, Execute = Sqrt});
            listOfFunctions.Add("abs", new FunctionInfo {Function = "abs", NumberOfArguments = 1, Execute = Abs});
            // min and max are the only two-argument entries and all others take one, so
            // CreateFunction rejects calls such as min(x) or sqrt(x, y).
            listOfFunctions.Add("min", new FunctionInfo { Function = "min", NumberOfArguments = 2, Execute = Min });
            listOfFunctions.Add("max", new FunctionInfo { Function = "max", NumberOfArguments = 2, Execute = Max });
            listOfFunctions.Add("round", new FunctionInfo { Function = "round", NumberOfArguments = 1, Execute = Round });
            listOfFunctions.Add("int", new FunctionInfo { Function = "int", NumberOfArguments = 1, Execute = Int });
            listOfFunctions.Add("frac", new FunctionInfo { Function = "frac", NumberOfArguments = 1, Execute = Frac });
            listOfFunctions.Add("sin", new FunctionInfo { Function = "sin", NumberOfArguments = 1, Execute = Sin });
            listOfFunctions.Add("cos", new FunctionInfo { Function = "cos", NumberOfArguments = 1, Execute = Cos });
            listOfFunctions.Add("tan", new FunctionInfo { Function = "tan", NumberOfArguments = 1, Execute = Tan });
            listOfFunctions.Add("asin", new FunctionInfo { Function = "asin", NumberOfArguments = 1, Execute = Asin });
            listOfFunctions.Add("acos", new FunctionInfo { Function = "acos", NumberOfArguments = 1, Execute = Acos });
            listOfFunctions.Add("atan", new FunctionInfo { Function = "atan", NumberOfArguments = 1, Execute = Atan });
        }

        private static ExpressionResult Abs(FunctionExpression function, IList<ExpressionResult> argResults)
        {
            return new ExpressionResult
            {
                Value = Math.Abs(argResults[0].Value)
            };
        }

        /// <summary>
        /// Math.Round with no mode argument rounds midpoints to the nearest even number: 2.5 gives
        /// 2, 3.5 gives 4 and -2.5 gives -2.
        /// </summary>
        private static ExpressionResult Round(FunctionExpression function, IList<ExpressionResult> argResults)
        {
            return new ExpressionResult
            {
                Value = Math.Round(argResults[0].Value)
            };
        }

        /// <summary>
        /// The cast truncates toward zero rather than flooring, so 2.7 gives 2 and -2.7 gives -2.
        /// </summary>
        private static ExpressionResult Int(FunctionExpression function, IList<ExpressionResult> argResults)
        {
            return new ExpressionResult
            {
                Value = (int)argResults[0].Value
            };
        }

        /// <summary>
        /// Uses the same truncation as Int, so the fraction keeps the argument's sign: 2.7 gives
        /// about 0.7 and -2.7 gives about -0.7.
        /// </summary>
        private static ExpressionResult Frac(FunctionExpression function, IList<ExpressionResult> argResults)
        {
            ExpressionResult result = new ExpressionResult();
            result.Value = argResults[0].Value - (int)argResults[0].Value;
            return result;
        }

        /// <summary>
        /// Math.Acos returns NaN outside [-1, 1]. This check reports a message that quotes the
        /// argument's source text and value instead, and Value is then left unset.
        /// </summary>
        private static ExpressionResult Acos(FunctionExpression function, IList<ExpressionResult> argResults)
        {
            ExpressionResult result = new ExpressionResult();
            if (argResults[0].Value < -1 || argResults[0].Value > 1)
            {
                result.ErrorMessage = string.Format("Can not compute acos, argument is out of range [-1; 1]: {0} = {1}.",
                    function.Arguments[0].Text, argResults[0].Value);
            }
            else
            {
                result.Value = Math.Acos(argResults[0].Value);
            }

            return result;
        }

        /// <summary>
        /// Uses the same range guard as Acos, so asin(1.5) gives an error message and no value.
        /// </summary>
        private static ExpressionResult Asin(FunctionExpression function, IList<ExpressionResult> argResults)
        {
            ExpressionResult result = new ExpressionResult();
            if (argResults[0].Value < -1 || argResults[0].Value > 1)
            {
                result.ErrorMessage = string.Format("Can not compute asin, argument is out of range [-1; 1]: {0} = {1}.",
                    function.Arguments[0].Text, argResults[0].Value);
            }
            else
            {
                result.Value = Math.Asin(argResults[0].Value);
            }

            return result;
        }

        /// <summary>
        /// Atan is defined for every real input, so no guard is needed, and the result lies in
        /// (-pi/2, pi/2).
        /// </summary>
        private static ExpressionResult Atan(FunctionExpression function, IList<ExpressionResult> argResults)
        {
            return new ExpressionResult
                       {
                           Value = Math.Atan(argResults[0].Value)
                       };
        }

        private static ExpressionResult Cos(FunctionExpression function, IList<ExpressionResult> argResults)
        {
            return new ExpressionResult
                       {
                           Value = Math.Cos(argResults[0].Value)
                       };
        }

        private static ExpressionResult Max(FunctionExpression function, IList<ExpressionResult> argResults)
        {
            ExpressionResult result = new ExpressionResult();
            result.Value = Math.Max(argResults[0].Value, argResults[1].Value);
            return result;
        }

        private static ExpressionResult Min(FunctionExpression function, IList<ExpressionResult> argResults)
        {
            ExpressionResult result = new ExpressionResult();
            result.Value = Math.Min(argResults[0].Value, argResults[1].Value);
            return result;
        }

        /// <summary>
        /// Zero counts as positive: sign(0) is 1 and sign(-0.5) is -1, so the result is never 0.
        /// </summary>
        private static ExpressionResult Sign(FunctionExpression function, IList<ExpressionResult> argResults)
        {
            return new ExpressionResult
                       {
                           Value = argResults[0].Value >= 0 ? 1 : -1
                       };
        }

        private static ExpressionResult Sin(FunctionExpression function, IList<ExpressionResult> argResults)
        {
            return new ExpressionResult
                       {
                           Value = Math.Sin(argResults[0].Value)
                       };
        }

        /// <summary>
        /// A negative input would make Math.Sqrt return NaN, so it is turned into an error message
        /// that quotes the argument text and value. For example, sqrt(x) with x = -4 reports x = -4
        /// &lt; 0.
        /// </summary>
        private static ExpressionResult Sqrt(FunctionExpression function, IList<ExpressionResult> argResults)
        {
            ExpressionResult result = new ExpressionResult();
            double arg = argResults[0].Value;
            if (arg < 0)
            {
                result.ErrorMessage = string.Format("Can not compute sqrt: argument {0} = {1} < 0.",
                    function.Arguments[0].Text, arg);
            }
            else
            {
                result.Value = Math.Sqrt(arg);
            }

            return result;
        }

        /// <summary>
        /// The remainder keeps the sign of the dividend, so a negative one is moved up by 2*pi
        /// before the pole checks. The tolerance of 1e-20 is far below double spacing near pi/2,
        /// so only an exact bit match counts as a pole.
        /// </summary>
        private static ExpressionResult Tan(FunctionExpression function, IList<ExpressionResult> argResults)
        {
            // Worked case: an argument of -pi/2 leaves a remainder of -pi/2, which the shift turns
            // into 3*pi/2, and the second branch then catches it.
            double arg = argResults[0].Value%(2*Math.PI);
            if (arg < 0)
            {
                arg += 2*Math.PI;
            }
            ExpressionResult result = new ExpressionResult();
            if (Math.Abs(arg - Math.PI / 2) < 1e-20)
            {
                result.ErrorMessage = string.Format(
                    "Can not compute tan: argument {0} = pi/2 => tangent is infinity.",
                    function.Arguments[0].Text);
            } else if (Math.Abs(arg - 3 * Math.PI/2) < 1e-20)
            {
                result.ErrorMessage = string.Format(
                    "Can not compute tan: argument {0} = -pi/2 => tangent is infinity.",
                    function.Arguments[0].Text);
            }
            else
            {
                // The unreduced argument goes to Math.Tan. The reduced copy is used only for the
                // pole checks.
                result.Value = Math.Tan(argResults[0].Value);
            }
            return result;
        }

        /// <summary>
        /// One table entry: the name as printed and looked up, the exact argument count that
        /// CreateFunction and FromXml require, and the delegate that computes the value.
        /// </summary>
        [Serializable]
        internal class FunctionInfo
        {
            public ExecuteDelegate Execute { get; set; }
            public string Function { get; set; }
            public int NumberOfArguments { get; set; }
        }



        /// <summary>
        /// Each implementation receives the calling node, so its error messages can quote argument
        /// text, plus the argument results in argument order. It indexes the results directly and
        /// relies on the count check done when the node was created.
        /// </summary>
        public delegate ExpressionResult ExecuteDelegate(FunctionExpression function, IList<ExpressionResult> argResults);

        /// <summary>
        /// Creates a new function if function name is valid and number of arguments corresponds to the function.
        /// </summary>
        /// <param name="function"> Name of function </param>
        /// <param name="arguments"> Function arguments</param>
        /// <returns> Function </returns>
        public static Expression CreateFunction(string function, List<Expression> arguments)
        {
            FunctionInfo info = GetFunctionInfo(function);
            // Returns null both for an unknown name and for a count mismatch, such as max with
            // three arguments, so a caller cannot tell the two cases apart from the result.
            return info != null && info.NumberOfArguments == arguments.Count ? new FunctionExpression(info, arguments) : null;
        }

        /// <summary>
        /// Gets the information about a function by its name.
        /// Information like: number of arguments, functions itself.
        /// </summary>
        /// <param name="function"> Name of function </param>
        /// <returns> Function information </returns>
        private static FunctionInfo GetFunctionInfo(string function)
        {
            FunctionInfo info;
            // A null result means an unknown name, and FromXml relies on this to reject stored
            // functions that are not in the table.
            return !listOfFunctions.TryGetValue(function, out info) ? null : info;
        }

        /// <summary>
        /// Expression that contains a function and its arguments.
        /// </summary>
        public class FunctionExpression : Expression
        {
            /// <summary>
            /// Owned by this node: the constructor and Clone copy the arguments into new lists, and
            /// DoSubstitution and Simplify write into the list by index.
            /// </summary>
            private List<Expression> arguments = new List<Expression>();
            public override string Text
            {
                get
                {
                    // Joins the argument texts with a comma and a space, giving text such as
                    // min(a, 2).
                    string args = arguments.Select(e => e.Text).Aggregate((w, n) => w + ", " + n);
                    return string.Format("{0}({1})", Info.Function, args);
                }
            }

            internal override string ExpressionType
            {
                get { return "function"; }
            }

            protected internal IList<Expression> Arguments
            {
                get { return arguments; }
            }

            /// <summary>
            /// Set by the internal constructor or by FromXml. The parameterless constructor leaves
            /// it null until FromXml runs.
            /// </summary>
            private FunctionInfo Info { get; set; }

            public FunctionExpression() { }

            internal FunctionExpression(FunctionInfo info, IEnumerable<Expression> arguments)
            {
                Info = info;
                this.arguments = new List<Expression>(arguments);
            }

            public override bool ChangeBlock(Block block)
            {
                // All stops at the first argument that returns false, so in that case the later
                // arguments are not moved to the new block.
                return arguments.All(a => a.ChangeBlock(block));
            }

            public override object Clone()
            {
                // The argument list is replaced with clones so that changes to the clone's
                // arguments do not reach the original, while Info stays shared.
                FunctionExpression clone = (FunctionExpression)base.Clone();
                clone.arguments = new List<Expression>(arguments.Select(e => (Expression)e.Clone()));
                return clone;
            }

            public override IEnumerable<Expression> GetAllExpressions()
            {
                // Pre-order: this node comes first, then each argument's subtree from left to
                // right, so min(1, sin(2)) yields the min node, 1, the sin node and 2.
                List<Expression> allExpressions = new List<Expression> { this };
                foreach (Expression arg in arguments)
                {
                    allExpressions.AddRange(arg.GetAllExpressions());
                }
                return allExpressions;
            }

            public override string Simplify(Dictionary<Parameter, double> parameterValues, out Expression simplifiedExpression)
            {
                // Works on a fresh node built through CreateFunction, whose constructor copies the
                // argument list, so the index writes below leave this node's list untouched. The
                // argument objects themselves are shared until they are replaced by their
                // simplified forms.
                FunctionExpression newFunction = (FunctionExpression)CreateFunction(Info.Function, arguments.ToList());
                newFunction.OriginalExpression = OriginalExpression;
                // Assigned before the loop so that an early error return still hands back a node.
                simplifiedExpression = newFunction;
                for (int index = 0; index < newFunction.arguments.Count; index++)
                {
                    Expression expression = newFunction.arguments[index];
                    Expression simplifiedArgument;
                    string error = expression.Simplify(parameterValues, out simplifiedArgument);
                    if (!string.IsNullOrEmpty(error))
                    {
                        return string.Format("Function simplification ({0}): Can not simplify expression ({1}): {2}",
                                      newFunction.Info.Function, expression.Text, error);
                    }
                    newFunction.arguments[index] = simplifiedArgument;
                }
                // Constant folding: sqrt(4) becomes a NumberExpression of 2 that carries the
                // original expression, while sqrt(x) with x still symbolic stays a function node.
                if (newFunction.arguments.All(arg => arg is NumberExpression))
                {// if all arguments are numbers - then calculate value of the function
                    List<ExpressionResult> argResults = new List<ExpressionResult>();
                    foreach (Expression arg in newFunction.arguments)
                    {
                        // Every argument here is a NumberExpression, whose Evaluate simply returns
                        // its value.
                        ExpressionResult argResult = arg.Evaluate(parameterValues);
                        if (argResult.Error)
                        {
                            return null;
                        }
                        argResults.Add(argResult);
                    }

                    ExpressionResult result = newFunction.Info.Execute(newFunction, argResults);
                    // An execution error, such as sqrt(-1), is reported through Global.Error and
                    // the method returns null, leaving simplifiedExpression as the unfolded
                    // function node.
                    if (result.Error)
                    {
                        Global.Error(string.Format("Function simplification ({0})", newFunction.Info.Function),
                                     result.ErrorMessage,
                                     true,
                                     true);
                        return null;
                    }
                    simplifiedExpression = new NumberExpression(result.Value) { OriginalExpression = newFunction.OriginalExpression };
                    return null;
                }
                simplifiedExpression = newFunction;
                return null;
            }

            public override XElement ToXml()
            {
                // Adds the name and argument count next to what base.ToXml writes, then one child
                // per argument tagged with its position. FromXml matches arguments by that
                // attribute, not by element order.
                XElement functionExpressionElement = base.ToXml();
                functionExpressionElement.Add(new XElement("function", Info.Function));
                functionExpressionElement.Add(new XElement("numberOfArguments", Info.NumberOfArguments));
                for (int index = 0; index < arguments.Count; index++)
                {
                    XElement expression = arguments[index].ToXml();
                    expression.Add(new XAttribute("index", index));
                    functionExpressionElement.Add(expression);
                }
                return functionExpressionElement;
            }

            internal override void DoSubstitution(ParameterExpression parameterExpression, Expression expression)
            {
                for (int index = 0; index < arguments.Count; index++)
                {
                    // Substitution is first pushed into the argument's own subtree, and only after
                    // that is an argument that is directly the parameter swapped out whole.
                    arguments[index].Substitute(parameterExpression, expression);
                    ParameterExpression pe = arguments[index] as ParameterExpression;
                    if (pe != null && pe.Parameter == parameterExpression.Parameter)
                    {
                        // Each replaced position gets its own clone, so min(p, p) with p
                        // substituted ends up with two independent copies.
                        arguments[index] = (Expression)expression.Clone();
                    }
                }
            }

            internal override ExpressionResult Evaluate(Dictionary<Parameter, double> parameterValues)
            {
                // Arguments are evaluated from left to right, and the first failing one's result
                // is returned as it is. Later arguments are then not evaluated and the function
                // itself is not called.
                List<ExpressionResult> argResults = new List<ExpressionResult>();
                foreach (Expression arg in arguments)
                {
                    ExpressionResult argResult = arg.Evaluate(parameterValues);
                    if (argResult.Error)
                    {
                        return argResult;
                    }
                    argResults.Add(argResult);
                }
                return Info.Execute(this, argResults);
            }

            protected override bool FromXml(XElement expressionElement, IList<Parameter> parameters, Block parentBlock)
            {
                if (!base.FromXml(expressionElement, parameters, parentBlock))
                {
                    return false;
                }
                // string.Empty is passed as the fallback, and no table entry has an empty name, so
                // such a name fails the lookup below.
                string function = Xml.GetString(expressionElement.Element("function"), string.Empty);
                Info = FunctionsFactory.GetFunctionInfo(function);
                if (Info == null)
                {
                    Global.Error("Create FunctionExpression from XML", string.Format("Can not find function with name: {0}", function), true, true);
                    return false;
                }
                // -1 is passed as the fallback, and every registered function takes 1 or 2
                // arguments, so that value always fails the check below.
                int nArguments = Xml.GetInt(expressionElement.Element("numberOfArguments"), -1);
                if (Info.NumberOfArguments != nArguments)
                {
                    string error = string.Format("Wrong number of arguments ({1} instead of {2}) for function: {0}",
                                                 function, nArguments, Info.NumberOfArguments);
                    Global.Error("Create FunctionExpression from XML", error, true, true);
                    return false;
                }
                // All argument elements are collected once, and each expected index from 0 to
                // nArguments-1 must match exactly one of them. A missing or repeated index stops
                // loading with an error, while extra elements with other indexes are ignored.
                List<XElement> expressionList = expressionElement.Elements("expression").ToList();
                // Cleared so that loading into a node that already holds arguments does not append
                // to them.
                arguments.Clear();
                for (int index = 0; index < nArguments; index++)
                {
                    int indexCopy = index;
                    List<XElement> argument = expressionList.Where(e => Xml.GetInt(e.Attribute("index"), -1) == indexCopy).ToList();
                    if (argument.Count != 1)
                    {
                        string error = string.Format("In function: {0}\nThere must be exactly one argument for each index from 1 to {1}.", function, nArguments);
                        Global.Error("Create FunctionExpression from XML", error, true, true);
                        return false;
                    }
                    Expression expression = CreateFromXml(argument.First(), parameters, parentBlock);
                    // A null from the nested load fails the whole function, and no further message
                    // is reported here.
                    if (expression == null)
                    {
                        return false;
                    }
                    arguments.Add(expression);
                }
                return true;
            }
        }
    }
}
