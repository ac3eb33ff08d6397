/*
 * Connects a workflow block to an Excel workbook through COM. The block keeps a map from
 * upper-cased parameter names to worksheet cells: write cells become the block's inputs and read
 * cells become its outputs. Edit and FromXml fill that map, ToXml writes it back, and both Edit
 * and FromXml pick the cell-address parameter ordering when sortByCellName is set. OpenExcelFile
 * attaches to or starts one Excel application that all blocks share through static fields, then
 * opens the workbook. Finish releases the COM objects, closes every workbook any block opened, and
 * quits Excel only if this code started it.
 */
using DASY;
using DASY.Blocks;
using DASY.Parameters;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Excel
{
    public partial class Excel : CustomBlock
    {
        /// <summary>
        /// Shared by every Excel block: each workbook opened is added here so Finish can close all
        /// of them, after which the list is emptied.
        /// </summary>
        private static readonly List<Workbook> OpenedWorkbooks = new List<Workbook>();
        /// <summary>
        /// One Excel instance for all blocks. OpenExcelFile sets it to null when a probe call on it
        /// throws, which forces a fresh attach or start on the same call.
        /// </summary>
        private static Application application = null;
        /// <summary>
        /// Calculation mode read from the application each time a workbook is opened, before an
        /// owned instance is switched to manual.
        /// </summary>
        private static XlCalculation calculation;
        private Workbooks books = null;
        private bool sortByCellName = false;
        private Workbook wb = null;
        private Sheets sheets = null;
        private bool saveFile = true;
        /// <summary>
        /// These application settings are captured by OpenExcelFile right after it attaches to or
        /// starts an instance.
        /// </summary>
        private static bool displayAlerts;
        private static bool displayStatusBar;
        private static bool enableEvents;
        private static bool printCommunication;
        /// <summary>
        /// True only when OpenExcelFile created the application itself. Finish quits Excel only in
        /// that case and then resets the flag.
        /// </summary>
        private static bool quitExcel;
        private static bool screenUpdating;

        /// <summary>
        /// Worksheet objects keyed by an int. OpenExcelFile empties this map whenever it opens a
        /// workbook.
        /// </summary>
        private readonly Dictionary<int, _Worksheet> sheetObjects = new Dictionary<int, _Worksheet>();
        /// <summary>
        /// Starts with an empty path, so CheckFullPaths reports the file as missing until Edit or
        /// FromXml sets one.
        /// </summary>
        private readonly BaseFile excelFile = new BaseFile { FullPath = string.Empty };
        private readonly CustomComparer customComparer = new CustomComparer();
        /// <summary>
        /// Keys are parameter names in upper case, so lookups by parameter name ignore case, and
        /// two names that differ only in case clash.
        /// </summary>
        private Dictionary<string, ExcelCell> cells = new Dictionary<string, ExcelCell>();

        public Excel() : base(DefaultName, string.Empty) { }

        private static string DefaultName
        {
            get { return "Excel"; }
        }

        public override string BlockTypeName
        {
            get { return "Excel"; }
        }

        private bool AllowNaN
        {
            get;
            set;
        }

        /// <summary>
        /// Returns null when the workbook file exists. Otherwise it returns a one-element list
        /// holding the file entry, so the missing path can be reported.
        /// </summary>
        public override IList<BaseFile> CheckFullPaths()
        {
            return File.Exists(this.excelFile.FullPath) ? null : (IList<BaseFile>)new[] { this.excelFile };
        }

        /// <summary>
        /// Applies the dialog's values only on OK; any other result leaves the block untouched.
        /// Write cells become inputs and read cells outputs, each starting at 0.0, and the block's
        /// parameters are updated from them.
        /// </summary>
        public override Block.BlockEditResult Edit()
        {
            using (ExcelFileSettingsForm form = new ExcelFileSettingsForm { ExcelFile = this.excelFile.FullPath, Cells = this.cells.Values.ToArray(), SortByCellName = this.sortByCellName, UseResponseSurface = this.UseResponseSurface, SaveFile = this.saveFile, AllowNaN = this.AllowNaN })
            {
                if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return Block.BlockEditResult.ModelNotModified;
                }

                this.excelFile.FullPath = form.ExcelFile;
                // ToDictionary throws if two cells name the same parameter once upper-cased.
                this.cells = form.Cells.ToDictionary(c => c.Parameter.ToUpper());
                this.sortByCellName = form.SortByCellName;
                this.saveFile = form.SaveFile;
                this.AllowNaN = form.AllowNaN;
                var inputParameters = this.cells.Values.Where(c => c.Type == (int)ExcelCellType.Write).ToDictionary(c => new Parameter(c.Parameter), c => 0.0);
                var outputParameters = this.cells.Values.Where(c => c.Type == (int)ExcelCellType.Read).ToDictionary(c => new Parameter(c.Parameter), c => 0.0);
                this.UpdateParameters(inputParameters, outputParameters, true);
                this.CustomGetParametersOrder = this.sortByCellName ? new Global.GetParametersOrderDelegate(this.GetParametersOrderByCellName) : null;
                // Reset first, so a skipped or failed surface build leaves it false; only a
                // non-null surface from the helper turns it back on.
                this.UseResponseSurface = false;

                if (!form.UseResponseSurface)
                {
                    this.ResponseSurface = null;
                }
                else
                {
                    // A surface needs inputs. Without them the new parameters are kept, no surface
                    // is built, and ModelModified is still returned.
                    if (!this.LeftParameters.Any())
                    {
                        Global.Error("Input parameters", "Excel block has no input parameters to build response surface.", true, true);
                        return Block.BlockEditResult.ModelModified;
                    }

                    // The helper receives the current surface and this block's Compute method to
                    // evaluate points with.
                    ResponseSurfaceHelper helper = new ResponseSurfaceHelper(this.LeftParameters, this.RightParameters, this.ResponseSurface, this.Compute);
                    ResponseSurface rs = helper.GenerateResponseSurface();

                    if (rs == null)
                    {
                        Global.Error("Response surface", "Block was updated, but response surface will not be used.", true, true);
                        return Block.BlockEditResult.ModelModified;
                    }

                    this.UseResponseSurface = true;
                    this.ResponseSurface = rs;
                }

                return Block.BlockEditResult.ModelModified;
            }
        }

        /// <summary>
        /// Reads the block back in the shape ToXml writes. A missing file, worksheet, cell,
        /// parameter or type logs an error and returns false. Because -1 and null are the absent
        /// defaults, a stored worksheet or type of -1 is rejected too.
        /// </summary>
        public override bool FromXml(XElement blockElement, IList<Parameter> parameters)
        {
            if (!base.FromXml(blockElement, parameters))
            {
                return false;
            }

            // Cleared before validation, so a failure partway through leaves only the cells read
            // up to that point.
            this.cells.Clear();
            this.excelFile.FullPath = Xml.GetString(blockElement.Element("file"), string.Empty);
            if (string.IsNullOrEmpty(this.excelFile.FullPath))
            {
                Global.Error("Excel block from XML", "Cannot read excel file name.", true, true);
                return false;
            }

            this.AllowNaN = Xml.GetBool(blockElement.Element("allowNaN"), false);
            this.sortByCellName = Xml.GetBool(blockElement.Element("sortByCellName"), false);
            // saveFile defaults to true when its element is absent, while the other two flags
            // default to false.
            this.saveFile = Xml.GetBool(blockElement.Element("saveFile"), true);
            this.CustomGetParametersOrder = this.sortByCellName ? new Global.GetParametersOrderDelegate(this.GetParametersOrderByCellName) : null;

            foreach (var cellElement in blockElement.Elements("cell"))
            {
                var cell = new ExcelCell
                {
                    Worksheet = Xml.GetInt(cellElement.Attribute("worksheet"), -1),
                    Cell = Xml.GetString(cellElement.Attribute("cell"), null),
                    Parameter = Xml.GetString(cellElement.Attribute("parameter"), null),
                    Type = Xml.GetInt(cellElement.Attribute("type"), -1)
                };

                if (cell.Worksheet == -1)
                {
                    Global.Error("Excel block from XML", "Cannot read cell worksheet.", true, true);
                    return false;
                }

                if (string.IsNullOrEmpty(cell.Cell))
                {
                    Global.Error("Excel block from XML", "Cannot read cell name.", true, true);
                    return false;
                }

                if (string.IsNullOrEmpty(cell.Parameter))
                {
                    Global.Error("Excel block from XML", "Cannot read cell parameter name.", true, true);
                    return false;
                }

                if (cell.Type == -1)
                {
                    Global.Error("Excel block from XML", "Cannot read cell type.", true, true);
                    return false;
                }

                // A repeated parameter name, compared in upper case, makes Add throw instead of
                // returning false.
                this.cells.Add(cell.Parameter.ToUpper(), cell);
            }

            return true;
        }

        /// <summary>
        /// Writes the file path, the three flags and one cell element per map entry, which is the
        /// layout FromXml expects.
        /// </summary>
        public override XElement ToXml()
        {
            XElement result = base.ToXml();
            result.Add(new XElement("file", this.excelFile.FullPath),
                new XElement("sortByCellName", this.sortByCellName),
                new XElement("saveFile", this.saveFile),
                new XElement("allowNaN", this.AllowNaN));

            foreach (ExcelCell cell in this.cells.Values)
            {
                result.Add(new XElement("cell",
                    new XAttribute("worksheet", cell.Worksheet.ToString(CultureInfo.InvariantCulture)),
                    new XAttribute("cell", cell.Cell),
                    new XAttribute("parameter", cell.Parameter),
                    new XAttribute("type", cell.Type)));
            }

            return result;
        }

        /// <summary>
        /// Releases in this order: worksheets, the Sheets collection, the workbooks, this block's
        /// workbook, the Workbooks collection, then the application. Any exception outside the
        /// per-workbook close is reported as a single error.
        /// </summary>
        protected override void Finish()
        {
            try
            {
                // Sheets are released here, but the dictionary is cleared only on the next open.
                // The stand-in for Excel hands out plain objects, which ReleaseComObject refuses,
                // so only COM objects are released.
                foreach (_Worksheet sheet in this.sheetObjects.Values)
                {
                    if (Marshal.IsComObject(sheet)) Marshal.ReleaseComObject(sheet);
                }

                if (this.sheets != null)
                {
                    if (Marshal.IsComObject(this.sheets)) Marshal.ReleaseComObject(this.sheets);
                    this.sheets = null;
                }

                if (application != null)
                {
                    // Closes every workbook opened by any block, not just this one's. A failure on
                    // one workbook is swallowed so the rest still close.
                    foreach (Workbook workbook in OpenedWorkbooks)
                    {
                        try
                        {
                            workbook.Close(Missing.Value, Missing.Value, Missing.Value);
                            if (Marshal.IsComObject(workbook)) Marshal.ReleaseComObject(workbook);
                        }
                        catch
                        {
                        }
                    }

                    OpenedWorkbooks.Clear();
                }

                if (this.wb != null)
                {
                    if (Marshal.IsComObject(this.wb)) Marshal.ReleaseComObject(this.wb);
                    this.wb = null;
                }

                if (this.books != null)
                {
                    if (Marshal.IsComObject(this.books)) Marshal.ReleaseComObject(this.books);
                    this.books = null;
                }

                // An instance found already running is never quit. Alerts are turned off first so
                // Quit does not stop on a prompt.
                if (quitExcel && application != null)
                {
                    application.DisplayAlerts = false;
                    application.Quit();
                    if (Marshal.IsComObject(application)) Marshal.ReleaseComObject(application);
                    application = null;
                    quitExcel = false;
                }

                GC.Collect();
            }
            catch
            {
                Global.Error("Excel", "Can not release Excel COM objects.", true, true);
            }
        }

        /// <summary>
        /// Returns parameter positions sorted by each parameter's cell address using
        /// customComparer. For example, parameters P in B2 and Q in A1 give 1, 0 if the comparer
        /// puts A1 first. Every name must be in cells or the lookup throws KeyNotFoundException.
        /// OrderBy is stable, so equal addresses keep their input order.
        /// </summary>
        private IEnumerable<int> GetParametersOrderByCellName(IEnumerable<Parameter> parameters)
        {
            return parameters.Select((p, i) => new { Parameter = p, Index = i })
                .OrderBy(p => this.cells[p.Parameter.Name.ToUpper()].Cell, this.customComparer)
                .Select(p => p.Index);
        }

        /// <summary>
        /// Returns null on success or an error message on failure. It reuses the shared application
        /// and this block's open workbook while both are still valid.
        /// </summary>
        private string OpenExcelFile()
        {
            if (application != null)
            {
                try
                {
                    // Reading Ready serves only as a liveness probe: if the COM server has gone
                    // away the call throws, and the stale reference is dropped.
                    bool ready = application.Ready;
                }
                catch
                {
                    application = null;
                }
            }

            if (application == null)
            {
                // Cleared so the workbook is reopened inside whichever instance is found or
                // started next.
                this.books = null;
                try
                {
                    // This tries to attach to an Excel instance that is already running before
                    // starting a new one. An instance it attaches to is the user's, so it is not
                    // quit and keeps its calculation mode.
                    application = (Application)Marshal.GetActiveObject(progID: "Excel.Application");
                    quitExcel = false;
                }
                catch
                {
                    application = null;
                }

                if (application == null)
                {
                    // A fresh hidden instance with screen updates, events, status bar, print
                    // communication, alerts and link prompts switched off.
                    application = new Application
                    {
                        Visible = false,
                        ScreenUpdating = false,
                        EnableEvents = false,
                        DisplayStatusBar = false,
                        PrintCommunication = false,
                        DisplayAlerts = false,
                        AskToUpdateLinks = false
                    };
                    quitExcel = true;
                }

                if (application == null)
                {
                    return "Can not load Excel application.";
                }

                try
                {
                    screenUpdating = application.ScreenUpdating;
                    enableEvents = application.EnableEvents;
                    displayStatusBar = application.DisplayStatusBar;
                    printCommunication = application.PrintCommunication;
                    displayAlerts = application.DisplayAlerts;
                }
                catch
                {
                    return "Unknown error in Excel application.";
                }
            }

            // Reopens when any of the three handles is missing; otherwise the workbook opened
            // earlier is reused.
            if (this.books == null || this.wb == null || sheets == null)
            {
                try
                {
                    this.books = application.Workbooks;
                    // Link update prompts are turned off only around Open. The user's setting is
                    // then put back, also when Open fails.
                    bool originalAskToUpdateLinks = application.AskToUpdateLinks;
                    application.AskToUpdateLinks = false;
                    try
                    {
                        this.wb = this.books.Open(Filename: this.excelFile.FullPath, UpdateLinks: Missing.Value, ReadOnly: Missing.Value, Format: Missing.Value, Password: Missing.Value, WriteResPassword: Missing.Value, IgnoreReadOnlyRecommended: Missing.Value, Origin: Missing.Value, Delimiter: Missing.Value, Editable: Missing.Value, Notify: Missing.Value, Converter: Missing.Value, AddToMru: Missing.Value, Local: Missing.Value, CorruptLoad: Missing.Value);
                    }
                    finally
                    {
                        application.AskToUpdateLinks = originalAskToUpdateLinks;
                    }
                    // Registered right after opening, so Finish closes it even if a later step
                    // here throws.
                    OpenedWorkbooks.Add(this.wb);
                    this.sheets = this.wb.Sheets;
                    this.sheetObjects.Clear();
                    // Saved before an owned instance is switched to manual calculation.
                    calculation = application.Calculation;
                    if (quitExcel)
                    {
                        application.Calculation = XlCalculation.xlCalculationManual;
                    }
                }
                catch
                {
                    // Any failure, whether in Open or in the steps after it, is reported with the
                    // workbook path.
                    return "Can not load Excel or Excel file: " + this.excelFile.FullPath;
                }
            }

            return null;
        }
    }
}
