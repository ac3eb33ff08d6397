// A stand-in for the Application object of Microsoft.Office.Interop.Excel. There is no Excel
// here: workbooks are read with ClosedXML, which also evaluates their formulas. The display and
// event flags are kept only so that the program's code can set and read them back.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        private readonly Workbooks workbooks;
        private bool quit;

        public Application()
        {
            this.workbooks = new Workbooks(this);
            this.Calculation = XlCalculation.xlCalculationAutomatic;
            Running++;
        }

        /// <summary>
        /// Instances made and not quit: with Excel, the processes that would still be running.
        /// </summary>
        public static int Running { get; private set; }

        public bool AskToUpdateLinks { get; set; }

        public XlCalculation Calculation { get; set; }

        public bool DisplayAlerts { get; set; }

        public bool DisplayStatusBar { get; set; }

        public bool EnableEvents { get; set; }

        public bool PrintCommunication { get; set; }

        /// <summary>
        /// Always true: the stand-in runs in the program's own process, so it cannot go away.
        /// </summary>
        public bool Ready
        {
            get { return true; }
        }

        public bool ScreenUpdating { get; set; }

        public bool Visible { get; set; }

        public Workbooks Workbooks
        {
            get { return this.workbooks; }
        }

        /// <summary>
        /// Recalculates every formula of every open workbook.
        /// </summary>
        public void Calculate()
        {
            foreach (Workbook workbook in this.workbooks.Opened)
            {
                workbook.Recalculate();
            }
        }

        /// <summary>
        /// Closes every open workbook without saving it; the instance no longer counts as running.
        /// </summary>
        public void Quit()
        {
            foreach (Workbook workbook in new List<Workbook>(this.workbooks.Opened))
            {
                workbook.Close(false, null, null);
            }

            if (!this.quit)
            {
                this.quit = true;
                Running--;
            }
        }
    }
}
