/*
 * Maps Excel cell locations to registered items and keeps them in step with Excel's selection in
 * both directions. Each item is stored under a text key made of the workbook full name, the sheet
 * name and the top-left absolute cell address, built by buildKey. Lookups by location, by the
 * selection event and by SelectItem all rebuild or split that same key. Setting ExcelApp
 * subscribes to the application's SheetSelectionChange, so a user's selection raises ItemSelected
 * when the cell holds an item and CellSelected every time. GetBook and GetSheet turn stored names
 * back into Excel objects, opening a workbook or prompting for a replacement when it cannot be
 * found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ExcelXBRLGen;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    [DataContract]
    public partial class WorkbookSelectionHandler
    {
        public WorkbookSelectionHandler()
        {
            initialize();
        }

        // Called after deserialization because constructor is not called when deserializing
        [OnDeserialized()]
        private void onDeserialized(StreamingContext context)
        {
            initialize();
        }

        /// <summary>
        /// The only serialized state: keys have the form "book|sheet|address", for example
        /// "Book1.xlsx|Sheet1|$B$2", and values are the registered items.
        /// </summary>
        [DataMember()]
        private Dictionary<string, object> _registeredItems = new Dictionary<string, object>();
        private const string KEY_SEPARATOR = "|";

        /// <summary>
        /// Kept in a field so that the same delegate instance is used both to subscribe to and to
        /// unsubscribe from the Excel application.
        /// </summary>
        private Microsoft.Office.Interop.Excel.AppEvents_SheetSelectionChangeEventHandler _sheetSelectionChangeHandler;
        public event System.EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event System.EventHandler<CellSelectedEventArgs> CellSelected;

        /// <summary>
        /// Turned on by initialize, so a missing workbook asks for a replacement. Cancel in the
        /// prompt turns it off for the session.
        /// </summary>
        private bool _askForReplacement;

        /// <summary>
        /// Shared by the constructor and deserialization: creates the Excel event handler and
        /// hooks it into the add-in's Excel application, when there is one yet.
        /// </summary>
        private void initialize()
        {
            _sheetSelectionChangeHandler = new Microsoft.Office.Interop.Excel.AppEvents_SheetSelectionChangeEventHandler(handleSheetSelectionChange);
            // Field initializers do not run on deserialization either, so the dictionary is null
            // here if the serialized data held none.
            if (_registeredItems == null)
            {
                _registeredItems = new Dictionary<string, object>();
            }
            _askForReplacement = true;
            // ExcelApp is set only when the add-in global is available; until ExcelApp is
            // assigned, no selection events are received.
            if (Globals.XBRLGenerator != null)
            {
                ExcelApp = Globals.XBRLGenerator.Application;
            }
        }

        /// <summary>
        /// Passed for each optional parameter of Workbooks.Open so that Excel uses its defaults.
        /// </summary>
        public object Missing
        {
            get { return System.Reflection.Missing.Value; }
        }

        private Microsoft.Office.Interop.Excel.Application _excelApp;
        public Microsoft.Office.Interop.Excel.Application ExcelApp
        {
            get { return _excelApp; }
            set
            {
                _excelApp = value;
                attachExcelApplicationEvents();
            }
        }

        public void UnregisterItem(object item)
        {
            // Matches by reference equality on object; if the item sits under several keys, only
            // the first key found is removed.
            string key = _registeredItems.Where(pair => pair.Value == item).Select(pair => pair.Key).FirstOrDefault();
            if (!string.IsNullOrEmpty(key))
            {
                _registeredItems.Remove(key);
            }
        }

        /// <summary>
        /// range may span several cells, but buildKey keeps only its top-left cell, so registering
        /// B2:D4 stores the item under $B$2.
        /// </summary>
        public void RegisterItem(Workbook book, Microsoft.Office.Interop.Excel._Worksheet sheet, Range range, object item)
        {
            string key = buildKey(book, sheet, range);

            // Update contents if key already exists
            if (_registeredItems.ContainsKey(key))
            {
                // A cell holds at most one item, so the earlier item at this location is dropped.
                _registeredItems[key] = item;
                return;
            }

            _registeredItems.Add(key, item);
        }

        public object GetItemFromLocation(Workbook book, Microsoft.Office.Interop.Excel._Worksheet sheet, int row, int col)
        {
            // Returned contents
            object result = null;

            // row and col are 1-based Excel indices.
            Range range = (Range)sheet.Cells[row, col];
            // A cell inside a merged area is redirected to the merge area's top-left cell, because
            // that is the address buildKey produces when the merged range is registered; for
            // example, asking for C3 inside merged B2:D4 looks up $B$2.
            if (range.MergeCells)
            {
                range = (Range)sheet.Cells[range.MergeArea.Row, range.MergeArea.Column];
            }

            // Try search by key
            string key = buildKey(book, sheet, range);
            // If found, return content
            if (_registeredItems.ContainsKey(key))
            {
                result = _registeredItems[key];
            }

            return result;
        }

        public void SelectItem(object item)
        {
            // Reverse lookup from item to key by reference, taking the first key found.
            string key = _registeredItems.Where(dictEntry => dictEntry.Value == item).Select(dictEntry => dictEntry.Key).FirstOrDefault();
            if (!string.IsNullOrEmpty(key))
            {
                // Splits the key back into book full name, sheet name and address, the three parts
                // buildKey joined with the same separator.
                string[] args = key.Split(new string[] { KEY_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                // GetBook may open the file or prompt for a replacement; after a replacement, the
                // stored keys already carry the new book name.
                Workbook book = GetBook(args[0]);
                if (book != null)
                {
                    book.Activate();
                    Microsoft.Office.Interop.Excel._Worksheet sheet = GetSheet(book, args[1]);
                    if (sheet != null)
                    {
                        // Select(true) replaces the current sheet selection instead of extending
                        // it.
                        sheet.Select(true);
                        // The VSTO wrapper is used to get a Range from the stored A1 address
                        // string.
                        Microsoft.Office.Tools.Excel.Worksheet vstoSheet = Microsoft.Office.Tools.Excel.Worksheet.GetVstoObject(sheet);
                        Range target = vstoSheet.Range[args[2], args[2]];
                        // Changing Excel's selection raises SheetSelectionChange, which runs
                        // handleSheetSelectionChange and so fires ItemSelected and CellSelected
                        // for this cell.
                        target.Select();
                    }
                }
            }
        }

        public Workbook GetBook(string bookFullName)
        {
            // Searches the open workbooks first, comparing FullName exactly.
            Workbook book = _excelApp.Workbooks.Cast<Workbook>().Where(b => b.FullName == bookFullName).FirstOrDefault();
            if (book == null)
            {
                // Try opening the book if not found
                try
                {
                    // The file is opened only when the book is not already open; any exception
                    // from Open leads to the replacement prompt while _askForReplacement is on,
                    // and otherwise null is returned.
                    book = _excelApp.Workbooks.Open(bookFullName, Missing, Missing, Missing, Missing, Missing, Missing, Missing, Missing, Missing, Missing, Missing, Missing, Missing, Missing);
                }
                catch
                {
                    if (_askForReplacement)
                    {
                        book = askForReplacementBook(bookFullName);
                    }
                }
            }

            return book;
        }

        /// <summary>
        /// Returns the opened replacement, or null on No, Cancel, a dismissed file dialog or a
        /// failed open.
        /// </summary>
        private Workbook askForReplacementBook(string oldBookName)
        {
            Workbook book = null;
            DialogResult result = MessageBox.Show(string.Format("Couldn't open workbook {0}. Would you like to specify another workbook?" + Environment.NewLine + "If you click cancel, this warning will not be displayed again until you restart Excel", oldBookName), "Excel XBRL Generator", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    
            if (result == DialogResult.Cancel)
            {
                _askForReplacement = false;
            }
            else if (result == DialogResult.Yes)
            {
                OpenFileDialog dlgOpen = new OpenFileDialog();
                dlgOpen.Title = "Please, select the excel workbook...";
                dlgOpen.Filter = "Excel workbooks (*.xls; *.xlsx)|*.xls;*.xlsx|All files (*.*)|*.*";
                if (dlgOpen.ShowDialog() == DialogResult.OK)
                {
                    string newBookName = dlgOpen.FileName;
                    try
                    {
                        book = _excelApp.Workbooks.Open(newBookName, Missing, Missing, Missing, Missing, Missing, Missing, Missing, Missing, Missing, Missing, Missing, Missing, Missing, Missing);
                        if (book != null)
                        {
                            // On success, each stored key for the old book is rewritten, so later
                            // lookups go straight to the new file.
                            replaceBookName(oldBookName, newBookName);
                        }
                    }
                    catch { }
                }
            }

            return book;
        }

        private void replaceBookName(string oldName, string newName)
        {
            // The keys are copied first because removing and adding entries while enumerating the
            // dictionary itself would throw.
            List<string> keys = _registeredItems.Keys.ToList();
            foreach (string key in keys)
            {
                string[] keyArgs = key.Split(new string[] { KEY_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                // Book names are compared case-insensitively here, so keys stored under BOOK1.XLSX
                // and Book1.xlsx both move.
                if (keyArgs[0].ToLower() == oldName.ToLower())
                {
                    object item = _registeredItems[key];
                    _registeredItems.Remove(key);

                    keyArgs[0] = newName;
                    // The item keeps its sheet and address; only the book part of the key changes.
                    _registeredItems.Add(string.Join(KEY_SEPARATOR, keyArgs), item);
                }
            }
        }

        public Microsoft.Office.Interop.Excel._Worksheet GetSheet(Workbook book, string sheetName)
        {
            // sheetName is matched first against workbook-level names, returning the sheet the
            // name refers to, then against sheet names, then against each sheet's own names; the
            // first match wins and null means nothing matched.
            foreach (Name name in book.Names)
            {
                if (name.Name == sheetName)
                {
                    return name.RefersToRange.Worksheet;
                }
            }

            foreach (Microsoft.Office.Interop.Excel._Worksheet sheet in book.Sheets)
            {
                if (sheet.Name == sheetName)
                {
                    return sheet;
                }
                foreach (Name name in sheet.Names)
                {
                    if (name.Name == sheetName)
                    {
                        return sheet;
                    }
                }
            }
            return null;
        }

        private string buildKey(Workbook book, Microsoft.Office.Interop.Excel._Worksheet sheet, Range range)
        {
            string bookName = book.FullName;
            string sheetName = sheet.Name;
            // Absolute A1 style gives addresses such as $B$2 or $B$2:$D$4; keeping only the part
            // before ':' reduces any range to its top-left cell, so each key names exactly one
            // cell.
            string rangeAddr = range.get_Address(true, true, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1);
            rangeAddr = rangeAddr.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries)[0];

            return string.Format("{0}{3}{1}{3}{2}", bookName, sheetName, rangeAddr, KEY_SEPARATOR);
        }

        private void attachExcelApplicationEvents()
        {
            if (_excelApp != null)
            {
                // Removing before adding leaves exactly one subscription even though both
                // initialize and later assignments of ExcelApp run this method.
                _excelApp.SheetSelectionChange -= _sheetSelectionChangeHandler;
                _excelApp.SheetSelectionChange += _sheetSelectionChangeHandler;
            }
        }

        private void handleSheetSelectionChange(object sh, Range target)
        {
            Microsoft.Office.Interop.Excel._Worksheet sheet = (Microsoft.Office.Interop.Excel._Worksheet)sh;
            // The sheet comes from the event argument and the workbook from the target range's
            // worksheet parent.
            Workbook book = target.Worksheet.Parent as Workbook;

            // Test presentation cells
            string key = buildKey(book, sheet, target);
            // A multi-cell selection is keyed by its top-left cell, so selecting B2:D4 finds an
            // item registered at B2.
            if (_registeredItems.ContainsKey(key))
            {
                OnItemSelected(_registeredItems[key]);
            }

            // trigger CellSelected event anyway
            OnCellSelected(book, sheet, target);
        }

        /// <summary>
        /// Raised only for cells that have a registered item, with that item passed in the
        /// arguments.
        /// </summary>
        protected void OnItemSelected(object item)
        {
            if (ItemSelected != null)
            {
                ItemSelectedEventArgs args = new ItemSelectedEventArgs(item);
                ItemSelected(this, args);
            }
        }

        protected void OnCellSelected(Workbook book, Microsoft.Office.Interop.Excel._Worksheet sheet, Range range)
        {
            if (CellSelected != null)
            {
                CellSelectedEventArgs args = new CellSelectedEventArgs(book, sheet, range);
                CellSelected(this, args);
            }
        }

        internal void DetachExcel()
        {
            // Unsubscribes the same delegate instance that attachExcelApplicationEvents added.
            _excelApp.SheetSelectionChange -= _sheetSelectionChangeHandler;
        }

        public void SelectSheet(string bookName, string sheetName)
        {
            // Book lookup, including any opening and replacement prompt, goes through the handler
            // held by DataModelManager.Instance, while the sheet is resolved with this instance's
            // GetSheet.
            Microsoft.Office.Interop.Excel.Workbook book = DataModelManager.Instance.WorkbookSelectionHandler.GetBook(bookName);
            if (book != null)
            {
                book.Activate();
                Microsoft.Office.Interop.Excel._Worksheet sheet = GetSheet(book, sheetName);
                if (sheet != null)
                {
                    sheet.Select(true);
                }
            }
        }

        internal Workbook GetCurrentBook()
        {
            return _excelApp.ActiveWorkbook;
        }

        internal Microsoft.Office.Interop.Excel._Worksheet GetCurrentSheet()
        {
            return (Microsoft.Office.Interop.Excel._Worksheet)_excelApp.ActiveSheet;
        }
    }
}
