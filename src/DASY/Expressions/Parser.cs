/*
 * Turns a text equation such as "x^2=4" into an Expression tree for left side minus right side. It
 * works by rewriting the text: each recognised piece (function call, parameter, number,
 * parenthesised group, binary operation) is cut out and replaced by a token "{n}", and the token's
 * Expression is stored in the shared expressions map until the whole string is a single token.
 * ParseExpression runs the stages in a fixed order: functions, parameters, constants, then Split
 * for parentheses and operators. Function arguments re-enter ParseExpression recursively and share
 * the same map and token counter. Failures are reported through Global.Error and come back as
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DASY.Expressions.Functions;
using DASY.Expressions.Operations;
using DASY.Parameters;

namespace DASY.Expressions
{
    /// <summary>
    /// An instance keeps state between calls: expressions is cleared on each Parse, but the token
    /// counter and the parameter map are not, so a parameter first seen in one equation is reused
    /// by later ones.
    /// </summary>
    public class Parser
    {
        /// <summary>
        /// Seeds the map so each known Parameter has one ParameterExpression that every occurrence
        /// in parsed text shares. A null argument leaves the map empty, and a repeated key makes
        /// Dictionary.Add throw.
        /// </summary>
        public Parser(IEnumerable<Parameter> parameters)
        {
            this.parameters = new Dictionary<Parameter, ParameterExpression>();
            if (parameters == null)
            {
                return;
            }
            foreach (var parameter in parameters)
            {
                this.parameters.Add(parameter, new ParameterExpression(parameter));
            }
        }

        /// <summary>
        /// Precedence table, highest row first: Split reduces every '^' before any '*' or '/', and
        /// those before any '+' or '-'.
        /// </summary>
        private static readonly char[][] Operators = { new[] { '^' }, new[] { '*', '/' }, new[] { '+', '-' } };

        private readonly Dictionary<Parameter, ParameterExpression> parameters;
        /// <summary>
        /// Maps each "{n}" token in the rewritten text to the Expression it stands for; operator
        /// reduction removes the tokens it consumes.
        /// </summary>
        private readonly Dictionary<String, Expression> expressions = new Dictionary<String, Expression>();
        /// <summary>
        /// Kept so that every error message, even one from a nested argument parse, quotes the full
        /// input.
        /// </summary>
        private String initialExpression;

        public Expression Parse(String expression)
        {
            // Clearing drops the previous parse's tokens; the counter is not reset, so token names
            // never repeat.
            expressions.Clear();
            initialExpression = expression;
            // Only space characters are stripped, because the later stages expect operands and
            // operators to be adjacent; expression must not be null here.
            expression = expression.Replace(" ", String.Empty);

            var split = expression.Split(new[] { '=' });
            // Exactly one '=' is accepted, and "a=b" becomes a-b; for example "x^2=4" yields
            // x^2-4, which is zero where the equation holds.
            if (split.Length == 2)
            {
                var expressionParts = new[] { ParseExpression(split[0]), ParseExpression(split[1]) };
                // A side that fails has already reported its own error through ParseExpression.
                if (expressionParts.Any(e => e == null))
                {
                    return null;
                }

                var resultExpress = OperationsFactory.CreateOperation('-', expressionParts[0], expressionParts[1]);
                resultExpress.OriginalExpression = initialExpression;
                return resultExpress;
            }
            if (split.Length == 1)
            {
                Global.Error("Parsing error", "There is no '=' sign in expression.");
                return null;
            }
            Global.Error("Parsing error", "More then one '=' sign in expression.");
            return null;
        }

        /// <summary>
        /// Returns the index of the ')' that matches the '(' at openParenthesisIndex, counting
        /// nested pairs, or -1 if none. Example: "(a(b))" from 0 reaches depth 1 at index 2, drops
        /// back to 0 at index 4 and returns 5.
        /// </summary>
        private int FindClosingParenthesis(String expression, int openParenthesisIndex)
        {
            var parenthesisCounter = 0;
            for (var i = openParenthesisIndex + 1; i < expression.Length; i++)
            {
                if (expression[i].Equals('('))
                {
                    parenthesisCounter++;
                }
                else if (expression[i].Equals(')'))
                {
                    if (parenthesisCounter > 0)
                    {
                        parenthesisCounter--;
                    }
                    else if (parenthesisCounter == 0)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Takes the text strictly between the parentheses at startIndex and endIndex and splits it
        /// at commas. Commas inside nested parentheses are ignored, so "f(x,g(y,z))" gives the two
        /// arguments "x" and "g(y,z)", and each is parsed with ParseExpression. Returns an error
        /// string at the first argument that fails, otherwise null; "f()" yields an empty list.
        /// </summary>
        private String GetArguments(String expression, int startIndex, int endIndex, out List<Expression> arguments)
        {
            arguments = new List<Expression>();

            var parenthesisCounter = 0;
            var currentArg = String.Empty;
            for (var i = startIndex + 1; i < endIndex; i++)
            {
                var c = expression[i];
                if (c == '(') { parenthesisCounter++; }
                if (c == ')') { parenthesisCounter--; }
                // The character just before the closing parenthesis ends the final argument, so it
                // is appended before that argument is parsed.
                if ((parenthesisCounter == 0 && c == ',') || i == endIndex - 1)
                {
                    if (i == endIndex - 1) currentArg = currentArg + c;
                    var argumentExpression = ParseExpression(currentArg);
                    if (argumentExpression == null)
                    {
                        return "Incorrect expression.";
                    }
                    arguments.Add(argumentExpression);
                    currentArg = String.Empty;
                }
                else
                {
                    currentArg = currentArg + c;
                }
            }
            return null;
        }

        /// <summary>
        /// Walks back from the operator to the nearest '{'. Because operands are tokens by now,
        /// this returns the whole token before pos, e.g. "{3}" for "{3}*{4}" at pos 3. The result
        /// is empty when the operator is the first character.
        /// </summary>
        private String GetLeftOperand(String expression, int pos)
        {
            var operand = String.Empty;
            for (var i = pos - 1; i >= 0; i--)
            {
                operand = expression[i] + operand;
                if (expression[i] == '{')
                {
                    break;
                }
            }
            return operand;
        }

        private Int32 numberOfReplacedExpressions;

        /// <summary>
        /// Pre-increment makes the first token "{1}". The braces let ProcessConstants tell a
        /// token's digits apart from a real number.
        /// </summary>
        private String GetNextExpressionReplacement()
        {
            return String.Format("{{{0}}}", ++numberOfReplacedExpressions);
        }

        /// <summary>
        /// '^' binds tighter than a leading minus, so "-2^2" is -(2^2). When the operand from
        /// start up to end is raised to a power, its minus is not folded into it but becomes a
        /// factor -1 token; negative is then cleared and the operand's shift is returned, else 0.
        /// </summary>
        private Int32 NegatePower(ref String expression, Int32 start, Int32 end, ref Boolean negative)
        {
            if (!negative || end >= expression.Length || expression[end] != '^')
            {
                return 0;
            }

            negative = false;
            var token = GetNextExpressionReplacement();
            // Trace for "-2^2" with start 1: removing the '-' and inserting "{1}*" gives
            // "{1}*2^2". The '2' moves from index 1 to index 4, and 3 is returned; the token maps
            // to the constant -1.
            expression = expression.Remove(start - 1, 1).Insert(start - 1, token + "*");
            expressions.Add(token, new NumberExpression(-1));
            return token.Length;
        }

        /// <summary>
        /// Mirror of GetLeftOperand: collects characters after pos up to and including the next
        /// '}', so it returns the token that follows the operator.
        /// </summary>
        private String GetRightOperand(String expression, int pos)
        {
            var operand = String.Empty;
            for (var i = pos + 1; i < expression.Length; i++)
            {
                operand = operand + expression[i];
                if (expression[i] == '}')
                {
                    break;
                }
            }
            return operand;
        }

        /// <summary>
        /// Each stage hands its rewritten string to the next, so Split only sees tokens, operators
        /// and grouping parentheses. Functions go first so that a call's name and argument list are
        /// gone before the parameter scan runs. Empty input, such as the left side of "=4", is
        /// reported here.
        /// </summary>
        private Expression ParseExpression(String expression)
        {
            if (String.IsNullOrEmpty(expression))
            {
                Global.Error("Parsing error", String.Format("Error in expression:\n{0}", initialExpression));
                return null;
            }

            var errorMessage = ProcessFunctions(expression, out expression);
            if (!String.IsNullOrEmpty(errorMessage))
            {
                Global.Error("Parsing error", String.Format("{0}\n\nError while processing functions in expression:\n{1}", errorMessage, initialExpression));
                return null;
            }

            errorMessage = ProcessParameters(expression, out expression);
            if (!String.IsNullOrEmpty(errorMessage))
            {
                Global.Error("Parsing error", String.Format("{0}\n\nError while processing parameters in expression:\n{1}", errorMessage, initialExpression));
                return null;
            }

            errorMessage = ProcessConstants(expression, out expression);
            if (!String.IsNullOrEmpty(errorMessage))
            {
                Global.Error("Parsing error", String.Format("{0}\n\nError while processing constants in expression:\n{1}", errorMessage, initialExpression));
                return null;
            }

            Expression result;
            errorMessage = Split(expression, out result);
            if (!String.IsNullOrEmpty(errorMessage))
            {
                Global.Error("Parsing error", String.Format("{0}\n\nError while parsing expression:\n{1}", errorMessage, initialExpression));
                return null;
            }
            return result;
        }
        /// <summary>
        /// Replaces each run of digits and '.' with a token for a NumberExpression. Example:
        /// "2*{1}" becomes "{2}*{1}", and the '1' inside "{1}" is skipped by the brace check. A run
        /// that Global.TryParseDouble rejects, such as "1.2.3", stops the stage with a message.
        /// </summary>
        private String ProcessConstants(String expression, out String newExpression)
        {
            var start = -1;
            var number = String.Empty;
            newExpression = expression;
            
            for (var i = 0; i < newExpression.Length; i++)
            {
                var c = newExpression[i];
                if (Char.IsDigit(c) || (c == '.'))
                {
                    if (String.IsNullOrEmpty(number))
                    {
                        start = i;
                    }
                    number = number + c;
                    // A run that reaches the end of the string falls through so it is still
                    // converted.
                    if (i < newExpression.Length - 1)
                    {
                        continue;
                    }
                }
                if (!String.IsNullOrEmpty(number))
                {
                    var leftStartParenthesisIndex = start - 1;
                    var rightEndParenthesisIndex = start + number.Length;
                    if (leftStartParenthesisIndex >= 0 && rightEndParenthesisIndex < newExpression.Length &&
                        newExpression[leftStartParenthesisIndex] == '{' && newExpression[rightEndParenthesisIndex] == '}')
                    {
                        number = String.Empty;
                        start = -1;
                        continue;
                    }

                    Double constant;
                    if (!Global.TryParseDouble(number, out constant))
                    {
                        return String.Format("Assumed that \"{0}\" is a number.", number);
                    }

                    // A minus is folded into the number only at the start of the piece or right
                    // after '(': "-3+x" and "(-3)" both give NumberExpression(-3). A minus after
                    // an operator, as in "2*-3", stays in the text.
                    var negativeNumber = start > 0 && newExpression[start - 1] == '-' && (start == 1 || newExpression[start - 2] == '(');
                    start += NegatePower(ref newExpression, start, start + number.Length, ref negativeNumber);
                    if (negativeNumber)
                    {
                        start--;
                    }

                    // When negative, start was moved back one place, so this removal also covers
                    // the '-'.
                    newExpression = newExpression.Remove(start, number.Length + (negativeNumber ? 1 : 0));
                    var token = GetNextExpressionReplacement();
                    newExpression = newExpression.Insert(start, token);
                    // Jumps i to the token's last character so its digits are not scanned again.
                    i = start + token.Length - 1;
                    start = -1;
                    number = String.Empty;

                    expressions.Add(token, new NumberExpression(negativeNumber ? -constant : constant));
                }
            }
            return null;
        }

        /// <summary>
        /// Grows a candidate name while Global.CheckFunctionName accepts the name plus the next
        /// character. If the character that ends the name is '(', the whole call is replaced by one
        /// token. Otherwise the name is dropped and stays in the text for the later stages.
        /// </summary>
        private String ProcessFunctions(String expression, out String newExpression)
        {
            var start = -1;
            var functionName = String.Empty;
            newExpression = expression;
            
            for (var i = 0; i < newExpression.Length; i++)
            {
                var c = newExpression[i];
                if (Global.CheckFunctionName(functionName + c))
                {
                    if (String.IsNullOrEmpty(functionName))
                    {
                        start = i;
                    }
                    functionName = functionName + c;
                    if (i < newExpression.Length - 1)
                    {
                        continue;
                    }
                }
                if (!String.IsNullOrEmpty(functionName))
                {
                    if (c == '(')
                    {
                        // Arguments may contain further calls; GetArguments parses them
                        // recursively through ParseExpression, so the inner calls become tokens in
                        // the same map.
                        var end = FindClosingParenthesis(newExpression, i);
                        if(end == -1)
                        {
                            return "Parentheses mismatch.";
                        }
                        List<Expression> arguments;
                        var errorMessage = GetArguments(newExpression, i, end, out arguments);
                        if(!String.IsNullOrEmpty(errorMessage))
                        {
                            return errorMessage;
                        }

                        // A null result means no function matches this name and argument count.
                        var functionExpression = FunctionsFactory.CreateFunction(functionName, arguments);
                        if (functionExpression == null)
                        {
                            return String.Format("There is no function {0} that takes {1} arguments.", functionName, arguments.Count);
                        }

                        var negativeNumber = start > 0 && newExpression[start - 1] == '-' && (start == 1 || newExpression[start - 2] == '(');
                        // end + 1 is the position after ')', so NegatePower detects "-f(x)^2" and
                        // keeps the minus outside the power.
                        var moved = NegatePower(ref newExpression, start, end + 1, ref negativeNumber);
                        start += moved;
                        end += moved;
                        if (negativeNumber)
                        {
                            start--;
                        }
                        
                        // Removes the text from the name through the closing ')', together with
                        // the leading '-' when the call was negated.
                        newExpression = newExpression.Remove(start, end - start + 1);
                        var token = GetNextExpressionReplacement();
                        newExpression = newExpression.Insert(start, token);
                        i = start + token.Length - 1;

                        var result = negativeNumber ? OperationsFactory.CreateOperation('*', new NumberExpression(-1), functionExpression) : functionExpression;
                        expressions.Add(token, result);
                    }
                    functionName = String.Empty;
                    start = -1;
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces each name that Global.CheckParameterName accepts with a token for its shared
        /// ParameterExpression, wrapped in -1 * when it is negated. Names are matched without
        /// regard to case, so "X" and "x" are one parameter. An unknown name creates a new
        /// Parameter that stays in the map for later parses.
        /// </summary>
        private String ProcessParameters(String expression, out String newExpression)
        {
            var start = -1;
            var parName = String.Empty;
            newExpression = expression;

            for (var i = 0; i < newExpression.Length; i++)
            {
                var c = newExpression[i];
                if (Global.CheckParameterName(parName + c))
                {
                    if (String.IsNullOrEmpty(parName))
                    {
                        start = i;
                    }
                    parName = parName + c;
                    if (i < newExpression.Length - 1)
                    {
                        continue;
                    }
                }
                if (!String.IsNullOrEmpty(parName))
                {
                    var p = parameters.Keys.FirstOrDefault(par => par.Name.ToUpper().Equals(parName.ToUpper()));
                    if (p == null)
                    {
                        p = new Parameter(parName);
                        parameters.Add(p, new ParameterExpression(p));
                    }
                    var pe = parameters[p];

                    var negativeNumber = start > 0 && newExpression[start - 1] == '-' && (start == 1 || newExpression[start - 2] == '(');
                    start += NegatePower(ref newExpression, start, start + parName.Length, ref negativeNumber);
                    if (negativeNumber)
                    {
                        start--;
                    }

                    newExpression = newExpression.Remove(start, parName.Length + (negativeNumber ? 1 : 0));
                    var token = GetNextExpressionReplacement();
                    newExpression = newExpression.Insert(start, token);
                    i = start + token.Length - 1;
                    start = -1;
                    parName = String.Empty;

                    var result = negativeNumber ? OperationsFactory.CreateOperation('*', new NumberExpression(-1), pe) : pe;
                    expressions.Add(token, result);
                }
            }
            return null;
        }

        /// <summary>
        /// Works in two phases. First, each parenthesised group, taken from the first '(', is
        /// parsed recursively and replaced by a token. Then the operators are reduced in precedence
        /// order until a single token remains, and result is that token's Expression.
        /// </summary>
        private String Split(String expression, out Expression result)
        {
            result = null;
            int start;
            while ((start = expression.IndexOf('(')) != -1)
            {
                var end = FindClosingParenthesis(expression, start);
                if (end == -1) { return "Parentheses mismatch."; }
                // "()" is rejected here because its inner text would be empty.
                if (end == start + 1) { return "Empty parentheses."; }

                var stopChars = new List<Char> { '(' };
                foreach (var chars in Operators)
                {
                    stopChars.AddRange(chars);
                }
                // Here a minus also counts as a sign after an operator, not only at the start or
                // after '(': in "{1}*-({2})" the group becomes -1 times its content.
                var negativeNumber = start > 0 && expression[start - 1] == '-' && (start == 1 || stopChars.Contains(expression[start - 2]));
                var moved = NegatePower(ref expression, start, end + 1, ref negativeNumber);
                start += moved;
                end += moved;

                Expression operationExpression;
                // The inner text may hold further parentheses, which the recursive call reduces
                // the same way.
                var errorMessage = Split(expression.Substring(start + 1, end - start - 1), out operationExpression);
                if (!String.IsNullOrEmpty(errorMessage))
                {
                    return errorMessage;
                }

                Expression realExpression;
                if (negativeNumber)
                {
                    start--;
                    realExpression = OperationsFactory.CreateOperation('*', new NumberExpression(-1), operationExpression);
                }
                else
                {
                    realExpression = operationExpression;
                }

                var token = GetNextExpressionReplacement();
                // The removed span starts at the '-' when negated, so the sign is replaced along
                // with the group.
                expression = expression.Remove(start, end - start + 1);
                expression = expression.Insert(start, token);
                expressions.Add(token, realExpression);
            }

            var exit = false;
            // Each pass reduces the leftmost operator of the highest row present, then starts
            // again from '^'. This makes every operator left-associative: "a-b-c" is (a-b)-c and
            // "2^3^2" is (2^3)^2 = 64.
            while (!exit)
            {
                var found = false;
                foreach (var operators in Operators)
                {
                    var index = expression.IndexOfAny(operators);
                    if (index == -1)
                    {
                        continue;
                    }

                    var operatorChar = ' ';
                    foreach (var o in operators)
                    {
                        if (expression.IndexOf(o) == index)
                        {
                            operatorChar = o;
                            found = true;
                        }
                    }

                    if(!found)
                    {
                        throw new Exception("Operator found, but not found...");
                    }

                    var leftStr = GetLeftOperand(expression, index);
                    if (String.IsNullOrEmpty(leftStr))
                    {
                        return "Can not get left operand.";
                    }
                    Expression left;
                    if (!expressions.TryGetValue(leftStr, out left))
                    {
                        return String.Format("Can not get expression with name {0}.", leftStr);
                    }

                    var rightStr = GetRightOperand(expression, index);
                    if (String.IsNullOrEmpty(rightStr))
                    {
                        return "Can not get right operand.";
                    }
                    Expression right;
                    if (!expressions.TryGetValue(rightStr, out right))
                    {
                        return String.Format("Can not get expression with name {0}.", rightStr);
                    }

                    var expr = OperationsFactory.CreateOperation(operatorChar, left, right);
                    if (expr == null)
                    {
                        return String.Format("Unknown operator \"{0}\".", operatorChar);
                    }

                    var token = GetNextExpressionReplacement();
                    expressions.Remove(leftStr);
                    expressions.Remove(rightStr);
                    expressions.Add(token, expr);
                    // Replaces "left operator right" with the new token, e.g. "{3}*{4}+{5}"
                    // becomes "{6}+{5}".
                    expression = expression.Remove(index - leftStr.Length, leftStr.Length + rightStr.Length + 1);
                    expression = expression.Insert(index - leftStr.Length, token);
                    break;
                }
                // The loop ends when the whole string is a single known token; a lone operand such
                // as "x", rewritten as "{1}", ends on the first pass.
                exit = expressions.TryGetValue(expression, out result);

                // No operator was left but the text is not one token, e.g. "{1}{2}" from "2x".
                if (!exit && !found)
                {
                    return "Error in expression.";
                }
            }
            return null;
        }
    }
}
