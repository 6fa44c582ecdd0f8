// Stand-in for the Excel object model (Microsoft.Office.Interop.Excel): only the members the add-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using OfficeStubs;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlReferenceStyle
    {
        xlA1 = 1,
        xlR1C1 = -4150
    }

    public delegate void AppEvents_SheetSelectionChangeEventHandler(object Sh, Range Target);

    /// <summary>The Excel application: open workbooks, the active workbook, sheet, cell and selection.</summary>
    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        /// <summary>Raised when the selection changes on any sheet, also for a selection made by Range.Select().</summary>
        public event AppEvents_SheetSelectionChangeEventHandler SheetSelectionChange;

        public Workbooks Workbooks { get; private set; }

        public Workbook ActiveWorkbook { get; internal set; }

        public object ActiveSheet
        {
            get { return ActiveWorkbook == null ? null : ActiveWorkbook.ActiveSheet; }
        }

        public Range ActiveCell
        {
            get
            {
                Worksheet sheet = ActiveSheet as Worksheet;
                return sheet == null ? null : sheet.ActiveCellRange;
            }
        }

        public object Selection
        {
            get
            {
                Worksheet sheet = ActiveSheet as Worksheet;
                return sheet == null ? null : sheet.SelectionRange;
            }
        }

        /// <summary>Handle of Excel's main window; the host sets it to its own window's handle.</summary>
        public int Hwnd { get; set; }

        internal void OnSheetSelectionChange(Worksheet sheet, Range target)
        {
            AppEvents_SheetSelectionChangeEventHandler handler = SheetSelectionChange;
            if (handler != null)
            {
                handler(sheet, target);
            }
        }
    }

    /// <summary>The open workbooks.</summary>
    public class Workbooks : IEnumerable
    {
        private readonly Application application;
        private readonly List<Workbook> books = new List<Workbook>();
        private int newBookCount;

        internal Workbooks(Application application)
        {
            this.application = application;
        }

        public Application Application
        {
            get { return application; }
        }

        public int Count
        {
            get { return books.Count; }
        }

        /// <summary>A workbook by 1-based index or by name.</summary>
        public Workbook this[object Index]
        {
            get
            {
                string name = Index as string;
                if (name != null)
                {
                    Workbook found = books.Find(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase));
                    if (found == null)
                    {
                        throw ExcelError.Fail("No open workbook is named " + name + ".");
                    }
                    return found;
                }
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > books.Count)
                {
                    throw ExcelError.Fail("Workbook index out of range.");
                }
                return books[i - 1];
            }
        }

        /// <summary>Creates a new workbook ("Book1", ...) in memory with one sheet, "Sheet1", and activates it.</summary>
        public Workbook Add(object Template = null)
        {
            newBookCount++;
            string name = "Book" + newBookCount;
            var book = new Workbook(application, name, name);
            book.AddSheet(null);
            books.Add(book);
            book.Activate();
            return book;
        }

        /// <summary>
        /// Opens an .xlsx file and activates it. A workbook already open under the same path is
        /// activated and returned. Throws a COMException when the file is missing or not a workbook.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null,
            object Origin = null, object Delimiter = null, object Editable = null, object Notify = null,
            object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            if (string.IsNullOrEmpty(Filename))
            {
                throw ExcelError.Fail("Open method of Workbooks class failed: no file name.");
            }
            string fullName;
            try
            {
                fullName = Path.GetFullPath(Filename);
            }
            catch (Exception ex)
            {
                throw ExcelError.Fail("'" + Filename + "' is not a valid file name. " + ex.Message);
            }
            Workbook open = books.Find(b => string.Equals(b.FullName, fullName, StringComparison.OrdinalIgnoreCase));
            if (open != null)
            {
                open.Activate();
                return open;
            }
            if (!File.Exists(fullName))
            {
                throw ExcelError.Fail("Sorry, we couldn't find " + fullName + ". Is it possible it was moved, renamed or deleted?");
            }
            var book = new Workbook(application, Path.GetFileName(fullName), fullName);
            try
            {
                XlsxReader.Load(book, fullName);
            }
            catch (Exception ex)
            {
                throw ExcelError.Fail("Excel cannot open the file '" + Path.GetFileName(fullName)
                    + "' because the file format or file extension is not valid. " + ex.Message);
            }
            books.Add(book);
            book.Activate();
            return book;
        }

        public IEnumerator GetEnumerator()
        {
            return books.ToArray().GetEnumerator();
        }
    }
}
