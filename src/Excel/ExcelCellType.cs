namespace Excel
{
    /// <summary>
    /// What the block does with a cell: Write puts an input parameter's value into it, Read takes
    /// an output parameter's value from it. ExcelCell.Type holds these as 0 and 1.
    /// </summary>
    public enum ExcelCellType
    {
        Write = 0,
        Read = 1
    }
}
