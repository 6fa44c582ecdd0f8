// Stand-in for the Excel object model (Microsoft.Office.Interop.Excel): only the members the add-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using OfficeStubs;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>An open workbook: its sheets, its defined names and its active sheet.</summary>
    public class Workbook
    {
        private readonly Application application;
        private readonly List<Worksheet> sheets = new List<Worksheet>();
        private readonly List<DefinedName> names = new List<DefinedName>();
        private int newSheetCount;

        internal Workbook(Application application, string name, string fullName)
        {
            this.application = application;
            Name = name;
            FullName = fullName;
        }

        public Application Application
        {
            get { return application; }
        }

        /// <summary>The file name, e.g. "sample.xlsx" ("Book1" for a new workbook).</summary>
        public string Name { get; private set; }

        /// <summary>The full path of the file (the name alone for a new workbook).</summary>
        public string FullName { get; private set; }

        public Sheets Sheets
        {
            get { return new Sheets(this); }
        }

        /// <summary>Every defined name of the workbook; a sheet-scoped one is named "Sheet!Name", as in Excel.</summary>
        public Names Names
        {
            get { return new Names(this, null); }
        }

        public object ActiveSheet { get; internal set; }

        public void Activate()
        {
            application.ActiveWorkbook = this;
        }

        internal List<Worksheet> SheetList
        {
            get { return sheets; }
        }

        internal List<DefinedName> NameList
        {
            get { return names; }
        }

        internal Worksheet FindSheet(string name)
        {
            return sheets.Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Adds a sheet at position (0-based; -1 appends); a null name gives "SheetN".</summary>
        internal Worksheet AddSheet(string name, int position = -1)
        {
            if (name == null)
            {
                do
                {
                    newSheetCount++;
                    name = "Sheet" + newSheetCount;
                }
                while (FindSheet(name) != null);
            }
            var sheet = new Worksheet(this, name);
            if (position < 0 || position > sheets.Count)
            {
                sheets.Add(sheet);
            }
            else
            {
                sheets.Insert(position, sheet);
            }
            if (ActiveSheet == null)
            {
                ActiveSheet = sheet;
            }
            return sheet;
        }

        /// <summary>Adds a defined name, or changes what an existing one of the same scope refers to.</summary>
        internal Name AddName(string name, string refersTo, Worksheet scope)
        {
            if (!refersTo.StartsWith("="))
            {
                refersTo = "=" + refersTo;
            }
            DefinedName existing = names.Find(n => n.Scope == scope && string.Equals(n.LocalName, name, StringComparison.OrdinalIgnoreCase));
            if (existing != null)
            {
                existing.RefersTo = refersTo;
                return existing;
            }
            var added = new DefinedName(this, name, refersTo, scope);
            names.Add(added);
            return added;
        }
    }

    /// <summary>The sheets of a workbook.</summary>
    public class Sheets : IEnumerable
    {
        private readonly Workbook book;

        internal Sheets(Workbook book)
        {
            this.book = book;
        }

        public int Count
        {
            get { return book.SheetList.Count; }
        }

        /// <summary>A sheet by 1-based index or by name.</summary>
        public object this[object Index]
        {
            get
            {
                string name = Index as string;
                if (name != null)
                {
                    Worksheet found = book.FindSheet(name);
                    if (found == null)
                    {
                        throw ExcelError.Fail("No sheet is named " + name + ".");
                    }
                    return found;
                }
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > book.SheetList.Count)
                {
                    throw ExcelError.Fail("Sheet index out of range.");
                }
                return book.SheetList[i - 1];
            }
        }

        /// <summary>Adds a new sheet ("SheetN") before Before, after After, or else before the active sheet; it becomes active.</summary>
        public object Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            List<Worksheet> list = book.SheetList;
            int position;
            if (!ExcelError.IsMissing(Before))
            {
                position = list.IndexOf((Worksheet)Before);
            }
            else if (!ExcelError.IsMissing(After))
            {
                position = list.IndexOf((Worksheet)After) + 1;
            }
            else
            {
                position = Math.Max(0, list.IndexOf(book.ActiveSheet as Worksheet));
            }
            Worksheet sheet = book.AddSheet(null, position);
            sheet.Select();
            return sheet;
        }

        public IEnumerator GetEnumerator()
        {
            return book.SheetList.ToArray().GetEnumerator();
        }
    }

    /// <summary>Defined names: of a whole workbook (all of them) or of one sheet (its own).</summary>
    public class Names : IEnumerable
    {
        private readonly Workbook book;
        private readonly Worksheet scope;

        internal Names(Workbook book, Worksheet scope)
        {
            this.book = book;
            this.scope = scope;
        }

        public int Count
        {
            get { return Items().Count(); }
        }

        /// <summary>A name by 1-based index or by its name ("Sheet!Name" or, in a sheet's Names, "Name").</summary>
        public Name Item(object Index)
        {
            string text = Index as string;
            DefinedName found;
            if (text != null)
            {
                found = Items().FirstOrDefault(n => string.Equals(n.Name, text, StringComparison.OrdinalIgnoreCase)
                    || (scope != null && string.Equals(n.LocalName, text, StringComparison.OrdinalIgnoreCase)));
            }
            else
            {
                found = Items().ElementAtOrDefault(Convert.ToInt32(Index) - 1);
            }
            if (found == null)
            {
                throw ExcelError.Fail("Item method of Names class failed.");
            }
            return found;
        }

        /// <summary>Defines a name (sheet-scoped in a sheet's Names) referring to a Range or to a formula text such as "=Sheet1!$A$1".</summary>
        public Name Add(object Name, object RefersTo)
        {
            Range range = RefersTo as Range;
            string refersTo = range != null ? range.ExternalAddress() : Convert.ToString(RefersTo);
            return book.AddName(Convert.ToString(Name), refersTo, scope);
        }

        public IEnumerator GetEnumerator()
        {
            return Items().ToArray().GetEnumerator();
        }

        private IEnumerable<DefinedName> Items()
        {
            return book.NameList.Where(n => scope == null || n.Scope == scope);
        }
    }

    /// <summary>A defined name (an interface, as in Excel's interop assembly).</summary>
    public interface Name
    {
        /// <summary>The name; "Sheet!Name" for a sheet-scoped name, as Excel gives it.</summary>
        string Name { get; }

        /// <summary>The formula, e.g. "=Report!$B$3:$F$12".</summary>
        string RefersTo { get; }

        /// <summary>The range the name refers to; throws when it refers to no range.</summary>
        Range RefersToRange { get; }
    }
}

namespace OfficeStubs
{
    /// <summary>A defined name, scoped to the workbook (Scope null) or to one sheet.</summary>
    internal sealed class DefinedName : Name
    {
        private readonly Workbook book;

        internal DefinedName(Workbook book, string localName, string refersTo, Worksheet scope)
        {
            this.book = book;
            LocalName = localName;
            RefersTo = refersTo;
            Scope = scope;
        }

        public string Name
        {
            get { return Scope == null ? LocalName : A1.QuoteSheet(Scope.Name) + "!" + LocalName; }
        }

        public string RefersTo { get; internal set; }

        public Range RefersToRange
        {
            get
            {
                var parts = A1.Parse(RefersTo);
                if (parts == null)
                {
                    throw ExcelError.Fail("The name " + Name + " does not refer to a range.");
                }
                Worksheet sheet = null;
                var areas = new List<CellArea>();
                foreach (var part in parts)
                {
                    Worksheet partSheet = part.Key == null ? Scope : book.FindSheet(part.Key);
                    if (partSheet == null || (sheet != null && partSheet != sheet))
                    {
                        throw ExcelError.Fail("The name " + Name + " does not refer to a range on one sheet.");
                    }
                    sheet = partSheet;
                    areas.Add(part.Value);
                }
                return new Range(sheet, areas);
            }
        }

        public string LocalName { get; private set; }

        public Worksheet Scope { get; private set; }
    }
}
