/*
 * Tests the model core. It builds a two-block relations model, saves and reloads it, and solves it
 * with each solver. It also covers the expression parser's equation form, operator precedence and
 * rejected input, the solver's error and retry behaviour, and loading the older 2.1 file format.
 * The last tests cover failure reporting from the process executor and splitter naming. Tests that
 * change the static Settings.SolverType or a solver option put the old value back in finally, so
 * later tests start from the default solver.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using DASY.Blocks;
using DASY.Blocks.InputOutputFiles;
using DASY.Connections;
using DASY.Expressions;
using DASY.Models;
using DASY.Parameters;
using DASY.Solver;
using Xunit;

namespace DASY.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// Relations block "y = 2*x + 1" (x known, 3) connected from y to w of "z = w*w - 4".
        /// </summary>
        internal static Model BuildModel()
        {
            var model = new Model { Name = "core" };
            RelationsBlock a = AddRelations(model, new[] { "x" }, new[] { "y" }, "y = 2*x + 1");
            RelationsBlock b = AddRelations(model, new[] { "w" }, new[] { "z" }, "z = w*w - 4");
            // Only x is known; y, w and z are left for the solver.
            a.LeftParameters[0].IsKnown = true;

            var connection = new Connection();
            // The two route points are diagonal to each other, and the load test later expects
            // every segment of the loaded route to be horizontal or vertical.
            connection.Points.Add(new ConnectionPoint(100, 10));
            connection.Points.Add(new ConnectionPoint(200, 40));
            connection.SetBegin(a.RightParameters[0], a);
            connection.SetEnd(b.LeftParameters[0], b);
            connection.Refresh();
            model.Connections.Add(connection);

            // TrySetParameterValue returns true once x is set to 3.
            Assert.True(model.TrySetParameterValue(a.LeftParameters[0], 3));
            return model;
        }

        /// <summary>
        /// Builds a relations block whose parameters all name it as their Block. Each relation is
        /// parsed against those parameters, and the text goes into Relations while the expression
        /// goes into Expressions at the same index, so the two lists stay in step.
        /// </summary>
        internal static RelationsBlock AddRelations(Model model, string[] left, string[] right, params string[] relations)
        {
            var block = new RelationsBlock { ParentModel = model };
            block.LeftParameters.AddRange(left.Select(n => new Parameter(n) { Block = block }));
            block.RightParameters.AddRange(right.Select(n => new Parameter(n) { Block = block }));
            var parser = new Parser(block.Parameters);
            foreach (string relation in relations)
            {
                block.Relations.Add(relation);
                block.Expressions.Add(parser.Parse(relation));
            }
            model.Blocks.Add(block);
            return block;
        }

        [Theory]
        [InlineData(typeof(GaussNewtonSolverAlgorithm))]
        [InlineData(typeof(SteepestDescendSolverAlgorithm))]
        public void SavedModelLoadsBackAndSolves(Type solverType)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".DASYModel");
            try
            {
                // The model is saved and then read back, so solving below uses only what the file
                // kept.
                BuildModel().SaveAs(file);
                Model model = Model.LoadFromFile(file);

                Assert.Equal(2, model.Blocks.Count);
                Connection connection = model.Connections.Single();
                Assert.True(connection.Connected);
                // Zip pairs each point with the next, so each pair is one segment that must share
                // an X or a Y.
                Assert.All(connection.Points.Zip(connection.Points.Skip(1), (p, q) => p.X == q.X || p.Y == q.Y), Assert.True);

                Settings.SolverType = solverType;
                SolverAlgorithmBase solver = SolverAlgorithmBase.PrepareSolver(model);
                SolverResult result = solver.Solve(true);

                Assert.False(result.Error, result.Message);
                Dictionary<string, double> values = solver.ParameterValues.ToDictionary(p => p.Key.Name, p => p.Value);
                // y = 2*3 + 1 = 7, the connection carries 7 to w, and z = 7*7 - 4 = 45.
                Assert.Equal(7, values["y"], 3);
                Assert.Equal(7, values["w"], 3);
                Assert.Equal(45, values["z"], 2);
            }
            finally
            {
                // Settings.SolverType is static, so the first listed solver is restored for other
                // tests.
                Settings.SolverType = Settings.SolversTypesList[0];
                File.Delete(file);
            }
        }

        [Fact]
        public void ParserBuildsEquationAsDifference()
        {
            var b = new Parameter("b");
            var c = new Parameter("c");
            // The parser turns "a = right side" into a minus the right side, and it adds a itself
            // because a is not in the given list.
            Expression expression = new Parser(new[] { b, c }).Parse("a = b + 2*sin(c) - 3^2");

            Parameter a = expression.GetParameters().Single(p => p.Name == "a");
            var values = new Dictionary<Parameter, double> { { a, 1 }, { b, 4 }, { c, Math.PI / 2 } };
            // With b = 4 and sin(c) = 1 the right side is 4 + 2 - 9 = -3, so the expression is 1 -
            // (-3) = 4.
            Assert.Equal(1 - (4 + 2 - 9), expression.Evaluate(values).Value, 9);
        }

        [Theory]
        [InlineData("a = -2^2", -4)]
        [InlineData("a = -b^2", -9)]
        [InlineData("a = (-sin(c)^2)", -1)]
        [InlineData("a = -(b - 1)^2", -4)]
        public void ParserRaisesBeforeLeadingMinus(string text, double right)
        {
            var b = new Parameter("b");
            var c = new Parameter("c");
            Expression expression = new Parser(new[] { b, c }).Parse(text);

            Parameter a = expression.GetParameters().Single(p => p.Name == "a");
            var values = new Dictionary<Parameter, double> { { a, 0 }, { b, 3 }, { c, Math.PI / 2 } };
            Assert.Equal(-right, expression.Evaluate(values).Value, 9);
        }

        [Fact]
        public void SolveRestoresUnknownWrittenOnTheRight()
        {
            var model = new Model();
            // x + w = 5 and x - w = 1 give x = 3 and w = 2. The unknown y stands only on the right
            // of x*x = y, and the solver must still report it as 9.
            AddRelations(model, new[] { "x", "w", "y" }, new string[0], "x + w = 5", "x - w = 1", "x*x = y");

            SolverAlgorithmBase solver = SolverAlgorithmBase.PrepareSolver(model);
            SolverResult result = solver.Solve(true);

            Assert.False(result.Error, result.Message);
            Assert.Equal(9, solver.ParameterValues.Single(p => p.Key.Name == "y").Value, 6);
        }

        [Fact]
        public void SolveReportsInputThatNothingComputes()
        {
            // A files block with no outputs and an input that is neither known nor connected.
            var model = new Model();
            var block = new InputOutputFilesBlock { ParentModel = model };
            block.LeftParameters.Add(new Parameter("a") { Block = block });
            // Expressions are rebuilt after the input is added, so the block holds none that
            // compute a.
            block.UpdateExpressions();
            model.Blocks.Add(block);

            SolverAlgorithmBase solver = SolverAlgorithmBase.PrepareSolver(model);
            SolverResult result = null;
            // Solving runs on a background thread with a 30 second join, so a hang fails the test
            // instead of blocking the run.
            var solving = new Thread(() => result = solver.Solve(true)) { IsBackground = true };
            solving.Start();

            Assert.True(solving.Join(TimeSpan.FromSeconds(30)), "Solve does not return.");
            Assert.True(result.Error);
        }

        [Fact]
        public void SteepestDescentRetriesRunThatHitIterationLimit()
        {
            var model = new Model();
            AddRelations(model, new[] { "x", "w" }, new string[0], "x*w = 6", "x + w = 5");
            Settings.SolverType = typeof(SteepestDescendSolverAlgorithm);
            // The test treats the first option of the steepest descent solver as the iteration
            // limit and sets it to 2.
            Option limit = Settings.SolversOptionsList[Settings.SolverType][0];
            string old = limit.Value;
            limit.Value = "2";
            try
            {
                SolverAlgorithmBase solver = SolverAlgorithmBase.PrepareSolver(model);
                solver.Solve(true);

                // The start and two iterations, then two more from the new start.
                Assert.Equal(5, solver.Parameters.Single(p => p.Key.Name == "x").Value.Count);
            }
            finally
            {
                limit.Value = old;
                Settings.SolverType = Settings.SolversTypesList[0];
            }
        }

        [Fact]
        public void OldFormatFileWithSharedParameterLoads()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".DASYModel");
            try
            {
                // Format 2.1 keeps each value in its parameter element, once per block sharing it.
                BuildModel().SaveAs(file);
                XDocument document = XDocument.Load(file);
                // Rewriting the processing instruction's data to "2.1" makes the loader read the
                // file as the old format.
                document.Nodes().OfType<XProcessingInstruction>().Single().Data = "2.1";
                XElement parameters = document.Root.Element("parameters");
                XElement x = parameters.Elements("parameter").Single(p => (string)p.Attribute("name") == "x");
                x.Add(new XElement("value", 3));
                // A copy of the x element, now holding value 3, stands for the same parameter
                // listed again by a second block.
                parameters.Add(new XElement(x));
                document.Save(file);

                Model model = Model.LoadFromFile(file);

                // The copies must load as a single x with value 3, or Single would throw.
                Assert.Equal(3, model.GetAllParameterValues().Single(p => p.Key.Name == "x").Value);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ProcessReportsFailedJobAndCloses()
        {
            var messages = new List<string>();
            // The handler collects each notification's text so the job's exception message can be
            // found.
            Global.NotificationHandler = (type, title, text, log, show) => messages.Add(text);
            try
            {
                int result = -1;
                var running = new Thread(() => result = new ProcessExecutor<int>(() => { throw new InvalidOperationException("job failed"); }).Execute())
                    { IsBackground = true };
                // The executor shows a Windows Forms window, which needs a single-threaded
                // apartment thread.
                running.SetApartmentState(ApartmentState.STA);
                running.Start();

                Assert.True(running.Join(TimeSpan.FromSeconds(30)), "The dialog does not close.");
                // Execute must return 0, the default of int, rather than leave the initial -1 in
                // place.
                Assert.Equal(0, result);
                Assert.Contains(messages, m => m.Contains("job failed"));
            }
            finally
            {
                Global.NotificationHandler = null;
            }
        }

        [Theory]
        [InlineData("a + b")]
        [InlineData("a = b = c")]
        [InlineData("a = (b + 1")]
        [InlineData("a = foo(b)")]
        [InlineData("a = ")]
        public void ParserRejectsBadInput(string text)
        {
            // The cases are no equals sign, two of them, an unclosed bracket, an unknown function
            // and an empty right side; each makes Parse return null.
            Assert.Null(new Parser(null).Parse(text));
        }

        [Fact]
        public void ConnectionToSplitterInputNamesTheSplitter()
        {
            var model = new Model();
            RelationsBlock source = AddRelations(model, new string[0], new[] { "q" }, "q = 5");
            var splitter = new SplitterBlock();
            var connection = new Connection();
            connection.SetBegin(source.RightParameters[0], source);
            connection.SetEnd(splitter.LeftParameters[0], splitter);
            // Connecting a source output to the splitter's input sets the splitter's Text to that
            // parameter's name, and removing the end clears it to empty.
            Assert.Equal("q", splitter.Text);

            connection.SetEnd(null, null);
            Assert.Equal(string.Empty, splitter.Text);
        }
    }
}
