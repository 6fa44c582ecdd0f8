// Stand-in for Excel opening a workbook: reads an .xlsx file with ClosedXML into the stand-in's cells.
using System;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;
using Microsoft.Office.Interop.Excel;

namespace OfficeStubs
{
    /// <summary>Reads sheets, cell values, displayed texts, indent levels, merged areas, defined names and selections.</summary>
    internal static class XlsxReader
    {
        public static void Load(Workbook book, string path)
        {
            using (var file = new XLWorkbook(path))
            {
                Worksheet active = null;
                foreach (IXLWorksheet ws in file.Worksheets)
                {
                    Worksheet sheet = book.AddSheet(ws.Name);
                    foreach (IXLCell cell in ws.CellsUsed(XLCellsUsedOptions.All))
                    {
                        CellData data = sheet.GetCell(cell.Address.RowNumber, cell.Address.ColumnNumber, true);
                        data.Value = ReadValue(cell);
                        data.Text = ReadText(cell, data.Value);
                        data.IndentLevel = cell.Style.Alignment.Indent;
                    }
                    foreach (IXLRange merged in ws.MergedRanges)
                    {
                        sheet.Merge(ToArea(merged.RangeAddress));
                    }
                    foreach (IXLDefinedName name in ws.DefinedNames)
                    {
                        book.AddName(name.Name, name.RefersTo, sheet);
                    }
                    LoadSelection(ws, sheet);
                    if (ws.TabActive && active == null)
                    {
                        active = sheet;
                    }
                }
                foreach (IXLDefinedName name in file.DefinedNames)
                {
                    book.AddName(name.Name, name.RefersTo, null);
                }
                if (book.SheetList.Count == 0)
                {
                    throw new InvalidOperationException("The workbook has no worksheet.");
                }
                book.ActiveSheet = active ?? book.SheetList[0];
            }
        }

        private static object ReadValue(IXLCell cell)
        {
            XLCellValue value;
            try
            {
                value = cell.Value;
            }
            catch (Exception)
            {
                value = cell.CachedValue;
            }
            switch (value.Type)
            {
                case XLDataType.Blank:
                    return null;
                case XLDataType.Boolean:
                    return value.GetBoolean();
                case XLDataType.Number:
                    return value.GetNumber();
                case XLDataType.DateTime:
                    return value.GetDateTime();
                case XLDataType.TimeSpan:
                    return value.GetTimeSpan().TotalDays;
                default:
                    return value.ToString();
            }
        }

        private static string ReadText(IXLCell cell, object value)
        {
            try
            {
                return cell.GetFormattedString();
            }
            catch (Exception)
            {
                return Convert.ToString(value);
            }
        }

        private static void LoadSelection(IXLWorksheet ws, Worksheet sheet)
        {
            List<CellArea> areas = ws.SelectedRanges.Select(r => ToArea(r.RangeAddress)).ToList();
            IXLCell activeCell = ws.ActiveCell;
            if (areas.Count == 0 && activeCell == null)
            {
                return;
            }
            if (areas.Count == 0)
            {
                areas.Add(CellArea.Cell(activeCell.Address.RowNumber, activeCell.Address.ColumnNumber));
            }
            int row = activeCell != null ? activeCell.Address.RowNumber : areas[0].Row1;
            int col = activeCell != null ? activeCell.Address.ColumnNumber : areas[0].Col1;
            sheet.SetSelection(areas, row, col);
        }

        private static CellArea ToArea(IXLRangeAddress address)
        {
            return new CellArea(address.FirstAddress.RowNumber, address.FirstAddress.ColumnNumber,
                address.LastAddress.RowNumber, address.LastAddress.ColumnNumber);
        }
    }
}
