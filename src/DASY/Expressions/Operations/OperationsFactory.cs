/*
 * Builds and evaluates binary arithmetic nodes for the expression tree from a fixed table that
 * maps each operator character to an evaluation delegate. The static constructor fills that table,
 * and CreateOperation and FromXml both look an operator up in it, so the table decides which
 * operators can exist. Each OperationExpression holds two operand subtrees and the table entry it
 * was built from. Evaluate computes both operands first and then hands their results to the
 * entry's delegate. Simplify rebuilds the node from simplified operands, folds two numbers into
 * one, and for + and - regroups nested sums so their number parts can be combined.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DASY.Blocks;
using DASY.Parameters;

namespace DASY.Expressions.Operations
{
    internal static class OperationsFactory
    {
        /// <summary>
        /// Keyed by the operator character; every entry's Operation field equals its key.
        /// </summary>
        private static readonly Dictionary<char, OperationInfo> ListOfOperations;

        /// <summary>
        /// One table entry: the operator symbol used for display and XML, and the delegate that
        /// computes its value.
        /// </summary>
        [Serializable]
        public class OperationInfo
        {
            public ExecuteDelegate Execute { get; set; }

            public char Operation { get; set; }
        }

        /// <summary>
        /// Receives the node being evaluated so that error messages can quote the operands' text,
        /// together with the two operand results that have already been computed without error.
        /// </summary>
        public delegate ExpressionResult ExecuteDelegate(OperationExpression operation,
            ExpressionResult operandResult1,
            ExpressionResult operandResult2);

        private static ExpressionResult Add(OperationExpression operation, ExpressionResult operandResult1,
            ExpressionResult operandResult2)
        {
            return new ExpressionResult()
            {
                Value = operandResult1.Value + operandResult2.Value,
            };
        }

        /// <summary>
        /// Any divisor whose absolute value is below 1e-20 counts as zero, so 1 / 1e-21 gives an
        /// error message instead of a huge value; the message names the divisor by its expression
        /// text.
        /// </summary>
        private static ExpressionResult Divide(OperationExpression operation, ExpressionResult operandResult1,
            ExpressionResult operandResult2)
        {
            // Result:
            ExpressionResult result = new ExpressionResult();
            if (Math.Abs(operandResult2.Value) < 1e-20)
            {
                result.ErrorMessage = string.Format("Devision by zero: {0} = 0.", operation.Operand2.Text);
            }
            else
            {
                result.Value = operandResult1.Value/operandResult2.Value;
            }

            return result;
        }

        /// <summary>
        /// A fractional part of the exponent above 1e-20 marks it as non-integer. With base -8,
        /// exponent 2 gives 64 and exponent 0.5 gives an error message, because Math.Pow would
        /// return NaN.
        /// </summary>
        private static ExpressionResult Exponentiate(OperationExpression operation, ExpressionResult operandResult1,
            ExpressionResult operandResult2)
        {
            // Result:
            ExpressionResult result = new ExpressionResult();
            if (operandResult1.Value < 0 && Math.Abs(operandResult2.Value % 1) > 1e-20)
            {
                result.ErrorMessage =
                    string.Format("Can not use real exponent with negative base: base {0} < 0, exponent {1} is not integer => {2} is not a real number.",
                        operation.Operand1.Text, operation.Operand2.Text, operation.Text);
            }
            else
            {
                result.Value = Math.Pow(operandResult1.Value, operandResult2.Value);
            }

            return result;
        }

        private static ExpressionResult Multiply(OperationExpression operation, ExpressionResult operandResult1,
            ExpressionResult operandResult2)
        {
            return new ExpressionResult()
            {
                Value = operandResult1.Value*operandResult2.Value,
            };
        }

        private static ExpressionResult Subtract(OperationExpression operation, ExpressionResult operandResult1,
            ExpressionResult operandResult2)
        {
            return new ExpressionResult()
            {
                Value = operandResult1.Value - operandResult2.Value,
            };
        }

        /// <summary>
        /// Five operators are registered; Dictionary.Add throws on a repeated key, so each symbol
        /// may appear only once.
        /// </summary>
        static OperationsFactory()
        {
            ListOfOperations = new Dictionary<char, OperationInfo>();
            ListOfOperations.Add('+', new OperationInfo() { Operation = '+', Execute = Add });
            ListOfOperations.Add('-', new OperationInfo() { Operation = '-', Execute = Subtract });
            ListOfOperations.Add('*', new OperationInfo() { Operation = '*', Execute = Multiply });
            ListOfOperations.Add('/', new OperationInfo() { Operation = '/', Execute = Divide });
            ListOfOperations.Add('^', new OperationInfo() { Operation = '^', Execute = Exponentiate });
        }

        /// <summary>
        /// Returns null for any character not in the table; callers that cast the result rely on
        /// passing a registered operator.
        /// </summary>
        public static Expression CreateOperation(char operation, Expression operand1, Expression operand2)
        {
            OperationInfo info = GetOperationInfo(operation);
            if (info != null)
            {
                return new OperationExpression(info, operand1, operand2);
            }
            return null;
        }

        /// <summary>
        /// Unknown characters give null instead of an exception, which lets FromXml report its own
        /// error.
        /// </summary>
        private static OperationInfo GetOperationInfo(char operation)
        {
            OperationInfo info;
            if (!ListOfOperations.TryGetValue(operation, out info))
            {
                return null;
            }
            return info;
        }

        /// <summary>
        /// Binary node whose behaviour comes entirely from its OperationInfo; Operation, Text,
        /// ToXml and Evaluate all read Info, so it must be set before they are used.
        /// </summary>
        public class OperationExpression : Expression
        {
            /// <summary>
            /// Leaves Info and both operands null; FromXml fills them in.
            /// </summary>
            public OperationExpression()
            {
            }

            internal OperationExpression(OperationInfo info, Expression operand1, Expression operand2)
            {
                this.Info = info;
                this.Operand1 = operand1;
                this.Operand2 = operand2;
            }

            public Expression Operand1 { get; set; }

            public Expression Operand2 { get; set; }

            public char Operation => this.Info.Operation;

            private OperationInfo Info { get; set; }

            /// <summary>
            /// Wraps every operation in parentheses as "(left op right)", so the output shows
            /// nesting without needing precedence rules, e.g. "(a + (b * 2))".
            /// </summary>
            public override string Text => string.Format("({0} {2} {1})", this.Operand1.Text, this.Operand2.Text,
                this.Info.Operation);

            internal override string ExpressionType => "operation";


            /// <summary>
            /// Copies the operand subtrees deeply, so changing the clone's operands leaves this
            /// node's tree untouched.
            /// </summary>
            public override object Clone()
            {
                OperationExpression cloneObject = (OperationExpression)base.Clone();
                cloneObject.Operand1 = (Expression)this.Operand1.Clone();
                cloneObject.Operand2 = (Expression)this.Operand2.Clone();
                return cloneObject;
            }

            /// <summary>
            /// Pre-order listing: this node, then the whole left subtree, then the whole right
            /// subtree.
            /// </summary>
            public override IEnumerable<Expression> GetAllExpressions()
            {
                List<Expression> allExpressions = new List<Expression>() { this };
                allExpressions.AddRange(this.Operand1.GetAllExpressions());
                allExpressions.AddRange(this.Operand2.GetAllExpressions());
                return allExpressions;
            }

            /// <summary>
            /// Returns an error message, or null on success, and passes the simplified tree through
            /// the out parameter. Operands are simplified left then right, and the first error
            /// stops the work.
            /// </summary>
            public override string Simplify(Dictionary<Parameter, double> parameterValues,
                out Expression simplifiedExpression)
            {
                // Gives the out parameter a value before any early return on error.
                simplifiedExpression = (Expression)this.Clone();

                Expression newOperand1, newOperand2;
                string errorMessage = this.Operand1.Simplify(parameterValues, out newOperand1);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    return errorMessage;
                }
                errorMessage = this.Operand2.Simplify(parameterValues, out newOperand2);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    return errorMessage;
                }

                // The cast is safe because this.Operation came from the table, so CreateOperation
                // cannot return null here.
                OperationExpression newOperation = (OperationExpression)OperationsFactory.CreateOperation(this.Operation, newOperand1, newOperand2);
                newOperation.OriginalExpression = this.OriginalExpression;
                // Two number operands are folded into one NumberExpression holding the evaluated
                // value, e.g. (2 * 3) becomes 6.
                if (newOperation.Operand1 is NumberExpression && newOperation.Operand2 is NumberExpression)
                {
                    // Uses the same 1e-20 threshold as Divide, but returns the division without an
                    // error, so simplification succeeds and the zero divisor is left for
                    // evaluation to report.
                    if (newOperation.Operation == '/' && Math.Abs(((NumberExpression)newOperation.Operand2).Value) < 1e-20)
                    {
                        // Don't really want to execute this evaluation and say that the result is infinity
                        // Return operation itself
                        simplifiedExpression = newOperation;
                        return null;
                    }

                    // An evaluation error here, such as a negative base with a fractional
                    // exponent, is returned as the simplification error.
                    ExpressionResult result = newOperation.Evaluate(parameterValues);
                    if (result.Error)
                    {
                        return result.ErrorMessage;
                    }
                    simplifiedExpression = new NumberExpression(result.Value)
                    {
                        OriginalExpression = this.OriginalExpression
                    };

                    return null;
                }

                // The regrouping handles only + and - nodes where one side is a number and the
                // other is a +/- operation containing a number. The two numbers are combined by
                // simplifying just that pair; the other term is kept as it is, and the rewritten
                // node is not simplified again.
                if (newOperation.Operation == '-' || newOperation.Operation == '+')
                {
                    // (A + B) + C
                    // (A + B) - C
                    // (A - B) + C
                    // (A - B) - C
                    // A + (B + C)
                    // A + (B - C)
                    // A - (B + C)
                    // A - (B - C)
                    // If A, B or C is a number expression then we can move two number expressions together
                    OperationExpression operandOperation = newOperation.Operand2 as OperationExpression;
                    // Number on the left and a +/- operation on the right: A op (C op2 D).
                    if (newOperation.Operand1 is NumberExpression && operandOperation != null)
                    {
                        if (operandOperation.Operation == '-' || operandOperation.Operation == '+')
                        {
                            // When C is a number, (A op C) is simplified. The outer operator
                            // becomes + when both operators match and - when they differ. Example:
                            // 5 - (2 - x) gives (5 - 2) + x, which becomes 3 + x.
                            if (operandOperation.Operand1 is NumberExpression)
                            {
                                // A +/- (C +/- D) = (A +/- C) -/+ D
                                char operation = newOperation.Operation == operandOperation.Operation ? '+' : '-';
                                errorMessage = OperationsFactory.CreateOperation(newOperation.Operation, newOperation.Operand1, operandOperation.Operand1).
                                    Simplify(parameterValues, out newOperand1);
                                if (!string.IsNullOrEmpty(errorMessage))
                                {
                                    return errorMessage;
                                }
                                newOperand2 = operandOperation.Operand2;
                                Expression newNumberExpression = OperationsFactory.CreateOperation(operation, newOperand1, newOperand2);
                                newNumberExpression.OriginalExpression = this.OriginalExpression;
                                simplifiedExpression = newNumberExpression;
                                return null;
                            }
                            // When D is a number, (A op' D) is built, where op' is + when both
                            // operators match and - when they differ. The outer operator is
                            // applied to C. Example: 5 - (x - 2) gives (5 + 2) - x, which becomes
                            // 7 - x.
                            if (operandOperation.Operand2 is NumberExpression)
                            {
                                // A + (C - D) = (A - D) + C
                                char operation = newOperation.Operation == operandOperation.Operation ? '+' : '-';
                                errorMessage = OperationsFactory.CreateOperation(operation, newOperation.Operand1, operandOperation.Operand2).Simplify(parameterValues, out newOperand1);
                                if (!string.IsNullOrEmpty(errorMessage))
                                {
                                    return errorMessage;
                                }
                                newOperand2 = operandOperation.Operand1;
                                Expression newNumberExpression = OperationsFactory.CreateOperation(newOperation.Operation, newOperand1, newOperand2);
                                newNumberExpression.OriginalExpression = this.OriginalExpression;
                                simplifiedExpression = newNumberExpression;
                                return null;
                            }
                        }
                    }

                    // Mirror case with the number on the right: (C op2 D) op A.
                    operandOperation = newOperation.Operand1 as OperationExpression;
                    if (newOperation.Operand2 is NumberExpression && operandOperation != null)
                    {
                        if (operandOperation.Operation == '-' || operandOperation.Operation == '+')
                        {
                            // When C is a number, (C op A) is built and the inner operator is kept
                            // for D. Example: (10 + x) - 4 gives (10 - 4) + x, which becomes 6 +
                            // x.
                            if (operandOperation.Operand1 is NumberExpression)
                            {
                                // (C +/- D) - A = (C - A) +/- D
                                errorMessage = OperationsFactory.CreateOperation(newOperation.Operation, operandOperation.Operand1, newOperation.Operand2).Simplify(parameterValues, out newOperand1);
                                if (!string.IsNullOrEmpty(errorMessage))
                                {
                                    return errorMessage;
                                }
                                newOperand2 = operandOperation.Operand2;
                                Expression newNumberExpression = OperationsFactory.CreateOperation(operandOperation.Operation, newOperand1, newOperand2);
                                newNumberExpression.OriginalExpression = this.OriginalExpression;
                                simplifiedExpression = newNumberExpression;
                                return null;
                            }
                            // When D is a number, (D op' A) is built, where op' is + when both
                            // operators match and - when they differ. The inner operator is kept
                            // for C. Example: (x - 3) + 5 gives x - (3 - 5), which becomes x -
                            // (-2).
                            if (operandOperation.Operand2 is NumberExpression)
                            {
                                // (C - D) - A = C - (D + A)
                                // (C + D) - A = C + (D - A)
                                char operation = newOperation.Operation.Equals(operandOperation.Operation) ? '+' : '-';
                                newOperand1 = operandOperation.Operand1;
                                errorMessage = OperationsFactory.CreateOperation(operation, operandOperation.Operand2, newOperation.Operand2).Simplify(parameterValues, out newOperand2);
                                if (!string.IsNullOrEmpty(errorMessage))
                                {
                                    return errorMessage;
                                }
                                Expression newNumberExpression = OperationsFactory.CreateOperation(operandOperation.Operation, newOperand1, newOperand2);
                                newNumberExpression.OriginalExpression = this.OriginalExpression;
                                simplifiedExpression = newNumberExpression;
                                return null;
                            }
                        }
                    }
                }

                // No folding or regrouping applied, so the result is the node rebuilt from the
                // simplified operands.
                simplifiedExpression = newOperation;
                return null;
            }

            /// <summary>
            /// Marks each operand element with an index attribute of 1 or 2; FromXml finds the
            /// operands by that attribute, not by their position.
            /// </summary>
            public override XElement ToXml()
            {
                XElement element = base.ToXml();
                XElement operand1 = this.Operand1.ToXml();
                operand1.Add(new XAttribute("index", 1));
                XElement operand2 = this.Operand2.ToXml();
                operand2.Add(new XAttribute("index", 2));
                element.Add(new XElement("operation", this.Info.Operation),
                    operand1, operand2);
                return element;
            }

            /// <summary>
            /// Both operands must rebind. &amp;&amp; stops at the first failure, so the right
            /// operand is not visited if the left one fails.
            /// </summary>
            public override bool ChangeBlock(Block block)
            {
                return this.Operand1.ChangeBlock(block) && this.Operand2.ChangeBlock(block);
            }

            /// <summary>
            /// Substitution descends into both operands first; after that, any operand that is
            /// itself the target parameter is replaced. The replacement comes after the descent, so
            /// this call does not walk the inserted expression.
            /// </summary>
            internal override void DoSubstitution(ParameterExpression parameterExpression, Expression expression)
            {
                this.Operand1.Substitute(parameterExpression, expression);
                this.Operand2.Substitute(parameterExpression, expression);

                ParameterExpression op1 = this.Operand1 as ParameterExpression;
                ParameterExpression op2 = this.Operand2 as ParameterExpression;

                if (op1 != null && op1.Parameter == parameterExpression.Parameter)
                {
                    // Each replaced operand gets its own clone, so two replaced spots never share
                    // one node.
                    this.Operand1 = (Expression) expression.Clone();
                }
                if (op2 != null && op2.Parameter == parameterExpression.Parameter)
                {
                    this.Operand2 = (Expression)expression.Clone();
                }
            }

            /// <summary>
            /// Evaluates left then right, and returns the first operand error unchanged, so the
            /// delegate only ever sees results without errors.
            /// </summary>
            internal override ExpressionResult Evaluate(Dictionary<Parameter, double> parameterValues)
            {
                // Operands:
                ExpressionResult operandResult1 = this.Operand1.Evaluate(parameterValues);
                if (operandResult1.Error)
                {
                    return operandResult1;
                }
                ExpressionResult operandResult2 = this.Operand2.Evaluate(parameterValues);
                if (operandResult2.Error)
                {
                    return operandResult2;
                }

                return this.Info.Execute(this, operandResult1, operandResult2);
            }

            protected override bool FromXml(XElement expressionElement, IList<Parameter> parameters, Block parentBlock)
            {
                if (!base.FromXml(expressionElement, parameters, parentBlock))
                {
                    return false;
                }

                // The operation element must hold exactly one character, because the table is
                // keyed by single characters.
                string operationString = Xml.GetString(expressionElement.Element("operation"), string.Empty);
                if (string.IsNullOrEmpty(operationString) || operationString.Length > 1)
                {
                    Global.Error("Create OperationExpression from XML", string.Format("Wrong operation: {0}",
                        operationString), true, true);
                    return false;
                }
                this.Info = OperationsFactory.GetOperationInfo(operationString[0]);
                if (this.Info == null)
                {
                    Global.Error("Create OperationExpression from XML", string.Format("Can not find operation: {0}",
                        operationString), true, true);
                    return false;
                }

                // Operands:
                List<XElement> operands =
                    expressionElement.Elements("expression").ToList();
                // Elements with no index attribute read as -1 and never match. If an index is
                // repeated, the first element with it in document order wins.
                XElement operand1Element =
                    operands.FirstOrDefault(e => Xml.GetInt(e.Attribute("index"), -1) == 1);
                XElement operand2Element =
                    operands.FirstOrDefault(e => Xml.GetInt(e.Attribute("index"), -1) == 2);
                if (operand1Element == null || operand2Element == null)
                {
                    Global.Error("Create OperationExpression from XML", "Operation must have two operands",
                        true, true);
                    return false;
                }

                // A null from CreateFromXml makes this method return false without reporting an
                // error of its own.
                this.Operand1 = Expression.CreateFromXml(operand1Element, parameters, parentBlock);
                this.Operand2 = Expression.CreateFromXml(operand2Element, parameters, parentBlock);
                if (this.Operand1 == null || this.Operand2 == null)
                {
                    return false;
                }

                return true;
            }
        }
    }
}
