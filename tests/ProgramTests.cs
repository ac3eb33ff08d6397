/*
 * Starts the application's main form on a saved model, and shows both XY plot forms with empty
 * data sets, answering their dialogs through the shared Dialogs helpers. The first test writes a
 * model file and a settings file beforehand and clears the global handlers afterwards.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DASY.Blocks.CAD;
using DASY.Models;
using DASY.UI;
using DASY.UI.Controls;
using Xunit;
using static DASY.Tests.Dialogs;

namespace DASY.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void StartOpensSavedModelAndClosesCleanly()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".DASYModel");
            // A CAD block whose dialog was never opened has no CAD system yet.
            Model model = CoreTests.BuildModel();
            // Added after building so that the saved model holds a CAD block with no CAD system,
            // which opening must cope with.
            model.Blocks.Add(new CadBlock { ParentModel = model });
            model.SaveAs(file);
            // An existing settings file, so that loading it shows no message.
            File.WriteAllText(Path.Combine(Global.AssemblyDir, "Settings.xml"), "<settings/>");
            try
            {
                Program.Start();
                MainForm form = Program.MainForm;
                form.Show();

                ModelView view = form.OpenModel(file);
                // Three blocks in all, the CAD block among them.
                Assert.Equal(3, view.RootModel.Blocks.Count);
                // Opening must not mark the model as modified.
                Assert.False(view.RootModel.Modified);

                form.Close();
                // Closing must also dispose the form.
                Assert.True(form.IsDisposed);
            }
            finally
            {
                // The handlers are cleared so that none left by this run reach the closed form in
                // later tests.
                Global.NotificationHandler = null;
                Global.QuestionHandler = null;
                Global.UpdateGuiHandler = null;
                File.Delete(file);
            }
        }

        [Fact]
        public void PlotFormsWithSetsOfNoPointsCloseWithNoDataMessage()
        {
            var plot = new XYPlotForm();
            // Each form gets one set with no points, which must give a message rather than a plot.
            plot.DataSets.Add(new XYPlotForm.DataSet { Name = "x", Points = new double[0] });
            var other = new XyPlotForm();
            other.DataSets.Add(new XyPlotForm.DataSet { Name = "x", Points = new double[0] });
            foreach (Form form in new Form[] { plot, other })
                using (form)
                {
                    string title = null;
                    // The title of the box the dialog shows is captured; it must be XY plot.
                    Drive(() => form.ShowDialog(), On<Form>(box =>
                    {
                        title = box.Text;
                        box.DialogResult = DialogResult.OK;
                    }));
                    Assert.Equal("XY plot", title);
                }
        }
    }
}
