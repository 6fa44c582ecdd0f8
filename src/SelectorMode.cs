/*
 * Lists four selector modes: Cell, Worksheet, Workbook and CellContent.
 */
namespace ExcelXBRLGen
{
    public enum SelectorMode
    {
        Cell,
        Worksheet,
        Workbook,
        CellContent
    }
}
