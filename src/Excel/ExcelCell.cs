namespace Excel
{
    /// <summary>
    /// A workbook cell joined to a parameter of the Excel block.
    /// </summary>
    public class ExcelCell
    {
        /// <summary>
        /// 1-based worksheet number.
        /// </summary>
        public int Worksheet { get; set; }

        /// <summary>
        /// Cell address such as "B2".
        /// </summary>
        public string Cell { get; set; }

        public string Parameter { get; set; }

        /// <summary>
        /// An ExcelCellType value as a number: 0 (Write) for an input, 1 (Read) for an output.
        /// </summary>
        public int Type { get; set; }
    }
}
