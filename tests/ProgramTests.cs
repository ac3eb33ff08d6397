using System;
using System.IO;
using DASY.Blocks.CAD;
using DASY.Models;
using DASY.UI;
using DASY.UI.Controls;
using Xunit;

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
                Assert.Equal(3, view.RootModel.Blocks.Count);
                Assert.False(view.RootModel.Modified);

                form.Close();
                Assert.True(form.IsDisposed);
            }
            finally
            {
                Global.NotificationHandler = null;
                Global.QuestionHandler = null;
                Global.UpdateGuiHandler = null;
                File.Delete(file);
            }
        }
    }
}
