using DASY.Parameters;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Excel
{
    public partial class Excel
    {
        /// <summary>
        /// The file the open workbook was read from.
        /// </summary>
        private string openedFile;

        /// <summary>
        /// Writes each input into its cell, lets the workbook recalculate and reads each output
        /// from its cell. The workbook is opened on the first computation and stays open until
        /// Finish. A cell that holds no number gives NaN when AllowNaN is set, an error otherwise.
        /// </summary>
        public override string Compute(Dictionary<Parameter, double> variables, out Dictionary<Parameter, double> results)
        {
            results = new Dictionary<Parameter, double>();

            // A file chosen in the settings after the workbook was opened is opened anew.
            if (this.openedFile != this.excelFile.FullPath)
            {
                this.wb = null;
            }

            string error = this.OpenExcelFile();
            if (error != null)
            {
                return error;
            }

            this.openedFile = this.excelFile.FullPath;

            try
            {
                foreach (KeyValuePair<Parameter, double> variable in variables)
                {
                    ExcelCell cell = this.cells[variable.Key.Name.ToUpper()];
                    this.GetSheet(cell.Worksheet).get_Range(cell.Cell, Missing.Value).Value2 = variable.Value;
                }

                // An instance started here calculates manually, so the outputs follow the new
                // inputs only after this call.
                application.Calculate();

                foreach (Parameter parameter in this.RightParameters)
                {
                    ExcelCell cell = this.cells[parameter.Name.ToUpper()];
                    object value = this.GetSheet(cell.Worksheet).get_Range(cell.Cell, Missing.Value).Value2;
                    if (value is double)
                    {
                        results.Add(parameter, (double)value);
                    }
                    else if (this.AllowNaN)
                    {
                        results.Add(parameter, double.NaN);
                    }
                    else
                    {
                        return string.Format("Cell {0} on worksheet {1} of Excel file {2} does not hold a number for parameter \"{3}\".", cell.Cell, cell.Worksheet, this.excelFile.FullPath, parameter.Name);
                    }
                }

                if (this.saveFile)
                {
                    // A workbook is saved with the calculation mode of the instance, so the mode
                    // read when the file was opened is put back while saving.
                    application.Calculation = calculation;
                    this.wb.Save();
                    if (quitExcel)
                    {
                        application.Calculation = XlCalculation.xlCalculationManual;
                    }
                }
            }
            catch (Exception ex)
            {
                return string.Format("Excel error in block \"{0}\" with file {1}: {2}", this.Name, this.excelFile.FullPath, ex.Message);
            }

            return null;
        }

        /// <summary>
        /// The worksheet with a 1-based number, kept in sheetObjects after its first use.
        /// </summary>
        private _Worksheet GetSheet(int number)
        {
            _Worksheet sheet;
            if (!this.sheetObjects.TryGetValue(number, out sheet))
            {
                sheet = (_Worksheet)this.sheets[number];
                this.sheetObjects.Add(number, sheet);
            }

            return sheet;
        }
    }
}
