using System;
using Microsoft.Office.Interop.Excel;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    /// <summary>
    /// The cell or range the user selected in Excel, with its book and sheet.
    /// </summary>
    public class CellSelectedEventArgs : EventArgs
    {
        public CellSelectedEventArgs(Workbook book, _Worksheet sheet, Range target)
        {
            Book = book;
            Sheet = sheet;
            Target = target;
        }

        public Workbook Book { get; private set; }

        public _Worksheet Sheet { get; private set; }

        public Range Target { get; private set; }
    }
}
